/*
 * Code-behind for the mute button that loads its XAML content and exposes one bindable flag,
 * IsCaptionVisible.
 */
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.Simple
{
    public partial class MuteButtonControl
    {
        public MuteButtonControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is a plain dependency property with no change callback. An instance that no
        /// binding, style or setter touches reads false.
        /// </summary>
        public static readonly DependencyProperty IsCaptionVisibleProperty = DependencyProperty.Register("IsCaptionVisible", typeof(bool), typeof(MuteButtonControl), new PropertyMetadata(false));

        public bool IsCaptionVisible

        {
            get { return (bool)GetValue(IsCaptionVisibleProperty); }

            set { SetValue(IsCaptionVisibleProperty, value); }
        }
    }
}
