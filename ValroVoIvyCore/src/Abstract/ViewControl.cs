/*
 * Drives a second video view (dual, forced, clone or external-source) beside the main TV picture
 * through a native view-control bridge. It also keeps cached copies of the main channel and
 * source, the second channel and the last banner config. Each bridge call returns a bool, and on
 * false the code reads the bridge's last error and maps its code to a StartViewState, a null
 * result or an IvyCoreException; some codes lead to a retry in another view mode. The constructor
 * attaches handlers to EventManager, and those handlers refresh the caches and re-raise the change
 * through this class's own events. StartDualView and StartCloneView set the display area and DRM
 * type and then start the view, while Errors handles failed channel or source switches on the
 * second view and may call StartDualView again. Release must be called when the device is
 * replaced, so that the handlers are detached.
 */
using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System;

namespace ValroVo.IvyCore.Abstract
{
    /// <summary>
    /// One instance holds the bridge objects of one device and the DRM flags it was built with. The
    /// current* fields, isVideoAccess and Url are set here but are not private, so they can be read
    /// from outside without any event.
    /// </summary>
    internal class ViewControl
    {
        #region Fields (18) 

        protected readonly ILog logger = Logger.GetLogger;
        /// <summary>
        /// Set by SetMainChannel after a successful switch and by UpdateMainConfig. It is null when
        /// the bridge reports an empty channel list.
        /// </summary>
        internal ICChannel currentMainChannel;
        /// <summary>
        /// Set by SetSecontChannel even when the switch fails. UpdateSecondConfig then overwrites
        /// it only when the banner shows a TV source with a channel.
        /// </summary>
        internal ICChannel currentSecondChannel;
        /// <summary>
        /// Replaced by UpdateMainConfig, which leaves it null when GetMainSource returns false
        /// (invalid source type, empty channel list or other mode).
        /// </summary>
        internal ICSource currentMainSource;
        /// <summary>
        /// Reset to true at the start of every view attempt and by Errors. It becomes false only in
        /// ViewDisconnectPriority, when the bridge reports a low-priority refusal.
        /// </summary>
        internal bool isVideoAccess;
        /// <summary>
        /// Last config read by UpdateSecondConfig from the bridge's banner information, kept
        /// whatever source type it shows.
        /// </summary>
        internal ICViewConfig currentViewConfig;
        /// <summary>
        /// View URL returned by the last successful StartView or StartCloneView call. A failed
        /// start or StopView leaves the old value in place.
        /// </summary>
        public string Url;
        /// <summary>
        /// Backing delegates for the five public events below. Each is raised only from inside this
        /// class, after a null check.
        /// </summary>
        private DeviceEvent _MainConfigUpdated;
        private DeviceEvent _ConfigUpdated;
        private DeviceEvent _ViewLowtPriority;
        private DeviceEvent _AVOffSuccess;
        private DeviceEventWithParam _AVOffFailed;
        /// <summary>
        /// Flag set given at construction. Every start path picks HDCP if that bit is present,
        /// otherwise PRIVATE, and refuses to start with neither.
        /// </summary>
        private DRMType drmType;
        /// <summary>
        /// True only until the first SetSecontChannel call. It is cleared before the start is
        /// attempted, so a failed first start is not retried by later calls.
        /// </summary>
        private bool isFirstStart;
        private ICViewControl viewControl;
        private ICDeviceCommonControl deviceCommonControl;
        private ICChannelList channelList;
        /// <summary>
        /// The field shares its name with its type. C# resolves EventManager.X to the static member
        /// or nested delegate type when one exists, and to this field otherwise.
        /// </summary>
        private EventManager EventManager;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// The bridge objects are stored without checks. Every later method uses them directly, so
        /// none of them may be null.
        /// </summary>
        public ViewControl(ICViewControl _viewControl, ICDeviceCommonControl _deviceCommonControl, ICChannelList _channelList, DRMType _drmType)
        {
            
            drmType = _drmType;
            viewControl = _viewControl;
            deviceCommonControl = _deviceCommonControl;
            channelList = _channelList;
            isVideoAccess = true;
            isFirstStart = true;
            // Instance is looked up on the type here because of the shared name; the field keeps
            // the same singleton for Release.
            EventManager = EventManager.Instance;
            // These handlers are added to the EventManager singleton. The singleton keeps this
            // object reachable through them, so the finalizer that removes them does not run while
            // they stay attached; Release removes them when the device is replaced.
            EventManager.MainConfigUpdate += new EventManager.IvyCoreEvent(UpdateMainConfig);
            EventManager.SecondConfigUpdate += new EventManager.IvyCoreEvent(UpdateSecondConfig);
            EventManager.ViewDisconnectPriority += new EventManager.IvyCoreEvent(ViewDisconnectPriority);
            EventManager.AVOffFailed += new EventManager.IvyCoreEventWithParam(EventManager_AVOffFailed);
            EventManager.AVOffSuccess += new EventManager.IvyCoreEvent(EventManager_AVOffSuccess);
        }

