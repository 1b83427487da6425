using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for BdView.xaml: the picture of a Blu-ray player that the TV controls by
    /// infrared.
    /// </summary>
    public partial class BdView : DisposableUserControl
    {
        public BdView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new BdInnerViewModel(mbrDevice);
        }
    }
}
