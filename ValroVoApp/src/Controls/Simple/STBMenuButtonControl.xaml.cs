/*
 * Defines a menu button control with one flag, IsCaptionVisible, exposed as a dependency property
 * so the markup can bind, style or animate it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for STBMenuButtonControl.xaml
    /// </summary>
    public partial class STBMenuButtonControl : UserControl
    {
        /// <summary>
        /// Defaults to false, so the caption flag is off unless a user sets it.
        /// </summary>
        public static readonly DependencyProperty IsCaptionVisibleProperty =
           DependencyProperty.Register("IsCaptionVisible", typeof(bool), typeof(STBMenuButtonControl), new PropertyMetadata(false));

        public bool IsCaptionVisible
        {
            get { return (bool)GetValue(IsCaptionVisibleProperty); }
            set { SetValue(IsCaptionVisibleProperty, value); }
        }

        public STBMenuButtonControl()
        {
            InitializeComponent();
        }
    }
}
