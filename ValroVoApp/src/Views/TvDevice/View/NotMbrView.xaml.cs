using ValroVo.App.Views.Base;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for NotMbrView.xaml: the picture of a source the TV has no remote for; its
    /// view model is created by the XAML.
    /// </summary>
    public partial class NotMbrView : DisposableUserControl
    {
        public NotMbrView()
        {
            InitializeComponent();
        }
    }
}
