using ValroVo.App.Views.Base;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for AudioSettingsControl.xaml: the home theatre's speaker and sound effect
    /// settings. Its AudioSettingsViewModel is created by the XAML.
    /// </summary>
    public partial class AudioSettingsControl : DisposableUserControl
    {
        public AudioSettingsControl()
        {
            InitializeComponent();
        }
    }
}