        #endregion Constructors 

        #region Destructors (1) 

        ~ViewControl()
        {
            Release();
        }

        /// <summary>
        /// Each removal builds a new delegate from the same target and method. Delegate equality
        /// matches these, so the handlers added in the constructor are removed, and a replaced
        /// device's control no longer reacts to events and can be collected.
        /// </summary>
        internal void Release()
        {
            EventManager.MainConfigUpdate -= new EventManager.IvyCoreEvent(UpdateMainConfig);
            EventManager.SecondConfigUpdate -= new EventManager.IvyCoreEvent(UpdateSecondConfig);
            EventManager.ViewDisconnectPriority -= new EventManager.IvyCoreEvent(ViewDisconnectPriority);
            EventManager.AVOffFailed -= new EventManager.IvyCoreEventWithParam(EventManager_AVOffFailed);
            EventManager.AVOffSuccess -= new EventManager.IvyCoreEvent(EventManager_AVOffSuccess);
        }

        #endregion Destructors 

        #region Methods 

        /// <summary>
        /// Lock-free accessor: a snapshot of the list is combined with the new handler, and
        /// CompareExchange stores the result only if the field still holds the snapshot. Otherwise
        /// the loop retries with the value another thread wrote.
        /// </summary>
        public event DeviceEvent AVOffSuccess
        {
            add
            {
                DeviceEvent currentEvent = _AVOffSuccess;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    // Delegate.Combine with a null list returns the handler itself, so the first
                    // subscriber becomes the whole list.
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Combine(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _AVOffSuccess, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
            remove
            {
                DeviceEvent currentEvent = _AVOffSuccess;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    // Delegate.Remove returns null once the last handler is gone. Removing a
                    // handler that was never added returns the list unchanged, and the swap then
                    // succeeds trivially.
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Remove(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _AVOffSuccess, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as AVOffSuccess, for the handler type that carries an
        /// ExceptionCategory.
        /// </summary>
        public event DeviceEventWithParam AVOffFailed
        {
            add
            {
                DeviceEventWithParam currentEvent = _AVOffFailed;
                DeviceEventWithParam expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEventWithParam combinedEvent = (DeviceEventWithParam)Delegate.Combine(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _AVOffFailed, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
            remove
            {
                DeviceEventWithParam currentEvent = _AVOffFailed;
                DeviceEventWithParam expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEventWithParam combinedEvent = (DeviceEventWithParam)Delegate.Remove(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _AVOffFailed, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
        }

        /// <summary>
        /// Событие, возникающее при обновлении конфигурации Pip окна
        /// </summary>
        public event DeviceEvent ConfigUpdated
        {
            // Same compare-and-swap loop: retried until no other thread has replaced
            // _ConfigUpdated between the read and the swap.
            add
            {
                DeviceEvent currentEvent = _ConfigUpdated;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Combine(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _ConfigUpdated, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
            // Removal is retried the same way. The result becomes null when the last handler is
            // removed.
            remove
            {
                DeviceEvent currentEvent = _ConfigUpdated;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Remove(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _ConfigUpdated, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
        }

        /// <summary>
        /// Событие, возникающее при смене главного источника или канала
        /// </summary>
        public event DeviceEvent MainConfigUpdated
        {
            // Compare-and-swap add for the event raised at the end of UpdateMainConfig.
            add
            {
                DeviceEvent currentEvent = _MainConfigUpdated;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Combine(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _MainConfigUpdated, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
            // Compare-and-swap removal for _MainConfigUpdated.
            remove
            {
                DeviceEvent currentEvent = _MainConfigUpdated;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Remove(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _MainConfigUpdated, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
        }

        /// <summary>
        /// Событие, возникающее при потере SID и TV, который транслировал видео
        /// </summary>
        public event DeviceEvent ViewLowtPriority
        {
            // Compare-and-swap add for the event raised by ViewDisconnectPriority.
            add
            {
                DeviceEvent currentEvent = _ViewLowtPriority;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Combine(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _ViewLowtPriority, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
            // Compare-and-swap removal for _ViewLowtPriority.
            remove
            {
                DeviceEvent currentEvent = _ViewLowtPriority;
                DeviceEvent expectedEvent;

                do
                {
                    expectedEvent = currentEvent;
                    DeviceEvent combinedEvent = (DeviceEvent)Delegate.Remove(expectedEvent, value);
                    currentEvent = System.Threading.Interlocked.CompareExchange(ref _ViewLowtPriority, combinedEvent, expectedEvent);
                }
                while (currentEvent != expectedEvent);
            }
        }

        /// <summary>
        /// Переключение следующего канала
        /// </summary>
        /// <returns></returns>
        internal StartViewState ChannelUp()
        {
            // The bridge is put into second-TV mode before the step, so the step is made in that
            // mode.
            viewControl.SetViewMode(ViewMode.VIEWMODE_SECOND_TV_VIEW);
            ICChannel newChannel;
            // newChannel comes back from the bridge and is handed to Errors on failure, where a
            // restart or a forced or clone view may use it.
            if (!viewControl.SetNextChannelReturnChannel(out newChannel))
            {
                return Errors(newChannel);
            }
            // Only a successful step refreshes the banner cache and raises ConfigUpdated. A
            // failure returns Errors' result without that refresh.
            UpdateSecondConfig();
            return StartViewState.StartDualViewSucces;
        }

        /// <summary>
        /// Переключение предыдущего канала
        /// </summary>
        /// <returns></returns>
        internal StartViewState ChannelDown()
        {
            viewControl.SetViewMode(ViewMode.VIEWMODE_SECOND_TV_VIEW);
            ICChannel newChannel;
            if (!viewControl.SetPreviousChannelReturnChannel(out newChannel))
            {   
                return Errors(newChannel);
            }
            UpdateSecondConfig();
            return StartViewState.StartDualViewSucces;
        }

        /// <summary>
        /// Обработка ошибки переключения второго окна
        /// </summary>
        /// <param name="newChannel"></param>
        /// <returns></returns>
        private StartViewState Errors(ICChannel newChannel)
        {
            // Reset first, so the only path that leaves it false is the low-priority branch just
            // below.
            isVideoAccess = true;
            // The bridge keeps only its last error, so this must be read before any other bridge
            // call. Callers invoke Errors right after the failing call.
            ICIvyError error = ICIvyManager.GetLastErrorMessage();
            logger.Debug("Error StartDualView " + error.GetDescription());

            // The TV refused the view for priority reasons. ViewDisconnectPriority clears
            // isVideoAccess and raises ViewLowtPriority.
            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_LowPriority)
            {
                ViewDisconnectPriority();
                return StartViewState.StartViewFailed;
            }

            // No view is running, so a fresh normal dual view is started on the channel.
            // StartDualView applies its own fallbacks and does not call Errors, so this cannot
            // loop.
            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_NotStreaming)
            {
                ICViewConfig restartConfig = new ICViewConfig();
                restartConfig.channelPtr = newChannel;
                restartConfig.viewMode = ViewMode.VIEWMODE_SECOND_TV_VIEW;
                restartConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
                return StartDualView(restartConfig);
            }

            // The bridge asks for a forced second view. If that is refused with UseCloneView, the
            // clone view is tried next.
            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseForced)
            {
                viewControl.SetViewMode(ViewMode.VIEWMODE_FORCED_SECOND_TV_VIEW);
                ICViewConfig pipConfig = new ICViewConfig();
                // HDCP is preferred when both bits are set in drmType, then PRIVATE. With
                // neither bit set the view is not started at all.
                if ((drmType & DRMType.DRMTYPE_HDCP) == DRMType.DRMTYPE_HDCP)
                {
                    pipConfig.drmType = DRMType.DRMTYPE_HDCP;
                }
                else if ((drmType & DRMType.DRMTYPE_PRIVATE) == DRMType.DRMTYPE_PRIVATE)
                {
                    pipConfig.drmType = DRMType.DRMTYPE_PRIVATE;
                }
                else
                {
                    return StartViewState.StartViewFailed;
                }

                // From SetSecontSource the channel is null, and channelPtr then keeps its default.
                if (newChannel != null)
                    pipConfig.channelPtr = newChannel;
                pipConfig.viewMode = ViewMode.VIEWMODE_FORCED_SECOND_TV_VIEW;
                pipConfig.forceView = ForceViewType.FORCEVIEW_FORCED;

                // On success pipConfig holds what the bridge returned, including the viewURL
                // stored below.
                if (!viewControl.StartView(out pipConfig))
                {
                    error = ICIvyManager.GetLastErrorMessage();
                    // Example: drmType = HDCP|PRIVATE, the switch fails with UseForced, and the
                    // forced start fails with UseCloneView. The clone view then starts with HDCP,
                    // Url takes its URL and StartCloneViewSucces is returned.
                    if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseCloneView)
                    {
                        viewControl.SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);
                        pipConfig.viewMode = ViewMode.VIEWMODE_CLONE_VIEW;
                        pipConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
                        if (!viewControl.StartCloneView(out pipConfig))
                        {
                            error = ICIvyManager.GetLastErrorMessage();
                            logger.Debug("Failed StartCloneView " + error.GetDescription());
                            return StartViewState.StartViewFailed;
                        }
                        Url = pipConfig.viewURL;
                        logger.Debug("Succes StartCloneView");
                        return StartViewState.StartCloneViewSucces;
                    }
                    // The source is held by something else, which the caller gets as its own state
                    // rather than a plain failure.
                    if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_SourceConflict)
                    {
                        error = ICIvyManager.GetLastErrorMessage();
                        logger.Debug("Failed StartDualView " + error.GetDescription());
                        return StartViewState.SourceConflict;
                    }
                    // Any other code from the forced start ends as StartViewFailed, without a log
                    // line.
                    return StartViewState.StartViewFailed;
                }
                Url = pipConfig.viewURL;
                logger.Debug("Succes StartDualView");
                return StartViewState.StartDualViewSucces;
            }

            // Clone view requested directly: the forced step is skipped and a normal clone view is
            // started on the channel.
            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseCloneView)
            {
                viewControl.SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);
                ICViewConfig cloneConfig = new ICViewConfig();
                if ((drmType & DRMType.DRMTYPE_HDCP) == DRMType.DRMTYPE_HDCP)
                {
                    cloneConfig.drmType = DRMType.DRMTYPE_HDCP;
                }
                else if ((drmType & DRMType.DRMTYPE_PRIVATE) == DRMType.DRMTYPE_PRIVATE)
                {
                    cloneConfig.drmType = DRMType.DRMTYPE_PRIVATE;
                }
                else
                {
                    return StartViewState.StartViewFailed;
                }

                // Left unset for a null channel, as in the forced branch.
                if (newChannel != null)
                    cloneConfig.channelPtr = newChannel;
                cloneConfig.viewMode = ViewMode.VIEWMODE_CLONE_VIEW;
                cloneConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;

                // On failure the clone error is logged and StartViewFailed is returned. No further
                // fallback follows.
                if (!viewControl.StartCloneView(out cloneConfig))
                {
                    error = ICIvyManager.GetLastErrorMessage();
                    logger.Debug("Failed StartCloneView " + error.GetDescription());
                    return StartViewState.StartViewFailed;
                }
                Url = cloneConfig.viewURL;
                logger.Debug("Succes StartCloneView");
                return StartViewState.StartCloneViewSucces;
            }

            // A conflict from the switch itself becomes SourceConflict rather than a plain
            // failure.
            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_SourceConflict)
            {
                error = ICIvyManager.GetLastErrorMessage();
                logger.Debug("Failed StartDualView " + error.GetDescription());
                return StartViewState.SourceConflict;
            }

            // Any remaining code, NOTOK_OtherMode included, is only logged here and reported as
            // StartViewFailed.
            logger.Debug("Failed StartViewFailed" + error.GetDescription());
            return StartViewState.StartViewFailed;
        }

        /// <summary>
        /// Получить информацию о баннере
        /// </summary>
        /// <returns>возвращает в управляемом формате</returns>
        public ViewConfigInfo GetBannerInformation()
        {
            ICViewConfig config;
            // NOTOK_NotStreaming means no view is running. That gives null rather than an
            // exception, and every other failure throws.
            if (!viewControl.GetBannerInformation(out config))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_NotStreaming)
                    return null;
                throw new IvyCoreException("Can't get banner information");
            }
            // A successful read converts the native config into the managed ViewConfigInfo.
            return config.ToManaged();
        }

        /// <summary>
        /// Получить текущий канал
        /// </summary>
        /// <param name="channel"></param>
        internal void GetMainChannel(out ICChannel channel)
        {
            // An empty channel list is not an error here: channel becomes null and the method
            // returns normally. Any other failure throws, so callers see either a channel, null or
            // an exception.
            if (!deviceCommonControl.GetChannel(out channel))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_EmptyChList)
                {
                    channel = null;
                    return;
                }
                throw new IvyCoreException("Can't get chanel");
            }
        }

        /// <summary>
        /// Получить текущей источник
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal bool GetMainSource(out ICSource source)
        {
            // Three codes (invalid source type, empty channel list, other mode) give false with a
            // null source. Any other code throws with its description, category and code.
            if (!deviceCommonControl.GetSource(out source))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_InvalidSrcType)
                {
                    source = null;
                    return false;
                }
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_EmptyChList)
                {
                    source = null;
                    return false;
                }
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_OtherMode)
                {
                    source = null;
                    return false;
                }
                throw new IvyCoreException(string.Format("Can't update source. Desc: {0}, Category: {1}, Code: {2}", error.GetDescription(), error.GetErrorCategory(), error.GetErrorCode()));
            }
            return true;
        }

        /// <summary>
        /// Выключить видео
        /// </summary>
        /// <returns></returns>
        public bool StopView()
        {
            // Only stops the view in the bridge. Url, the cached channels, isVideoAccess and
            // isFirstStart stay as they were.
            if (!viewControl.StopView())
            {
                logger.Debug("Can't Stop view");
                return false;
            }
            return true;
        }

        /// <summary>
        /// PIP
        /// </summary>
        /// <param name="newSource"></param>
        /// <returns></returns>
        internal StartViewState SetSecontSource(ICSource newSource)
        {

            // Starts as success, so a bridge that accepts the source reports StartDualViewSucces.
            StartViewState state = StartViewState.StartDualViewSucces;

            // On failure Errors runs with a null channel. Its NotStreaming branch then restarts a
            // dual view whose config names no channel.
            if (!viewControl.SetSource(newSource))
            {
                state = Errors(null);
            }

            // Runs whether or not the switch worked, so ConfigUpdated fires when the banner can be
            // read, and Errors' state is still returned.
            UpdateSecondConfig();
            return state;
        }
        
        /// <summary>
        /// DualView
        /// </summary>
        /// <param name="newChannel"></param>
        /// <returns></returns>
        internal StartViewState SetSecontChannel(ICChannel newChannel)
        {
            StartViewState state = StartViewState.StartDualViewSucces; 
            // The first call starts the DualView itself. The TV does not take the channel of the
            // start config, so on a started DualView, as on later calls, the channel is then
            // changed on the view that is running.
            if (isFirstStart)
            {
                ICViewConfig config = new ICViewConfig();
                config.channelPtr = newChannel;
                config.viewMode = ViewMode.VIEWMODE_SECOND_TV_VIEW;
                config.forceView = ForceViewType.FORCEVIEW_NORMAL;
                // Cleared before the start, so even a failed first start makes later calls go
                // straight to SetChannel.
                isFirstStart = false;
                state = StartDualView(config);
            }
            // Only a dual-view success goes on to SetChannel. After a clone-view fallback or a
            // failure the state is returned as it is, and the channel is not set.
            if (state == StartViewState.StartDualViewSucces)
            {

                if (!viewControl.SetChannel(newChannel))
                {
                    state = Errors(newChannel);
                }
            }
            // Recorded even when the start or switch failed. UpdateSecondConfig below may replace
            // it with the channel the banner reports.
            currentSecondChannel = newChannel;
            UpdateSecondConfig();
            return state;
        }

        /// <summary>
        /// Установить новый канал
        /// </summary>
        /// <param name="newChannel"></param>
        internal bool SetMainChannel(ICChannel newChannel)
        {
            // The channel is set with the type of the list the main TV currently uses. If either
            // call fails, false is returned with the cache unchanged and the bridge error left
            // unread.
            ICChannelList.ChannelListType listType;
            if (!channelList.GetCurrentMainTVChannelListType(out listType)) return false;
            if (!deviceCommonControl.SetChannel(newChannel, listType.chListType_)) return false;
            currentMainChannel = newChannel;
            return true;
        }

        /// <summary>
        /// Установить новый источник
        /// </summary>
        /// <param name="newSource"></param>
        internal bool SetMainSource(ICSource newSource)
        {
            // The cache follows only a successful switch. A false return leaves currentMainSource
            // as it was.
            if (!deviceCommonControl.SetSource(newSource)) return false;
            currentMainSource = newSource;
            return true;
        }

        /// <summary>
        /// Обновить главное окно
        /// </summary>
        internal void UpdateMainConfig()
        {


            ICChannel channel;
            // Runs as an EventManager handler too. For any bridge error other than an empty
            // channel list, GetMainChannel throws out of this method before the caches change.
            GetMainChannel(out channel);

            ICSource source;
            // The bool result is ignored: on the three non-fatal codes source is null, and it is
            // still stored below.
            GetMainSource(out source);


            // Both caches are replaced together, either of them possibly null, before subscribers
            // are told.
            currentMainChannel = channel;
            currentMainSource = source;

            // Raised only after the caches hold the new values, so handlers can read them.
            if (_MainConfigUpdated != null)
                _MainConfigUpdated();
        }

        /// <summary>
        /// Обновить Pip окно
        /// </summary>
        internal void UpdateSecondConfig()
        {
            ICViewConfig config;

            // If the banner cannot be read, no view is assumed to be shown. The caches stay as
            // they were and ConfigUpdated is not raised.
            if (!viewControl.GetBannerInformation(out config))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                error.GetErrorCode();
                return;
            }
            // Only a TV source with a channel updates the second-channel cache. For other sources
            // the previous channel is kept.
            if (config.sourcePtr.ToManaged().Type == SourceType.TV && config.channelPtr.ToManaged() != null)
                currentSecondChannel = config.channelPtr;

            // Stored for every source type, then subscribers are told.
            currentViewConfig = config;

            if (_ConfigUpdated != null)
                _ConfigUpdated();
        }

        /// <summary>
        /// Установить настройки по умолчанию
        /// </summary>
        /// <returns></returns>
        internal IvyPlayerDisplayArea DisplayArayInit()
        {
            // Every start uses the same area: a 600 by 400 rectangle at 0,0, no rotation, scaled
            // to fit.
            logger.Debug("Start DisplayArayInit");
            IvyRectangle rectangle = new IvyRectangle();
            rectangle.x = 0;
            rectangle.y = 0;
            rectangle.width = 600;
            rectangle.height = 400;

            IvyPlayerDisplayArea displayArea = new IvyPlayerDisplayArea();
            displayArea.scalingAngle = IvyPlayerScalingAngle.IVY_SCALING_0;
            displayArea.scalingType = IvyPlayerScalingType.IVY_SCALING_FIT;
            displayArea.rect = rectangle;

            logger.Debug("End DisplayArayInit");

            return displayArea;
        }

        /// <summary>
        /// Запустить Clone 
        /// </summary>
        /// <param name="config">ICViewConfig</param>
        /// <returns></returns>
        internal StartViewState StartCloneView(ICViewConfig config)
        {
            logger.Debug("Start StartCloneView");
            // Reset on every attempt. Only a low-priority refusal below sets it back to false.
            isVideoAccess = true;
            // The area is built before the mode switch but is only applied after the DRM check, so
            // a refused DRM type leaves the area untouched.
            IvyPlayerDisplayArea area = DisplayArayInit();
            viewControl.SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);

            // drmType may hold both flags. HDCP wins, and with neither flag the start is
            // refused.
            if ((drmType & DRMType.DRMTYPE_HDCP) == DRMType.DRMTYPE_HDCP)
            {
                config.drmType = DRMType.DRMTYPE_HDCP;
            }
            else if ((drmType & DRMType.DRMTYPE_PRIVATE) == DRMType.DRMTYPE_PRIVATE)
            {
                config.drmType = DRMType.DRMTYPE_PRIVATE;
            }
            else
            {
                return StartViewState.StartViewFailed;
            }

            // Passed by ref to the bridge. A refusal ends the start before any clone view is
            // requested.
            if (!viewControl.SetPlayerDisplayArea(ref area))
            {
                string description = ICIvyManager.GetLastErrorMessage().GetDescription();
                logger.Debug("Failed StartCloneView " + description);
                return StartViewState.StartViewFailed;
            }
            // On failure the code is mapped: LowPriority raises ViewLowtPriority, SourceConflict
            // gives SourceConflict, InvalidSrcType gives ViewNotSupport and anything else gives
            // StartViewFailed. No other mode is tried.
            if (!viewControl.StartCloneView(out config))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_LowPriority)
                {
                    ViewDisconnectPriority();
                    return StartViewState.StartViewFailed;
                }
               

                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_SourceConflict)
                {
                    logger.Debug("Failed StartCloneView " + error.GetDescription());
                    return StartViewState.SourceConflict;
                }
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_InvalidSrcType)
                {
                    logger.Debug("Failed StartCloneView " + error.GetDescription());
                    return StartViewState.ViewNotSupport;
                }
                logger.Debug("Failed StartCloneView " + error.GetDescription());
                return StartViewState.StartViewFailed;
            }
            // Only a successful clone start replaces Url.
            Url = config.viewURL;
            logger.Debug("End StartCloneView");

            return StartViewState.StartCloneViewSucces;
        }

        /// <summary>
        /// Запустить DualView
        /// </summary>
        /// <param name="config">ICViewConfig</param>
        internal StartViewState StartDualView(ICViewConfig config)
        {
            logger.Debug("Start StartDualView");
            // Reset on every attempt. The low-priority branch below sets it to false.
            isVideoAccess = true;
            IvyPlayerDisplayArea displayArea = DisplayArayInit();
            // Unlike StartCloneView, the area is applied before the DRM check. With neither DRM
            // flag the area is already set when StartViewFailed is returned.
            if (!viewControl.SetPlayerDisplayArea(ref displayArea))
            {
                return StartViewState.StartViewFailed;
            }

            if ((drmType & DRMType.DRMTYPE_HDCP) == DRMType.DRMTYPE_HDCP)
            {
                config.drmType = DRMType.DRMTYPE_HDCP;
            }
            else if ((drmType & DRMType.DRMTYPE_PRIVATE) == DRMType.DRMTYPE_PRIVATE)
            {
                config.drmType = DRMType.DRMTYPE_PRIVATE;
            }
            else
            {
                return StartViewState.StartViewFailed;
            }

            // The caller's mode is applied first; fallbacks below switch both the bridge mode and
            // config.viewMode together.
            viewControl.SetViewMode(config.viewMode);
            if (!viewControl.StartView(out config))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                logger.Debug("Error StartDualView " + error.GetDescription());

                // Same low-priority handling as Errors: the event is raised and the start fails
                // with no fallback.
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_LowPriority)
                {
                    ViewDisconnectPriority();
                    return StartViewState.StartViewFailed;
                }

                // First fallback: a forced second view. It may in turn fall back to a clone view.
                if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseForced)
                {
                    viewControl.SetViewMode(ViewMode.VIEWMODE_FORCED_SECOND_TV_VIEW);
                    config.viewMode = ViewMode.VIEWMODE_FORCED_SECOND_TV_VIEW;
                    config.forceView = ForceViewType.FORCEVIEW_FORCED;
                    if (!viewControl.StartView(out config))
                    {
                        error = ICIvyManager.GetLastErrorMessage();

                        // Example: drmType = PRIVATE, the first start fails with UseForced and the
                        // forced start with UseCloneView. The clone view starts, Url takes its URL
                        // and StartCloneViewSucces is returned.
                        if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseCloneView)
                        {
                            viewControl.SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);
                            config.viewMode = ViewMode.VIEWMODE_CLONE_VIEW;
                            config.forceView = ForceViewType.FORCEVIEW_NORMAL;
                            if (!viewControl.StartCloneView(out config))
                            {
                                error = ICIvyManager.GetLastErrorMessage();
                                logger.Debug("Failed StartDualView " + error.GetDescription());
                                return StartViewState.StartViewFailed;
                            }
                            Url = config.viewURL;
                            return StartViewState.StartCloneViewSucces;
                        }
                        else
                            if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_SourceConflict)
                        {
                            // The last error is read again before logging, as in the other
                            // branches.
                            error = ICIvyManager.GetLastErrorMessage();
                            logger.Debug("Failed StartDualView " + error.GetDescription());
                            return StartViewState.SourceConflict;
                        }
                        else
                        {
                            error = ICIvyManager.GetLastErrorMessage();
                            logger.Debug("Failed StartDualView " + error.GetDescription());
                            return StartViewState.StartViewFailed;
                        }
                        
                    }
                    else
                    {
                        // The forced view counts as a dual-view success.
                        Url = config.viewURL;
                        logger.Debug("End StartDualView");
                        return StartViewState.StartDualViewSucces;
                    }
                }
                else
                    if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_OtherMode)
                {
                    viewControl.SetViewMode(ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW);
                    config.viewMode = ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW;
                    if (!viewControl.StartView(out config))
                    {
                        error = ICIvyManager.GetLastErrorMessage();
                        logger.Debug("Failed StartDualView " + error.GetDescription());
                        return StartViewState.StartViewFailed;
                    }
                }
                else
                    if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_UseCloneView)
                {
                    viewControl.SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);
                    config.viewMode = ViewMode.VIEWMODE_CLONE_VIEW;
                    config.forceView = ForceViewType.FORCEVIEW_NORMAL;
                    if (!viewControl.StartCloneView(out config))
                    {
                        error = ICIvyManager.GetLastErrorMessage();
                        logger.Debug("Failed StartDualView " + error.GetDescription());
                        return StartViewState.StartViewFailed;
                    }
                    Url = config.viewURL;
                    return StartViewState.StartCloneViewSucces;
                }
                else
                    if (error.GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_SourceConflict)
                {
                    // A conflict on the first start is reported without any retry.
                    error = ICIvyManager.GetLastErrorMessage();
                    logger.Debug("Failed StartDualView " + error.GetDescription());
                    return StartViewState.SourceConflict;
                }
                else
                {
                    // Any other code from the first start fails without a retry.
                    error = ICIvyManager.GetLastErrorMessage();
                    logger.Debug("Failed StartDualView " + error.GetDescription());
                    return StartViewState.StartViewFailed;
                }
                }
                // Reached after a first-try success or after the external-source retry succeeds,
                // so Url holds the URL of whichever view started.
                Url = config.viewURL;
                logger.Debug("End StartDualView");
                return StartViewState.StartDualViewSucces;
            }

        public string GetCurrentTimeInfo()
        {
            // Any failure throws with the bridge's code and description. No code is treated as an
            // empty result, unlike the channel and source getters.
            string timeinfo = null;
            if (!deviceCommonControl.GetCurrentTimeInfo(out timeinfo))
            {
                ICIvyError error = ICIvyManager.GetLastErrorMessage();
                throw new IvyCoreException((IVY_ERROR_CODES)error.GetErrorCode(), error.GetDescription());
            }
            else
                return timeinfo;
        }

        /// <summary>
        /// Возникает при потере SID и TV, который транслировал видео. Досрочная обработка времени жизни класса.
        /// </summary>
        private void ViewDisconnectPriority()
        {
            // Cleared before the event, so handlers already see the view as not accessible. Also
            // runs as an EventManager handler.
            isVideoAccess = false;
            if (_ViewLowtPriority != null)
                _ViewLowtPriority();
        }

        /// <summary>
        /// Passes EventManager's AVOffSuccess on to this class's subscribers. With none subscribed
        /// nothing happens.
        /// </summary>
        private void EventManager_AVOffSuccess()
        {
            if (_AVOffSuccess != null)
                _AVOffSuccess();
        }

        /// <summary>
        /// Passes the failure category on unchanged.
        /// </summary>
        private void EventManager_AVOffFailed(ExceptionCategory category)
        {
            if (_AVOffFailed != null)
                _AVOffFailed(category);
        }
        #endregion Methods 
    }
}
