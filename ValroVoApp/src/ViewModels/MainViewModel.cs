using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Managers;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// The main window's view model: it brings up the core, shows the start-up screen or the
    /// connected device's screen, and hosts the popups, the full-screen element and the loading
    /// overlay.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        #region Private Fields
        private static MainViewModel instance;
        private readonly StartUpViewModel startUpViewModel;
        private BaseViewModel currentViewModel;
        /// <summary>
        /// The device whose screen is shown; null while the start-up screen is shown.
        /// </summary>
        private BaseDevice shownDevice;
        private FrameworkElement fullScreenContent;
        private Action fullScreenClosed;
        private bool isLoading;
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The core is brought up with the interface language, or the system's UI language when
        /// none is set.
        /// </summary>
        private MainViewModel()
        {
            PopUpsList = new ObservableCollection<FrameworkElement>();

            string culture = Settings.Default.InterfaceLanguage;
            if (string.IsNullOrEmpty(culture))
            {
                culture = CultureInfo.CurrentUICulture.Name;
            }
            IvyCore = new ValroVo.IvyCore.IvyCore(culture);

            startUpViewModel = new StartUpViewModel();
            CurrentViewModel = startUpViewModel;

            ConnectionManager.Instance.DeviceConnected += ConnectionManager_DeviceConnected;
            ConnectionManager.Instance.AppCoreDisconnect += ConnectionManager_Disconnected;
            ConnectionManager.Instance.DeviceConnectionFailed += ConnectionManager_Disconnected;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Created on first use, which is the main window on the UI thread, so MainDispatcher is
        /// the UI dispatcher.
        /// </summary>
        public static MainViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainViewModel();
                }
                return instance;
            }
        }

        public ValroVo.IvyCore.IvyCore IvyCore { get; private set; }

        /// <summary>
        /// The main content: the start-up screen or the connected device's view model, each shown
        /// through its DataTemplate in MainWindow.
        /// </summary>
        public BaseViewModel CurrentViewModel
        {
            get { return currentViewModel; }
            private set { currentViewModel = value; RisePropertyChanged("CurrentViewModel"); }
        }

        /// <summary>
        /// The open popups, the last one on top.
        /// </summary>
        public ObservableCollection<FrameworkElement> PopUpsList { get; private set; }

        /// <summary>
        /// The element shown over the whole window, or null.
        /// </summary>
        public FrameworkElement FullScreenContent
        {
            get { return fullScreenContent; }
            private set
            {
                fullScreenContent = value;
                RisePropertyChanged("FullScreenContent");
                RisePropertyChanged("IsFullScreen");
            }
        }

        public bool IsFullScreen
        {
            get { return fullScreenContent != null; }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            private set { isLoading = value; RisePropertyChanged("IsLoading"); }
        }

        #endregion Public Properties

        #region Public Methods

        public void ShowPopup(FrameworkElement popup)
        {
            PopUpsList.Add(popup);
        }

        /// <summary>
        /// A popup built on DisposableUserControl is disposed, which clears its view model; closing
        /// a popup that is not open does nothing; callable from any thread.
        /// </summary>
        public void ClosePopup(FrameworkElement popup)
        {
            MainDispatcher.Invoke((Action)(() =>
            {
                if (PopUpsList.Remove(popup))
                {
                    var disposable = popup as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }));
        }

        /// <summary>
        /// onClosed runs after CloseFullScreen has taken the element out again, so it can put the
        /// element back where it came from.
        /// </summary>
        public void ShowFullScreen(FrameworkElement content, Action onClosed)
        {
            fullScreenClosed = onClosed;
            FullScreenContent = content;
        }

        public void CloseFullScreen()
        {
            Action onClosed = fullScreenClosed;
            fullScreenClosed = null;
            FullScreenContent = null;
            if (onClosed != null)
            {
                onClosed();
            }
        }

        /// <summary>
        /// Shows the loading overlay; callable from any thread.
        /// </summary>
        public void LoadingRise()
        {
            MainDispatcher.BeginInvoke((Action)(() => IsLoading = true));
        }

        /// <summary>
        /// Hides the loading overlay; callable from any thread, and when it is not shown.
        /// </summary>
        public void LoadingHide()
        {
            MainDispatcher.BeginInvoke((Action)(() => IsLoading = false));
        }

        /// <summary>
        /// Tells once that the key goes to the device seen in dual view; ShowDualViewMessage
        /// records that it was told, as ShowNotMBRMessage does for the not-MBR notice.
        /// </summary>
        public static void ShowMessageDualView()
        {
            if (Settings.Default.ShowDualViewMessage == false)
            {
                Settings.Default.ShowDualViewMessage = true;
                MessageDialog.Show(Resources.DualViewMessage);
            }
        }

        #endregion Public Methods

        #region Event Handlers

        /// <summary>
        /// Raised on a core thread; the device's view model and its views are built on the UI
        /// thread.
        /// </summary>
        private void ConnectionManager_DeviceConnected()
        {
            LoadingHide();
            MainDispatcher.BeginInvoke((Action)ShowConnectedDevice);
        }

        /// <summary>
        /// AppCoreDisconnect, and DeviceConnectionFailed, which the core also raises when a
        /// connected device goes away: back to the start-up screen.
        /// </summary>
        private void ConnectionManager_Disconnected(object sender, EventArgs e)
        {
            LoadingHide();
            MainDispatcher.BeginInvoke((Action)ShowStartUp);
        }

        /// <summary>
        /// Raised on a core thread when the TV asks for text: the text box is shown over the screen
        /// with the device's keyboard, and closes itself when the TV ends the input.
        /// </summary>
        private void KeyboardManager_KeyboardShown()
        {
            MainDispatcher.BeginInvoke((Action)(() =>
            {
                if (shownDevice != null)
                {
                    ShowPopup(new TextInputControl(shownDevice.KeyboardManager));
                }
            }));
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// A repeated connect to the device already shown keeps its screen.
        /// </summary>
        private void ShowConnectedDevice()
        {
            BaseDevice device = IvyCore.ConnectionManager.connectedDevice;
            if (device == null || device == shownDevice)
            {
                return;
            }

            currentViewModel.Clear();
            SetShownDevice(device);
            if (device is DeviceTV)
            {
                CurrentViewModel = new TvDeviceViewModel();
            }
            else if (device is DeviceBDP)
            {
                CurrentViewModel = new BdDeviceViewModel();
            }
        }

        private void ShowStartUp()
        {
            if (currentViewModel == startUpViewModel)
            {
                return;
            }

            currentViewModel.Clear();
            SetShownDevice(null);
            CurrentViewModel = startUpViewModel;
        }

        /// <summary>
        /// Every device's KeyboardManager hears the same app core, so the keyboard is followed only
        /// for the device whose screen is shown.
        /// </summary>
        private void SetShownDevice(BaseDevice device)
        {
            if (shownDevice != null)
            {
                shownDevice.KeyboardManager.KeyboardShown -= KeyboardManager_KeyboardShown;
            }
            shownDevice = device;
            if (shownDevice != null)
            {
                shownDevice.KeyboardManager.KeyboardShown += KeyboardManager_KeyboardShown;
            }
        }

        #endregion Private Methods

        public override void Clear()
        {
            ConnectionManager.Instance.DeviceConnected -= ConnectionManager_DeviceConnected;
            ConnectionManager.Instance.AppCoreDisconnect -= ConnectionManager_Disconnected;
            ConnectionManager.Instance.DeviceConnectionFailed -= ConnectionManager_Disconnected;
        }
    }
}
