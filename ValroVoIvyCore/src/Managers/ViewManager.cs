/*
 * Wraps a native ViewControl and starts, switches and stops the TV picture shown on the device.
 * The mode fixed at construction picks each path: dual view drives the native second view, and
 * clone view mirrors the main picture or sends remote keys through the app core. Each start or
 * switch stores its outcome in ViewStatus, which raises ViewStatusChanged. It also moves the
 * PlayerManager between loading, playing and stopped states. Native view events are relayed as
 * this class's own events, and a restart must stop the view before starting it again.
 */
using System;
using System.Threading;
using log4net;
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Managers
{
    internal class ViewManager : IViewControl
    {
        #region private_properties
        /// <summary>
        /// Checked by every start and second-source call; any value other than DualView or
        /// CloneView makes those calls report StartViewFailed.
        /// </summary>
        ViewControlMode viewSupport;
        PlayerManager playerManager;
        internal ViewControl viewControl;
        IAppCoreKeys appCore;
        private readonly ILog logger = Logger.GetLogger;
        /// <summary>
        /// Backing field for ViewStatus. Writing it directly, as MainConfigUpdate does, skips
        /// ViewStatusChanged.
        /// </summary>
        private StartViewState viewStatus;
        #endregion End - private_properties

        #region public_properties
        public ViewControlMode ViewSupport
        {
            get { return viewSupport; }
        }

        public bool IsVideoAccess
        {
            get { return viewControl.isVideoAccess; }
        }

        public ViewConfigInfo CurrentConfig
        {
            get { return viewControl.currentViewConfig.ToManaged(); }
        }
        public StartViewState ViewStatus
        {
            get
            {
                return viewStatus;
            }
            // Raises ViewStatusChanged on every assignment, even when the value has not changed.
            set
            {
                viewStatus = value;
                if (ViewStatusChanged != null)
                    ViewStatusChanged();
            }
        }

        public ChannelInfo CurrentMainChannel
        {
            get { return viewControl.currentMainChannel.ToManaged(); }
        }
        public SourceInfo CurrentMainSource
        {
            get { return viewControl.currentMainSource.ToManaged(); }
        }
        public ChannelInfo CurrentSecondChannel
        {
            get { return viewControl.currentSecondChannel.ToManaged(); }
        }
        public SourceInfo CurrentSecondSource
        {
            // Read from the current view config's source, not from a separate second-source field
            // on the view control.
            get { return viewControl.currentViewConfig.sourcePtr.ToManaged(); } 
        }
        public bool IsExternalView { get; set; }
        #endregion End - public_properties

        #region constructor
        public ViewManager(ViewControl viewControl, ViewControlMode viewSupport, IAppCoreKeys appCore, PlayerManager playerManager, bool isExternalView)
        {
            this.viewControl = viewControl;
            this.viewSupport = viewSupport;
            this.appCore = appCore;
            this.playerManager = playerManager;
            // Native view events are routed to private handlers that re-raise them as this class's
            // events.
            viewControl.MainConfigUpdated += MainConfigUpdate;
            viewControl.ConfigUpdated += ConfigUpdate;
            viewControl.ViewLowtPriority += OnViewLowtPriority;
            viewControl.AVOffFailed += viewControl_AVOffFailed;
            viewControl.AVOffSuccess += viewControl_AVOffSuccess;
            this.IsExternalView = isExternalView;
        }
        #endregion End - constructor

        /// <summary>
        /// Detaches the config and priority handlers from the view control when this object is
        /// collected.
        /// </summary>
        ~ViewManager()
        {
            viewControl.MainConfigUpdated -= MainConfigUpdate;
            viewControl.ConfigUpdated -= ConfigUpdate;
            viewControl.ViewLowtPriority -= OnViewLowtPriority;
        }

        #region Events
        private void OnViewLowtPriority()
        {
            if (VideoLowPriority != null)
                VideoLowPriority();
        }

        /// <summary>
        /// A missing native main source marks the view as failed without raising ViewStatusChanged.
        /// ConfigUpdated is then raised before MainConfigUpdated.
        /// </summary>
        private void MainConfigUpdate()
        {
            if (viewControl.currentMainSource == null)
                viewStatus = StartViewState.StartViewFailed;
            ConfigUpdate();

            if (MainConfigUpdated != null)
                MainConfigUpdated();
        }
        #endregion End - Events

        #region methods

        /// <summary>
        /// In dual view the native result becomes the new status. In clone view only a remote key
        /// is sent, so the previous status is returned unchanged.
        /// </summary>
        public StartViewState ChannelUp()
        {
            if (viewSupport == ViewControlMode.DualView)
            {
                ViewStatus = viewControl.ChannelUp();
            }
            else if (viewSupport == ViewControlMode.CloneView)
            {
                appCore.SendKey(RemoconKey.REMOCON_CHUP);
            }
            // Set in every mode, even when neither branch ran.
            playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;
            ConfigUpdate();
            return ViewStatus;
        }

        public StartViewState ChannelDown()
        {
            if (viewSupport == ViewControlMode.DualView)
            {
                ViewStatus = viewControl.ChannelDown();
            }
            else if (viewSupport == ViewControlMode.CloneView)
            {
                appCore.SendKey(RemoconKey.REMOCON_CHDOWN);
            }
            playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;
            ConfigUpdate();
            return ViewStatus;
        }

        /// <summary>
        /// Returns the native result directly and leaves ViewStatus untouched.
        /// </summary>
        public bool SetMainChannel(ChannelInfo newChannel)
        {
            return viewControl.SetMainChannel(newChannel.currentChannel);
        }

        public void SetMainSource(SourceInfo newSource)
        {
            viewControl.SetMainSource(newSource.currentSource);
        }
        
        /// <summary>
        /// On failure the status is set to failed, but whatever the native call left in outSource
        /// is still converted and returned.
        /// </summary>
        public SourceInfo GetMainSource()
        {
            ICSource outSource;
            if (!viewControl.GetMainSource(out outSource))
            {
                ViewStatus = StartViewState.StartViewFailed;
            }
            return outSource.ToManaged();
        }

        /// <summary>
        /// Clone view has one picture, so the requested second source is applied as the main source
        /// instead.
        /// </summary>
        public StartViewState SetSecondSource(SourceInfo newSource)
        {

            if (viewSupport == ViewControlMode.DualView)
            {
                ViewStatus = viewControl.SetSecontSource(newSource.currentSource);
            }
            else if (viewSupport == ViewControlMode.CloneView)
            {
                if (viewControl.SetMainSource(newSource.currentSource))
                {
                    ViewStatus = StartViewState.StartCloneViewSucces;
                }
                else
                {
                    ViewStatus = StartViewState.StartViewFailed;
                }
            }
            else
            {
                ViewStatus = StartViewState.StartViewFailed;
            }
            // Only a dual view success marks the video as loading; a clone view success does not.
            if (ViewStatus == StartViewState.StartDualViewSucces)
                playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;
            ConfigUpdate();

            return ViewStatus;
        }

        /// <summary>
        /// Mirrors SetSecondSource for channels: in clone view the channel is set as the main
        /// channel.
        /// </summary>
        public StartViewState SetSecondChannel(ChannelInfo newChannel)
        {
            if (viewSupport == ViewControlMode.DualView)
            {
                ViewStatus = viewControl.SetSecontChannel(newChannel.currentChannel);

            }
            else if (viewSupport == ViewControlMode.CloneView)
            {
                if (viewControl.SetMainChannel(newChannel.currentChannel))
                {
                    ViewStatus = StartViewState.StartCloneViewSucces;
                }
                else
                {
                    ViewStatus = StartViewState.StartViewFailed;
                }
            }
            else
            {
                ViewStatus = StartViewState.StartViewFailed;
            }


            if (ViewStatus == StartViewState.StartDualViewSucces)
                playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;
            ConfigUpdate();

            return ViewStatus;
        }

        /// <summary>
        /// Starts a dual view showing an external input, then starts playback if it succeeded. The
        /// status is stored last, so ViewStatusChanged fires after the player has started.
        /// </summary>
        public StartViewState StartExternalSource(SourceInfo sourceInfo)
        {
            ICViewConfig currConfig = new ICViewConfig();
            StartViewState result = StartViewState.StartViewFailed;

            currConfig.sourcePtr = sourceInfo.currentSource;
            currConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
            currConfig.viewMode = ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW;

            result = viewControl.StartDualView(currConfig);
            // The TV does not take the source of the start config, so it is set on the view that
            // is running.
            if (result == StartViewState.StartDualViewSucces)
                result = viewControl.SetSecontSource(sourceInfo.currentSource);

            // Set even when the start failed.
            playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;

            // Refreshes the second config before checking the result, so CurrentConfig reflects
            // whatever the native side now holds.
            viewControl.UpdateSecondConfig();
            if (result == StartViewState.StartCloneViewSucces || result == StartViewState.StartDualViewSucces)
            {
                playerManager.Play();
                playerManager.ViewState = ViewState.Started;
            }
            ViewStatus = result;
            return result;
        }

        /// <summary>
        /// Chooses between dual and clone view from the current config, then sets the player to
        /// loading and plays on success. Example: in dual mode with no current config and a
        /// connected main source, clone view is started.
        /// </summary>
        public StartViewState StartView()
        {
            StartViewState result = StartViewState.StartViewFailed;

            if (viewSupport == ViewControlMode.DualView)
            {
                try
                {
                    if (CurrentConfig == null)
                    {
                        // Without a config, a dual TV view is started unless the main source is
                        // connected, which mirrors it instead.
                        if (CurrentMainSource == null || !CurrentMainSource.Connected)
                        {
                            result = viewControl.StartDualView(GetConfigByMode(ConfigMode.Normal));
                        }
                        else
                            result = viewControl.StartCloneView(GetConfigByMode(ConfigMode.CloneView));
                    }
                    else
                    {
                        //DTV
                        if (CurrentConfig.viewMode == ViewModeInfo.VIEWMODE_SECOND_TV_VIEW)
                        {
                            // For a second TV view the dual view restarts only if the main picture
                            // differs from the configured one: a different source, or for TV a
                            // different channel. When they match, clone view mirrors the main
                            // picture.
                            if (viewControl.currentMainSource != viewControl.currentViewConfig.sourcePtr ||
                                (CurrentConfig.sourcePtr.Type == SourceType.TV && viewControl.currentMainChannel != viewControl.currentViewConfig.channelPtr))
                            {
                                if (CurrentConfig.sourcePtr.Type == SourceType.TV)
                                    result = viewControl.StartDualView(GetConfigByMode(ConfigMode.Normal));
                                else
                                    result = viewControl.StartDualView(GetConfigByMode(ConfigMode.Source));
                            }
                            else
                                result = viewControl.StartCloneView(GetConfigByMode(ConfigMode.CloneView));
                        }
                        else if (CurrentConfig.viewMode == ViewModeInfo.VIEWMODE_NO_VIEW)
                        {
                            // A config that shows nothing falls back to mirroring the main
                            // picture.
                            result = viewControl.StartCloneView(GetConfigByMode(ConfigMode.CloneView));
                        }
                        else if (viewControl.currentMainSource != null && viewControl.currentMainSource.ToManaged().Type == SourceType.UNKNOWN_SOURCE && CurrentConfig.sourcePtr.Type == SourceType.TV)
                        {
                            result = viewControl.StartDualView(GetConfigByMode(ConfigMode.Normal));
                        }
                        else if (CurrentConfig.sourcePtr.Type == SourceType.TV && CurrentConfig.channelPtr != viewControl.currentSecondChannel 
                            && viewControl.currentSecondChannel.ToManaged().MajorNumber != 0)
                        {
                            //ch는 달라진 경우 ch update
                            ICViewConfig tempConfig = CurrentConfig.ToNative();
                            // Only the channel is replaced; every other setting of the current
                            // config is kept.
                            tempConfig.channelPtr = viewControl.currentSecondChannel;
                            result = viewControl.StartDualView(tempConfig);
                        }
                        else
                            result = viewControl.StartDualView(CurrentConfig.ToNative());
                    }

                }
                catch (Exception ex)
                {
                    result = StartViewState.StartViewFailed;
                    logger.Error(ex);
                }
            }
            else if (viewSupport == ViewControlMode.CloneView)
            {
                // Clone mode always mirrors the main picture and ignores the current config.
                result = viewControl.StartCloneView(GetConfigByMode(ConfigMode.CloneView));
            }
            else
            {
                result = StartViewState.StartViewFailed;
            }

            // Set even on failure, before playback is known to start.
            playerManager.VideoStatus = PlayerManager.VideoFrameStatus.Loading;

            viewControl.UpdateSecondConfig();
            if (result == StartViewState.StartCloneViewSucces || result == StartViewState.StartDualViewSucces)
            {
                playerManager.Play();
                playerManager.ViewState = ViewState.Started;
            }

            // Assigning through the property raises ViewStatusChanged after the player has
            // started.
            return ViewStatus = result;
        }

        /// <summary>
        /// Builds a fresh config that fills only the fields the mode needs. An unknown mode returns
        /// an empty config. The Forced and Source modes read CurrentConfig, so they need a current
        /// config with a channel or source.
        /// </summary>
        private ICViewConfig GetConfigByMode(ConfigMode mode)
        {
            ICViewConfig vConfig = new ICViewConfig();
            switch (mode)
            {
                case ConfigMode.AdOff:
                    vConfig.forceView = ForceViewType.FORCEVIEW_ADOFF;
                    vConfig.viewMode = ViewMode.VIEWMODE_NO_VIEW;
                    break;
                case ConfigMode.CloneView:
                    vConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
                    vConfig.viewMode = ViewMode.VIEWMODE_NO_VIEW;
                    break;
                case ConfigMode.Forced:
                    vConfig.channelPtr = CurrentConfig.channelPtr.currentChannel;
                    vConfig.forceView = ForceViewType.FORCEVIEW_FORCED;
                    vConfig.viewMode = ViewMode.VIEWMODE_FORCED_SECOND_TV_VIEW;
                    break;
                case ConfigMode.Normal:
                    // The configured channel is preferred, and the current main channel is used
                    // when there is no config or no channel.
                    if (CurrentConfig != null && CurrentConfig.channelPtr != null)
                    {
                        vConfig.channelPtr = CurrentConfig.channelPtr.currentChannel;
                    }
                    else
                    {
                        vConfig.channelPtr = viewControl.currentMainChannel;
                    }
                    vConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
                    vConfig.viewMode = ViewMode.VIEWMODE_SECOND_TV_VIEW;

                    break;
                case ConfigMode.Source:
                    vConfig.sourcePtr = CurrentConfig.sourcePtr.currentSource;
                    vConfig.forceView = ForceViewType.FORCEVIEW_NORMAL;
                    vConfig.viewMode = ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW;
                    break;
                default:
                    break;
            }

            return vConfig;
        }

        /// <summary>
        /// Parses the native time string in the exact format with the invariant culture. On any
        /// parse failure it returns DateTime.MinValue, because the default value is kept.
        /// </summary>
        public DateTime GetCurrentTimeInfo()
        {
            string date = viewControl.GetCurrentTimeInfo();
            DateTime currentDateTime = new DateTime();
            try
            {
                currentDateTime = DateTime.ParseExact(date, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            return currentDateTime;
        }

        /// <summary>
        /// Public and also wired to the native ConfigUpdated event, so both outside callers and the
        /// view control can trigger listeners.
        /// </summary>
        public void ConfigUpdate()
        {
            if (ConfigUpdated != null)
                ConfigUpdated();
        }

        /// <summary>
        /// Stops the player first, blocks the caller for 500 ms, then stops the native view. Only
        /// the native result is returned.
        /// </summary>
        public bool StopView()
        {
            playerManager.Stop();
            Thread.Sleep(500);
            return viewControl.StopView();
        }

        /// <summary>
        /// Skipped while a start is already in progress, so overlapping restarts do nothing. A
        /// failed start leaves the player in Restarting; on success StartView has already set it to
        /// Started.
        /// </summary>
        public void Restart()
        {
            if (playerManager.ViewState != ViewState.Starting)
            {
                // Marked Starting before stopping so a second Restart call made during the stop is
                // ignored.
                playerManager.ViewState = ViewState.Starting;
                StopView();

                StartViewState viewStatus = StartView();

                if (viewStatus != StartViewState.StartCloneViewSucces && viewStatus != StartViewState.StartDualViewSucces)
                {
                    playerManager.ViewState = ViewState.Restarting;
                }
            }
        }

        private void viewControl_AVOffSuccess()
        {
            if (AVOffSuccess != null)
                AVOffSuccess();
        }

        private void viewControl_AVOffFailed(ExceptionCategory category)
        {
            if (AVOffFailed != null)
                AVOffFailed(category);
        }
        #endregion End - methods

        #region event
        public event DeviceEvent DualViewStarted;
        public event DeviceEvent ConfigUpdated;
        public event DeviceEvent MainConfigUpdated;
        public event DeviceEvent VideoLowPriority;
        public event DeviceEvent ViewStatusChanged;
        public event DeviceEvent AVOffSuccess;
        public event DeviceEventWithParam AVOffFailed;
        #endregion End - event
    }
}
