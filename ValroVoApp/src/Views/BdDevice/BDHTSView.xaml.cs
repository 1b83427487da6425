using System.Windows.Controls;

namespace ValroVo.App.Views.BdDevice
{
    /// <summary>
    /// Interaction logic for BDHTSView.xaml: the inner view BdDeviceViewModel shows for a Blu-ray home theatre. It
    /// sets no DataContext: it inherits BdDeviceViewModel from the screen that shows InnerView.
    /// </summary>
    public partial class BDHTSView : UserControl
    {
        public BDHTSView()
        {
            InitializeComponent();
        }
    }
}
