using System.Windows.Controls;

namespace ValroVo.App.Views.BdDevice
{
    /// <summary>
    /// Interaction logic for BDPVRView.xaml: the inner view BdDeviceViewModel shows for a Blu-ray recorder. It
    /// sets no DataContext: it inherits BdDeviceViewModel from the screen that shows InnerView.
    /// </summary>
    public partial class BDPVRView : UserControl
    {
        public BDPVRView()
        {
            InitializeComponent();
        }
    }
}
