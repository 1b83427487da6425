/*
 * Builds the device's channel list for display and drives the watch, record, stop-record, antenna,
 * sort and list-type actions on it. Each action is queued by name on a ThreadPoolManager and
 * started with RunByName. Changes that bindings see are pushed through MainDispatcher.Invoke, and
 * the loading overlay is raised and hidden around each job. Device events trigger
 * ChannelListUpdated, which fills the list-type choices and picks a type and sort, then hands off
 * to ChannelListSelectedType to filter, wrap, flag, sort and mark the current channel. Picking a
 * channel opens a popup whose commands route back here and act on that popup's channel. Static
 * fields carry the chosen type and sort across instances.
 */
using log4net;
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Controls.Simple;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// The constructor subscribes to channel-service and view-control events. The finalizer only
    /// removes the AppCoreDisconnect handler, so Clear must be called to detach the device handlers
    /// before the instance is dropped.
    /// </summary>
    public class ChannelListViewModel : BaseDeviceViewModel
    {
        private readonly ILog logger = Logger.GetLogger;
        private IChannelBehavior channelService;
        private IScheduleBehavior scheduleService;
        private IViewControl ViewControl;
        /// <summary>
        /// Filled by ChannelListUpdated from GetProgramList and read by GetProgramName. If the
        /// fetch throws, it keeps its previous value, which starts as null. In that case
        /// GetProgramName's lookup throws, the exception is caught, and the channel's ProgramName
        /// comes out null.
        /// </summary>
        private List<ProgramInfo> programInfoList;
        /// <summary>
        /// Rebuilt by SetCurrentChannel from the view control. It is used to set IsCurrent on the
        /// matching list entry, and OnSelectChannel uses it to tell whether the chosen channel is
        /// already on screen.
        /// </summary>
        private ChannelModel currentChannel;
        /// <summary>
        /// The view model of the most recent channel popup. Its Channel is the target of watch,
        /// record, upcoming-program and StartRecord, so those paths depend on OnSelectChannel
        /// having run first.
        /// </summary>
        private ChannelManagerViewModel chManagerViewModel;
        /// <summary>
        /// The information popup created in OnInformation. The OK, record and stop-record paths
        /// close it when it is set.
        /// </summary>
        private ChannelInformationControl chInformationView;
        /// <summary>
        /// Jobs are keyed by name. The two timeout jobs read the status of other jobs by those
        /// names, so renaming a job changes what the timeouts see.
        /// </summary>
        private ThreadPoolManager threadPoolManager;
        private ConnectionManager connectionManager = ConnectionManager.Instance;
        /// <summary>
        /// isRecord and isWatch record which action started a recording-clash flow. After the user
        /// stops a recording in the list popup, OnSelectRecChannel uses them to decide between
        /// switching the channel and starting the recording. OnRecording sets record, and OnWatch
        /// sets watch.
        /// </summary>
        private bool isRecord;
        private bool isWatch;
        /// <summary>
        /// The popup listing the recordings that can be stopped. ShowDialogRecList creates it, and
        /// OnSelectRecChannel and OnCancelRecordChannel close it.
        /// </summary>
        private RecordChannelList recordControl;
        private ChannelSort selectedSort;


        /// <summary>
        /// Static, so one listener slot is shared by all instances. It is invoked on the dispatcher
        /// after the list is re-sorted or rebuilt, and a null value means nobody listens.
        /// </summary>
        public static Action<object> ChannelListSorted = null;
        /// <summary>
        /// Set by whoever hosts this view; invoking it closes the popup that shows the channel
        /// list.
        /// </summary>
        public Action<object> PopUpCloseCallBack { get; set; }
        public Action<object> PopUpCloseRec { get; set; }

        /// <summary>
        /// Set to true when a channel popup opens. It is cleared through UnhighlightSelectedItem,
        /// which is passed as the CancelCallback of the popups opened from here.
        /// </summary>
        private bool highligtSelectedItem;
        public bool HighlightSelectedItem
        {
            get { return highligtSelectedItem; }
            set { highligtSelectedItem = value; RisePropertyChanged("HighlightSelectedItem"); }
        }

        private ChannelModel selectedChannel;
        public ChannelModel SelectedChannel
        {
            get { return selectedChannel; }
            set { selectedChannel = value; RisePropertyChanged("SelectedChannel"); }
        }

        /// <summary>
        /// UpdateStateInformation sets this together with RecordButtonVisibility, so after it runs
        /// exactly one of the two buttons is Visible.
        /// </summary>
        private Visibility stopRecordButtonVisibility;
        public Visibility StopRecordButtonVisibility
        {
            get { return stopRecordButtonVisibility; }
            set { stopRecordButtonVisibility = value; RisePropertyChanged("StopRecordButtonVisibility"); }
        }

        private Visibility recordButtonVisibility;
        public Visibility RecordButtonVisibility
        {
            get { return recordButtonVisibility; }
            set { recordButtonVisibility = value; RisePropertyChanged("RecordButtonVisibility"); }
        }


        private ProgramModel selectedProgram;
        public ProgramModel SelectedProgram
        {
            get { return selectedProgram; }
            set { selectedProgram = value; RisePropertyChanged("SelectedProgram"); }
        }

        public ChannelSort SelectedSort
        {
            get { return selectedSort; }
            set { selectedSort = value; RisePropertyChanged("SelectedSort"); }
        }


        private AntennaModel selectedAntenna;
        public AntennaModel SelectedAntenna
        {
            get { return selectedAntenna; }
            // Also raises SelectedChannelType and SelectedChannel, so bindings on those two
            // re-read their values whenever the antenna selection changes.
            set { selectedAntenna = value; RisePropertyChanged("SelectedAntenna"); RisePropertyChanged("SelectedChannelType"); RisePropertyChanged("SelectedChannel"); }
        }

        private ChannelTypeModel selectedChannelType;
        public ChannelTypeModel SelectedChannelType
        {
            get { return selectedChannelType; }
            set { selectedChannelType = value; RisePropertyChanged("SelectedChannelType"); }
        }

        private List<ChannelModel> channelList;
        /// <summary>
        /// Set to true by ChannelListSelectedType and OnChangeSort and never set back to false in
        /// this class. Once it is true, ChannelListUpdated restores the stored list type and sort
        /// instead of asking the device for its current list type. Being static, it outlives this
        /// instance.
        /// </summary>
        public static bool IsCached = false;
        /// <summary>
        /// The last sort chosen through OnChangeSort. ChannelListUpdated reads None as Number.
        /// </summary>
        private static ChannelSort channelSorted=ChannelSort.None;
        /// <summary>
        /// The last list type used by ChannelListSelectedType. It is restored by ChannelListUpdated
        /// when IsCached is true.
        /// </summary>
        private static ChannelListSupportType channelType = ChannelListSupportType.CHLIST_ALL;
        public List<ChannelModel> ChannelList
        {
            get { return channelList; }
            set
            {
                channelList = value;
                RisePropertyChanged("ChannelList");
            }
        }

        /// <summary>
        /// Filled by AntennaListUpdated from the antenna modes the connected device reports.
        /// </summary>
        public ObservableCollection<AntennaModel> AntennaList { get; set; }

        private ObservableCollection<ChannelTypeModel> channelTypeList;
        public ObservableCollection<ChannelTypeModel> ChannelTypeList
        {
            get { return channelTypeList; }
            set { channelTypeList = value; RisePropertyChanged("ChannelTypeList"); }
        }

        /// <summary>
        /// Set by ShowDialogRecList to the channels that are recording. It raises no change
        /// notification, so it is assigned before the popup that binds to it is created.
        /// </summary>
        public List<ChannelModel> RecordedChannels { get; set; }

        #region Commands

        private ICommand oKCommand;
        public ICommand OKCommand
        {
            get { return oKCommand; }
            set { oKCommand = value; }
        }
        private ICommand selectChannelCommand;
        public ICommand SelectChannelCommand
        {
            get { return selectChannelCommand; }
            set { selectChannelCommand = value; }
        }
        private ICommand changeSortCommand;
        public ICommand ChangeSortCommand
        {
            get { return changeSortCommand; }
            set { changeSortCommand = value; }
        }
        private ICommand changeAntennaCommand;
        public ICommand ChangeAntennaCommand
        {
            get { return changeAntennaCommand; }
            set { changeAntennaCommand = value; }
        }
        private ICommand changeChannelTypeCommand;
        public ICommand ChangeChannelTypeCommand
        {
            get { return changeChannelTypeCommand; }
            set { changeChannelTypeCommand = value; }
        }
        /// <summary>
        /// InformationOkCommand, InformationRecordCommand and InformationStopRecordCommand are
        /// created only in OnInformation and stay null until it runs. The other commands are
        /// created in the constructor.
        /// </summary>
        private ICommand informationOkCommand;
        public ICommand InformationOkCommand
        {
            get { return informationOkCommand; }
            set { informationOkCommand = value; }
        }

        private ICommand informationRecordCommand;
        public ICommand InformationRecordCommand
        {
            get { return informationRecordCommand; }
            set { informationRecordCommand = value; }
        }

        private ICommand informationStopRecordCommand;
        public ICommand InformationStopRecordCommand
        {
            get { return informationStopRecordCommand; }
            set { informationStopRecordCommand = value; }
        }
        private ICommand selectRecChannelCommand;
        public ICommand SelectRecChannelCommand
        {
            get { return selectRecChannelCommand; }
            set { selectRecChannelCommand = value; }
        }
        private ICommand cancelRecordChannelCommand;
        public ICommand CancelRecordChannelCommand
        {
            get { return cancelRecordChannelCommand; }
            set { cancelRecordChannelCommand = value; }
        }
        #endregion

        /// <summary>
        /// The collections are created before the event subscriptions, so a handler that fires
        /// early finds them. AntennaListUpdated runs here on the calling thread, and
        /// ChannelListUpdated only queues its job. The overlay raised first is hidden at the end of
        /// that job.
        /// </summary>
        public ChannelListViewModel()
        {
            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);
            // Cancel drops every queued job and clears the popups when the connection to the core
            // is lost.
            connectionManager.AppCoreDisconnect += Cancel;

            MainViewModel.Instance.LoadingRise();
            channelService = baseDevice.ChannelManager;
            scheduleService = baseDevice.ScheduleManager;
            ViewControl = baseDevice.GetViewControl();
            ChannelList = new List<ChannelModel>();
            AntennaList = new ObservableCollection<AntennaModel>();
            ChannelTypeList = new ObservableCollection<ChannelTypeModel>();
            RecordedChannels = new List<ChannelModel>();
            // Both a channel-list change and a change of the recording channel rebuild the whole
            // list, so each entry's IsRecorded flag is recomputed from the device.
            channelService.ChannelListUpdated += new DeviceEvent(ChannelListUpdated);
            channelService.RecordChannelChanged += new DeviceEvent(ChannelListUpdated);
            
            ViewControl.MainConfigUpdated += new DeviceEvent(UpdateCurrentChannel);
            ViewControl.AVOffFailed += new DeviceEventWithParam(AvOffFailed);
            ViewControl.AVOffSuccess += new DeviceEvent(AVOffSuccess);


            oKCommand = new Command(OnOkCommand);
            selectChannelCommand = new Command(OnSelectChannel);
            changeSortCommand = new Command(OnChangeSort);
            changeAntennaCommand = new Command(OnChangeAntenna);
            changeChannelTypeCommand = new Command(OnChannelTypeChanged);
            selectRecChannelCommand = new Command(OnSelectRecChannel);
            cancelRecordChannelCommand = new Command(OnCancelRecordChannel);

            AntennaListUpdated();
            ChannelListUpdated();
        }

        ~ChannelListViewModel()
        {
            connectionManager.AppCoreDisconnect -= Cancel;
        }

        /// <summary>
        /// Runs as the job "ChannelListAvOffFailed", whose state the timeout in ChangeWatchChannel
        /// polls. A Record_Error category goes to GetRecordDialog in watch mode, and any other
        /// category just hides the overlay.
        /// </summary>
        private void AvOffFailed(ExceptionCategory category)
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                if (category == ExceptionCategory.Record_Error)
                {
                    GetRecordDialog(true);
                }
                else
                {
                    MainViewModel.Instance.LoadingHide();
                }
            }), "ChannelListAvOffFailed");
            threadPoolManager.RunByName("ChannelListAvOffFailed");
        }

        /// <summary>
        /// Runs as the job "ChannelListAVOffSuccess" for the same reason, so the watch timeout can
        /// see that a reply arrived.
        /// </summary>
        private void AVOffSuccess()
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingHide();
            }), "ChannelListAVOffSuccess");
            threadPoolManager.RunByName("ChannelListAVOffSuccess");
        }

        /// <summary>
        /// Handles MainConfigUpdated on whatever thread raises it. It recomputes the current
        /// channel, clears every IsCurrent flag and then marks and selects the entry that matches.
        /// If nothing matches, SelectedChannel becomes an empty ChannelModel.
        /// </summary>
        private void UpdateCurrentChannel()
        {
            SetCurrentChannel();
            channelList.ForEach(ch => ch.IsCurrent = false);
            SetSelectedAndCurrentChannels(channelList);
        }

        /// <summary>
        /// The guard skips the call when the parameter is an AntennaModel other than
        /// SelectedAntenna, so the job acts only on the selection the binding has already written.
        /// Any other parameter, null included, passes. On success the ChangeAntenna job itself
        /// leaves the overlay up.
        /// </summary>
        private void OnChangeAntenna(object obj)
        {
            if (obj is AntennaModel)
            {
                if ((AntennaModel)obj != SelectedAntenna)
                    return;
            }
            logger.Debug("Start Change Antenna");
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingRise();

                try
                {
                    channelService.SetAntennaMode(SelectedAntenna.AntennaMode);
                }
                catch (IvyCoreException ex)
                {
                    MainDispatcher.Invoke(new Action(() =>
                    {
                        MessageDialogForExceptions(ex);

                        logger.Error(ex.Message);
                        // Reverts the selection to whatever mode the device reports after the
                        // failure. It becomes null if no list entry has that mode.
                        SelectedAntenna = AntennaList.FirstOrDefault(a => a.AntennaMode == channelService.GetAntennaMode());
                        MainViewModel.Instance.LoadingHide();
                    }));
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    MainViewModel.Instance.LoadingHide();
                }
            }), "ChangeAntenna");
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                Thread.Sleep(15000);
                // This polls the state of "ChannelListUpdated", the name ChannelListUpdated gives
                // its work, not "ChangeAntenna". After 15 seconds the loading overlay is hidden
                // unless that channel-list refresh has reached Complited.
                if (threadPoolManager.GetStatusByName("ChannelListUpdated") != AsyncWorkState.Complited)
                {
                    MainViewModel.Instance.LoadingHide();
                }

            }), "ChangeAntennaTimeOut");
            threadPoolManager.RunByName("ChangeAntenna");
            threadPoolManager.RunByName("ChangeAntennaTimeOut");
            logger.Debug("End Change Antenna");
        }

        /// <summary>
        /// Same guard as OnChangeAntenna, but for ChannelSort parameters. The sort choice is also
        /// saved to the static channelSorted, so a later rebuild keeps it. For example, choosing
        /// Name stores Name, and every later ChannelListUpdated restores it because IsCached is now
        /// true.
        /// </summary>
        private void OnChangeSort(object obj)
        {
            if (obj is ChannelSort)
            {
                if ((ChannelSort)obj != SelectedSort)
                    return;
            }
            logger.Debug("Start Sorting");
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingRise();
                IEnumerable<ChannelModel> list = ChannelList;
                SortChannelList(ref list);

                IsCached = true;
                channelSorted=SelectedSort;

                // Writes the field rather than the property, so no change notification is raised
                // from the worker thread. The notification is raised once on the dispatcher, after
                // the current channel has been marked.
                channelList = list.ToList();
                MainDispatcher.Invoke(new Action(() =>
                {
                    SetSelectedAndCurrentChannels(channelList);
                    RisePropertyChanged("ChannelList");
                    if (ChannelListSorted != null)
                        ChannelListSorted(null);
                }));
                MainViewModel.Instance.LoadingHide();
            }), "ChangeSort");
            threadPoolManager.RunByName("ChangeSort");
            logger.Debug("End Sorting");
        }

        /// <summary>
        /// Runs on the calling thread. It opens a ChannelManagerControl popup whose commands call
        /// back into this view model, so each action on that popup uses chManagerViewModel.Channel.
        /// </summary>
        private void OnSelectChannel(object obj)
        {
            logger.Debug("Start Select Channel");
            HighlightSelectedItem = true;
            var channelControl = new ChannelManagerControl();

            SelectedChannel = obj as ChannelModel;

            // SelectedChannel must be assigned first, because the one-argument IsEqualeChannels
            // compares against selectedChannel. The second argument is true when the chosen
            // channel is not the one currently shown.
            chManagerViewModel = new ChannelManagerViewModel(selectedChannel, !IsEqualeChannels(currentChannel.ChannelInfo));
            // The closing lambda captures this popup's own control, so it closes the right popup
            // even after a newer one has been opened.
            chManagerViewModel.PopUpCloseCallBack = (o) => MainViewModel.Instance.ClosePopup(channelControl);
            chManagerViewModel.CancelCallback = UnhighlightSelectedItem;
            channelControl.DataContext = chManagerViewModel;

            chManagerViewModel.WatchCommand = new Command(OnWatch);
            chManagerViewModel.UpcomingProgramCommand = new Command(OnUpcomingProgram);
            chManagerViewModel.RecordingCommand = new Command(OnInforamtionRecording);
            chManagerViewModel.StopRecordingCommand = new Command(OnStopRecording);
            chManagerViewModel.InformationCommand = new Command(OnInformation);

            MainViewModel.Instance.ShowPopup(channelControl);
            logger.Debug("End Select Channel");
        }

        /// <summary>
        /// Asks the device to stop recording ch and clears its IsRecorded flag, returning true only
        /// on success. An IvyCoreException shows the stop-record error message, while any other
        /// exception is only logged. The finally block always hides the overlay, so a caller that
        /// still needs the overlay afterwards must raise it again, as OnSelectRecChannel does.
        /// </summary>
        private bool StopRecording(ChannelModel ch)
        {
            try
            {
                channelService.StopRecord(ch.ChannelInfo);
                ch.IsRecorded = false;
                return true;
            }
            catch (IvyCoreException ex)
            {
                ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.StopRecordChannel);
                logger.Error(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
            finally
            {
                MainViewModel.Instance.LoadingHide();
            }
        }

        /// <summary>
        /// Stops the popup channel's recording in a background job and then closes the channel
        /// popup through its OnCancel. The overlay is hidden both inside StopRecording and again
        /// afterwards.
        /// </summary>
        private void OnStopRecording(object obj)
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingRise();
                StopRecording(chManagerViewModel.Channel);
                if (chManagerViewModel != null)
                {
                    chManagerViewModel.OnCancel(null);
                }
                MainViewModel.Instance.LoadingHide();

            }), "StopRecording");

            threadPoolManager.RunByName("StopRecording");
        }

        private void UnhighlightSelectedItem(object obj)
        {
            HighlightSelectedItem = false;
        }

        /// <summary>
        /// Closes the information popup first and then runs the normal recording path. The null
        /// argument is not read by OnRecording.
        /// </summary>
        private void OnInforamtionRecording(object obj)
        {
            logger.Debug("Start Record From Information");
            if (chInformationView != null)
                MainViewModel.Instance.ClosePopup(chInformationView);
            OnRecording(null);
            logger.Debug("End Record From Information");
        }

        /// <summary>
        /// The job builds the information popup on the dispatcher with this view model as its
        /// DataContext, then fills the record/stop buttons and the current program. The three
        /// information commands are rebuilt on every call, and the popup reads them through this
        /// view model.
        /// </summary>
        private void OnInformation(object obj)
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingRise();
                MainDispatcher.Invoke(new Action(() =>
                {
                    chInformationView = new ChannelInformationControl();
                    chInformationView.DataContext = this;
                    MainViewModel.Instance.ShowPopup(chInformationView);
                }));
                UpdateStateInformation();
                MainViewModel.Instance.LoadingHide();
            }), "InformationClick");

            threadPoolManager.RunByName("InformationClick");

            informationOkCommand = new Command(OnInformationOk);
            informationRecordCommand = new Command(OnRecording);
            informationStopRecordCommand = new Command(OnInformationStopRecord);
        }

        /// <summary>
        /// Asks the device for up to two recording channels. If that call fails, both stay null,
        /// which shows Record and hides Stop Record. When the selected channel matches either
        /// recording channel, Stop Record is shown instead.
        /// </summary>
        private void UpdateStateInformation()
        {
            logger.Debug("Start Update Information About Channel");

            ChannelInfo channel1 = null;
            ChannelInfo channel2 = null;
            try
            {
                channelService.GetRecordChannel(out channel1, out channel2);
            }
            catch (IvyCoreException) { }
            catch (Exception) { }
            MainDispatcher.Invoke(new Action(() =>
            {
                if (IsEqualeChannels(channel1) || IsEqualeChannels(channel2))
                {
                    StopRecordButtonVisibility = Visibility.Visible;
                    RecordButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    StopRecordButtonVisibility = Visibility.Collapsed;
                    RecordButtonVisibility = Visibility.Visible;
                }
            }));
            if (selectedChannel != null)
            {
                try
                {
                    MainDispatcher.Invoke(new Action(() =>
                    {
                        // The device query for the current program runs inside the dispatcher
                        // call, on the UI thread. The result is wrapped in a new ProgramModel, so
                        // the binding sees a fresh object each time.
                        SelectedProgram = new ProgramModel(){ProgramInfo=channelService.GetCurrentProgram(selectedChannel.ChannelInfo)};
                    }));
                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                }            
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
            }
            else
            {
                SelectedProgram = new ProgramModel();
            }
            logger.Debug("End Update Information About Channel");
        }


        /// <summary>
        /// Compares a channel with the selected channel, so selectedChannel must be set before this
        /// is called.
        /// </summary>
        private bool IsEqualeChannels(ChannelInfo channel)
        {
            return IsEqualeChannels(channel, selectedChannel.ChannelInfo);
        }

        /// <summary>
        /// Two channels match only when both are non-null and their DisplayName, MajorNumber and
        /// MinorNumber are all equal. For example, "News" 7-1 and "News" 7-2 do not match, and a
        /// null on either side always gives false.
        /// </summary>
        private bool IsEqualeChannels(ChannelInfo channel1, ChannelInfo channel2)
        {
            return channel1 != null && channel2 != null && channel1.DisplayName == channel2.DisplayName && channel1.MajorNumber == channel2.MajorNumber && channel1.MinorNumber == channel2.MinorNumber;
        }

        /// <summary>
        /// Unlike OnStopRecording, this runs directly on the calling thread. It stops the selected
        /// channel's recording and then closes the information popup.
        /// </summary>
        private void OnInformationStopRecord(object obj)
        {
            logger.Debug("Start Record From Information");
            StopRecording(selectedChannel);
            if (chInformationView != null)
                MainViewModel.Instance.ClosePopup(chInformationView);
            logger.Debug("End Record From Information");
        }

        private void OnInformationOk(object obj)
        {
            if (chInformationView != null)
                MainViewModel.Instance.ClosePopup(chInformationView);
        }

        /// <summary>
        /// Called from worker jobs once an instant recording has started, so the RecTimeControl
        /// popup for the popup channel is created on the dispatcher. The popup closes itself
        /// through its callback.
        /// </summary>
        private void StartRecord()
        {
            MainDispatcher.Invoke(new Action(() =>
            {
                logger.Debug("Start Record");
                var recTime = new RecTimeControl();

                var recTimeViewModel = new RecTimeViewModel(chManagerViewModel.Channel);
                recTime.DataContext = recTimeViewModel;
                recTimeViewModel.PopUpCloseCallBack = (o) =>
                {
                    MainViewModel.Instance.ClosePopup(recTime);
                };
                MainViewModel.Instance.ShowPopup(recTime);
                logger.Debug("End Record");
            }));
        }

        /// <summary>
        /// Used when one recording is running and the user asks to record another channel. Yes
        /// queues a job that stops the given recording and then starts recording the popup channel.
        /// A failed stop is only logged, and the start is still attempted. No closes this list's
        /// popup and the information popup.
        /// </summary>
        private void RecordDialog(ChannelInfo channel)
        {
            MainDispatcher.Invoke(new Action(delegate
            {
                MessageDialog.Show(Resources.COM_SID_WOULD_YOU_LIKE_TO_STOP_THE_RECORDING_AND_CHANGE_THE_CHANNEL_MSG, false, MessageDialogType.YesNo, delegate(MessageDialogEventArgs obj)
                {
                    if (obj.ButtonPressed == MessageDialogButtons.Yes)
                    {
                        threadPoolManager.AddAsyncWork(new Action(() =>
                        {
                            MainViewModel.Instance.LoadingRise();

                            try
                            {
                                channelService.StopRecord(channel);
                            }
                            catch (IvyCoreException ex)
                            {
                                logger.Error(ex.Message);
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex.Message);
                            }

                            Thread.Sleep(50);

                            try
                            {
                                // The overlay is hidden after a successful start and after any
                                // failure; an IvyCoreException also goes to the message dialog.
                                channelService.StartInstantRecording(chManagerViewModel.Channel.ChannelInfo);
                                MainViewModel.Instance.LoadingHide();
                                StartRecord();
                            }
                            catch (IvyCoreException ex)
                            {
                                MainViewModel.Instance.LoadingHide();
                                MessageDialogForExceptions(ex);
                                logger.Error(ex.Message);
                            }
                            catch (Exception ex)
                            {
                                MainViewModel.Instance.LoadingHide();
                                logger.Error(ex.Message);
                            }
                        }), "RecordDialog");

                        threadPoolManager.RunByName("RecordDialog");
                    }
                    else
                    {
                        if (PopUpCloseCallBack != null)
                            PopUpCloseCallBack(null);
                        if (chInformationView != null)
                            MainViewModel.Instance.ClosePopup(chInformationView);
                    }
                });
            }));
        }

        /// <summary>
        /// RecordedChannels is assigned before the control is created, because the property raises
        /// no notification and the popup binds to it through this view model.
        /// </summary>
        private void ShowDialogRecList(List<ChannelModel> list)
        {
            MainDispatcher.Invoke(new Action(() =>
            {
                this.RecordedChannels = list;
                recordControl = new RecordChannelList();
                recordControl.DataContext = this;
                MainViewModel.Instance.ShowPopup(recordControl);
            }));
        }

        /// <summary>
        /// Marks the flow as a recording, so OnSelectRecChannel starts the recording after the user
        /// frees a slot. If the dialog was shown, the return still runs the finally block. For
        /// example, No_Signal_Error shows its message and returns, and the finally block hides the
        /// overlay and closes the channel, list and information popups.
        /// </summary>
        private void OnRecording(object obj)
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                isRecord = true;
                isWatch = false;
                MainViewModel.Instance.LoadingRise();
                try
                {
                    channelService.StartInstantRecording(chManagerViewModel.Channel.ChannelInfo);
                    StartRecord();
                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                    if (MessageDialogForExceptions(ex)) return;
                    // Only Record_Error reaches this line. GetRecordDialog then handles the clash
                    // in record mode.
                    GetRecordDialog(false);

                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                finally
                {
                    MainViewModel.Instance.LoadingHide();
                    if (chManagerViewModel.PopUpCloseCallBack != null)
                        chManagerViewModel.PopUpCloseCallBack(null);
                    if (PopUpCloseCallBack != null)
                        PopUpCloseCallBack(null);
                    if (chInformationView != null)
                        MainViewModel.Instance.ClosePopup(chInformationView);
                }
            }), "Recording");
            threadPoolManager.RunByName("Recording");
        }

        /// <summary>
        /// Shows the error message for the exception category. It returns false only for
        /// Record_Error, which shows no dialog. In OnRecording, true means stop,
        /// while false goes on to the clash handling in GetRecordDialog.
        /// </summary>
        private bool MessageDialogForExceptions(IvyCoreException ex)
        {
            logger.Error(ex.Message);
            bool isMessageShown=true;
            switch (ex.Category)
            {
                case ExceptionCategory.No_Device_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoDeviceChannel);;
                    break;
                case ExceptionCategory.Not_Support_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupportChannel);;
                    break;
                case ExceptionCategory.Invalid_Device_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidDeviceErrorChannel);;
                    break;
                case ExceptionCategory.Uknown_TV_Time_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UknownTVTimeChannel);
                    break;
                case ExceptionCategory.Other_Mode_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.OtherModeChannel);;
                    break;
                case ExceptionCategory.Lock_Channel_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.LockChannel);;
                    break;
                case ExceptionCategory.Scrambled_Channel_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.ScrambledChannel);;
                    break;
                case ExceptionCategory.Analog_Channel_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.AnalogChannel);
                    break;
                case ExceptionCategory.No_Signal_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoSignalChannel);;
                    break;
                case ExceptionCategory.Service_Not_Available_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.ServiceNotAvailableChannel);
                    break;
                case ExceptionCategory.No_Capacity_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoCapacityRecordingChannel);
                    break;
                case ExceptionCategory.Record_Error:
                    isMessageShown = false;
                    break;
                default:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UnknownError);
                    break;
            }
            return isMessageShown;
        }

        /// <summary>
        /// Handles a pick in the recordings list, where obj is the channel whose recording is
        /// stopped; a null obj makes the job return at once. Example: with two recordings running,
        /// the user asked to record X and picks recording A. A is stopped, isRecord is true, X
        /// starts recording and the RecTime popup opens. With isWatch set, ChangeWatchChannel is
        /// queued whether or not the stop succeeded.
        /// </summary>
        private void OnSelectRecChannel(object obj)
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                if (obj == null)
                    return;
                MainViewModel.Instance.LoadingRise();
                if (PopUpCloseCallBack != null)
                    PopUpCloseCallBack(null);
                var result = StopRecording(obj as ChannelModel);
                if (recordControl != null)
                    MainViewModel.Instance.ClosePopup(recordControl);
                if (isWatch)
                {
                    ChangeWatchChannel();
                }
                if (result && isRecord)
                {
                    // StopRecording hid the overlay in its finally block, so it is raised again
                    // for the start of the new recording.
                    MainViewModel.Instance.LoadingRise();
                    try
                    {
                        channelService.StartInstantRecording(chManagerViewModel.Channel.ChannelInfo);
                        StartRecord();
                    }
                    catch (IvyCoreException ex)
                    {
                        logger.Error(ex);
                        MessageDialogForExceptions(ex);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
                MainViewModel.Instance.LoadingHide();

            }), "SelectRecChannelClick");
            threadPoolManager.RunByName("SelectRecChannelClick");
        }

        /// <summary>
        /// Runs on the calling thread. It closes the channel popup and then opens the program list
        /// for the same channel. That popup's cancel also clears the highlight.
        /// </summary>
        private void OnUpcomingProgram(object obj)
        {
            if (chManagerViewModel.PopUpCloseCallBack != null)
                chManagerViewModel.PopUpCloseCallBack(null);
            var programControl = new ProgramListControl();

            var viewModel = new ProgramListViewModel(chManagerViewModel.Channel);

            programControl.DataContext = viewModel;
            viewModel.CancelCallback = UnhighlightSelectedItem;

            viewModel.PopUpCloseCallBack = (o) => MainViewModel.Instance.ClosePopup(programControl);
            MainViewModel.Instance.ShowPopup(programControl);
        }

        private void OnOkCommand(object obj)
        {
            if (PopUpCloseCallBack != null)
                PopUpCloseCallBack(null);
        }

        /// <summary>
        /// Keeps each AntennaMode value whose bits are all present in the device's supported mask.
        /// With a mask of 5, value 1 (1&amp;5=1) and value 4 are kept, while 2 (2&amp;5=0) and 3
        /// (3&amp;5=1) are dropped. Any enum member equal to 0 would always pass. An empty result
        /// falls back to a single AIR entry. Otherwise the entry matching the device's current mode
        /// is selected, or null if none matches.
        /// </summary>
        private void AntennaListUpdated()
        {
            logger.Debug("Start AntennaList Updated");
            AntennaList.Clear();
            var antennas = (AntennaMode)MainViewModel.Instance.IvyCore.ConnectionManager.connectedDeviceIvy.SupportAntennaMode;
            var listAntennas = Enum.GetValues(typeof(AntennaMode)).Cast<AntennaMode>().Where((e) => (e & antennas) == e);
            foreach (var antenna in listAntennas)
            {
                AntennaList.Add(new AntennaModel() { AntennaMode = antenna });
            }
            if (AntennaList.Count == 0)
            {
                AntennaList.Add(new AntennaModel() { AntennaMode = AntennaMode.AIR });
                SelectedAntenna = AntennaList[0];
            }
            else
                SelectedAntenna = AntennaList.FirstOrDefault(a => channelService.GetAntennaMode() == a.AntennaMode);
            logger.Debug("End AntennaList Updated");
        }

        private void OnChannelTypeChanged(object obj)
        {
            // A reference comparison: only the object the binding has already placed in
            // SelectedChannelType passes. If both are null the job still runs, and
            // ChannelListSelectedType then leaves ChannelList as it is.
            if (obj != SelectedChannelType)
                return;
            logger.Debug("Start Channel Type in Mode Changed");
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.Instance.LoadingRise();
                SelectedChannelType = obj as ChannelTypeModel;
                ChannelListSelectedType();
                MainViewModel.Instance.LoadingHide();
            }), "ChannelTypeChanged");
            threadPoolManager.RunByName("ChannelTypeChanged");
            logger.Debug("End Channel Type in Mode Changed");
        }

        /// <summary>
        /// A channel counts as scheduled when some scheduled recording resolves to the same
        /// channel. The loop stops at the first match, and a lookup that throws counts as not
        /// scheduled and moves on. The list is copied from scheduledRec on every call, so the
        /// Remove affects only this call's copy. IsRecorded is true when ch matches either of the
        /// two recording channels.
        /// </summary>
        private ChannelModel CreateChannelModel(ChannelInfo channel1, ChannelInfo channel2,IEnumerable<ScheduleInfo> scheduledRec, ChannelInfo ch)
        {
            bool isScheduled = false;
            if (scheduledRec != null)
            {
                var schList = scheduledRec.ToList();
                foreach (var s in schList)
                {
                    try
                    {
                        var channel = scheduleService.GetChannelFromSchedule(s);
                        isScheduled = IsEqualeChannels(channel, ch);
                        if (isScheduled)
                        {
                            schList.Remove(s);
                            break;
                        }
                    }
                    catch
                    {
                        isScheduled = false;
                    }
                }
            }

            return new ChannelModel()
            {
                ChannelInfo = ch,
                ProgramName = GetProgramName(ch),
                IsRecorded = (IsEqualeChannels(ch, channel1) || IsEqualeChannels(ch, channel2)),
                IsScheduled = isScheduled
            };
        }

        /// <summary>
        /// The queued job first returns early on an empty device list, clearing ChannelList and the
        /// list types and hiding the overlay. A failed program-list fetch keeps the previous
        /// programInfoList. A failed list-type fetch leaves the type list empty, so
        /// SelectedChannelType becomes null and ChannelListSelectedType keeps the old ChannelList.
        /// </summary>
        private void ChannelListUpdated()
        {
            int asyncId = threadPoolManager.AddAsyncWork(new Action(() =>
            {
                logger.Debug("Start ChannelList Updated");
                MainViewModel.Instance.LoadingRise();

                if (channelService.ChannelList.Count == 0)
                {
                    ChannelList = new List<ChannelModel>();
                    MainDispatcher.Invoke(new Action(() => ChannelTypeList.Clear()));
                    MainViewModel.Instance.LoadingHide();
                    return;
                }

                try
                {
                    programInfoList = channelService.GetProgramList();
                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }

                var chTypeList = new List<ChannelListTypeInfo>();

                try
                {
                    chTypeList = channelService.GetSupportChannelListType();
                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
               


                MainDispatcher.Invoke(new Action(() =>
                {
                    ChannelTypeList.Clear();
                    // The current channel is refreshed before the list is built, because
                    // ChannelListSelectedType marks IsCurrent against it.
                    SetCurrentChannel();
                    chTypeList.ForEach(type => ChannelTypeList.Add(new ChannelTypeModel() {ChListType = type.ChListType}));
                   
                    if (IsCached)
                    {
                        // With IsCached set, the stored type is restored and an unset sort becomes
                        // Number. Otherwise the device's current main list type is used; for
                        // example, if the device reports its favorites list, that entry is
                        // selected, or null if it is not among the supported types.
                        SelectedChannelType =
                            ChannelTypeList.Where(type => type.ChListType == channelType).FirstOrDefault();
                        if(channelSorted==ChannelSort.None)
                            SelectedSort = ChannelSort.Number;
                        else
                            SelectedSort = channelSorted; 
                    }
                    else
                    {
                        SelectedChannelType =
                            ChannelTypeList.Where(type => type.ChListType == channelService.GetCurrentMainTVChannelListType().ChListType)
                                .FirstOrDefault();
                        if(channelSorted==ChannelSort.None)
                            SelectedSort = ChannelSort.Number;
                    }

                }));

                ChannelListSelectedType();
                MainViewModel.Instance.LoadingHide();
                logger.Debug("End ChannelList Updated");
            }), "ChannelListUpdated");
            // The job id is logged when it is 0, and RunByName is still called by name.
            if (asyncId == 0)
            {
                logger.Debug("thread did not add to threadPoolManager");
            }
            threadPoolManager.RunByName("ChannelListUpdated");
        }

        /// <summary>
        /// When DeviceType is nonzero, the main channel is used. When DeviceType is 0, CloneView
        /// also uses the main channel, and any other view mode uses the second channel, falling
        /// back to the main channel when no second channel is set.
        /// </summary>
        private void SetCurrentChannel()
        {
            if (baseDevice.DeviceInfo.DeviceType != 0)
            {
                currentChannel = new ChannelModel() { ChannelInfo = ViewControl.CurrentMainChannel };
            }
            else
            {
                if (ViewControl.ViewSupport == ViewControlMode.CloneView)
                {
                    currentChannel = new ChannelModel() { ChannelInfo = ViewControl.CurrentMainChannel };
                }
                else
                    currentChannel = new ChannelModel() { ChannelInfo = ViewControl.CurrentSecondChannel ?? ViewControl.CurrentMainChannel };
            }
        }

        /// <summary>
        /// Returns a deferred Where over the schedule list that keeps entries with IsRecorded set.
        /// It returns null only if reading ScheduleList itself throws. Errors inside the filter
        /// surface later, when CreateChannelModel enumerates it once per channel under its caller's
        /// catch.
        /// </summary>
        private IEnumerable<ScheduleInfo> GetSchedulRecording()
        {
            IEnumerable<ScheduleInfo> schList = null;
            try
            {
                schList =
                            scheduleService.ScheduleList.Where(s => s.IsRecorded
                                );
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return schList;
        }

        /// <summary>
        /// SelectedChannel is reset to an empty ChannelModel rather than null, so bindings always
        /// have an object. Only the first match is marked and selected, and IsCurrent on other
        /// entries is not cleared here. UpdateCurrentChannel clears those flags itself, and the
        /// rebuild creates fresh models.
        /// </summary>
        private void SetSelectedAndCurrentChannels(List<ChannelModel> chList)
        {
            SelectedChannel = new ChannelModel();

            if (currentChannel != null && currentChannel.ChannelInfo != null)
            {
                var ch = chList.FirstOrDefault(c => IsEqualeChannels(c.ChannelInfo, currentChannel.ChannelInfo));

                if (ch != null)
                {
                    ch.IsCurrent = true;
                    SelectedChannel = ch;
                }
            }
        }

        /// <summary>
        /// Takes the title of the first program whose DisplayName equals the channel's. A null or
        /// empty title becomes the no-information resource text, read on the dispatcher. For
        /// example, a channel with no entry in programInfoList shows that text. Any exception hides
        /// the overlay and returns null.
        /// </summary>
        private string GetProgramName(ChannelInfo channel)
        {
            logger.Debug("Start Get Program Name");
            try
            {
                string programName = programInfoList.Where(p => p.DisplayName == channel.DisplayName).Select(p => p.Title).FirstOrDefault();
                if (string.IsNullOrEmpty(programName))
                    MainDispatcher.Invoke(new Action(() =>
                    {
                        programName = Resources.COM_SID_NO_INFORMATION;
                    }));
                logger.Debug("End Get Program Name");
                return programName;
            }
            catch (IvyCoreException ex)
            {
                MainViewModel.Instance.LoadingHide();
                logger.Error(ex.Message);
            }
            catch (Exception ex)
            {
                MainViewModel.Instance.LoadingHide();
                logger.Error(ex.Message);
            }
            logger.Debug("End Get Program Name");
            return null;
        }

        /// <summary>
        /// The first job closes the open popups and then switches the channel. Device type 1 or
        /// CloneView sets the main channel. DualView sets the second channel, and a recording
        /// result there leads to GetRecordDialog in watch mode. In every other case, including
        /// after SetMainChannel, result stays None and the overlay is hidden.
        /// </summary>
        private void ChangeWatchChannel()
        {
            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                MainViewModel.ShowMessageDualView();

                MainViewModel.Instance.LoadingRise();
                MainDispatcher.Invoke(new Action(() =>
                {
                    if (chManagerViewModel.PopUpCloseCallBack != null)
                        chManagerViewModel.PopUpCloseCallBack(null);
                    if (PopUpCloseCallBack != null)
                        PopUpCloseCallBack(null);
                }));

                StartViewState result = StartViewState.None;

                if (baseDevice.DeviceInfo.DeviceType == 1 || ViewControl.ViewSupport == ViewControlMode.CloneView)
                {
                    ViewControl.SetMainChannel(chManagerViewModel.Channel.ChannelInfo);
                }
                else if (ViewControl.ViewSupport == ViewControlMode.DualView)
                {
                    result = ViewControl.SetSecondChannel(chManagerViewModel.Channel.ChannelInfo);
                }
                if (result == StartViewState.TVIsRecording || result == StartViewState.BothRecording)
                {
                    GetRecordDialog(true);
                }
                else
                {
                    MainViewModel.Instance.LoadingHide();
                }
            }), "ChangeWatchChannel");

            threadPoolManager.AddAsyncWork(new Action(() =>
            {
                // After 10 seconds the overlay is hidden only if neither AV-off handler has reached
                // Complited or Erronues, so a stalled device reply cannot leave the overlay up for
                // good.
                Thread.Sleep(10000);
                var failedState = threadPoolManager.GetStatusByName("ChannelListAvOffFailed");
                var successState = threadPoolManager.GetStatusByName("ChannelListAVOffSuccess");
                if (failedState != AsyncWorkState.Complited && failedState != AsyncWorkState.Erronues && successState != AsyncWorkState.Complited && successState != AsyncWorkState.Erronues)
                {
                    MainViewModel.Instance.LoadingHide();
                }
            }), "ChannelListAvOffFailedTimeOut");
            threadPoolManager.RunByName("ChangeWatchChannel");
            threadPoolManager.RunByName("ChannelListAvOffFailedTimeOut");
        }

        /// <summary>
        /// Marks the flow as watching, so a later pick in the recordings list switches the channel
        /// instead of recording.
        /// </summary>
        private void OnWatch(object obj)
        {
            isWatch = true;
            isRecord = false;
            logger.Debug("Start Watch Channel");
            ChangeWatchChannel();
            logger.Debug("End Watch Channel");
        }

        /// <summary>
        /// The parameter shadows the isWatch field and chooses the dialog when exactly one
        /// recording runs. If reading the recording channels fails, the method returns and leaves
        /// the overlay unchanged. Two recordings open the list popup of those entries found in the
        /// current, possibly filtered ChannelList, which can be empty. No recordings shows the
        /// unknown-error message.
        /// </summary>
        private void GetRecordDialog(bool isWatch)
        {
            ChannelInfo channel1 = null;
            ChannelInfo channel2 = null;
            try
            {
                channelService.GetRecordChannel(out channel1, out channel2);
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex.Message);
                return;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return;
            }

            if (channel1 != null && channel2 != null)
            {
                MainViewModel.Instance.LoadingHide();
                ShowDialogRecList(ChannelList.FindAll(ch =>
                                                            {
                                                                var matchesChannel1 = IsEqualeChannels(channel1, ch.ChannelInfo);
                                                                var matchesChannel2 = IsEqualeChannels(channel2, ch.ChannelInfo);
                                                                return (matchesChannel1 || matchesChannel2);
                                                            }).ToList());
            }
            else if (channel1 == null && channel2 == null)
            {
                MainViewModel.Instance.LoadingHide();
                ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UnknownError);
            }
            else if (isWatch)
            {
                MainViewModel.Instance.LoadingHide();
                // Yes stops the single running recording, then queues the channel change and
                // closes this list's popup. No only closes the dialog.
                MessageDialog.Show(Resources.COM_TV_IS_RECORDING_STOP_RECORDING_CHANGING_CHANNEL, false, MessageDialogType.YesNo, delegate(MessageDialogEventArgs obj)
                {
                    if (obj.ButtonPressed == MessageDialogButtons.Yes)
                    {
                        threadPoolManager.AddAsyncWork(new Action(() =>
                        {
                            MainViewModel.Instance.LoadingRise();
                            try
                            {
                                channelService.StopRecord(channel1 ?? channel2);
                                ChangeWatchChannel();
                                if (PopUpCloseCallBack != null)
                                    PopUpCloseCallBack(null);
                            }
                            catch (IvyCoreException ex)
                            {
                                logger.Error(ex.Message);
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex.Message);
                            }
                            finally
                            {
                                MainViewModel.Instance.LoadingHide();
                            }
                        }), "WatchClick");
                        threadPoolManager.RunByName("WatchClick");
                    }
                });
            }
            else
            {
                MainViewModel.Instance.LoadingHide();
                // In record mode with one recording running, RecordDialog offers to stop that
                // recording and record the popup channel instead.
                RecordDialog(channel1 ?? channel2);
            }
            
        }

        /// <summary>
        /// Closes the recordings list without stopping anything, and the isWatch and isRecord flags
        /// keep their values.
        /// </summary>
        private void OnCancelRecordChannel(object obj)
        {
            if (recordControl != null)
                MainViewModel.Instance.ClosePopup(recordControl);
        }

        /// <summary>
        /// Digital channels come first because the key !IsDigital is false for them and false sorts
        /// before true. Example: analog 3, digital 7-1 and digital 5-2 sort by Number as 5-2, 7-1,
        /// 3. Any other sort, None included, leaves the sequence unchanged. The result is deferred
        /// until the caller calls ToList.
        /// </summary>
        private void SortChannelList(ref IEnumerable<ChannelModel> list)
        {
            if (SelectedSort == ChannelSort.Number)
            {
                list = list.OrderBy(ch => !ChannelHelper.IsDigital(ch.ChannelInfo)).ThenBy(ch => ch.MajorNumber).ThenBy(ch => ch.MinorNumber);
            }
            else if (selectedSort == ChannelSort.Name)
            {
                list = list.OrderBy(ch => !ChannelHelper.IsDigital(ch.ChannelInfo)).ThenBy(ch => ch.DisplayName);
            }
        }

        private IEnumerable<ChannelInfo> GetChannelList()
        {
            IEnumerable<ChannelInfo> list=null;
            // List types without a case leave list null, so ChannelListSelectedType does not
            // replace ChannelList. CHLIST_ALL passes the service list through unfiltered. The other cases
            // keep a channel only when every bit of the matching data flag is set in its Format.
            switch (SelectedChannelType.ChListType)
            {
                case ChannelListSupportType.CHLIST_TV:
                    // Each filter is deferred and is only enumerated when ChannelListSelectedType
                    // builds the models. A Format carrying both the TV and Favorite bits passes
                    // both the CHLIST_TV and the CHLIST_FAVORITE filters.
                    list = channelService.ChannelList.Where(ch => ((ChannelDataType)ch.Format & ChannelDataType.TV_Data) == ChannelDataType.TV_Data);
                    break;
                case ChannelListSupportType.CHLIST_FAVORITE:
                    list = channelService.ChannelList.Where(ch => ((ChannelDataType)ch.Format & ChannelDataType.Favorite_Data) == ChannelDataType.Favorite_Data);
                    break;
                case ChannelListSupportType.CHLIST_ANALOG:
                    list = channelService.ChannelList.Where(ch => ((ChannelDataType)ch.Format & ChannelDataType.Analog_Data) == ChannelDataType.Analog_Data);
                    break;
                case ChannelListSupportType.CHLIST_ALL:
                    list = channelService.ChannelList;
                    break;
            }
            return list;
        }

        /// <summary>
        /// Stores the chosen type in the static fields before filtering, so a later rebuild
        /// restores it. A failed recording-channel query leaves both channels null, so no entry is
        /// flagged IsRecorded. ChannelList is assigned on the dispatcher after the current channel
        /// is marked, so listeners see the selection already set.
        /// </summary>
        private void ChannelListSelectedType()
        {
            IEnumerable<ChannelInfo> channelList = null;
            if (SelectedChannelType != null)
            {
                IsCached = true;
                channelType=SelectedChannelType.ChListType;
                channelList= GetChannelList();

            }
            ChannelInfo channel1;
            ChannelInfo channel2;
            try
            {
                channelService.GetRecordChannel(out channel1, out channel2);
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex.Message);
                channel1 = null;
                channel2 = null;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                channel1 = null;
                channel2 = null;
            }

            IEnumerable<ScheduleInfo> scheduledRec = GetSchedulRecording();

            if (channelList != null)
            {
                IEnumerable<ChannelModel> listChannel = null;
                try
                {

                    // ToList forces the deferred filter and the schedule lookups to run here,
                    // inside this try, instead of on the dispatcher.
                    listChannel =
                        channelList.Select(
                            ch =>
                            CreateChannelModel(channel1, channel2, scheduledRec, ch)).
                            ToList();

                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }

                SortChannelList(ref listChannel);
                var chList = listChannel.ToList();
                MainDispatcher.Invoke(new Action(() =>
                {
                    SetSelectedAndCurrentChannels(chList);
                    ChannelList = chList;
                    if (ChannelListSorted != null)
                        ChannelListSorted(null);
                }));
            }
        }

        /// <summary>
        /// Detaches the device event handlers and the connection manager's AppCoreDisconnect. The
        /// detach from ScheduleListUpdated pairs with no attach in the constructor.
        /// </summary>
        public override void Clear()
        {
            connectionManager.AppCoreDisconnect -= Cancel;
            // Removing a new delegate of the same method and target takes away the earlier
            // subscription, because delegates compare equal by target and method.
            channelService.ChannelListUpdated -= new DeviceEvent(ChannelListUpdated);
            scheduleService.ScheduleListUpdated -= new DeviceEvent(ChannelListUpdated);
            ViewControl.MainConfigUpdated -= new DeviceEvent(UpdateCurrentChannel);
            channelService.RecordChannelChanged -= new DeviceEvent(ChannelListUpdated);

            ViewControl.AVOffFailed -= new DeviceEventWithParam(AvOffFailed);
            ViewControl.AVOffSuccess -= new DeviceEvent(AVOffSuccess);
        }

        /// <summary>
        /// Called when the core connection drops. It removes every queued job and clears the popup
        /// list on the dispatcher, and it does not touch the loading overlay.
        /// </summary>
        public void Cancel(object sender, EventArgs args)
        {
            threadPoolManager.RemoveAll();
            MainDispatcher.Invoke(new Action(() =>
            {
                MainViewModel.Instance.PopUpsList.Clear();
            }));

        }
    }
}
