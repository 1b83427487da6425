using ValroVo.App.Views.Base;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for NotMbrRemoteView.xaml: the TV remote for a source the TV has no remote
    /// for; its view model is created by the XAML.
    /// </summary>
    public partial class NotMbrRemoteView : DisposableUserControl
    {
        public NotMbrRemoteView()
        {
            InitializeComponent();
        }
    }
}
