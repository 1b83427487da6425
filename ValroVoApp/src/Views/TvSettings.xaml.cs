using System.Windows.Controls;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for TvSettings.xaml: the settings popup (touchpad sensitivity, interface
    /// language, version). Its TvSettingsViewModel is created by the XAML.
    /// </summary>
    public partial class TvSettings : UserControl
    {
        public TvSettings()
        {
            InitializeComponent();
        }
    }
}
