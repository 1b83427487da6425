using ValroVo.App.Views.Base;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for TvRemoteView.xaml: the TV remote; its view model is created by the XAML.
    /// </summary>
    public partial class TvRemoteView : DisposableUserControl
    {
        public TvRemoteView()
        {
            InitializeComponent();
        }
    }
}
