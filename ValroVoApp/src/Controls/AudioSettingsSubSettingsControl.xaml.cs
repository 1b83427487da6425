/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace ValroVo.App.Controls
{
    public partial class AudioSettingsSubSettingsControl : UserControl
    {
        public AudioSettingsSubSettingsControl()
        {
            InitializeComponent();
        }
    }
}
