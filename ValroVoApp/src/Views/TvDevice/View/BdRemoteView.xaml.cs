using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for BdRemoteView.xaml: the remote of a Blu-ray player that the TV controls by
    /// infrared.
    /// </summary>
    public partial class BdRemoteView : DisposableUserControl
    {
        public BdRemoteView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new BdInnerRemoteViewModel(mbrDevice);
        }
    }
}
