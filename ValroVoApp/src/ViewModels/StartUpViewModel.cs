/*
 * Drives the start-up screen. When the view loads, it can prompt once to reconnect to the device
 * saved in settings. On request, it opens the device list as a popup. Both paths first check
 * NetworkInterface.GetIsNetworkAvailable; when that reports false they show the same
 * wireless-network message instead. Reconnection is handed to a short-lived ConnectionViewModel,
 * and the popup is shown and closed through MainViewModel.Instance.
 */
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Managers;
using System.Net.NetworkInformation;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class StartUpViewModel : BaseViewModel
    {
        #region Private Fields
        private readonly log4net.ILog logger = IvyCore.Managers.Logger.GetLogger;
        #endregion Private Fields

        #region Constructor

        public StartUpViewModel()
        {
            OnLoadedCommand = new Command(OnLoaded);
            ShowDeviceListCommand = new Command(OnShowDeviceList);
            // NopCommand runs an action that ignores its argument and does nothing.
            NopCommand = new Command(obj => { });
        }

        #endregion Constructor
        #region Public Properties

        public ICommand ShowDeviceListCommand { get; set; }
        public ICommand OnLoadedCommand { get; set; }
        public ICommand NopCommand { get; set; }
        private bool isShowingDeviceLidt;
        /// <summary>
        /// OnLoaded sets this before the dialog opens, so later Loaded events on this same instance
        /// skip the prompt, even while the first dialog is still up.
        /// </summary>
        private bool isPrevDevAsked;

        #endregion Public Properties

        #region Commands Methods
        private void OnShowDeviceList(object obj)
        {

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                DeviceListControl deviceListControl = new DeviceListControl();
                // SelectDeviceTextBlock is set only when the control's DataContext is a
                // ConnectionViewModel, and that same context then receives the close callback
                // below.
                if (((deviceListControl.DataContext) is ConnectionViewModel))
                {
                    (deviceListControl.DataContext as ConnectionViewModel).SelectDeviceTextBlock = true;
                }
                (deviceListControl.DataContext as ConnectionViewModel).PopUpCloseCallBack = o =>
                {
                    // The callback closes the exact control instance captured here and resets
                    // isShowingDeviceLidt.
                    MainViewModel.Instance.ClosePopup(deviceListControl);
                    isShowingDeviceLidt = false;
                };

                MainViewModel.Instance.ShowPopup(deviceListControl);
            }
            else
            {
                MessageDialog.Show(Resources.COM_UNABLE_CONNECT_WIRELESS_NETWORK_CHECK_MSG);
            }

        }

        #endregion Commands Methods
        /// <summary>
        /// The first time the screen is loaded, offers to connect again to the device stored by
        /// the last connect; the answer goes to PrevDevPopUpCallback.
        /// </summary>
        private void OnLoaded(object obj)
        {
            // A null or empty stored IP means no earlier connection is on record, so no prompt
            // appears and isPrevDevAsked stays false.
            if (!isPrevDevAsked && !string.IsNullOrEmpty(Settings.Default.PreviousConnectedDeviceIP))
            {
                isPrevDevAsked = true;
                MessageDialog.Show(string.Format(Resources.ConnectPreviousDeviceMessage, Settings.Default.PreviousConnectedDeviceName),
                    false, MessageDialogType.YesNo, PrevDevPopUpCallback);
            }
        }

        private void PrevDevPopUpCallback(MessageDialogEventArgs obj)
        {
            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    // A fresh ConnectionViewModel runs its ConnectCommand with the stored IP, and
                    // Clear is called on it as soon as Execute returns.
                    var connectionViewModel = new ConnectionViewModel();
                    connectionViewModel.ConnectCommand.Execute(Settings.Default.PreviousConnectedDeviceIP);
                    connectionViewModel.Clear();
                }
                else
                {
                    MessageDialog.Show(Resources.COM_UNABLE_CONNECT_WIRELESS_NETWORK_CHECK_MSG);
                }
            }
        }
        public override void Clear()
        {
        }
    }
}
