using ValroVo.App.Views.Base;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for TvView.xaml: the TV picture; its view model is created by the XAML.
    /// </summary>
    public partial class TvView : DisposableUserControl
    {
        public TvView()
        {
            InitializeComponent();
        }
    }
}
