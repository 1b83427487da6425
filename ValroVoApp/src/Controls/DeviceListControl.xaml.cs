/*
 * Code-behind for a device list that scrolls to its selected item once the list has loaded. It
 * also marks touch manipulation boundary feedback as handled, so reaching the list's edge does not
 * bounce the window.
 */
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Views.Base;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for DeviceListControl.xaml
    /// </summary>
    public partial class DeviceListControl
    {
        public DeviceListControl()
        {
            InitializeComponent();
            this.List.Loaded += this.List_Loaded;
        }

        private void List_Loaded(object sender, RoutedEventArgs e)
        {
            this.List.ScrollIntoView(this.List.SelectedItem);
        }

        private void List_ManipulationBoundaryFeedback_1(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }
    }
}
