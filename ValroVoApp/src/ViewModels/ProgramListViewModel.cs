/*
 * Shows one channel's programs for today and lets the user schedule viewing or recording of the
 * selected program, or cancel its schedule, resolving recording conflicts along the way. The
 * constructor subscribes to the schedule service's ScheduleListUpdated event and queues
 * LoadProgramList on a thread pool; that work moves its results onto the dispatcher, fills
 * ProgramList, derives each program's viewed/recorded flags and selects the program now on air.
 * Choosing a program opens a popup whose action commands call the schedule service, close the
 * popups and refresh the channel's IsScheduled flag. A recording conflict with one schedule asks a
 * yes/no question, while several conflicts open a list whose selection goes to
 * OnSelectConflictSchedule. Clear removes the event handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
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
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Managers;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Keeps one ChannelModel for its whole life, while the selected program, the matched schedule
    /// and the popup controls change as the user moves through the dialogs.
    /// </summary>
    public class ProgramListViewModel : BaseDeviceViewModel
    {
        #region " Fields "

        private readonly log4net.ILog logger = Logger.GetLogger;
        private ProgramManagerControl programView;
        /// <summary>
        /// Both services come from baseDevice in the constructor and are used by every load, add
        /// and delete in this class.
        /// </summary>
        private IScheduleBehavior scheduleService;
        private IChannelBehavior channelService;
        /// <summary>
        /// The schedule that LoadScheduleState matched to the selected program, or null if none
        /// matched; OnCancelSchedule deletes it and then resets the field to null.
        /// </summary>
        private ScheduleInfo schedule;

        /// <summary>
        /// Kept so the popups can be closed later; both stay null until their popup is first
        /// opened, which is why the closing handlers check for null.
        /// </summary>
        private ProgramInformationControl programInfoView;
        private ConflictScheduleListControl conflictScheduleListControl;

        /// <summary>
        /// Work items are registered under a name with AddAsyncWork and started with RunByName, as
        /// done for "LoadProgramList" and "ScheduleRecording".
        /// </summary>
        private ThreadPoolManager threadPoolManager;

        #endregion

        #region " Constructor "

        public ProgramListViewModel(ChannelModel channel)
        {
            // Created first because LoadProgramList, called a few lines below, queues its work on
            // this manager.
            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);
            // Must be set before LoadProgramList, since the queued work reads
            // selectedChannel.ChannelInfo.
            selectedChannel = channel;

            // Starts as an empty list, so the ConflictSchedules binding has a list before any
            // conflict is found.
            conflictSchedules = new List<ScheduleModel>();

            channelService = baseDevice.ChannelManager;
            scheduleService = baseDevice.ScheduleManager;
            // Clear removes this handler with a new delegate for the same method; that works
            // because delegates are equal when their target and method are equal.
            scheduleService.ScheduleListUpdated += new DeviceEvent(ScheduleListUpdated);
            // The matching LoadingHide is in the finally block of LoadProgramList's work, so it
            // runs on success, on an empty list and on error.
            MainViewModel.Instance.LoadingRise();
            LoadProgramList();
            // Only the list-level commands are built here; the popup's action commands are built
            // in OnChangeSelectProgram.
            this.changeSelectProgramCommand = new Command(OnChangeSelectProgram);
            backCommand = new Command(OnBack);
            cancelConflictSchedulesCommand = new Command(OnCancelConflictSchedules);
            selectConflictScheduleCommand = new Command(OnSelectConflictSchedule);

        }

        /// <summary>
        /// Replaces the chosen conflicting schedule with a recording of the selected program, and
        /// closes the conflict list. The obj argument must be a ScheduleModel; anything else is
        /// ignored.
        /// </summary>
        private void OnSelectConflictSchedule(object obj)
        {
            // The is test already rejects null, so the obj != null check adds nothing to the
            // result.
            if (obj != null && obj is ScheduleModel)
            {
                OnCancelConflictSchedules(null);
                try
                {
                    // A failed delete is swallowed and the add is still tried; if the old schedule
                    // is still there, the add may throw a Conflict_Schedule_Error, and
                    // MessageDialogForExceptions then shows the ConflictSchedule message.
                    scheduleService.DeleteSchedule(new List<ScheduleInfo> { ((ScheduleModel)obj).ScheduleInfo });
                }
                catch { }
                try
                {
                    // Uses SelectedProgram as it is when the user picks the conflict, not when the
                    // recording was first asked for.
                    scheduleService.AddScheduleWithProgram(CreateNewSchedule(RecordType.TIMER_RECORDING), SelectedProgram.ProgramInfo);
                    MessageDialog.Show(Resources.COM_TV_SID_RECORDING_HAS_BEEN_SCHEDULED_KR_BLANK);
                }
                catch (IvyCoreException ex)
                {
                    MessageDialogForExceptions(ex);
                }
                catch { }
            }
        }

        private void OnCancelConflictSchedules(object obj)
        {
            if (conflictScheduleListControl != null)
                MainViewModel.Instance.ClosePopup(conflictScheduleListControl);
        }

        #endregion

        #region " Private Members "

        /// <summary>
        /// Handler for the schedule service's ScheduleListUpdated event; it re-derives every listed
        /// program's flags from the service's current schedule list.
        /// </summary>
        private void ScheduleListUpdated()
        {
            UpdateProgramState();
        }

        /// <summary>
        /// Does nothing until LoadProgramList has set the programList field, which it never does
        /// for a channel with no programs today.
        /// </summary>
        private void UpdateProgramState()
        {
            if (this.programList == null)
            {
                return;
            }

            foreach (var program in this.programList)
            {
                // Both flags are reset before the schedules are compared, and the inner loop
                // stops at the first schedule that matches this program by title and start hour
                // and minute.
                program.IsScheduleViewed = false;
                program.IsScheduleRecorded = false;

                foreach (var schedule in scheduleService.ScheduleList)
                {
                    // Only the title and the start time's hour and minute are compared, not the
                    // date: a program "News" at 20:00 today matches a schedule "News" at 20:00 on
                    // any day.
                    if (program.Title == schedule.ProgramTitle)
                    {
                        if (program.StartTime.Hour == schedule.StartTime.Hour
                            && program.StartTime.Minute == schedule.StartTime.Minute)
                        {
                            // A matching schedule of any other RecordType sets no flag and does
                            // not break, so later schedules in the list are still checked.
                            if (schedule.RecordType == RecordType.TIMER_VIEWING)
                            {
                                program.IsScheduleViewed = true;
                                break;
                            }
                            else if (schedule.RecordType == RecordType.TIMER_RECORDING)
                            {
                                program.IsScheduleRecorded = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void LoadProgramList()
        {
            // The lambda is stored under the name "LoadProgramList" and only runs once RunByName
            // is called with that same name at the end of the method.
            this.threadPoolManager.AddAsyncWork(() =>
            {
                logger.Debug("Start Load ProgramList");
                try
                {
                    // Keeps only programs whose start date is today, so a program starting at
                    // 23:30 yesterday and running into today is left out; each ProgramInfo is
                    // wrapped in a new ProgramModel.
                    List<ProgramModel> programs = channelService.GetProgramsFromChannel(selectedChannel.ChannelInfo).Where(pr => pr.StartTime.Date == DateTime.Today.Date).Select(pr => new ProgramModel { ProgramInfo = pr }).ToList();

                    // With no programs the return still passes through the finally block, so the
                    // loading indicator is hidden, but ProgramList stays null and
                    // UpdateProgramState keeps returning early.
                    if (programs.Count == 0)
                    {
                        MessageDialog.Show(Resources.UpcomingProgramNotAvailableCheckDateTime);
                        return;
                    }

                    // Runs on the dispatcher because these properties are bound to the view. The
                    // first program is selected first, and SetSelectedAndCurrentPrograms then
                    // replaces it with the program now on air if one is found.
                    MainDispatcher.Invoke(() =>
                    {
                        this.ProgramList = programs;
                        this.SelectedProgram = this.programList.FirstOrDefault();
                        UpdateProgramState();
                        SetSelectedAndCurrentPrograms(this.programList);
                    });
                }
                catch (IvyCoreException ex)
                {
                    // An IvyCoreException only shows the message, while any other exception at 175
                    // also calls PopUpCloseCallBack when it is set.
                    logger.Error(ex.Message);
                    MessageDialog.Show(Resources.UpcomingProgramNotAvailable);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    MessageDialog.Show(Resources.UpcomingProgramNotAvailable);
                    if (PopUpCloseCallBack != null)
                        PopUpCloseCallBack(null);
                }
                finally
                {
                    MainViewModel.Instance.LoadingHide();
                }
                logger.Debug("Start Load ProgramList");
            }, "LoadProgramList");
            this.threadPoolManager.RunByName("LoadProgramList");
        }

        /// <summary>
        /// Calls PopUpCloseCallBack and then CancelCallback, each with null and each only if it has
        /// been set.
        /// </summary>
        private void OnBack(object obj)
        {
            if (PopUpCloseCallBack != null)
                PopUpCloseCallBack(null);

            if (CancelCallback != null)
                CancelCallback(null);
        }

        /// <summary>
        /// Each call builds a new ProgramManagerControl, and LoadScheduleState runs first so the
        /// schedule and cancel buttons get their visibility before the popup is shown.
        /// </summary>
        private void OnChangeSelectProgram(object obj)
        {
            logger.Debug("Start Change Select Program");
            this.HighlightSelectedItem = true;
            this.programView = new ProgramManagerControl();
            LoadScheduleState();
            // The action commands are created only when the popup is opened, so their properties
            // are null until this method first runs. They are set before the DataContext, because
            // the bindings read them then and no change notice follows.
            this.scheduleViewingCommand = new Command(OnScheduleViewing);
            this.scheduleRecordingCommand = new Command(OnScheduleRecording);
            this.cancelScheduleCommand = new Command(OnCancelSchedule);
            this.informationCommand = new Command(OnInformationCommand);
            this.cancelCommand = new Command(OnCancel);
            this.programView.DataContext = this;
            MainViewModel.Instance.ShowPopup(this.programView);
            logger.Debug("End Change Select Program");
        }

        /// <summary>
        /// A new information control is built on each call, and informationOkCommand is created
        /// here, so it is null until the information popup is first opened.
        /// </summary>
        private void OnInformationCommand(object obj)
        {
            this.programInfoView = new ProgramInformationControl();
            this.informationOkCommand = new Command(OnInformationOk);
            this.programInfoView.DataContext = this;
            MainViewModel.Instance.ShowPopup(programInfoView);
        }

        /// <summary>
        /// Also used by the other handlers to close the information popup; the field keeps its last
        /// control after closing, so later calls pass that same control to ClosePopup again.
        /// </summary>
        private void OnInformationOk(object obj)
        {
            if (this.programInfoView != null)
                MainViewModel.Instance.ClosePopup(programInfoView);
        }

        /// <summary>
        /// When no schedule was matched, nothing is deleted, but the popups are still closed and
        /// the highlight is cleared.
        /// </summary>
        private void OnCancelSchedule(object obj)
        {
            logger.Debug("Start Delete Schdule");

            if (this.schedule != null)
            {
                try
                {
                    this.scheduleService.DeleteSchedule(new System.Collections.Generic.List<ScheduleInfo> { this.schedule });
                    // The flags are cleared here at once rather than waiting for
                    // ScheduleListUpdated to recompute them.
                    this.selectedProgram.IsScheduleRecorded = false;
                    this.selectedProgram.IsScheduleViewed = false;
                    MessageDialog.Show(Resources.COM_REMOVED_FROM_SCHEDULE);
                }
                catch (IvyCoreException ex)
                {
                    logger.Error(ex.Message);
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.DeleteSchedule);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
                // Runs whether or not the delete succeeded, so the channel flag reflects whatever
                // the service now holds.
                UpdateChannelScheduleState();
                this.schedule = null; ;
            }
            this.HighlightSelectedItem = false;
            MainViewModel.Instance.ClosePopup(this.programView);
            OnInformationOk(null);
            logger.Debug("End Delete Schdule");
        }

        /// <summary>
        /// Sets selectedChannel.IsScheduled to true if any timer-viewing or timer-recording
        /// schedule belongs to a channel with the same display name, major number and minor number.
        /// The loop does not stop at the first match. If any call throws, the assignment is skipped
        /// and IsScheduled keeps its old value.
        /// </summary>
        private void UpdateChannelScheduleState()
        {
            logger.Debug("Start Update Channel Schedule State");
            try
            {
                bool isSchedule = false;
                this.scheduleService.ScheduleList.ForEach(s =>
                {
                    if (s.RecordType == RecordType.TIMER_RECORDING ||
                        s.RecordType == RecordType.TIMER_VIEWING)
                    {
                        ChannelInfo scheduleChannel = scheduleService.GetChannelFromSchedule(s);

                        if (this.selectedChannel.DisplayName == scheduleChannel.DisplayName
                            && this.selectedChannel.MajorNumber == scheduleChannel.MajorNumber
                            && this.selectedChannel.MinorNumber == scheduleChannel.MinorNumber)
                        {
                            isSchedule = true;
                        }
                    }
                });
                this.selectedChannel.IsScheduled = isSchedule;
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            logger.Debug("End Update Channel Schedule State");
        }

        private void LoadScheduleState()
        {
            logger.Debug("Start Load Schedule State");
            // Compares the full StartTime and the title, whereas UpdateProgramState compares only
            // hour and minute, so a program can carry a flag while no schedule is matched here.
            this.schedule = this.scheduleService.ScheduleList.Where(s => s.StartTime == this.selectedProgram.StartTime && s.ProgramTitle == this.selectedProgram.Title).FirstOrDefault();
            // Exactly one of the two button groups is visible: Schedule when nothing matched,
            // Cancel Schedule when a schedule exists.
            if (this.schedule == null)
            {
                this.ScheduleVisibility = Visibility.Visible;
                this.CancelScheduleVisibility = Visibility.Collapsed;
            }
            else
            {
                this.ScheduleVisibility = Visibility.Collapsed;
                this.CancelScheduleVisibility = Visibility.Visible;
            }
            logger.Debug("End Load Schedule State");
        }

        private void OnCancel(object obj)
        {
            MainViewModel.Instance.ClosePopup(programView);
            HighlightSelectedItem = false;
        }

        /// <summary>
        /// Every schedule made here is a one-time schedule on the selected channel; only the record
        /// type varies between viewing and recording.
        /// </summary>
        private ScheduleParamsInfo CreateNewSchedule(RecordType rec)
        {
            return new ScheduleParamsInfo { repeatType = RepeatType.ONCE, recordType = rec, channel = selectedChannel.ChannelInfo };
        }

        private void OnScheduleRecording(object obj)
        {
            // Unlike OnScheduleViewing, this work runs on the thread pool, and it raises the
            // loading indicator itself.
            this.threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();
                logger.Debug("Start Add Schedule To Recording");

                try
                {
                    this.scheduleService.AddScheduleWithProgram(CreateNewSchedule(RecordType.TIMER_RECORDING), this.selectedProgram.ProgramInfo);
                    MainDispatcher.Invoke(() =>
                    {
                        // The flag is set through the dispatcher because this code runs on a pool
                        // thread and the property is bound to the view.
                        this.selectedProgram.IsScheduleRecorded = true;
                    });
                    MainViewModel.Instance.LoadingHide();
                    MessageDialog.Show(Resources.COM_TV_SID_RECORDING_HAS_BEEN_SCHEDULED_KR_BLANK);
                }
                catch (IvyCoreException ex)
                {
                    // MessageDialogForExceptions returns true once it has shown a message for a
                    // known category, and then no conflict handling happens. A conflict skips it
                    // and goes to the branch below, which offers to replace the conflicts.
                    if (ex.Category != IvyCore.Helpers.Enums.ExceptionCategory.Conflict_Schedule_Error && MessageDialogForExceptions(ex))
                    {
                        return;
                    }
                    else if (ex.Category == IvyCore.Helpers.Enums.ExceptionCategory.Conflict_Schedule_Error)
                    {
                        try
                        {
                            // Asks the service for the schedules that blocked the add: one
                            // conflict asks a yes/no question, several open the list popup, and
                            // null or empty shows nothing beyond the cleanup in the finally block.
                            List<ScheduleInfo> conflictSchedules = scheduleService.GetConflictScheduleList();
                            if (conflictSchedules != null && conflictSchedules.Count > 0)
                            {
                                // The information popup is closed before the question or list is
                                // shown.
                                OnInformationOk(null);
                                if (conflictSchedules.Count == 1)
                                {
                                    MessageDialog.Show(string.Format(Resources.COM_MIX_MORE_THAN_2_PROGRAMS_IN_SCHEDULE_OVERLAP, conflictSchedules[0].ProgramTitle), false, MessageDialogType.YesNo, (button) =>
                                    {
                                        if (button.ButtonPressed == MessageDialogButtons.Yes)
                                        {
                                            try
                                            {
                                                // When the user answers Yes, the conflicting
                                                // schedule is deleted and the add is retried, the
                                                // same steps as OnSelectConflictSchedule; a failed
                                                // delete is swallowed here too.
                                                scheduleService.DeleteSchedule(new List<ScheduleInfo> { conflictSchedules[0] });
                                            }
                                            catch { }
                                            try
                                            {
                                                this.scheduleService.AddScheduleWithProgram(CreateNewSchedule(RecordType.TIMER_RECORDING), this.selectedProgram.ProgramInfo);
                                                MainViewModel.Instance.LoadingHide();
                                                MessageDialog.Show(Resources.COM_TV_SID_RECORDING_HAS_BEEN_SCHEDULED_KR_BLANK);
                                            }
                                            catch (IvyCoreException retryEx)
                                            {
                                                logger.Error(retryEx.Message);
                                                MessageDialogForExceptions(retryEx);
                                            }
                                            catch (Exception retryEx)
                                            {
                                                MainViewModel.Instance.LoadingHide();
                                                logger.Error(retryEx.Message);
                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // Each ScheduleInfo is wrapped in a ScheduleModel for the list
                                    // popup; picking one goes through
                                    // SelectConflictScheduleCommand to OnSelectConflictSchedule.
                                    List<ScheduleModel> schedules = new List<ScheduleModel>();
                                    conflictSchedules.ForEach((c) => { schedules.Add(new ScheduleModel { ScheduleInfo = c }); });
                                    ShowConflictProgramListDialog(schedules);
                                }
                            }
                        }
                        catch
                        {
                            // Any failure while fetching or showing the conflicts only hides the
                            // loading indicator.
                            MainViewModel.Instance.LoadingHide();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MainViewModel.Instance.LoadingHide();
                    logger.Error(ex.Message);
                }
                finally
                {
                    // The finally block runs on every path, including the early return for known
                    // error categories, so the popups are always closed and the channel flag is
                    // always refreshed.
                    UpdateChannelScheduleState();
                    if (this.programView != null)
                    {
                        MainViewModel.Instance.ClosePopup(this.programView);
                    }
                    OnInformationOk(null);
                    HighlightSelectedItem = false;
                    logger.Debug("End Add Schedule To Recording");
                    MainViewModel.Instance.LoadingHide();
                }
            }, "ScheduleRecording");
            threadPoolManager.RunByName("ScheduleRecording");
        }

        /// <summary>
        /// Called from pool work, so the loading indicator is hidden first and the property and
        /// popup are then set up through the dispatcher.
        /// </summary>
        private void ShowConflictProgramListDialog(List<ScheduleModel> conflictSchedulesList)
        {
            MainViewModel.Instance.LoadingHide();
            this.MainDispatcher.Invoke(() =>
            {
                this.ConflictSchedules = conflictSchedulesList;
                conflictScheduleListControl = new ConflictScheduleListControl();
                conflictScheduleListControl.DataContext = this;
                MainViewModel.Instance.ShowPopup(conflictScheduleListControl);
            });
        }

        /// <summary>
        /// Runs at once on the calling thread; a conflict here is only reported through
        /// MessageDialogForExceptions, and no replacement is offered.
        /// </summary>
        private void OnScheduleViewing(object obj)
        {
            logger.Debug("Start Add Schedule To Viewing");
            try
            {
                this.scheduleService.AddScheduleWithProgram(CreateNewSchedule(RecordType.TIMER_VIEWING), this.selectedProgram.ProgramInfo);
                this.selectedProgram.IsScheduleViewed = true;
                MessageDialog.Show(Resources.COM_VIEWING_HAS_BEEN_SCHEDULED);
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex.Message);
                MessageDialogForExceptions(ex);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            finally
            {
                if (this.programView != null)
                {
                    MainViewModel.Instance.ClosePopup(this.programView);
                }
                HighlightSelectedItem = false;
                OnInformationOk(null);
                // The channel flag is refreshed last, after the popups are closed.
                UpdateChannelScheduleState();
                logger.Debug("End Add Schedule To Viewing");
            }
        }

        /// <summary>
        /// Method that displays the appropriate message 
        /// dialog for the exception.
        /// </summary>
        /// <param name="ex">Exception received.</param>
        private bool MessageDialogForExceptions(IvyCoreException ex)
        {
            logger.Error(ex.Message);
            bool retVal = true;
            switch (ex.Category)
            {
                case ExceptionCategory.No_Device_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoDeviceSchedule);
                    break;
                case ExceptionCategory.Invalid_Device_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidDeviceErrorSchedule);
                    break;
                case ExceptionCategory.Uknown_TV_Time_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UknownTVTimeSchedule);
                    break;
                case ExceptionCategory.Start_Time_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidStartTime);
                    break;
                case ExceptionCategory.End_Time_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidEndTime);
                    break;
                case ExceptionCategory.Conflict_Schedule_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.ConflictSchedule);
                    break;
                case ExceptionCategory.Lock_Channel_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.LockChannelSchedule);
                    break;
                case ExceptionCategory.Max_Item_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.MaxItemSchedule);
                    break;
                case ExceptionCategory.Other_Mode_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.OtherModeSchedule);
                    break;
                // The callers in OnSelectConflictSchedule and OnScheduleViewing ignore the result,
                // so an unlisted category leaves the user with no message there.
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Asks the service for the program now on air and looks it up by equal start time, end
        /// time and title. The match is marked IsCurrent and becomes the selection; if nothing
        /// matches, the first program chosen by LoadProgramList stays selected.
        /// </summary>
        private void SetSelectedAndCurrentPrograms(List<ProgramModel> prList)
        {
            try
            {
                ProgramInfo program = channelService.GetCurrentProgram(selectedChannel.ChannelInfo);
                if (program != null)
                {
                    // Searches the programList field, which LoadProgramList has just set through
                    // ProgramList.
                    ProgramModel currentProgram = programList.FirstOrDefault(pr => pr.StartTime == program.StartTime && pr.EndTime == program.EndTime && pr.Title == program.Title);

                    if (currentProgram != null)
                    {
                        currentProgram.IsCurrent = true;
                        SelectedProgram = currentProgram;
                    }
                }
            }
            catch
            {
                // Unknown how the exceptions might happend.
                // Let applications ignore for selecting an item.
            }
        }

        #endregion

        #region " Properties "
        /// <summary>
        /// Invoked with null by OnBack, after PopUpCloseCallBack.
        /// </summary>
        public Action<object> CancelCallback { get; set; }

        /// <summary>
        /// Invoked with null by OnBack and when loading fails with an exception that is not an
        /// IvyCoreException.
        /// </summary>
        public Action<object> PopUpCloseCallBack { get; set; }

        /// <summary>
        /// Set to true while the program popup is open, and reset to false by OnCancel,
        /// OnCancelSchedule and both schedule handlers.
        /// </summary>
        public bool HighlightSelectedItem
        {
            get { return highligtSelectedItem; }
            set
            {
                highligtSelectedItem = value;
                RisePropertyChanged("HighlightSelectedItem");
            }
        }

        public ChannelModel SelectedChannel
        {
            get { return this.selectedChannel; }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public ProgramModel SelectedProgram
        {
            get { return this.selectedProgram; }
            set
            {
                this.selectedProgram = value;
                RisePropertyChanged("SelectedProgram");
            }
        }

        public Visibility ScheduleVisibility
        {
            get { return this.scheduleVisibility; }
            set
            {
                this.scheduleVisibility = value;
                RisePropertyChanged("ScheduleVisibility");
            }
        }

        public Visibility CancelScheduleVisibility
        {
            get { return this.cancelScheduleVisibility; }
            set
            {
                this.cancelScheduleVisibility = value;
                RisePropertyChanged("CancelScheduleVisibility");
            }
        }

        /// <summary>
        /// Null until LoadProgramList finds at least one program for today.
        /// </summary>
        public List<ProgramModel> ProgramList
        {
            get { return this.programList; }
            set
            {
                this.programList = value;
                RisePropertyChanged("ProgramList");
            }
        }

        public List<ScheduleModel> ConflictSchedules
        {
            get { return this.conflictSchedules; }
            set
            {
                this.conflictSchedules = value;
                RisePropertyChanged("ConflictSchedules");
            }
        }

        /// <summary>
        /// The command setters raise no change notice, so a command replaced after the view has
        /// bound keeps the old one in the view.
        /// </summary>
        public ICommand ChangeSelectProgramCommand
        {
            get { return changeSelectProgramCommand; }
            set { changeSelectProgramCommand = value; }
        }

        public ICommand BackCommand
        {
            get { return backCommand; }
            set { backCommand = value; }
        }

        public ICommand ScheduleViewingCommand
        {
            get { return scheduleViewingCommand; }
            set { scheduleViewingCommand = value; }
        }

        public ICommand ScheduleRecordingCommand
        {
            get { return scheduleRecordingCommand; }
            set { scheduleRecordingCommand = value; }
        }

        public ICommand InformationCommand
        {
            get { return informationCommand; }
            set { informationCommand = value; }
        }

        public ICommand CancelScheduleCommand
        {
            get { return cancelScheduleCommand; }
            set { cancelScheduleCommand = value; }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        /// <summary>
        /// Null until OnInformationCommand first runs.
        /// </summary>
        public ICommand InformationOkCommand
        {
            get { return informationOkCommand; }
            set { informationOkCommand = value; }
        }

        public ICommand CancelConflictSchedulesCommand
        {
            get { return cancelConflictSchedulesCommand; }
            set { cancelConflictSchedulesCommand = value; }
        }

        public ICommand SelectConflictScheduleCommand
        {
            get { return selectConflictScheduleCommand; }
            set { selectConflictScheduleCommand = value; }
        }

        #endregion

        /// <summary>
        /// Unsubscribes from ScheduleListUpdated; while the handler stays subscribed, the schedule
        /// service's event keeps a reference to this view model and keeps refreshing its program
        /// flags.
        /// </summary>
        public override void Clear()
        {
            this.scheduleService.ScheduleListUpdated -= new DeviceEvent(ScheduleListUpdated);
        }

        #region Private Fields
        /// <summary>
        /// Backing field for HighlightSelectedItem; the spelling of the field differs from the
        /// property name.
        /// </summary>
        private bool highligtSelectedItem;
        private ChannelModel selectedChannel;
        private ProgramModel selectedProgram;
        private Visibility scheduleVisibility;
        private Visibility cancelScheduleVisibility;
        private List<ProgramModel> programList;
        private List<ScheduleModel> conflictSchedules;
        private ICommand changeSelectProgramCommand;
        private ICommand backCommand;
        private ICommand scheduleViewingCommand;
        private ICommand scheduleRecordingCommand;
        private ICommand informationCommand;
        private ICommand cancelScheduleCommand;
        private ICommand cancelCommand;
        private ICommand informationOkCommand;
        private ICommand cancelConflictSchedulesCommand;
        private ICommand selectConflictScheduleCommand;
        #endregion

    }
}
