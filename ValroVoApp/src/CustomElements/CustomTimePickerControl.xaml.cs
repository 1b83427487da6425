using System.Windows.Controls;

namespace ValroVo.App.CustomElements
{
    /// <summary>
    /// Interaction logic for CustomTimePickerControl.xaml: the time picker popup. Its opener sets a
    /// CustomTimePickerViewModel as DataContext; OK and Cancel pass this control to be closed.
    /// </summary>
    public partial class CustomTimePickerControl : UserControl
    {
        public CustomTimePickerControl()
        {
            InitializeComponent();
        }
    }
}
