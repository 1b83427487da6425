/*
 * Runs the page for one TV device, with a remote tab (SelectedView 1) and a view tab (SelectedView
 * 0) that streams a picture from the TV. When the device reports IvyCore support, Initialize
 * subscribes to the device's channel, source and MBR device list events and copies those lists
 * into observable collections on the UI thread; otherwise only a remote control view is shown. Tab
 * and source changes run on background threads that call ViewControl to set sources and to start
 * or stop the view. They then call UpdateInnerView, which picks the inner view from the MBR device
 * type behind the selected source and points KeyManager at that device. The field oldSource is
 * shared by these paths as the rollback target when the TV answers SourceConflict, and Clear
 * removes the handlers that Initialize attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.App.Views;
using ValroVo.App.Views.TvDevice.View;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System.Threading;
using static ValroVo.IvyCore.Managers.PlayerManager;

namespace ValroVo.App.ViewModels
{
    public class TvDeviceViewModel : BaseDeviceViewModel
    {
        #region Fields
        private readonly log4net.ILog logger = Logger.GetLogger;

        /// <summary>
        /// Holds baseDevice cast to DeviceTV, or null when the base device is not a DeviceTV.
        /// Initialize and Clear both read its DeviceInfo without a null check, so the page assumes
        /// a TV device.
        /// </summary>
        private DeviceTV tvDevice;
        /// <summary>
        /// channelService, sourceService, ViewControl and playerService are assigned only on the
        /// IvyCore path of Initialize, and they stay null on the remote-only path.
        /// </summary>
        private IChannelBehavior channelService;
        private ISourceBehavior sourceService;
        private IViewControl ViewControl;
        private IPlayerBehavior playerService;
        private bool isPlay = false;
        /// <summary>
        /// Runs the tab change work item under the name "TabChanged". Clear calls StopAll on it.
        /// </summary>
        private ThreadPoolManager threadPoolManager;
        /// <summary>
        /// This is the last source that view accepted. When the TV answers SourceConflict, the
        /// selection is rolled back to it. It stays null until a source change or tab change
        /// succeeds once.
        /// </summary>
        private SourceModel oldSource;
        /// <summary>
        /// This is the source row for what the current tab shows. On the remote tab it is the TV's
        /// main source. On the view tab it is the source being streamed, or the second source in
        /// dual view.
        /// </summary>
        private SourceModel selectedSource;
        private bool isRemoteSelected;
        private bool isViewSelected;
        /// <summary>
        /// 1 means the remote tab and 0 means the view tab. Some methods read this field directly
        /// instead of the property.
        /// </summary>
        private int selectedView;
        private FrameworkElement innerView;
        private ICommand tabCommand;
        private ICommand changedSourceCommand;
        private ICommand settingsCommand;
        private bool isDualView;
        #endregion

        #region Properties
        public SourceModel SelectedSource
        {
            get { return selectedSource; }
            // A change is raised only when the reference differs, so assigning the same
            // SourceModel instance again notifies nobody.
            set { if (selectedSource != value) { selectedSource = value; RisePropertyChanged("SelectedSource"); } }
        }

        public bool IsRemoteSelected
        {
            get { return isRemoteSelected; }
            set { isRemoteSelected = value; RisePropertyChanged("IsRemoteSelected"); }
        }

        public bool IsViewSelected
        {
            get { return isViewSelected; }
            set { isViewSelected = value; RisePropertyChanged("IsViewSelected"); }
        }

        /// <summary>
        /// The setter raises no change for SelectedView itself. Value 1 sets IsRemoteSelected to
        /// true, and any other value sets IsViewSelected to true. Neither flag is set to false
        /// here.
        /// </summary>
        public int SelectedView
        {
            get { return selectedView; }
            set
            {
                selectedView = value;
                if (selectedView == 1)
                {
                    IsRemoteSelected = true; 
                }
                else
                {
                    IsViewSelected = true;
                }
            }
        }

        /// <summary>
        /// A replaced inner view built on DisposableUserControl is disposed, which clears its view
        /// model, as MainViewModel.ClosePopup does for a closed popup.
        /// </summary>
        public FrameworkElement InnerView
        {
            get { return innerView; }
            set
            {
                // The outgoing view is disposed before the new one is stored. Views that do not
                // implement IDisposable are just replaced.
                var disposable = innerView as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                innerView = value;
                RisePropertyChanged("InnerView");
            }
        }

        /// <summary>
        /// The three collections are created only on the IvyCore path of Initialize and are rebuilt
        /// in place, so bindings keep the same instances.
        /// </summary>
        public ObservableCollection<ChannelModel> ChannelList { get; set; }
        public ObservableCollection<SourceModel> SourceList { get; set; }
        public ObservableCollection<MBRDeviceModel> MBRDeviceList { get; set; }

        /// <summary>
        /// The command parameter must be a boxed int tab index, because OnTabChanged casts it with
        /// (int)obj.
        /// </summary>
        public ICommand TabCommand
        {
            get { return tabCommand; }
            set { tabCommand = value; }
        }

        /// <summary>
        /// The command parameter is compared by reference with SelectedSource in OnChangedSource,
        /// and any other value is ignored there.
        /// </summary>
        public ICommand ChangedSourceCommand
        {
            get { return changedSourceCommand; }
            set { changedSourceCommand = value; }
        }

        public ICommand SettingsCommand
        {
            get { return settingsCommand; }
            set { settingsCommand = value; }
        }

        public bool IsDualView
        {
            get { return isDualView; }
            set { isDualView = value; RisePropertyChanged("IsDualView"); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// baseDevice comes from BaseDeviceViewModel. When it is null, Initialize is skipped and
        /// every field and command stays null.
        /// </summary>
        public TvDeviceViewModel()
        {
            if (baseDevice != null)
            {
                tvDevice = baseDevice as DeviceTV;
                Initialize();
            }
        }

        /// <summary>
        /// Settings are saved when the garbage collector finalizes the instance, on the finalizer
        /// thread, and not at any fixed point in the page's life.
        /// </summary>
        ~TvDeviceViewModel()
        {
            Settings.Default.Save();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            // The page opens on the remote tab, which also sets IsRemoteSelected.
            SelectedView = 1;

            // The manager is created on both paths, but only OnTabChanged queues work on it.
            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);

            // SettingsCommand is created on both paths, so settings stay reachable even without
            // IvyCore support.
            SettingsCommand = new Command(OnSettings);

            // KeyManager's keys go to this TV until a device behind it is shown.
            KeyManager.Instance.Device = baseDevice;
            KeyManager.Instance.MbrDevice = null;

            // SupportedIvyCore is a nullable bool, so a null value takes the same path as false.
            // That path shows only the TV remote, or the custom remote when UseCustomRemote is on,
            // and none of the collections, services or other commands are created for it. Clear
            // checks the same condition before it detaches anything.
            if (tvDevice.DeviceInfo.SupportedIvyCore != null && tvDevice.DeviceInfo.SupportedIvyCore == true)
            {
                ChannelList = new ObservableCollection<ChannelModel>();
                SourceList = new ObservableCollection<SourceModel>();
                MBRDeviceList = new ObservableCollection<MBRDeviceModel>();

                // Clears the static IsCached flag of ChannelListViewModel each time a page with
                // IvyCore support is set up.
                ChannelListViewModel.IsCached = false;

                TabCommand = new Command(OnTabChanged, OnTabCanChanged);
                ChangedSourceCommand = new Command(OnChangedSource, OnCanChangedSource);

                channelService = tvDevice.ChannelManager;
                sourceService = tvDevice.SourceManager;
                // Clear detaches these four device handlers and the three ViewControl handlers
                // below. The list handlers marshal to the UI thread before they touch the
                // collections.
                channelService.ChannelListUpdated += device_ChannelListUpdated;
                sourceService.SourceListUpdated += device_SourceListUpdated;
                tvDevice.MBRDeviceListUpdated += device_MBRDeviceListUpdated;
                tvDevice.ViewStoppedDisconnectSource += tvDevice_ViewStoppedDisconnectSource;
                // ViewControl is fetched once here. It must be set before MBRDeviceListUpdated
                // below, because SourceListUpdated reads CurrentMainSource and ViewStatus from it.
                ViewControl = tvDevice.GetViewControl();
                playerService = baseDevice.PlayerManager;

                // playerService and baseDevice.PlayerManager are the same object here. Volume is
                // set up before the lists are loaded, and Initialize is called on the player only
                // after them.
                baseDevice.PlayerManager.VolumeInitialaze();

                ViewControl.VideoLowPriority += VideoLowPriority;

                ViewControl.AVOffFailed += AVOffFailed;
                ViewControl.AVOffSuccess += AvOffSuccess;

                // MBR devices are loaded first because this also calls SourceListUpdated(true).
                // That call needs MBRDeviceList to mark each source's MBR device. These first
                // loads run on the constructing thread, not through the dispatcher.
                MBRDeviceListUpdated();

                ChannelListUpdated();

                // The player is initialized last, after sources, view state and channels are in
                // place.
                playerService.Initialize();
            }
            else if (Settings.Default.UseCustomRemote)
            {
                // Without IvyCore the page is a plain remote, and the setting picks which remote
                // is shown.
                InnerView = new CustomRemoteView();
            }
            else
            {
                InnerView = new TvRemoteView();
            }
        }

        /// <summary>
        /// Success and failure of the AV off request both end the same way: on the remote tab the
        /// inner view is rebuilt. The failure category is not used.
        /// </summary>
        private void AvOffSuccess()
        {
            SourceChannelChangeComplite();
        }

        private void AVOffFailed(ExceptionCategory category)
        {
            SourceChannelChangeComplite();
        }

        /// <summary>
        /// Subscribed in Initialize and removed in Clear so the event has a listener. It does
        /// nothing when raised.
        /// </summary>
        private void tvDevice_ViewStoppedDisconnectSource()
        { }

        /// <summary>
        /// The event can be raised off the UI thread, so the dialog is shown through the dispatcher
        /// and only while the view tab is selected.
        /// </summary>
        void VideoLowPriority()
        {
            MainDispatcher.Invoke(new Action(() =>
            {
                if (SelectedView == 0)
                {
                    MessageDialog.Show(Resources.textDeviceHightPriorityConnected);
                }
            }));
        }

        void tvDevice_MainTVSourceChanged()
        {
        }

        private void OnChangedSource(object obj)
        {
            // Only a parameter that is the same reference as SelectedSource goes on. Any other
            // value returns before work is queued.
            if (obj != SelectedSource) return;

            // The work runs on the shared .NET thread pool, so the UI thread returns at once and
            // the TV calls below run in the background.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                // On the view tab this overlay is hidden by the outer finally. The inner try
                // blocks raise and hide their own overlay.
                MainViewModel.Instance.LoadingRise();

                logger.Debug("Start Changed Source");

                try
                {
                    // On the remote tab only the TV's main source is switched. No view is started
                    // and the inner view is not rebuilt in this method.
                    if (SelectedView == 1)
                    {
                        if (obj == null || !(obj is bool))
                        {
                            ViewControl.SetMainSource(SelectedSource.SourceInfo);
                        }
                    }
                    else
                    {
                        // The default branch covers every mode except DualView. It mirrors the
                        // source on the TV, or uses an external source when the TV is showing its
                        // tuner.
                        switch (ViewControl.ViewSupport)
                        {
                            default:
                                {
                                    if (ViewControl.IsExternalView)
                                    {
                                        // This is an external view while the TV shows a TV-type
                                        // source. A different non-wired, non-HDMI source is
                                        // streamed as an external source. Wired and HDMI sources
                                        // cannot be streamed, so the view is stopped and marked
                                        // ViewNotSupport. Otherwise the TV's main source is
                                        // switched and the view is cloned.
                                        if (ViewControl.CurrentMainSource.Type.ToString().StartsWith("TV"))
                                        {
                                            // Both Id and Type must differ from the TV's main
                                            // source. A source with the same Type but another Id
                                            // goes to startCloneViewFromPC instead of being
                                            // streamed externally.
                                            if (SelectedSource.SourceInfo.Id != ViewControl.CurrentMainSource.Id && SelectedSource.SourceInfo.Type != ViewControl.CurrentMainSource.Type)
                                            {
                                                if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                                                {
                                                    ViewControl.StartExternalSource(SelectedSource.SourceInfo);
                                                }
                                                else
                                                {
                                                    ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                                                    ViewControl.StopView();
                                                }
                                            }
                                            else
                                            {
                                                startCloneViewFromPC();
                                            }
                                        }
                                        else
                                        {
                                            startCloneViewFromPC();
                                        }
                                    }
                                    else
                                    {
                                        startCloneViewFromPC();
                                    }
                                }
                                break;
                            case ViewControlMode.DualView:
                                {
                                    // A TV-type pick in dual view tunes the second picture instead
                                    // of setting a second source.
                                    if (SelectedSource.Type == SourceType.TV)
                                    {
                                        // With no channels there is nothing to tune, so the view
                                        // is marked StartViewFailed instead of being started.
                                        if (ChannelList.Count != 0)
                                        {
                                            // The second picture keeps its current channel. If it
                                            // has none, it starts on the channel the TV's main
                                            // picture shows.
                                            if (ViewControl.CurrentSecondChannel != null)
                                            {
                                                ViewControl.SetSecondChannel(ViewControl.CurrentSecondChannel);
                                            }
                                            else
                                            {
                                                ViewControl.SetSecondChannel(ViewControl.CurrentMainChannel);
                                            }

                                            // StartView is skipped when dual view already runs, so
                                            // a channel change does not restart the stream.
                                            if (ViewControl.ViewStatus != StartViewState.StartDualViewSucces) ViewControl.StartView();
                                        }
                                        else
                                        {
                                            ViewControl.ViewStatus = StartViewState.StartViewFailed;
                                        }
                                    }
                                    else if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                                    {
                                        // Streamable non-TV sources become the second source.
                                        // Wired and HDMI sources fall to the branch below and stop
                                        // the view.
                                        ViewControl.SetSecondSource(SelectedSource.SourceInfo);
                                    }
                                    else
                                    {
                                        ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                                        ViewControl.StopView();
                                    }

                                    // Playback resumes only for the two success states. Other
                                    // states leave the player as it is.
                                    if (ViewControl.ViewStatus == StartViewState.StartDualViewSucces || ViewControl.ViewStatus == StartViewState.StartCloneViewSucces)
                                        playerService.Play();
                                }
                                break;
                        }
                        

                        // Errors from rebuilding the inner view are logged here so they do not
                        // reach the outer catch, which would mark the view StartViewFailed.
                        try
                        {
                            MainViewModel.Instance.LoadingRise();
                            UpdateInnerView();
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message, ex);
                        }
                        finally
                        {
                            MainViewModel.Instance.LoadingHide();
                        }
                    }
                }
                catch
                {
                    ViewControl.ViewStatus = StartViewState.StartViewFailed;
                }
                finally
                {
                    // This hides the overlay raised at the start. The view-tab test reads the
                    // field, which another thread may have changed since the work began.
                    if (selectedView == 0) MainViewModel.Instance.LoadingHide();
                }

                // The TV rejected the channel, so the previous source is restored on the UI thread
                // and the view is restarted for it. FirstOrDefault returns null if oldSource is no
                // longer in SourceList, and then the view is stopped.
                if (ViewControl.ViewStatus == StartViewState.SourceConflict && oldSource != null)
                {
                    // Invoke blocks this worker until the UI thread has reselected the old source
                    // and restarted or stopped the view.
                    MainDispatcher.Invoke(() =>
                    {
                        MainViewModel.Instance.LoadingRise();
                        SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == oldSource.Id && s.Type == oldSource.Type);
                                                
                        if (SelectedSource != null && SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                        {
                            ViewControl.StartView();
                        }
                        else
                        {
                            ViewControl.StopView();
                            ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                        }

                        MainViewModel.Instance.LoadingHide();
                    });

                    // The rebuild runs on the worker thread. UpdateInnerView reads SelectedSource
                    // before it dispatches, so a null rollback result throws there and is logged.
                    try
                    {
                        MainViewModel.Instance.LoadingRise();
                        UpdateInnerView();
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message, ex);
                    }
                    finally
                    {
                        MainViewModel.Instance.LoadingHide();
                    }
                }
                else
                {
                    // The switch was accepted, so it becomes the rollback target for the next
                    // SourceConflict.
                    oldSource = SelectedSource;
                }

                logger.Debug("End Changed Source");
            });
        }

        private void startCloneViewFromPC()
        {
            // The TV's main source is switched first. The view is then mirrored from it, or
            // stopped when the source cannot be streamed.
            ViewControl.SetMainSource(SelectedSource.SourceInfo);

            if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
            {
                // A clone view that is already running is not restarted. Other states, including a
                // running dual view, call StartView.
                if (ViewControl.ViewStatus != StartViewState.StartCloneViewSucces)
                {
                    ViewControl.StartView();
                }
            }
            else
            {
                ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                ViewControl.StopView();
            }

            // Play is called here only for StartCloneViewSucces. A fresh start that returns
            // StartDualViewSucces does not call Play in this method.
            if (ViewControl.ViewStatus == StartViewState.StartCloneViewSucces)
            {
                playerService.Play();
            }
        }

        private bool OnCanChangedSource(object obj)
        {
            // The source command is always enabled.
            return true;
        }

        private void OnTabChanged(object obj)
        {
            // Clicking the tab that is already selected does nothing. The cast throws on the UI
            // thread if the parameter is not a boxed int.
            if (this.SelectedView != (int)obj)
            {
                // The work is registered under "TabChanged" and started by RunByName below, so it
                // runs off the UI thread.
                threadPoolManager.AddAsyncWork(() =>
                {
                    logger.Debug("Start Tab Changed");
                    MainViewModel.Instance.LoadingRise();
                    // The tab flags are set from the worker thread, so their change notifications
                    // are raised there.
                    SelectedView = (int)obj;

                    logger.Debug("SelectedView is " + this.SelectedView);
                    try
                    {
                        if (SelectedView == 0)
                        {
                            // A TV without view support sends the user back to the remote tab. The
                            // return ends the work item, and the finally below still runs its
                            // LoadingHide.
                            if (ViewControl.ViewSupport == ViewControlMode.None)
                            {
                                MainDispatcher.Invoke((Action)(() =>
                                {
                                    MessageDialog.Show(Resources.COM_VIEW_FEATURE_NOT_SUPPORTED_BY_THE_TV);
                                    this.SelectedView = 1;
                                }));

                                MainViewModel.Instance.LoadingHide();

                                return;
                            }
                            else if (ViewControl.ViewSupport == ViewControlMode.DualView)
                            {
                                // A dual view configuration shows the second source when one is
                                // set. Without a configuration the view tab shows the TV's main
                                // source. Rows are matched by both Id and Type.
                                if (ViewControl.CurrentConfig != null)
                                {
                                    if (ViewControl.CurrentSecondSource != null)
                                    {
                                        MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentSecondSource.Id && s.Type == ViewControl.CurrentSecondSource.Type));
                                    }
                                }
                                else if (ViewControl.CurrentMainSource != null)
                                {
                                    MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type));
                                }
                            }

                            // Falls back to the first source. With an empty SourceList it stays
                            // null, the next line throws, and the catch below logs it.
                            if (SelectedSource == null)
                            {
                                MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault());
                            }

                            // Wired and HDMI sources cannot be streamed, so for them the view is
                            // stopped and marked ViewNotSupport instead of being started.
                            if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                            {
                                logger.Debug("Try start View....................");
                                ViewControl.StartView();
                                logger.Debug("....................ViewStatus is " + ViewControl.ViewStatus);
                            }
                            else
                            {
                                ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                                ViewControl.StopView();
                            }

                            // A conflict on start puts the page back on the remote tab. The view
                            // status keeps the conflict.
                            if (ViewControl.ViewStatus == StartViewState.SourceConflict)
                            {
                                SelectedView = 1;
                            }
                            // IsDualView tracks only the StartDualViewSucces state. A clone view
                            // leaves it false.
                            if (ViewControl.ViewStatus == StartViewState.StartDualViewSucces)
                            {
                                IsDualView = true;
                            }
                            else
                            {
                                IsDualView = false;
                            }

                            if (ViewControl.ViewStatus == StartViewState.StartDualViewSucces || ViewControl.ViewStatus == StartViewState.StartCloneViewSucces)
                            {
                                playerService.Play();
                            }
                        }
                        else
                        {
                            // Leaving the view tab stops a running stream. If StopView reports
                            // failure, the work item ends and the inner view is not rebuilt.
                            if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                            {
                                if (!ViewControl.StopView()) return;
                            }

                            // The remote tab then selects the row for the TV's main source, or the
                            // first row when the TV reports no main source.
                            if (ViewControl.CurrentMainSource == null)
                            {
                                MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault());
                            }
                            else
                            {
                                MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error("OnTabChanged was crashed ", ex);
                    }
                    finally
                    {
                        MainViewModel.Instance.LoadingHide();
                    }

                    // A selection that is still null falls back to the first source. Otherwise the
                    // shown source becomes the rollback target for a later SourceConflict.
                    if (SelectedSource == null)
                    {
                        MainDispatcher.Invoke(() => SelectedSource = SourceList.FirstOrDefault());
                    }
                    else
                    {
                        oldSource = selectedSource;
                    }

                    // The inner view is rebuilt for the new tab even after a logged error above.
                    try
                    {
                        MainViewModel.Instance.LoadingRise();
                        UpdateInnerView();
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message, ex);
                    }
                    finally
                    {
                        MainViewModel.Instance.LoadingHide();
                    }

                    logger.Debug("End Tab Changed");
                }, "TabChanged", null);

                threadPoolManager.RunByName("TabChanged");
            }
        }

        private bool OnTabCanChanged(object obj)
        {
            return true;
        }

        private void OnSettings(object obj)
        {
            // Settings open as a popup in the main window instead of replacing the inner view.
            MainViewModel.Instance.ShowPopup(new TvSettings());
        }

        /// <summary>
        /// These three handlers may be called from device threads. Invoke blocks the raising thread
        /// until the UI thread has rebuilt the collection.
        /// </summary>
        private void device_MBRDeviceListUpdated()
        {
            MainDispatcher.Invoke((Action)(() => { MBRDeviceListUpdated(); }));
        }

        private void device_SourceListUpdated()
        {
            MainDispatcher.Invoke((Action)(() => { SourceListUpdated(); }));
        }

        private void device_ChannelListUpdated()
        {
            MainDispatcher.Invoke((Action)(() => { ChannelListUpdated(); }));
        }

        private void MBRDeviceListUpdated()
        {
            logger.Debug("Start MBR Device List Updated");
            // The wrappers are rebuilt from scratch. The source list is then rebuilt in full so
            // each source's IsMbrSource and Mbr match the new devices.
            MBRDeviceList.Clear();

            foreach (var item in tvDevice.MBRDeviceList)
            {
                MBRDeviceList.Add(new MBRDeviceModel() { MBRDeviceInfo = item });
            }

            SourceListUpdated(true);

            logger.Debug("End MBR Device List Updated");
        }

        private void SourceListUpdated(bool forceUpdate = false)
        {
            logger.Debug("Start Source List Updated");

            var mbrListChanged = false;

            // For ModelYear value 2 the device is asked to refresh its MBR list on every source
            // update. The wrappers are replaced only when the count changes.
            if (baseDevice.DeviceInfo.ModelYear == 2)
            {
                MainViewModel.Instance.LoadingRise();
                tvDevice.ForceUpdateMbrList();
                if (tvDevice.MBRDeviceList.Count != MBRDeviceList.Count)
                {
                    mbrListChanged = true;
                    MBRDeviceList.Clear();

                    foreach (var item in tvDevice.MBRDeviceList)
                    {
                        MBRDeviceList.Add(new MBRDeviceModel() { MBRDeviceInfo = item });
                    }
                }
                MainViewModel.Instance.LoadingHide();
            }

            // && binds tighter than ||. Example: with 6 sources on the TV and 6 rows held, no
            // forced update and no MBR count change, the rows are kept even if the entries
            // themselves differ.
            if (baseDevice.DeviceInfo.ModelYear == 2 && mbrListChanged != false || forceUpdate || SourceList.Count != tvDevice.SourceManager.SourceList.Count)
            {
                MainViewModel.Instance.LoadingRise();
                SourceList.Clear();
                foreach (var source in tvDevice.SourceManager.SourceList)
                {
                    var isMbrSource = false;
                    // A source is an MBR source when a wrapped device matches it by
                    // IsMbrTypeSource. The first matching device is stored on the row as Mbr.
                    var mbr = MBRDeviceList.FirstOrDefault(device => IsMbrTypeSource(device, source));
                    if (mbr != null)
                    {
                        isMbrSource = true;
                    }

                    SourceList.Add(new SourceModel() { SourceInfo = source, IsMbrSource = isMbrSource, Mbr = mbr });
                }
                MainViewModel.Instance.LoadingHide();
            }

            try
            {
                MainViewModel.Instance.LoadingRise();

                logger.Debug("SelectedView is " + this.SelectedView);

                // On the remote tab the selection follows the TV's main source. If
                // CurrentMainSource is null this throws, SelectedSource is cleared in the catch,
                // and the first row is chosen further down.
                if (SelectedView == 1)
                {
                    SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type);
                }
                else if (ViewControl.ViewSupport == ViewControlMode.DualView)
                {
                    logger.Debug("Tv support DualView. ViewStatus is " + ViewControl.ViewStatus);

                    if (ViewControl.CurrentConfig != null)
                    {
                        if (ViewControl.CurrentSecondSource != null)
                        {
                            SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentSecondSource.Id &&
                                                s.Type == ViewControl.CurrentSecondSource.Type);

                            // For a TV-type second source the channel is only logged here. No
                            // channel is set.
                            if (SelectedSource.Type == SourceType.TV)
                            {
                                logger.Debug($"Try SetSecondChannel from CurrentSecondChannel to {ViewControl.CurrentSecondChannel?.DisplayName} channel");
                                logger.Debug("....................ViewStatus is " + ViewControl.ViewStatus);
                            }
                            else
                            {
                                // A non-TV second source is set again only when neither view is
                                // running, so an update does not interrupt a live stream.
                                if (ViewControl.ViewStatus != StartViewState.StartDualViewSucces && ViewControl.ViewStatus != StartViewState.StartCloneViewSucces)
                                {
                                    ViewControl.SetSecondSource(SelectedSource.SourceInfo);
                                }
                            }

                        }
                        else
                        {
                            SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type);
                        }
                    }
                    else
                    {
                        // Without a dual view configuration the view follows the TV's main source.
                        // Logging happens only when that changes the selection.
                        var newSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type);

                        if (SelectedSource != newSource)
                        {
                            SelectedSource = newSource;

                            if (SelectedSource.Type == SourceType.TV)
                            {
                                logger.Debug($"Try SetSecondChannel from CurrentMainChannel to {ViewControl.CurrentMainChannel.DisplayName} channel");
                                logger.Debug("....................ViewStatus is " + ViewControl.ViewStatus);
                            }
                        }
                    }

                    // Whatever the dual view branch picked, a wired or HDMI selection stops the
                    // view.
                    if (SelectedSource.Type == SourceType.Wired || SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                    {
                        ViewControl.StopView();
                        ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                    }
                }
                else
                {
                    // This repeats the default branch of OnChangedSource, but it uses
                    // startCloneView and does nothing when the TV shows a TV-type source that
                    // matches the selection by Id or Type.
                    if (ViewControl.IsExternalView)
                    {
                        if (ViewControl.CurrentMainSource.Type.ToString().ToUpper().StartsWith("TV"))
                        {
                            if (SelectedSource.SourceInfo.Id != ViewControl.CurrentMainSource.Id && SelectedSource.SourceInfo.Type != ViewControl.CurrentMainSource.Type)
                            {
                                if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                                {
                                    ViewControl.StartExternalSource(SelectedSource.SourceInfo);
                                }
                                else
                                {
                                    ViewControl.StopView();
                                    ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                                }
                            }
                        }
                        else
                        {
                            startCloneView();
                        }
                    }
                    else
                    {
                        startCloneView();
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the selection lets the fallback below pick the first source after any
                // failure in the selection logic.
                SelectedSource = null;
                logger.Error(ex.Message, ex);
            }
            finally
            {
                MainViewModel.Instance.LoadingHide();
            }

            // As in OnChangedSource, a conflict restores oldSource and restarts the view on the UI
            // thread. Here the view is not stopped when no streamable row is found.
            if (ViewControl.ViewStatus == StartViewState.SourceConflict)
            {
                MainViewModel.Instance.LoadingRise();
                MainDispatcher.Invoke(() =>
                {
                    SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == oldSource.Id && s.Type == oldSource.Type);

                    if (SelectedSource != null && SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
                    {
                        ViewControl.StartView();
                    }
                    else
                    {
                        ViewControl.ViewStatus = StartViewState.ViewNotSupport;
                    }
                });
                MainViewModel.Instance.LoadingHide();
            }

            // After the steps above, a null selection takes the first row. It stays null only when
            // SourceList is empty.
            if (SelectedSource == null)
            {
                SelectedSource = SourceList.FirstOrDefault();
            }

            try
            {
                MainViewModel.Instance.LoadingRise();
                UpdateInnerView();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
            }
            finally
            {
                // In the finally, the player is marked HighPriority whenever a view is running,
                // even if rebuilding the inner view threw.
                if (ViewControl.ViewStatus == StartViewState.StartDualViewSucces || ViewControl.ViewStatus == StartViewState.StartCloneViewSucces)
                {
                    playerService.VideoStatus = VideoFrameStatus.HighPriority;
                }
                MainViewModel.Instance.LoadingHide();
            }

            logger.Debug("End Source List Updated");
        }

        private void startCloneView()
        {
            // The selection is first moved to the row for the TV's main source.
            SelectedSource = SourceList.FirstOrDefault(s => s.SourceInfo.Id == ViewControl.CurrentMainSource.Id && s.Type == ViewControl.CurrentMainSource.Type);

            // On ModelYear value 2, a main source of the same type as oldSource leaves the view
            // untouched.
            if (baseDevice.DeviceInfo.ModelYear == 2 && oldSource.Type == SelectedSource.Type) return;

            if (SelectedSource.Type != SourceType.Wired && !SelectedSource.Type.ToString().ToUpper().StartsWith("HDMI"))
            {
                // A view that is already running is kept. Otherwise the view is started and
                // playback begins.
                if (ViewControl.ViewStatus != StartViewState.StartDualViewSucces && ViewControl.ViewStatus != StartViewState.StartCloneViewSucces)
                {
                    ViewControl.StartView();
                    playerService.Play();
                }
            }
            else
            {
                ViewControl.StopView();
                ViewControl.ViewStatus = StartViewState.ViewNotSupport;
            }
        }

        private void UpdateInnerView()
        {
            // mbrId becomes the ActivityIndex of the MBR device matched to the selected source.
            // CreateMbrDevice uses it to find the device entry.
            var mbrId = "";

            if (SelectedSource.Mbr != null)
            {
                mbrId = SelectedSource.Mbr.MBRDeviceInfo.ActivityIndex;
            }

            logger.Debug("SelectedSource Type is " + SelectedSource.Type);
            // The device type is worked out on the calling thread before the dispatch. A null
            // SelectedSource throws here, and every caller catches and logs that.
            var mbrDeviceType = GetMBRDeviceTypeBySourceType(selectedSource);

            // All view creation and KeyManager changes run on the UI thread, because the callers
            // run on worker threads.
            MainDispatcher.Invoke(() =>
            {
                // The branches below that show a device behind the TV set it again, so KeyManager
                // sends to the TV for any other source.
                KeyManager.Instance.MbrDevice = null;

                if (SelectedView == 0)
                {
                    switch (mbrDeviceType)
                    {
                        case MBRDeviceType.TV:
                            {
                                logger.Debug("Inner view is TvView");
                                // TV and UNKNOWN_DEVICE views are kept when the same view type is
                                // already shown. STB, BD and HTS views are rebuilt on every call
                                // and rebind KeyManager to the new device.
                                if (innerView is TvView == false)
                                {
                                    InnerView = new TvView();
                                }
                            }
                            break;
                        case MBRDeviceType.STB:
                            {
                                logger.Debug("Inner view is StbView");
                                // Each STB, BD and HTS case builds a fresh device object, hands it
                                // to the view, and routes KeyManager keys to it.
                                var mbrDevice = CreateMbrDevice<MBRDeviceSTB>(mbrId);

                                InnerView = new StbView(mbrDevice); 
                                KeyManager.Instance.MbrDevice = mbrDevice;
                            }
                            break;
                        case MBRDeviceType.BD:
                            {
                                logger.Debug("Inner view is BdView");
                                var mbrDevice = CreateMbrDevice<MBRDeviceBDP>(mbrId);

                                InnerView = new BdView(mbrDevice);
                                KeyManager.Instance.MbrDevice = mbrDevice;
                            }
                            break;
                        case MBRDeviceType.HTS:
                            {
                                logger.Debug("Inner view is HtsView");
                                var mbrDevice = CreateMbrDevice<MBRDeviceHTS>(mbrId);

                                InnerView = new HtsView(mbrDevice);
                                KeyManager.Instance.MbrDevice = mbrDevice;
                            }
                            break;
                        case MBRDeviceType.UNKNOWN_DEVICE:
                            {
                                logger.Debug("Inner view is NotMbrView");
                                // The warning appears only when switching into NotMbrView from
                                // another view, and only while ShowNotMBRMessage is false. Ticking
                                // "not show again" sets that setting to true.
                                if (innerView is NotMbrView == false)
                                {
                                    if (Settings.Default.ShowNotMBRMessage == false)
                                    {
                                        MessageDialog.Show(Resources.COM_UNIVERSAL_REMOTE_ISNT_SET_UP_ONLY_VIEW_SCREEN_MSG, true, p =>
                                        {
                                            if (p.NotShowAgain)
                                            {
                                                Settings.Default.ShowNotMBRMessage = true;
                                            }
                                        });
                                    }
                                }
                                // NotMbrView is rebuilt on every call, even when one is already
                                // shown.
                                InnerView = new NotMbrView();
                            }
                            break;
                        // Any other device type leaves the current inner view and KeyManager
                        // target as they are.
                        default:
                            break;
                    }
                }
                else
                {
                    switch (mbrDeviceType)
                    {
                        case MBRDeviceType.TV:
                            {
                                logger.Debug("Inner view is TvView");
                                if (innerView is TvRemoteView == false)
                                {
                                    InnerView = new TvRemoteView();
                                }
                            }
                            break;
                        case MBRDeviceType.STB:
                            {
                                logger.Debug("Inner view is StbRemoteView");
                                var mbrDevice = CreateMbrDevice<MBRDeviceSTB>(mbrId);

                                InnerView = new StbRemoteView(mbrDevice);
                                KeyManager.Instance.MbrDevice = mbrDevice;
                            }
                            break;
                        case MBRDeviceType.BD:
                            {
                                logger.Debug("Inner view is BdRemoteView");
                                var mbrDevice = CreateMbrDevice<MBRDeviceBDP>(mbrId);

                                InnerView = new BdRemoteView(mbrDevice);
                                KeyManager.Instance.MbrDevice = mbrDevice;
                            }
                            break;
                        case MBRDeviceType.HTS:
                            {
                                // On ModelYear value 2 an HTS source gets the plain
                                // NotMbrRemoteView, and KeyManager keeps sending to the TV.
                                if (baseDevice.DeviceInfo.ModelYear == 2)
                                {
                                    logger.Debug("Tv is 2012 year old");
                                    logger.Debug("Inner view is NotMbrRemoteView");
                                    InnerView = new NotMbrRemoteView();
                                }
                                else
                                {
                                    logger.Debug("Inner view is HtsRemoteView");
                                    var mbrDevice = CreateMbrDevice<MBRDeviceHTS>(mbrId);

                                    InnerView = new HtsRemoteView(mbrDevice);
                                    KeyManager.Instance.MbrDevice = mbrDevice;
                                }
                            }
                            break;
                        case MBRDeviceType.UNKNOWN_DEVICE:
                            {
                                logger.Debug("Inner view is NotMbrRemoteView");
                                InnerView = new NotMbrRemoteView();
                            }
                            break;
                        default:
                            break;
                    }

                    // The custom remote takes the remote's place; its keys go to the device behind
                    // the TV set above, or to the TV.
                    if (Settings.Default.UseCustomRemote)
                    {
                        logger.Debug("Inner view is CustomRemoteView");
                        InnerView = new CustomRemoteView();
                    }
                }
            });
        }

        /// <summary>
        /// A new device object gets the TV's MBR entry whose ActivityIndex equals id and whose
        /// source type is not TV. When none matches, FirstOrDefault leaves null in mbrDeviceList.
        /// </summary>
        private BaseMBRDevice CreateMbrDevice<DeviceType>(string id)
            where DeviceType : BaseMBRDevice, new()
        {
            var mbrDevice = new DeviceType();

            mbrDevice.mbrDeviceList = (baseDevice as DeviceTV).MBRDeviceList.FirstOrDefault(mbr => mbr.SourceType != SourceType.TV && mbr.ActivityIndex == id);

            return mbrDevice;
        }

        private void ChannelListUpdated()
        {
            logger.Debug("Start Channel List Updated");
            // Channels are rebuilt in full from channelService. This runs during Initialize or on
            // the UI thread through device_ChannelListUpdated.
            ChannelList.Clear();

            foreach (var item in channelService.ChannelList)
            {
                ChannelList.Add(new ChannelModel() { ChannelInfo = item });
            }
            logger.Debug("End Channel List Updated");
        }

        /// <summary>
        /// TV sources always map to the TV remote. Any other source takes the type of its first
        /// matching MBR device. When there is no match, First throws and the result is
        /// UNKNOWN_DEVICE.
        /// </summary>
        private MBRDeviceType GetMBRDeviceTypeBySourceType(SourceModel source)
        {
            logger.Debug("Start Get MBR Device Type By Source Type");

            if (source.Type == SourceType.TV)
            {
                return MBRDeviceType.TV;
            }
            else
            {
                try
                {
                    logger.Debug("End Get MBR Device Type By Source Type");
                    // First runs the query. With no matching device it throws
                    // InvalidOperationException, which the catch below turns into UNKNOWN_DEVICE.
                    return (from mbr in MBRDeviceList where IsMbrTypeSource(mbr, source.SourceInfo) select mbr.DeviceType).First();
                }
                catch
                {
                    logger.Debug("End Get MBR Device Type By Source Type");
                    return MBRDeviceType.UNKNOWN_DEVICE;
                }
            }
        }

        private bool IsMbrTypeSource(MBRDeviceModel mbr, SourceInfo source)
        {
            var result = false;

            // On ModelYear value 2 only the source type must match. Otherwise Id must match as
            // well. Example: two devices of the same source type with Ids 1 and 2 both match an Id
            // 1 source on year 2, but only the first matches elsewhere.
            if (baseDevice.DeviceInfo.ModelYear == 2)
            {
                result = mbr.SourceType == source.Type;
            }
            else
            {
                result = mbr.SourceType == source.Type && mbr.Id == source.Id;
            }

            return result;
        }

        private void SourceChannelChangeComplite()
        {
            // Rebuilds the inner view only on the remote tab. On the view tab an AV off result
            // changes nothing here.
            if (this.selectedView == 1)
            {
                try
                {
                    MainViewModel.Instance.LoadingRise();
                    UpdateInnerView();
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message, ex);
                }
                finally
                {
                    MainViewModel.Instance.LoadingHide();
                }
            }
        }

        /// <summary>
        /// This detaches from the device and stops background work. It is only needed when
        /// Initialize took the IvyCore branch.
        /// </summary>
        public override void Clear()
        {
            if (tvDevice.DeviceInfo.SupportedIvyCore != null && tvDevice.DeviceInfo.SupportedIvyCore == true)
            {
                // The view is stopped and the player deinitialized before the handlers are
                // removed. The seven handlers removed here are the same seven that Initialize
                // attached.
                ViewControl.StopView();
                playerService.Deinitialize();
                channelService.ChannelListUpdated -= device_ChannelListUpdated;
                sourceService.SourceListUpdated -= device_SourceListUpdated;
                tvDevice.MBRDeviceListUpdated -= device_MBRDeviceListUpdated;
                tvDevice.ViewStoppedDisconnectSource -= tvDevice_ViewStoppedDisconnectSource;

                ViewControl.VideoLowPriority -= VideoLowPriority;
                ViewControl.AVOffFailed -= AVOffFailed;
                ViewControl.AVOffSuccess -= AvOffSuccess;

                // Background work on the manager is stopped last, after the page no longer listens
                // to the device.
                threadPoolManager.StopAll();
            }
        }
        #endregion
    }
}
