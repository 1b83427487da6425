using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for SideSlidePanelMBRView.xaml: the side pane of the screen views
    /// (StbInnerViewModel, BdInnerViewModel, HtsInnerViewModel), with the keys every MBR device
    /// shares.
    /// </summary>
    public partial class SideSlidePanelMBRView : DisposableUserControl
    {
        /// <summary>
        /// The pane's view model follows the device type; a device that is neither a set-top box
        /// nor a home theatre is the Blu-ray player.
        /// </summary>
        public SideSlidePanelMBRView(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            if (mbrDevice is MBRDeviceSTB)
            {
                this.DataContext = new SideSlidePaneControlSTBViewModel(mbrDevice);
            }
            else if (mbrDevice is MBRDeviceHTS)
            {
                this.DataContext = new SideSlidePaneControlHTSViewModel(mbrDevice);
            }
            else
            {
                this.DataContext = new SideSlidePaneControlBDViewModel(mbrDevice);
            }
        }
    }
}
