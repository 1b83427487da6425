/*
 * Toggle control that exposes a bindable IsChecked state; the constructor only loads the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    public partial class MuteToggleButtonControl:UserControl
    {
        /// <summary>
        /// Registered as a dependency property with a default of false, so XAML can bind and style
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof (bool), typeof (MuteToggleButtonControl), new PropertyMetadata(false));

        public bool IsChecked
        {
            get { return (bool) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public MuteToggleButtonControl()
        {
            InitializeComponent();
        }
    }
}
