/*
 * Lets the user pick how long a channel records and sends that choice to the channel service. The
 * constructor stores the channel, caches the device's channel manager and builds the preset-popup
 * commands. OK runs on a worker pool: it turns the selected preset into a duration string, calls
 * SetRecordDuration, marks the channel as recorded and closes the host popup through the callback.
 * Choosing User instead opens a second popup bound to this same object, where the plus and minus
 * commands step Time in tens between 10 and 360 and user OK sends that value. Both cancel paths
 * stop the recording through StopRecording.
 */
using System;
using System.Windows;
using log4net;
using System.Windows.Input;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.App.Models;
using ValroVo.App.Helpers;
using ValroVo.App.Controls.Simple;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;

namespace ValroVo.App.ViewModels
{
    public class RecTimeViewModel : BaseDeviceViewModel
    {
        private readonly ILog logger = Logger.GetLogger;
        private UserRecTimeControl userControl = null;
        /// <summary>
        /// Holds the host's close action. Each call site checks it for null and then invokes it
        /// with a null argument.
        /// </summary>
        private Action<object> popUpCloseCallBack;
        private ChannelModel channel;
        private IChannelBehavior channelService;
        private ThreadPoolManager threadPoolManager;
        private ChannelRecTime selectedRecTime;
        /// <summary>
        /// Backs Time, the duration used for the User choice. It is 0 until OnChangeRecTime sets it
        /// to 10.
        /// </summary>
        private int time;

        private ICommand okCommand;
        private ICommand changeRecTimeCommand;
        private ICommand userOkCommand;
        private ICommand userCancelCommand;
        private ICommand cancelCommand;
        private ICommand timePlusTenCommand;
        private ICommand timeMinusTenCommand;

        public Action<object> PopUpCloseCallBack
        {
            get { return popUpCloseCallBack; }
            set { popUpCloseCallBack = value; }
        }

        public ChannelRecTime SelectedRecTime
        {
            get { return selectedRecTime; }
            set
            {
                selectedRecTime = value;
                RisePropertyChanged("SelectedRecTime");
            }
        }

        public int Time
        {
            get { return time; }
            set
            {
                time = value;
                RisePropertyChanged("Time");
            }
        }


        public ChannelModel Channel
        {
            get { return channel; }
        }

        public ICommand OkCommand
        {
            get { return okCommand; }
            set { okCommand = value; }
        }
        public ICommand ChangeRecTimeCommand
        {
            get { return changeRecTimeCommand; }
            set { changeRecTimeCommand = value; }
        }
        public ICommand UserOkCommand
        {
            get { return userOkCommand; }
            set { userOkCommand = value; }
        }
        public ICommand UserCancelCommand
        {
            get { return userCancelCommand; }
            set { userCancelCommand = value; }
        }
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        public RecTimeViewModel(ChannelModel channel)
        {

            // Each instance owns its own pool. Jobs are registered under a name with AddAsyncWork
            // and then started by that name with RunByName.
            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);

            // The manager reference is read once here, so every later call goes through this
            // cached service.
            this.channelService = baseDevice.ChannelManager;
            this.channel = channel;

            // Current is the default. For it OnOk makes no SetRecordDuration call but still marks
            // the channel recorded and shows the start message.
            SelectedRecTime = ChannelRecTime.Current;

            okCommand = new Command(OnOk);
            changeRecTimeCommand = new Command(OnChangeRecTime);
            cancelCommand = new Command(OnCancelCommand);
            timePlusTenCommand = new Command(OnTimePlusTenCommand);
            timeMinusTenCommand = new Command(OnTimeMinusTenCommand);

        }

