/*
 * Shows a test window that, once it has loaded, creates a device list control and a connection
 * view model.
 */
using ValroVo.App.Controls;
using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using System.Windows;

namespace ValroVo.App.Test
{
    /// <summary>
    /// TestMainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestMainWindow : WindowBase
    {
        public TestMainWindow()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, so it runs only once WPF has laid
            // out the window.
            Loaded += TestMainWindow_Loaded;
        }
        private void TestMainWindow_Loaded(object sender, RoutedEventArgs e)
        {

            DeviceListControl deviceListControl = new DeviceListControl();
            ConnectionViewModel connectionViewModel = new ConnectionViewModel();
        }
    }


}
