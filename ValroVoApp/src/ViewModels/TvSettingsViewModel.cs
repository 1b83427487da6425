/*
 * Loads touchpad sensitivity, the custom-remote flag and the interface language from
 * Settings.Default into bindable properties, and writes them back on OK. A language counts as
 * changed only when the user picks a different one after loading. On OK, a changed language that
 * differs from the running thread culture brings up a restart prompt, which can relaunch the
 * executable before shutdown. Closing goes through the shared MainViewModel popup host, so the
 * command parameter must be the popup element.
 */
namespace ValroVo.App.ViewModels
{
    using Helpers;
    using Models;
    using Views;
    using ValroVo.App.Controls.MessageDialog;
    using ValroVo.App.Properties;
    using ValroVo.IvyCore.Helpers;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Backs the settings dialog: touchpad sensitivity, interface language and the custom remote.
    /// </summary>
    public class TvSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by the CurrentLanguage setter and cleared at the end of InitializeLanguages, so only
        /// selections made after construction count as a change.
        /// </summary>
        private bool languageChanged;
        private double touchpadSensitivity;
        private bool useCustomRemote;
        private LanguageData currentLanguage;
        private System.Collections.ObjectModel.ObservableCollection<LanguageData> languages;

        public double TouchpadSensitivity
        {
            get { return this.touchpadSensitivity; }
            set
            {
                this.touchpadSensitivity = value;
                this.RisePropertyChanged("TouchpadSensitivity");
            }
        }

        /// <summary>
        /// Whether the TV's remote tab shows the custom remote; written to the settings on OK.
        /// </summary>
        public bool UseCustomRemote
        {
            get { return this.useCustomRemote; }
            set
            {
                this.useCustomRemote = value;
                this.RisePropertyChanged("UseCustomRemote");
            }
        }

        public LanguageData CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                // Assigning the same item again raises no notification and leaves languageChanged
                // as it is.
                if (currentLanguage != value)
                {
                    currentLanguage = value;
                    languageChanged = true;
                    RisePropertyChanged("CurrentLanguage");
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<LanguageData> Languages
        {
            get { return this.languages; }
            set
            {
                this.languages = value;
                RisePropertyChanged("Languages");
            }
        }

        public string Version
        {
            get 
            {
                // Plain concatenation: the resource text followed directly by "1.0".
                return Resources.ProgramVersion + "1.0";
            }
        }

        #region Commands

        public ICommand CloseCommand { get; private set; }

        public ICommand OkCommand { get; private set; }

        public ICommand DesignerCommand { get; private set; }

        #endregion

        public TvSettingsViewModel()
        {
            // Runs before the other properties are set; its own assignment of CurrentLanguage is
            // undone by the languageChanged reset at its end.
            this.InitializeLanguages();

            TouchpadSensitivity = Settings.Default.TouchpadSensitivity;
            UseCustomRemote = Settings.Default.UseCustomRemote;

            this.OkCommand = new Command(this.OnOk);
            this.CloseCommand = new Command(this.OnClose);
            this.DesignerCommand = new Command(this.OnDesigner);
        }

        /// <summary>
        /// Initializes list of languages
        /// </summary>
        private void InitializeLanguages()
        {
            Languages = new System.Collections.ObjectModel.ObservableCollection<LanguageData>(LanguageData.GetSupportedLanguages());

            // If no item's Code matches the saved code, CurrentLanguage stays null.
            foreach (LanguageData language in Languages)
            {
                if (Settings.Default.InterfaceLanguage == language.Code)
                {
                    CurrentLanguage = language;
                    if (!this.IsUILanguage(language))
                    {   
                        // Example: saved code "de-DE" while the thread culture is "en-US" turns
                        // the name into "<name> (<AppliedAfterRestart text>)", showing the saved
                        // choice is not yet in effect.
                        language.Name = string.Format("{0} ({1})", language.Name, Resources.AppliedAfterRestart);
                    }
                }
            }

            this.languageChanged = false;
        }

        /// <summary>
        /// Checks interface language with selected language
        /// </summary>
        /// <param name="language">language</param>
        /// <returns></returns>
        private bool IsUILanguage(LanguageData language)
        {
            // Exact, case-sensitive string comparison, so "en" and "en-US" count as different
            // languages.
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name == language.Code;
        }

        /// <summary>
        /// Saves new changed and closes popUp
        /// </summary>
        /// <param name="obj"></param>
        private void OnOk(object obj)
        {
            System.Action<MessageDialogEventArgs> restartPopUpCallback = null;
            Settings.Default.TouchpadSensitivity = this.TouchpadSensitivity;
            Settings.Default.UseCustomRemote = this.UseCustomRemote;

            // Sensitivity and the custom-remote flag are written in every case; the language is
            // written only if the user changed it.
            if (this.languageChanged)
            {
                Settings.Default.InterfaceLanguage = CurrentLanguage.Code;

                // Choosing the language the application already runs in saves the code and closes
                // without a prompt.
                if (!this.IsUILanguage(CurrentLanguage))
                {
                    string message = Resources.RestartRequiredMessage;
                    string rightButtonText = Resources.COM_SID_OK;
                    string leftButtonText = Resources.RestartLaterButton;

                    restartPopUpCallback = (args) =>
                    {
                        // Restart app 
                        if (args.ButtonPressed == MessageDialogButtons.Button1)
                        {
                            // Runs while the application exits and starts a new process from the
                            // executable's path with the restart key as its argument, so a new
                            // instance starts as the old one ends.
                            System.Windows.Application.Current.Exit += new ExitEventHandler((object sender, ExitEventArgs e) =>
                            {
                                if (!string.IsNullOrEmpty(Application.ResourceAssembly.Location))
                                {
                                    System.Diagnostics.Process.Start(Application.ResourceAssembly.Location, Resources.RestartCommandLineKey);
                                }
                            });

                            System.Windows.Application.Current.Shutdown();
                        }

                        // Runs for either button, so the settings popup closes whether or not a
                        // restart was chosen.
                        this.OnClose(obj);
                    };

                    MessageDialog.ShowCustom(message, rightButtonText, leftButtonText, restartPopUpCallback);

                    // Returning here leaves closing the popup to the callback, after the user
                    // answers.
                    return;
                }
            }

            this.OnClose(obj);
        }

        /// <summary>
        /// Opens the custom remote designer over the settings dialog.
        /// </summary>
        private void OnDesigner(object obj)
        {
            MainViewModel.Instance.ShowPopup(new DesignerView());
        }

        private void OnClose(object obj)
        {
            // The cast throws if the command parameter is a non-null object that is not a
            // FrameworkElement.
            MainViewModel.Instance.ClosePopup((System.Windows.FrameworkElement)obj);
        }

        public override void Clear()
        {
        }
    }
}
