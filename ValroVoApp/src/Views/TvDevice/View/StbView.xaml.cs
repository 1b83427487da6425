using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Views.TvDevice.View
{
    /// <summary>
    /// Interaction logic for StbView.xaml: the picture of a set-top box that the TV controls by
    /// infrared.
    /// </summary>
    public partial class StbView : DisposableUserControl
    {
        public StbView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new StbInnerViewModel(mbrDevice);
        }
    }
}
