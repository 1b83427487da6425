/*
 * Keeps a single process-wide connection to one discovered device in two stages: an AppCore
 * connection, then an IvyCore connection, after which a TV or disc player object is built and
 * DeviceConnected is raised. Discovery events and list refreshes keep a locked list of found
 * devices, which is exposed as managed copies. Progress is driven by EventManager callbacks and
 * named thread pool work, and connectionState decides which callbacks act. Each stage has its own
 * 30-second timeout work item, which is stopped by name when that stage's reply arrives. Failures
 * funnel through ConnectionFail, which tears the connection down and reports one
 * DeviceConnectionFailed.
 */
using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace ValroVo.IvyCore.Managers
{
    public class ConnectionManager
    {
        #region Public Events

        /// <summary>
        /// Raised when an AppCore disconnect notification arrives in a connected or reconnecting
        /// state, before the teardown in Disconnect runs.
        /// </summary>
        public event EventHandler<EventArgs> AppCoreDisconnect;

        #endregion

        #region Private Fields

        /// <summary>
        /// Milliseconds each connection stage waits before its timeout work reports failure; set to
        /// 30000 in the static constructor, so 30 seconds.
        /// </summary>
        private static readonly int CONNECTION_TIMEOUT;
        /// <summary>
        /// Cancelled by OnCancel and replaced on each StartDiscovery; it is checked by the delayed
        /// device list compose.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        EventManager eventManager;

        private ThreadPoolManager threadPoolManager;
        /// <summary>
        /// State value that every connection callback checks before acting; the handlers that take
        /// connectionLock read and change it under that lock.
        /// </summary>
        private ConnectionState connectionState;
        /// <summary>
        /// The discovery entry being connected, stored by the AppCoreConnect work; its DeviceType
        /// picks the device class once IvyCore connects.
        /// </summary>
        internal TVInfo connectedDeviceAppCore;
        /// <summary>
        /// IvyCore information for the connected device, set only when ConnectDeviceWithIPAddress
        /// and GetCurrentDeviceInformation both succeed.
        /// </summary>
        public DeviceIvyInfo connectedDeviceIvy;
        /// <summary>
        /// Built once IvyCore connects; its view control is released before it is replaced on the
        /// next connection.
        /// </summary>
        public BaseDevice connectedDevice;
        #endregion Private Fields

        public DeviceInfo DeviceInfo
        {
            get
            {
                // Gives the requested device only in Connected_to_AppCore, Connected_to_IvyCore or
                // Connected; in any other state, such as Started_Connect, Reconecct or
                // Disconnected, it gives the default value.
                if (connectionState == ConnectionState.Connected_to_AppCore ||
                    connectionState == ConnectionState.Connected_to_IvyCore ||
                    connectionState == ConnectionState.Connected)
                {
                    return _deviceInfo;
                }
                else
                {
                    return default(DeviceInfo);
                }
            }
        }

        public CancellationTokenSource TokenSource
        {
            get
            {
                return _tokenSource;
            }
            private set
            {
                this._tokenSource = value;
            }
        }

        /// <summary>
        /// Created once by the static constructor; the private constructor keeps this the only
        /// instance.
        /// </summary>
        public static readonly ConnectionManager Instance;

        /// <summary>
        /// The device asked for by Connect; Connecting looks up its IP, and Disconnect clears that
        /// IP unless a reconnect is pending.
        /// </summary>
        private DeviceInfo _deviceInfo;
        /// <summary>
        /// Raw discovery entries, replaced whole by list composes and changed in place by add and
        /// delete events; after construction every access to it is under deviceListLock.
        /// </summary>
        private List<TVInfo> deviceList;
        private readonly object deviceListLock = new object();
        public List<DeviceInfo> DeviceList
        {
            get
            {
                lock (deviceListLock)
                {
                    // Returns a new list of converted entries, so callers can keep or change it
                    // without touching the shared list or holding the lock.
                    return deviceList.Select(d => d.ToManaged()).ToList();
                }
            }
        }

        #region Private Constructors

        static ConnectionManager()
        {
            ConnectionManager.CONNECTION_TIMEOUT = 30000;
            Instance = new ConnectionManager();
        }

        readonly ILog logger = Logger.GetLogger;
        private object connectionLock = new object();

        private ConnectionManager()
        {
            eventManager = EventManager.Instance;
            connectionState = ConnectionState.Disconnected;
            deviceList = new List<TVInfo>();
            _tokenSource = new CancellationTokenSource();

            threadPoolManager = new ThreadPoolManager(IvyCore.Culture, true);

            // Discovery starts as soon as the singleton is created, so the first use of Instance
            // begins the delayed list compose.
            InitializeDiscovery();
        }

        #endregion Private Constructors

        ~ConnectionManager()
        {
            // Stops discovery and all queued work, and unsubscribes from EventManager, when the
            // instance is collected.
            DeInitializeDiscovery();
        }

        #region Public Methods

        private void InitializeDiscovery()
        {
            eventManager.AppCoreDeviceConnected += EventManager_AppCoreDeviceConnected;
            eventManager.AppCoreDeviceDisconected += EventManager_AppCoreDeviceDisconected;
            // AppCore connect failures go to ConnectionErrorMessage, which only raises the failure
            // event and resets the state, without the teardown that ConnectionFail runs.
            eventManager.AppCoreDeviceConnectFail += ConnectionErrorMessage;
            StartDiscovery();
        }

        public void StartDiscovery()
        {
            eventManager.AppCore.TVAddedEvent += new IAppCore.DiscoveryEventHandler(AppCore_OnTvAdded);
            eventManager.AppCore.TVDeletedEvent += new IAppCore.DiscoveryEventHandler(AppCore_OnTvDeleted);

            eventManager.IvyCoreDeviceUpdated += eventManager_IvyCoreDeviceUpdated;

            // These three subscriptions are added on each call, and StopDiscovery removes them.
            eventManager.AppCore.StartDeviceDiscovery();

            // StopDiscovery keeps these two, so they are removed first to be added only once.
            eventManager.IvyCoreDeviceConnected -= EventManager_IvyCoreDeviceConnected;
            eventManager.TVConectionException -= ConnectionFail;
            eventManager.IvyCoreDeviceConnected += EventManager_IvyCoreDeviceConnected;
            eventManager.TVConectionException += ConnectionFail;

            // A token cancelled by OnCancel would end every later compose at once.
            TokenSource = new CancellationTokenSource();
            // Run a task to compose an aggregated deviceList
            threadPoolManager.AddAsyncWork(() =>
            {
                // Waits 30 × 100 ms, about three seconds, for discovery to find devices, checking
                // the token every 100 ms so that OnCancel ends the work within one step and leaves
                // the list unreplaced.
                for (int i = 0; i < 30; i++)
                {
                    Thread.Sleep(100);
                    if (_tokenSource.Token.IsCancellationRequested)
                        return;
                }

                lock (deviceListLock)
                {
                    // The field is replaced, not filled, so the lock is taken on deviceListLock,
                    // which every reader and writer of the field shares.
                    deviceList = eventManager.AppCore.GetTVList();
                }
                // Raised after the lock is released, so subscribers run without holding it.
                if (DeviceListChanged != null)
                    DeviceListChanged();
            }, "DeviceListCompose");

            try
            {
                // Failures to start the compose are logged and not rethrown; the AppCore discovery
                // and the subscriptions above stay in place.
                threadPoolManager.RunByName("DeviceListCompose");
            }
            catch (OperationCanceledException ex)
            {
                logger.Error("Canceletion exception", ex);
            }
            catch (Exception ex)
            {
                logger.Error("Start discovery failed", ex);
            }
        }

        public void StopDiscovery()
        {
            // Stops every queued work item, including any connection and timeout items, not only
            // the list compose.
            threadPoolManager.StopAll();
            eventManager.AppCore.StopDeviceDiscovery();
            // A new delegate with the same target and method compares equal, so these fresh
            // instances remove the ones added in StartDiscovery. IvyCoreDeviceConnected and
            // TVConectionException stay subscribed.
            eventManager.AppCore.TVAddedEvent -= new IAppCore.DiscoveryEventHandler(AppCore_OnTvAdded);
            eventManager.AppCore.TVDeletedEvent -= new IAppCore.DiscoveryEventHandler(AppCore_OnTvDeleted);
            eventManager.IvyCoreDeviceUpdated -= eventManager_IvyCoreDeviceUpdated;
        }

        public void Connect(DeviceInfo device)
        {
            logger.Debug("Try to connect");
            // Only Connected and Connected_to_AppCore take the reconnect path; any other state,
            // Connected_to_IvyCore included, starts a fresh connect with no teardown first.
            if (connectionState == ConnectionState.Connected ||
                connectionState == ConnectionState.Connected_to_AppCore)
            {
                logger.Debug("Start reconnect");
                // Same IP: nothing is torn down, and DeviceConnected is raised again at once.
                if (_deviceInfo.IP == device.IP)
                {
                    logger.Debug("Try to reconnect to the same TV");
                    if (DeviceConnected != null)
                        DeviceConnected();
                    return;
                }

                logger.Debug("connectionState equal Connected. Try to disconnected");
                _deviceInfo = device;
                // Reconecct makes the teardown keep _deviceInfo and skip the failure event,
                // leaving the state at Startted_Disconnect. The connect to the new device then
                // starts on the next AppCore disconnect notification or Disconnect call, through
                // the first branch of Disconnect.
                connectionState = ConnectionState.Reconecct;
                EventManager_AppCoreDeviceDisconected();

                return;
            }

            _deviceInfo = device;
            connectionState = ConnectionState.Started_Connect;
            Connecting();
        }

        private void Connecting()
        {
            logger.Debug("Starting connect");
            TVInfo tv;
            lock (deviceListLock)
            {
                tv = deviceList.FirstOrDefault(tvInfo => tvInfo.IP == _deviceInfo.IP);
            }

            // A lookup result with a null or empty IP means the device is not in the discovery
            // list; the failure event carries the requested IP, and no teardown is done.
            if (String.IsNullOrEmpty(tv.IP))
            {
                ConnectionErrorMessage(this, new ConnectionFailEventArgs(
                    String.Format(Resources.CannotFindDevice, _deviceInfo.IP)));
                connectionState = ConnectionState.Disconnected;
                return;
            }

            ConnectToAppCore(tv);
        }

        public void Disconnect()
        {
            logger.Debug("Device is disconnecting");
            lock (connectionLock)
            {
                // Resumes a pending reconnect: the state moves to Started_Connect and the stored
                // device is connected, and the block below then skips because of that state.
                if (connectionState == ConnectionState.Startted_Disconnect)
                {
                    connectionState = ConnectionState.Started_Connect;
                    Connecting();
                    logger.Debug("Device disconnected");
                }

                // Teardown runs for any state except Disconnected, Startted_Disconnect and
                // Started_Connect, so a disconnect during the AppCore stage does nothing.
                if (connectionState != ConnectionState.Disconnected &&
                    connectionState != ConnectionState.Startted_Disconnect &&
                    connectionState != ConnectionState.Started_Connect
                    )
                {
                    eventManager.AppCore.Disconnect();

                    eventManager.AppCore.RefreshUPnP();
                    ICIvyManager.GetIvyFactory().GetDeviceList().DisconnectDevice();

                    // Reconecct keeps the new target's IP for the coming reconnect; otherwise the
                    // IP is cleared and listeners are told to refresh the list.
                    if (connectionState != ConnectionState.Reconecct)
                    {
                        _deviceInfo.IP = String.Empty;
                        if (DeviceListChanged != null)
                            DeviceListChanged();
                    }

                    if (DeviceConnectionFailed != null)
                    {
                        // Connect_Failed is skipped because ConnectionFail raises its own event
                        // with a specific message, and Reconecct is not a failure. Every other
                        // teardown, including an explicit Disconnect from a connected state,
                        // reports the generic network failure here.
                        if (connectionState != ConnectionState.Connect_Failed &&
                        connectionState != ConnectionState.Reconecct)
                        {
                            DeviceConnectionFailed(this,
                                new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
                        }
                    }
                    // Example: a Connect to a new IP while Connected ends here in
                    // Startted_Disconnect; a plain teardown from Connected ends in Disconnected.
                    if (connectionState == ConnectionState.Reconecct)
                    {
                        connectionState = ConnectionState.Startted_Disconnect;
                    }
                    else
                    {
                        connectionState = ConnectionState.Disconnected;
                        logger.Debug("Device disconnected");
                    }
                }

                return;
            }


        }

        #endregion Public Methods


        #region Event Handlers

        public event DeviceEvent DeviceListChanged;
        public event DeviceEvent DeviceConnected;
        public event EventHandler<ConnectionFailEventArgs> DeviceConnectionFailed;

        #endregion Event Handlers

        private void DeInitializeDiscovery()
        {
            StopDiscovery();

            // Also removes the two handlers that StopDiscovery leaves subscribed.
            eventManager.AppCoreDeviceConnected -= EventManager_AppCoreDeviceConnected;
            eventManager.AppCoreDeviceDisconected -= EventManager_AppCoreDeviceDisconected;
            eventManager.IvyCoreDeviceConnected -= EventManager_IvyCoreDeviceConnected;
            eventManager.TVConectionException -= ConnectionFail;
            eventManager.AppCoreDeviceConnectFail -= ConnectionErrorMessage;
        }

        private void ConnectToAppCore(TVInfo tvConnection)
        {
            try
            {
                threadPoolManager.AddAsyncWork(() =>
                {
                    logger.Debug("Send AppCore connect request");
                    // Stored before the request so that EventManager_AppCoreDeviceConnected can
                    // pass it to the IvyCore stage when the reply arrives.
                    connectedDeviceAppCore = tvConnection;
                    eventManager.AppCore.Connect(tvConnection);
                    logger.Debug("AppCore connected request was sending");
                }, "AppCoreConnect", null, null,
                (workName, ex) =>
                {
                    // Runs when the connect work throws; ConnectionFail ignores it if the state is
                    // already Disconnected.
                    logger.Error(workName, ex);
                    ConnectionFail(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
                }
                );

                threadPoolManager.AddAsyncWork(() =>
                {
                    // After 30 s this stops the pending connect and fails the attempt; a timely
                    // AppCore reply stops this item by name first.
                    Thread.Sleep(CONNECTION_TIMEOUT);
                    threadPoolManager.StopByName("AppCoreConnect");
                    logger.Error("AppCore connected request was aborted after 30 sec");
                    ConnectionFail(this, new ConnectionFailEventArgs(String.Format(CultureInfo.CurrentCulture, Resources.ConnectionTimeout)));
                }, "AppCoreConnectTimeOut");

                // The timeout starts before the connect request, so it is already counting if the
                // request blocks.
                threadPoolManager.RunByName("AppCoreConnectTimeOut");
                threadPoolManager.RunByName("AppCoreConnect");
            }
            catch (Exception ex)
            {
                // Covers failures while queuing or starting the two items.
                logger.Error("appCore connected was failed ", ex);
                ConnectionFail(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
            }
        }

        private void ConnectToIvyCoreFail(string message)
        {
            // Stopping the timeout first keeps it from raising a second failure 30 s later.
            threadPoolManager.StopByName("IvyCoreConnectTimeOut");
            ConnectionFail(this, new ConnectionFailEventArgs(message));
        }

        /// <summary>
        /// Connect to ivycore asynchronous
        /// </summary>
        /// <returns>false if the connection failed</returns>
        private bool ConnectToIvyCore(TVInfo tvConnection)
        {
            logger.Debug("Send ConnectToIvyCore request");
            threadPoolManager.AddAsyncWork(() =>
            {
                Thread.Sleep(CONNECTION_TIMEOUT);
                ConnectionFail(this, new ConnectionFailEventArgs(Resources.ConnectionTimeout));
                logger.Error("IvyCore connected request was aborted after 30 sec");
            }, "IvyCoreConnectTimeOut");

            ICDeviceList ivyDevices = ICIvyManager.GetIvyFactory().GetDeviceList();

            logger.Debug("ConnectToIvyCore_GetCachedDeviceList Start");
            ICDevice[] devItems;
            // The cached list itself is not used; only a failed read ends the attempt.
            if (!ivyDevices.GetCachedDeviceList(out devItems))
            {
                logger.Error("ConnectToIvyCore Error ivyDevices.GetCachedDeviceList");
                ConnectToIvyCoreFail("Connection fail!");
                return false;
            }

            // Queued above but started only here, so the early failure path never runs it.
            threadPoolManager.RunByName("IvyCoreConnectTimeOut");
            logger.Debug("ConnectToIvyCore_ConnectDevice Start");
            if (!ivyDevices.ConnectDeviceWithIPAddress(tvConnection.IP))
            {
                logger.Error("ConnectToIvyCore Error 2 End");
                var err = ICIvyManager.GetLastErrorMessage();
                logger.Error("Error: " + err.GetDescription());
                // NOTOK_NotSupport is treated as a device that lacks IvyCore support: the
                // connection completes at the AppCore level instead of failing.
                if (err.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_NotSupport)
                {
                    connectionState = ConnectionState.Connected_to_AppCore;
                    _deviceInfo.SupportedIvyCore = false;
                    EventManager_IvyCoreDeviceConnected();
                    return true;
                }

                logger.Error("ConnectToIvyCore Error ivyDevices.ConnectDeviceWithIPAddress");
                ConnectToIvyCoreFail("Connection fail!");
                return false;
            }
            ICDeviceInfo ivyDevice;
            if (!ivyDevices.GetCurrentDeviceInformation(out ivyDevice))
            {
                ConnectToIvyCoreFail("Connection fail! Device doesn't reply");
                return false;
            }

            connectedDeviceIvy = ivyDevice.ToManaged();
            _deviceInfo.SupportedIvyCore = true;
            // The state stays Connected_to_IvyCore until EventManager raises
            // IvyCoreDeviceConnected, whose handler builds the device and moves to Connected.
            connectionState = ConnectionState.Connected_to_IvyCore;

            logger.Debug("ConnectToIvyCore request was sending");
            return true;
        }

        #region IvyCore Event Handler methods

        protected void AppCore_OnTvAdded(IAppCore sender, DiscoveryEventArgs args)
        {
            lock (deviceListLock)
            {
                // Contains uses TVInfo equality, so a repeated announcement of an equal entry is
                // not added twice.
                if (!deviceList.Contains(args.TV))
                {
                    deviceList.Add(args.TV);
                }
            }

            if (DeviceListChanged != null)
                DeviceListChanged();
        }

        protected void AppCore_OnTvDeleted(IAppCore sender, DiscoveryEventArgs args)
        {
            lock (deviceListLock)
            {
                // Remove does nothing when the entry is absent, but DeviceListChanged is still
                // raised.
                deviceList.Remove(args.TV);
            }

            if (DeviceListChanged != null)
                DeviceListChanged();
        }

        private void EventManager_AppCoreDeviceConnected()
        {
            // Only Started_Connect acts, so a reply that arrives after a timeout or failure, when
            // the state is Disconnected, is ignored.
            if (connectionState == ConnectionState.Started_Connect)
            {
                threadPoolManager.StopByName("AppCoreConnectTimeOut");
                logger.Debug("Recive replay about AppCore connect request");
                connectionState = ConnectionState.Connected_to_AppCore;
                try
                {
                    // The returned flag is not read here; its failures reach listeners through
                    // ConnectionFail.
                    ConnectToIvyCore(connectedDeviceAppCore);
                }
                catch (Exception ex)
                {
                    logger.Error("Connect to IvyCore was failed", ex);
                    // A throw from the IvyCore stage tears down through Disconnect, which in
                    // Connected_to_AppCore also raises the generic network failure event.
                    Disconnect();
                }
            }
        }

        private void EventManager_AppCoreDeviceDisconected()
        {
            // connectionLock is a Monitor lock, so the nested Disconnect and ConnectionFail calls
            // on this thread re-enter it without blocking.
            lock (connectionLock)
            {
                // Startted_Disconnect is included so that the notification following a reconnect
                // teardown resumes the connect inside Disconnect.
                if (connectionState == ConnectionState.Reconecct ||
                    connectionState == ConnectionState.Connected ||
                    connectionState == ConnectionState.Startted_Disconnect ||
                    connectionState == ConnectionState.Connected_to_AppCore ||
                    connectionState == ConnectionState.Connected_to_IvyCore)
                {
                    if (AppCoreDisconnect != null)
                        AppCoreDisconnect(this, new EventArgs());
                    eventManager.AppCore.RefreshUPnP();
                    logger.Debug("Start AppCore disconnect");
                    Disconnect();
                }
            }
        }

        private void EventManager_IvyCoreDeviceConnected()
        {
            lock (connectionLock)
            {
                // Connected_to_IvyCore comes from a normal IvyCore connect; Connected_to_AppCore
                // comes from ConnectToIvyCore calling this directly for a device without IvyCore
                // support.
                if (connectionState == ConnectionState.Connected_to_AppCore ||
                connectionState == ConnectionState.Connected_to_IvyCore)
                {
                    logger.Debug("Recive replay about IvyCore connect request");
                    // Stops the 30 s timeout queued by ConnectToIvyCore.
                    threadPoolManager.StopByName("IvyCoreConnectTimeOut");
                    try
                    {
                        var ivyDevices = ICIvyManager.GetIvyFactory().GetDeviceList();
                        ICDeviceInfo ivyDevice;
                        ivyDevices.GetCurrentDeviceInformation(out ivyDevice);

                        // The previous device's view control stops following the events.
                        if (connectedDevice != null && connectedDevice.ViewManager != null)
                            connectedDevice.ViewManager.viewControl.Release();
                        // Device type 0 is built as a TV and 1 as a disc player; any other value
                        // leaves connectedDevice null, which the catch turns into a connection
                        // failure.
                        if (connectedDeviceAppCore.DeviceType == 0) //TV
                            connectedDevice = new DeviceTV(_deviceInfo.SupportedIvyCore);
                        else if (connectedDeviceAppCore.DeviceType == 1) // BD
                            connectedDevice = new DeviceBDP(_deviceInfo.SupportedIvyCore);
                        else
                            connectedDevice = null;
                        // The info is read, updated and assigned back, so the flag ends up in the
                        // device's stored info.
                        var connectedDeviceInfo = connectedDevice.DeviceInfo;
                        connectedDeviceInfo.SupportedIvyCore = _deviceInfo.SupportedIvyCore;
                        connectedDevice.DeviceInfo = connectedDeviceInfo;
                        // The IvyCore stage is done, so the DeviceInfo property keeps returning
                        // the device.
                        connectionState = ConnectionState.Connected;
                        if (DeviceConnected != null)
                            DeviceConnected();

                        logger.Debug("IvyCore Connected");
                    }
                    catch (Exception ex)
                    {
                        logger.Error("appCore connected was failed ", ex);
                        ConnectionFail(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
                    }
                }
            }
        }

        #endregion IvyCore Event Handler methods

        private void ConnectionErrorMessage(object sender, ConnectionFailEventArgs args)
        {
            lock (connectionLock)
            {
                // Reports once and resets to Disconnected; a repeat call in Disconnected does
                // nothing.
                if (connectionState != ConnectionState.Disconnected)
                {
                    if (DeviceConnectionFailed != null)
                    {
                        DeviceConnectionFailed(sender, args);
                    }
                    connectionState = ConnectionState.Disconnected;
                }
            }
        }

        private void ConnectionFail(object sender, ConnectionFailEventArgs args)
        {
            lock (connectionLock)
            {
                if (connectionState != ConnectionState.Disconnected)
                {
                    // Connect_Failed lets Disconnect tear down and clear the IP while suppressing
                    // its generic event, so listeners get one failure with the specific message.
                    // Example: the AppCore timeout in Started_Connect gives Connect_Failed, then
                    // teardown and Disconnected, then one ConnectionTimeout event; a second fail
                    // call then sees Disconnected and returns.
                    connectionState = ConnectionState.Connect_Failed;
                    Disconnect();
                    if (DeviceConnectionFailed != null)
                    {
                        DeviceConnectionFailed(this, args);
                    }
                    connectionState = ConnectionState.Disconnected;
                }
            }
        }
        public void OnCancel()
        {
            logger.Debug("Connection was canceled");
            // In this class only the delayed list compose checks this token; connection work is
            // not stopped by it, and the next StartDiscovery replaces the cancelled source.
            _tokenSource.Cancel();
        }


        public void eventManager_IvyCoreDeviceUpdated()
        {
            // Removes the previous refresh item first so that the name can be reused; unlike the
            // discovery compose, this refresh runs at once, with no delay and no cancellation
            // check.
            threadPoolManager.RemoveByName("IvyCoreDeviceUpdated");
            // Run a task to compose an aggregated deviceList
            threadPoolManager.AddAsyncWork(() =>
            {
                lock (deviceListLock)
                {
                    deviceList = eventManager.AppCore.GetTVList();
                }
                if (DeviceListChanged != null)
                    DeviceListChanged();
            }, "IvyCoreDeviceUpdated");

            try
            {
                threadPoolManager.RunByName("IvyCoreDeviceUpdated");
            }
            catch (OperationCanceledException ex)
            {
                logger.Error("Canceletion exception", ex);
            }
            catch (Exception ex)
            {
                // Start failures are logged and not rethrown, so the current list stays as it was.
                logger.Error("Start discovery failed", ex);
            }
        }

        private void SetCulture(string culture)
        {
        }
    }
}
