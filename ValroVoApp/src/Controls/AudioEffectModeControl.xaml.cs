using System.Windows.Controls;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for AudioEffectModeControl.xaml: the list of the home theatre's sound
    /// effects. The AudioSettingsViewModel that opens it is its DataContext.
    /// </summary>
    public partial class AudioEffectModeControl : UserControl
    {
        public AudioEffectModeControl()
        {
            InitializeComponent();
        }
    }
}
