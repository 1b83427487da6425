using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for StbRemoteView.xaml: the remote of a set-top box that the TV controls by
    /// infrared.
    /// </summary>
    public partial class StbRemoteView : DisposableUserControl
    {
        public StbRemoteView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new StbInnerRemoteViewModel(mbrDevice);
        }
    }
}
