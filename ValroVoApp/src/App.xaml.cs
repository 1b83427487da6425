using System.Globalization;
using System.Threading;
using System.Windows;
using ValroVo.App.Views;

namespace ValroVo.App
{
    /// <summary>
    /// Interaction logic for App.xaml. The restart after a language change starts the app again
    /// with Resources.RestartCommandLineKey as its argument; it needs nothing else, so the
    /// arguments are not read.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The saved interface language becomes the UI thread's culture before any window or text
        /// is made, so a language chosen in the settings applies from this start on.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            string language = Settings.Default.InterfaceLanguage;
            if (!string.IsNullOrEmpty(language))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }

            new MainWindow().Show();
        }
    }
}
