using System.Windows.Controls;

namespace ValroVo.App.Views.BdDevice
{
    /// <summary>
    /// Interaction logic for BDNotSupportView.xaml: the inner view BdDeviceViewModel shows for a player that is not supported. It
    /// sets no DataContext: it inherits BdDeviceViewModel from the screen that shows InnerView.
    /// </summary>
    public partial class BDNotSupportView : UserControl
    {
        public BDNotSupportView()
        {
            InitializeComponent();
        }
    }
}
