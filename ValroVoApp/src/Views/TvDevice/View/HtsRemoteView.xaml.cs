using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for HtsRemoteView.xaml: the remote of a home theatre that the TV controls by
    /// infrared.
    /// </summary>
    public partial class HtsRemoteView : DisposableUserControl
    {
        public HtsRemoteView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new HtsInnerRemoteViewModel(mbrDevice);
        }
    }
}