        /// <summary>
        /// Runs as a pool job in this order: show loading, stop recording, close the popup, hide
        /// loading. StopRecording catches its own exceptions, so the popup is closed even when
        /// stopping fails.
        /// </summary>
        private void OnCancelCommand(object obj)
        {
            threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();

                StopRecording(channel);

                // The close callback is marshalled to the dispatcher because this code runs on a
                // pool thread rather than the UI thread.
                MainDispatcher.Invoke(() =>
                {
                    if (PopUpCloseCallBack != null)
                    {
                        popUpCloseCallBack(null);
                    }
                });
                MainViewModel.Instance.LoadingHide();
            }, "CancelClick");

            // The names CancelClick, UserOkClick and OkClick keep this view model's three jobs
            // apart within its pool.
            threadPoolManager.RunByName("CancelClick");


        }


        private void OnChangeRecTime(object obj)
        {

            // Only the User choice reacts here. Any other selection simply stays in
            // SelectedRecTime until OnOk reads it.
            if (SelectedRecTime == ChannelRecTime.User)
            {

                // The preset popup is closed first, so the user-time popup replaces it rather than
                // stacking on it.
                if (PopUpCloseCallBack != null)
                {
                    popUpCloseCallBack(null);
                }

                // Time is reset to 10, the lower end of the stepping range, each time the user
                // popup opens. This happens before the DataContext is set, so the popup starts
                // from 10.
                Time = 10;
                userControl = new UserRecTimeControl();

                // These two commands are created only here, so UserOkCommand and UserCancelCommand
                // are null until User is chosen.
                userOkCommand = new Command(OnUserOk);
                userCancelCommand = new Command(OnUserCancel);

                // The popup binds Time, TimePlusTenCommand, TimeMinusTenCommand, UserOkCommand and
                // UserCancelCommand from this view model, so these must exist before the
                // DataContext is set: no change notice follows for the commands.
                userControl.DataContext = this;
                MainViewModel.Instance.ShowPopup(userControl);


            }
        }
        /// <summary>
        /// Runs directly on the calling thread, not through the pool. It stops the recording and
        /// then closes the user popup it opened.
        /// </summary>
        private void OnUserCancel(object obj)
        {
            StopRecording(channel);
            MainViewModel.Instance.ClosePopup(userControl);
        }

        /// <summary>
        /// Sends Time as the duration from a pool job. Unlike OnOk, it shows no start message on
        /// success and does not stop the recording on failure. The finally block closes the user
        /// popup whatever the outcome.
        /// </summary>
        private void OnUserOk(object obj)
        {
            threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();

                logger.Debug("Start Set Record Duration With User Time");


                try
                {


                    // Time is converted with ToString, so a value of 40 is sent as "40", the same
                    // form the presets use.
                    channelService.SetRecordDuration(channel.ChannelInfo, Time.ToString());

                    


                    // This is reached only when SetRecordDuration returns without throwing.
                    channel.IsRecorded = true;


                }
                catch (IvyCoreException ex)
                {
                    MainViewModel.Instance.LoadingHide();

                    MessageDialogForExceptions(ex);
                }
                catch (Exception ex)
                {
                    MainViewModel.Instance.LoadingHide();

                    logger.Error(ex.Message);
                    MessageDialog.Show(Properties.Resources.COM_SID_FAILED_TO_START_RECORDING_MSG);
                }
                finally
                {
                    MainViewModel.Instance.LoadingHide();
                    MainViewModel.Instance.ClosePopup(userControl);



                }

                logger.Debug("End Set Record Duration With User Time");
            }, "UserOkClick");
            threadPoolManager.RunByName("UserOkClick");


        }

        /// <summary>
        /// Logs the message and maps the exception category to a user message. No_Device_Error and
        /// InvalidArgs_Error share the same message. Categories without a case fall to default and
        /// are only logged, with no dialog shown.
        /// </summary>
        private void MessageDialogForExceptions(IvyCoreException ex)
        {
            logger.Error(ex.Message);
            switch (ex.Category)
            {
                case ExceptionCategory.No_Device_Error:
                case ExceptionCategory.InvalidArgs_Error:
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
                default:
                    break;
            }
        }

        /// <summary>
        /// The debug lines around the job are written on the calling thread.
        /// </summary>
        private void OnOk(object obj)
        {

            logger.Debug("Start Set Record Duration");



            threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();

                try
                {
                    // Each preset sends its minute count as a string; for example, Min90 sends
                    // "90". User sends the time field, and Current and any other value send
                    // nothing.
                    switch (SelectedRecTime)
                    {
                        case ChannelRecTime.Min30:
                            channelService.SetRecordDuration(channel.ChannelInfo, "30");
                            break;
                        case ChannelRecTime.Min60:
                            channelService.SetRecordDuration(channel.ChannelInfo, "60");
                            break;
                        case ChannelRecTime.Min90:
                            channelService.SetRecordDuration(channel.ChannelInfo, "90");
                            break;
                        case ChannelRecTime.Min120:
                            channelService.SetRecordDuration(channel.ChannelInfo, "120");
                            break;
                        case ChannelRecTime.Min150:
                            channelService.SetRecordDuration(channel.ChannelInfo, "150");
                            break;
                        case ChannelRecTime.Min180:
                            channelService.SetRecordDuration(channel.ChannelInfo, "180");
                            break;
                        case ChannelRecTime.Min210:
                            channelService.SetRecordDuration(channel.ChannelInfo, "210");
                            break;
                        case ChannelRecTime.Min240:
                            channelService.SetRecordDuration(channel.ChannelInfo, "240");
                            break;
                        case ChannelRecTime.Min270:
                            channelService.SetRecordDuration(channel.ChannelInfo, "270");
                            break;
                        case ChannelRecTime.Min300:
                            channelService.SetRecordDuration(channel.ChannelInfo, "300");
                            break;
                        case ChannelRecTime.Min330:
                            channelService.SetRecordDuration(channel.ChannelInfo, "330");
                            break;
                        case ChannelRecTime.Min360:
                            channelService.SetRecordDuration(channel.ChannelInfo, "360");
                            break;
                        case ChannelRecTime.User:
                            channelService.SetRecordDuration(channel.ChannelInfo, time.ToString());
                            break;

                        case ChannelRecTime.Current:
                            break;
                        default:
                            break;
                    }


                    // This is also reached for Current, so the channel is flagged as recorded and
                    // the start message appears even though no duration was set.
                    channel.IsRecorded = true;
                    MessageDialog.Show(Properties.Resources.COM_SID_START_RECORDING);





                }
                catch (IvyCoreException ex)
                {
                    // StopRecording clears IsRecorded only when StopRecord succeeds. The explicit
                    // reset below therefore leaves the flag false even if stopping failed.
                    StopRecording(channel);

                    MainViewModel.Instance.LoadingHide();

                    MessageDialogForExceptions(ex);

                    channel.IsRecorded = false;

                }
                catch (Exception ex)
                {
                    StopRecording(channel);
                    MainViewModel.Instance.LoadingHide();

                    MessageDialog.Show(Properties.Resources.COM_SID_FAILED_TO_START_RECORDING_MSG);
                    logger.Error(ex.Message);
                }
                finally
                {
                    // The host popup is closed through the callback on success and on failure
                    // alike.
                    MainViewModel.Instance.LoadingHide();
                    if (PopUpCloseCallBack != null)
                    {
                        popUpCloseCallBack(null);

                    }
                }
            }, "OkClick");

            threadPoolManager.RunByName("OkClick");

            logger.Debug("End Set Record Duration");
        }

        /// <summary>
        /// Clears IsRecorded only after StopRecord returns. Every exception is logged and hides the
        /// loading indicator but is not rethrown, so callers carry on with closing their popups.
        /// </summary>
        private void StopRecording(ChannelModel ch)
        {
            try
            {
                channelService.StopRecord(ch.ChannelInfo);


                ch.IsRecorded = false;
            }
            catch (IvyCoreException ex)
            {
                logger.Error(ex);
                MainViewModel.Instance.LoadingHide();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                MainViewModel.Instance.LoadingHide();
            }
        }

        /// <summary>
        /// The override is empty, so calling it leaves the channel, the selection and Time
        /// unchanged.
        /// </summary>
        public override void Clear()
        {
        }

        public ICommand TimePlusTenCommand
        {
            get { return timePlusTenCommand; }
            set { timePlusTenCommand = value; }
        }


        public ICommand TimeMinusTenCommand
        {
            get { return timeMinusTenCommand; }
            set { timeMinusTenCommand = value; }
        }



        /// <summary>
        /// Steps up by 10 and wraps to the bottom: 350 becomes 360, and 360 becomes 10 because 370
        /// is over 360.
        /// </summary>
        private void OnTimePlusTenCommand(object obj)
        {
            if ((time + 10) > 360)
            {
                Time = 10;
                return;
            }
            Time = time + 10;
        }

        /// <summary>
        /// Steps down by 10 and wraps to the top: 20 becomes 10, and 10 becomes 360 because 0 is
        /// under 10. Together with the plus command this keeps Time in tens from 10 to 360.
        /// </summary>
        private void OnTimeMinusTenCommand(object obj)
        {
            if ((time - 10) < 10)
            {
                Time = 360;
                return;
            }
            Time = time - 10;
        }
    }
}
