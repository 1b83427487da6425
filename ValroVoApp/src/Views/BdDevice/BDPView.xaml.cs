using System.Windows.Controls;

namespace ValroVo.App.Views.BdDevice
{
    /// <summary>
    /// Interaction logic for BDPView.xaml: the inner view BdDeviceViewModel shows for a Blu-ray player. It
    /// sets no DataContext: it inherits BdDeviceViewModel from the screen that shows InnerView.
    /// </summary>
    public partial class BDPView : UserControl
    {
        public BDPView()
        {
            InitializeComponent();
        }
    }
}
