/*
 * Backs a pop-up that adds a new TV schedule or edits an existing one, as either a viewing or a
 * recording timer. The constructors fill an AddScheduleModel with channel, antenna, date, times
 * and repeat days. The edit constructor layers a stored schedule's values over the defaults the
 * add constructor sets. On the add command, two named jobs are queued on the shared
 * ThreadPoolManager. One builds a ScheduleParamsInfo from the model, calls AddSchedule or
 * ChangeSchedule on the device's schedule manager and closes the pop-up through
 * PopUpCloseCallBack; the other waits for the device's list-updated status and otherwise asks the
 * owner to refresh through UpdateScheduleList.
 */
using log4net;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Relies on baseDevice from BaseDeviceViewModel, whose ScheduleManager and ChannelManager are
    /// read in the constructor right after base() runs and again inside the edit and antenna paths.
    /// </summary>
    public class AddEditScheduleViewModel : BaseDeviceViewModel
    {
        /// <summary>
        /// Shared log4net logger; the save job logs whole exceptions, while
        /// MessageDialogForExceptions logs only the message.
        /// </summary>
        private ILog logger = Logger.GetLogger;

        /// <summary>
        /// Pool supplied by the caller; the add command queues its two jobs here by name and later
        /// starts and queries them by those same names, so the names must stay in step.
        /// </summary>
        ThreadPoolManager threadPoolManager;

        /// <summary>
        /// Holds a RecordType value as an int and drives the window title, the end-time visibility
        /// and the recordType sent to the device; a value other than TIMER_VIEWING or
        /// TIMER_RECORDING gives a null title and is saved as a recording.
        /// </summary>
        int state;
        /// <summary>
        /// Null when adding and set only by the edit constructor; whether it is null decides
        /// between the add and edit titles and between AddSchedule and ChangeSchedule on save.
        /// </summary>
        ScheduleModel schedule;

        /// <summary>
        /// A callback function which should be called when the pop up should be closed
        /// </summary>
        public Action<object> PopUpCloseCallBack;

        /// <summary>
        /// Set by the owner to reload its schedule list; the timeout job in OnAddSchedule calls it
        /// with null.
        /// </summary>
        public Action<object> UpdateScheduleList;

        /// <summary>
        /// Receives the AddSchedule and ChangeSchedule calls; taken from baseDevice.ScheduleManager
        /// in the constructor.
        /// </summary>
        IScheduleBehavior scheduleService;

        IChannelBehavior channelService;

        /// <summary>
        /// Backing field; OnAntennaTypeChanged reads it directly, while other code goes through the
        /// property, whose setter raises the change notification.
        /// </summary>
        private AddScheduleModel addScheduleModel;

        #region Public Property

        /// <summary>
        /// Combines state with whether a schedule is being edited; for example, a recording state
        /// with schedule null gives the add-recording text, and with schedule set gives the
        /// edit-recording text.
        /// </summary>
        public string AddEditWindowTitle
        {
            get
            {
                switch (state)
                {
                    case (int)RecordType.TIMER_VIEWING:
                        return schedule != null ? Resources.COM_SID_EDIT_SCHEDULE_VIEWING : Resources.COM_MAPP_ADD_SCHEDULE_VIEWING;

                    case (int)RecordType.TIMER_RECORDING:
                        return schedule != null ? Resources.COM_SID_EDIT_SCHEDULE_RECORDING : Resources.COM_SID_ADD_SCHEDULE_RECORDING;

                    default:
                        return null;
                }
            }
        }

        public AddScheduleModel AddScheduleModel
        {
            get { return addScheduleModel; }
            set
            {
                addScheduleModel = value;
                RisePropertyChanged("AddScheduleModel");
            }
        }

        /// <summary>
        /// Visibility of end time control
        /// </summary>
        private bool endTimeVisibility;
        /// <summary>
        /// Also acts as the save rule: when false, the end time the user entered is ignored and
        /// replaced on save.
        /// </summary>
        public bool EndTimeVisibility
        {
            get{ return endTimeVisibility; }
            set
            {
                endTimeVisibility = value;
                RisePropertyChanged("EndTimeVisibility");
            }
        }
        #endregion

        #region Commands

        private ICommand addScheduleCommand;
        /// <summary>
        /// The command setters raise no PropertyChanged, so a command replaced after the view has
        /// bound to it would not reach the view.
        /// </summary>
        public ICommand AddScheduleCommand
        {
            get { return addScheduleCommand; }
            set { addScheduleCommand = value; }
        }

        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get { return closeCommand; }
            set { closeCommand = value; }
        }

        private ICommand dayButtonPressedCommand;
        public ICommand DayButtonPressedCommand
        {
            get { return dayButtonPressedCommand; }
            set { dayButtonPressedCommand = value; }
        }

        private ICommand antennaTypeChangedCommand;
        /// <summary>
        /// Bound with the chosen antenna as its parameter; OnAntennaTypeChanged compares that
        /// parameter with SelectedAntenna before acting.
        /// </summary>
        public ICommand AntennaTypeChangedCommand
        {
            get { return antennaTypeChangedCommand; }
            set { antennaTypeChangedCommand = value; }
        }

        #endregion

        /// <summary>
        /// Builds the add form with these defaults: the current channel when one is given, the
        /// first antenna, and a window from now to one hour later.
        /// </summary>
        public AddEditScheduleViewModel(int state, ChannelInfo currentChannel, ThreadPoolManager threadPoolManager) : base()
        {
            this.threadPoolManager = threadPoolManager;

            scheduleService = baseDevice.ScheduleManager;
            channelService = baseDevice.ChannelManager;

            // Created first, since the channel, antenna and time defaults below are all written
            // into this model.
            AddScheduleModel = new AddScheduleModel();

            addScheduleCommand = new Command(OnAddSchedule);
            dayButtonPressedCommand   =new Command(OnDayButtonPressed);
            closeCommand              =new Command(OnCloseCommand);
            antennaTypeChangedCommand =new Command(OnAntennaTypeChanged);

            this.state = state;

            // The end time control is shown only when state equals RecordType.TIMER_RECORDING.
            EndTimeVisibility = state == (int)RecordType.TIMER_RECORDING;

            if (currentChannel != null)
            {
                // Matches on DisplayName and MajorNumber together, so same-named channels with
                // different major numbers stay distinct; no match leaves SelectedChannel null, and
                // then no channel is copied into the save parameters.
                AddScheduleModel.SelectedChannel = AddScheduleModel.SortChannelList.FirstOrDefault(c => c.ChannelInfo.DisplayName == currentChannel.DisplayName && c.ChannelInfo.MajorNumber == currentChannel.MajorNumber);
            }

            // Takes the first antenna; with an empty list FirstOrDefault yields the element type's
            // default value.
            AddScheduleModel.SelectedAntenna = AddScheduleModel.AntennaList.FirstOrDefault();

            // Only the clock part of these values is used on save. For example, opening the form
            // at 23:30 proposes 23:30 to 00:30; on save, 00:30 is earlier than 23:30, so the end
            // moves to the next day.
            AddScheduleModel.StartTime = DateTime.Now;
            AddScheduleModel.EndTime = DateTime.Now.AddHours(1);
        }

        /// <summary>
        /// Runs the add constructor first with the same state and channel, then overwrites repeat
        /// type, days, date, antenna, channel and times with the stored schedule's values; schedule
        /// must not be null, because its members are read without checks.
        /// </summary>
        public AddEditScheduleViewModel(ScheduleModel schedule, int state, ChannelInfo currentChannel, ThreadPoolManager threadPoolManager) : this(state, currentChannel, threadPoolManager)
        {   
            this.schedule = schedule;

            AddScheduleModel.SelectedRepeatType = schedule.RepeatType;

            // Day buttons are pressed only for MANUAL repeats. Each WeekDayModel whose ManualCycle
            // flag is in the ManualRepeat mask is pressed, so a mask holding two day flags presses
            // exactly those two buttons; no button is released here.
            if (schedule.RepeatType == RepeatType.MANUAL)
            {
                foreach (WeekDayModel item in AddScheduleModel.WeekDays)
                {
                    if (schedule.ManualRepeat.HasFlag(item.ManualCycle))
                    {
                        item.IsPressed = true;
                    }
                }
            }

            // Only the day part of this date is kept on save; StartTime and EndTime supply the
            // hour, minute and second.
            AddScheduleModel.DateTime = schedule.Date;

            // Asked from the device for this schedule; if the result is null, the antenna and
            // channel chosen by the add constructor from currentChannel remain.
            ChannelInfo channel = baseDevice.ScheduleManager.GetChannelFromSchedule(schedule.ScheduleInfo);

            if (channel != null)
            {
                // Picks the antenna whose key equals the channel's type, then the channel by name
                // and major number, the same match the add constructor uses.
                AddScheduleModel.SelectedAntenna = AddScheduleModel.AntennaList.FirstOrDefault(a => a.Key == channel.Type);
                AddScheduleModel.SelectedChannel = AddScheduleModel.SortChannelList.FirstOrDefault(c => c.ChannelInfo.DisplayName == channel.DisplayName && c.ChannelInfo.MajorNumber == channel.MajorNumber);
            }

            AddScheduleModel.StartTime = schedule.StartTime;
            AddScheduleModel.EndTime = schedule.EndTime;
        }

        private void OnDayButtonPressed(object obj)
        {
           
        }


        /// <summary>
        /// On clicking on close button
        /// </summary>
        /// <param name="obj"></param>
        private void OnCloseCommand(object obj)
        {
            // Passes null and leaves closing to the owner; nothing happens when no callback is
            // set.
            if (PopUpCloseCallBack != null)
            {
                PopUpCloseCallBack(null);
            }
        }

        
        #region Business Logic

        /// <summary>
        /// Adding new schedule based on given params
        /// </summary>
        /// <param name="obj">Null</param>
        private void OnAddSchedule(object obj)
        {
            // Only queues and starts the two jobs and then returns, so the device calls and the
            // 15-second wait run off the calling thread.
            logger.Debug("Start OnAddSchedule");
            threadPoolManager.AddAsyncWork(() =>
            {
                // The loading indicator is shown here; the failure paths and the empty-manual path
                // hide it inside this method, but the success path does not.
                MainViewModel.Instance.LoadingRise();
                // schedule null means a new schedule; otherwise the stored ScheduleInfo is
                // replaced with the new parameters.
                if (schedule == null)
                {
                    try
                    {
                        logger.Debug("Trying to add schedule");
                        var scheduleParamsInfo = new ScheduleParamsInfo();
                        // With no channel selected, scheduleParamsInfo keeps its default channel
                        // value.
                        if (AddScheduleModel.SelectedChannel != null)
                        {
                            scheduleParamsInfo.channel = AddScheduleModel.SelectedChannel.ChannelInfo;
                        }

                        // Only the calendar day comes from DateTime and only hour, minute and
                        // second from StartTime and EndTime. For a date of 5 March, a start of
                        // 22:00 and an end of 01:00, the end earlier than the start moves to
                        // 6 March.
                        scheduleParamsInfo.startTime = new DateTime(AddScheduleModel.DateTime.Year, AddScheduleModel.DateTime.Month, AddScheduleModel.DateTime.Day,
                            AddScheduleModel.StartTime.Hour, AddScheduleModel.StartTime.Minute, AddScheduleModel.StartTime.Second);
                        scheduleParamsInfo.endTime = new DateTime(AddScheduleModel.DateTime.Year, AddScheduleModel.DateTime.Month, AddScheduleModel.DateTime.Day,
                            AddScheduleModel.EndTime.Hour, AddScheduleModel.EndTime.Minute, AddScheduleModel.EndTime.Second);
                        if (scheduleParamsInfo.endTime < scheduleParamsInfo.startTime)
                        {
                            scheduleParamsInfo.endTime = scheduleParamsInfo.endTime.AddDays(1);
                        }
                        // A viewing shows no end time, so it keeps the hour after its start that a
                        // new schedule gets, whatever start was picked.
                        if (!EndTimeVisibility)
                        {
                            scheduleParamsInfo.endTime = scheduleParamsInfo.startTime.AddHours(1);
                        }

                        scheduleParamsInfo.repeatType = AddScheduleModel.SelectedRepeatType;
                        // Collects the ManualCycle of each pressed day in WeekDays order; the list
                        // is built for every repeat type, but its emptiness is checked only for
                        // MANUAL.
                        scheduleParamsInfo.manualRepeat = AddScheduleModel.WeekDays.Where(d => d.IsPressed).Select(c => c.ManualCycle).ToList();
                        // Any state other than TIMER_VIEWING is sent as a recording.
                        scheduleParamsInfo.recordType = state == (int)RecordType.TIMER_VIEWING ? RecordType.TIMER_VIEWING : RecordType.TIMER_RECORDING;

                        // Check for Manual repeat 

                        if (AddScheduleModel.SelectedRepeatType == RepeatType.MANUAL && scheduleParamsInfo.manualRepeat.Count == 0)
                        {
                            // A MANUAL repeat with no day pressed is never sent to the device: the
                            // loading indicator is hidden and the pop-up closed without a message.
                            MainViewModel.Instance.LoadingHide();
                            if (PopUpCloseCallBack != null)
                            {
                                PopUpCloseCallBack(null);
                            }
                            return;
                        }

                        // Errors thrown here reach the catches below: an IvyCoreException gets a
                        // category-specific message, and anything else is logged and shown as an
                        // unknown error.
                        scheduleService.AddSchedule(scheduleParamsInfo);
                    }
                    catch (IvyCoreException ex)
                    {
                        // Hidden in each catch because the exception skipped the rest of the try.
                        MainViewModel.Instance.LoadingHide();
                        MessageDialogForExceptions(ex);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        MainViewModel.Instance.LoadingHide();
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UnknownError);
                    }
                    finally
                    {
                        // Runs after success, failure and the early return alike, so the pop-up
                        // closes whatever the outcome of the save.
                        if (PopUpCloseCallBack != null)
                        {
                            PopUpCloseCallBack(null);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Builds the parameters exactly as the add branch does, including the
                        // next-day shift and the viewing end time; only the final device call
                        // differs.
                        logger.Debug("Trying to save changes in edited schedule");
                        var scheduleParamsInfo = new ScheduleParamsInfo();
                        if (AddScheduleModel.SelectedChannel != null)
                        {
                            scheduleParamsInfo.channel = AddScheduleModel.SelectedChannel.ChannelInfo;
                        }

                        scheduleParamsInfo.startTime = new DateTime(AddScheduleModel.DateTime.Year, AddScheduleModel.DateTime.Month, AddScheduleModel.DateTime.Day,
                            AddScheduleModel.StartTime.Hour, AddScheduleModel.StartTime.Minute, AddScheduleModel.StartTime.Second);
                        scheduleParamsInfo.endTime = new DateTime(AddScheduleModel.DateTime.Year, AddScheduleModel.DateTime.Month, AddScheduleModel.DateTime.Day,
                            AddScheduleModel.EndTime.Hour, AddScheduleModel.EndTime.Minute, AddScheduleModel.EndTime.Second);
                        if (scheduleParamsInfo.endTime < scheduleParamsInfo.startTime)
                        {
                            scheduleParamsInfo.endTime = scheduleParamsInfo.endTime.AddDays(1);
                        }
                        // A viewing shows no end time, so it keeps the hour after its start that a
                        // new schedule gets, whatever start was picked.
                        if (!EndTimeVisibility)
                        {
                            scheduleParamsInfo.endTime = scheduleParamsInfo.startTime.AddHours(1);
                        }

                        scheduleParamsInfo.repeatType = AddScheduleModel.SelectedRepeatType;
                        scheduleParamsInfo.manualRepeat = AddScheduleModel.WeekDays.Where(d => d.IsPressed).Select(c => c.ManualCycle).ToList();
                        scheduleParamsInfo.recordType = state == (int)RecordType.TIMER_VIEWING ? RecordType.TIMER_VIEWING : RecordType.TIMER_RECORDING;

                        if (AddScheduleModel.SelectedRepeatType == RepeatType.MANUAL && scheduleParamsInfo.manualRepeat.Count == 0)
                        {
                            MainViewModel.Instance.LoadingHide();
                            if (PopUpCloseCallBack != null)
                            {
                                PopUpCloseCallBack(null);
                            }

                            return;
                        }

                        // The original ScheduleInfo tells the schedule manager which stored
                        // schedule to replace with the new parameters.
                        scheduleService.ChangeSchedule(schedule.ScheduleInfo, scheduleParamsInfo);
                    }
                    catch (IvyCoreException ex)
                    {
                        MainViewModel.Instance.LoadingHide();
                        MessageDialogForExceptions(ex);
                    }
                    catch (Exception ex)
                    {
                        MainViewModel.Instance.LoadingHide();
                        logger.Error(ex);
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UnknownError);
                    }
                    finally
                    {
                        if (PopUpCloseCallBack != null)
                        {
                            PopUpCloseCallBack(null);
                        }
                    }
                }
            }, "OnAddSchedule");

            // A separate named job; nothing in it waits for the save job, so its 15 seconds count
            // from when this job starts, not from when the save ends.
            threadPoolManager.AddAsyncWork(() =>
            {
                // Marks "device_ScheduleListUpdated" as Running so that a later Complited or
                // Stoped status means the TV answered after this click, not on an earlier save.
                threadPoolManager.SetStatusByName("device_ScheduleListUpdated", AsyncWorkState.Running);
                // Gives the TV about 15 seconds to report that the schedule list changed; if that
                // status is not Complited or Stoped by then, the list is refreshed here.
                // UpdateScheduleList is invoked without a null check, so it must be assigned
                // before a schedule is added.
                System.Threading.Thread.Sleep(15000);
                // The status is read once, after the wait; Running or any value other than
                // Complited and Stoped leads to a refresh.
                var asyncWorkState = threadPoolManager.GetStatusByName("device_ScheduleListUpdated");
                if (asyncWorkState != AsyncWorkState.Complited && asyncWorkState != AsyncWorkState.Stoped)
                {
                    UpdateScheduleList(null);
                }
                return;
            }, "device_ScheduleListUpdatedTimeOut");

            // Queued jobs start only when run by name; these names must match those passed to
            // AddAsyncWork above.
            threadPoolManager.RunByName("OnAddSchedule");
            threadPoolManager.RunByName("device_ScheduleListUpdatedTimeOut");
            // Logged once both jobs have been started, not when they finish.
            logger.Debug("End OnAddSchedule");
        }        

        /// <summary>
        /// Set the correct channel based on antenna
        /// </summary>
        /// <param name="obj">Antenna type which has been selected</param>
        private void OnAntennaTypeChanged(object obj)
        {
            // When the parameter is an antenna pair whose key differs from the selected antenna,
            // the handler returns and leaves the channel as it is; a matching pair or any other
            // parameter, including null, goes on to reset the channel.
            if (obj is KeyValuePair<ChannelType, string>)
            {
                var antenna = (KeyValuePair<ChannelType, string>)obj;
                // SelectedAntenna must already hold the new choice for this comparison to pass.
                if (antenna.Key != addScheduleModel.SelectedAntenna.Key)
                {
                    return;
                }     
            }

            // Asks the schedule manager again on every antenna change instead of keeping the
            // channel found in the edit constructor.
            ChannelInfo scheduleChannel = null;
            if (schedule != null)
            {
                scheduleChannel = baseDevice.ScheduleManager.GetChannelFromSchedule(schedule.ScheduleInfo);
            }                
            
            // When editing, the scheduled channel is chosen again if its type matches the selected
            // antenna; otherwise the first entry of the sorted list is taken.
            if(scheduleChannel != null && scheduleChannel.Type == addScheduleModel.SelectedAntenna.Key)
            {
                // Uses the same name and major-number match as the constructors; if the channel is
                // not in the current sorted list, the selection becomes null.
                AddScheduleModel.SelectedChannel = AddScheduleModel.SortChannelList.FirstOrDefault(c => c.ChannelInfo.DisplayName == scheduleChannel.DisplayName && c.ChannelInfo.MajorNumber == scheduleChannel.MajorNumber);
            }
            else
            {
                // Null when the sorted list is empty.
                AddScheduleModel.SelectedChannel = AddScheduleModel.SortChannelList.FirstOrDefault();
            }
        }


        /// <summary>
        /// Maps each core exception category to its schedule-specific message; categories not
        /// listed here show the generic unknown-error message. No_Device_Error shows the
        /// no-device message.
        /// </summary>
        private void MessageDialogForExceptions(IvyCoreException ex)
        {
            // Logs only the message; the generic catch in OnAddSchedule logs the whole exception.
            logger.Error(ex.Message);
            switch (ex.Category)
            {
                case IvyCore.Helpers.Enums.ExceptionCategory.No_Device_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoDeviceSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Invalid_Device_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidDeviceErrorSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Uknown_TV_Time_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UknownTVTimeSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Start_Time_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidStartTime);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.End_Time_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.InvalidEndTime);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Conflict_Schedule_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.ConflictSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Lock_Channel_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.LockChannelSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Max_Item_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.MaxItemSchedule);
                    }
                    break;
                case IvyCore.Helpers.Enums.ExceptionCategory.Other_Mode_Error:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.OtherModeSchedule);
                    }
                    break;
                default:
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.UnknownError);
                    }
                    break;
            }
        }
        #endregion

        #region Methods
        public override void Clear()
        {
        }
        #endregion
    }
}
