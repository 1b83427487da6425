using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for HtsView.xaml: the picture of a home theatre that the TV controls by
    /// infrared.
    /// </summary>
    public partial class HtsView : DisposableUserControl
    {
        public HtsView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new HtsInnerViewModel(mbrDevice);
        }
    }
}
