using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for CustomRemoteView.xaml: the custom remote; its CustomRemoteViewModel is
    /// created by the XAML.
    /// </summary>
    public partial class CustomRemoteView : UserControl
    {
        public CustomRemoteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A button's CommandName is the name of an IKeyManager command, which KeyManager sends to
        /// the device.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var button = (RemoteControlButtonViewModel)((FrameworkElement)sender).DataContext;
            var command = (ICommand)typeof(IKeyManager).GetProperty(button.CommandName).GetValue(KeyManager.Instance, null);
            command.Execute(null);
        }
    }
}
