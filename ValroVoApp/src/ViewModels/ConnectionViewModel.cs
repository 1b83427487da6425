using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// View model of the device list (DataContext of DeviceListControl): the discovered devices and
    /// the connect command. A successful connect is remembered in the settings and closes the
    /// popup; a failed one shows the core's message.
    /// </summary>
    public class ConnectionViewModel : BaseViewModel
    {
        #region Private Fields
        private ConnectionManager connectionManager;
        private List<DeviceInfo> deviceList;
        private bool selectDeviceTextBlock;
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Subscribes to the connection manager; Clear unsubscribes.
        /// </summary>
        public ConnectionViewModel()
        {
            connectionManager = ConnectionManager.Instance;
            ConnectCommand = new Command(OnConnect);

            connectionManager.DeviceListChanged += ConnectionManager_DeviceListChanged;
            connectionManager.DeviceConnected += ConnectionManager_DeviceConnected;
            connectionManager.DeviceConnectionFailed += ConnectionManager_DeviceConnectionFailed;

            DeviceList = connectionManager.DeviceList;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// A copy of the manager's list, replaced whole on every DeviceListChanged.
        /// </summary>
        public List<DeviceInfo> DeviceList
        {
            get { return deviceList; }
            set { deviceList = value; RisePropertyChanged("DeviceList"); }
        }

        /// <summary>
        /// Shows the "select a device" text of the list.
        /// </summary>
        public bool SelectDeviceTextBlock
        {
            get { return selectDeviceTextBlock; }
            set { selectDeviceTextBlock = value; RisePropertyChanged("SelectDeviceTextBlock"); }
        }

        /// <summary>
        /// Closes the popup that shows this list; called after a successful connect.
        /// </summary>
        public Action<object> PopUpCloseCallBack { get; set; }

        public ICommand ConnectCommand { get; private set; }

        #endregion Public Properties

        #region Commands Methods

        /// <summary>
        /// obj is a DeviceInfo from the list or an IP string (the previous device). An IP that is
        /// not in the list is still passed on: the manager then reports that it cannot find the
        /// device.
        /// </summary>
        private void OnConnect(object obj)
        {
            DeviceInfo device;
            if (obj is DeviceInfo)
            {
                device = (DeviceInfo)obj;
            }
            else if (obj is string)
            {
                string ip = (string)obj;
                device = connectionManager.DeviceList.FirstOrDefault(d => d.IP == ip);
                device.IP = ip;
            }
            else
            {
                return;
            }

            // Hidden by MainViewModel when the manager reports the connect or its failure.
            MainViewModel.Instance.LoadingRise();
            connectionManager.Connect(device);
        }

        #endregion Commands Methods

        #region Event Handlers

        private void ConnectionManager_DeviceListChanged()
        {
            DeviceList = connectionManager.DeviceList;
        }

        /// <summary>
        /// Raised on a core thread; the settings and the popup are handled on the UI thread.
        /// </summary>
        private void ConnectionManager_DeviceConnected()
        {
            MainDispatcher.BeginInvoke((Action)(() =>
            {
                DeviceInfo device = connectionManager.connectedDevice.DeviceInfo;
                Settings.Default.PreviousConnectedDeviceIP = device.IP;
                Settings.Default.PreviousConnectedDeviceName = device.Name;
                Settings.Default.PreviousConnectedDeviceMac = device.MAC;
                Settings.Default.Save();

                if (PopUpCloseCallBack != null)
                    PopUpCloseCallBack(this);
            }));
        }

        /// <summary>
        /// The list stays open so another device can be chosen.
        /// </summary>
        private void ConnectionManager_DeviceConnectionFailed(object sender, ConnectionFailEventArgs e)
        {
            MainDispatcher.BeginInvoke((Action)(() => MessageDialog.Show(e.Message)));
        }

        #endregion Event Handlers

        public override void Clear()
        {
            connectionManager.DeviceListChanged -= ConnectionManager_DeviceListChanged;
            connectionManager.DeviceConnected -= ConnectionManager_DeviceConnected;
            connectionManager.DeviceConnectionFailed -= ConnectionManager_DeviceConnectionFailed;
        }
    }
}
