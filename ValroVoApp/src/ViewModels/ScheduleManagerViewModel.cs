/*
 * Drives a TV schedule screen. It loads the device's schedules into an observable list, filtered
 * by SelectedState, tracks which rows are selected to enable edit and delete, and opens popups for
 * details, adding and editing. Every reload goes through ScheduleListUpdated, which queues named
 * work on the shared ThreadPoolManager, builds ScheduleModel rows and then swaps them into
 * ScheduleList on the main dispatcher. The device's ScheduleListUpdated event feeds the same path,
 * and Clear detaches it. Deleting runs through OnShowDeleteDialog, a yes/no dialog, OnDelete and
 * DeleteScheduleOrRecord, which splits items between recorded-item and schedule deletion.
 */
namespace ValroVo.App.ViewModels
{
    using ValroVo.App.Controls;
    using ValroVo.App.Controls.MessageDialog;
    using ValroVo.App.Controls.Simple;
    using ValroVo.App.Helpers;
    using ValroVo.App.Models;
    using ValroVo.App.Properties;
    using ValroVo.IvyCore.Abstract;
    using ValroVo.IvyCore.Devices;
    using ValroVo.IvyCore.Helpers;
    using ValroVo.IvyCore.Helpers.Enums;
    using ValroVo.IvyCore.Helpers.Exceptions;
    using ValroVo.IvyCore.Helpers.ThreadPoolManager;
    using ValroVo.IvyCore.Managers;
    using ValroVo.IvyCore.Models;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using log4net;
    public class ScheduleManagerViewModel : BaseDeviceViewModel
    {
        private readonly ILog logger = Logger.GetLogger;

        /// <summary>
        /// Not assigned anywhere in this class; device access goes through the inherited
        /// baseDevice.
        /// </summary>
        private DeviceTV device;
        /// <summary>
        /// Taken from baseDevice in the constructor. It is the source of the schedule list, channel
        /// lookups, deletions and playback, and it raises the update event this view model
        /// subscribes to.
        /// </summary>
        private IScheduleBehavior scheduleManager;
        /// <summary>
        /// Every background job here is queued on this one manager under a name and then started
        /// with RunByName using that same name. The manager is also handed to each add/edit view
        /// model.
        /// </summary>
        private ThreadPoolManager threadPoolManager;

        private bool isSelectAll;
        private bool isEditEnabled;
        private bool isDeleteEnabled;

        private ObservableCollection<ScheduleModel> scheduleList;
        private ScheduleModel detailInfoScheduleModel;

        /// <summary>
        /// Selects which schedules are listed: 0 is viewings, 1 is recordings and 2 is recorded
        /// shows. OnViewRecordedVideo acts only while it is 2.
        /// </summary>
        private int selectedState;
        /// <summary>
        /// Set from the delete command's argument and read later by OnDelete, after the
        /// confirmation dialog closes. It picks between the detail item and the checked rows.
        /// </summary>
        private bool isDeletingFromDetails;

        /// <summary>
        /// Set by OnShowDetailedInfo to close its detail popup, and invoked by OnBack when not
        /// null. It is not cleared after use, so later OnBack calls run the same close action
        /// again.
        /// </summary>
        public System.Action<object> PopUpCloseCallBack = null;

        private ICommand addScheduleCommand;
        private ICommand editScheduleCommand;
        private ICommand changeScheduleCommand;
        private ICommand selectAllCommand;
        private ICommand selectItemCommand;
        private ICommand showDetailedInfoCommand;
        private ICommand changeScheduleStateCommand;
        private ICommand backCommand;
        private ICommand viewRecordedVideoCommand;
        private ICommand returnToMainCommand;
        private ICommand deleteCommand;

        /// <summary>
        /// The setter raises no change notice, and the collection instance is normally kept.
        /// ScheduleListUpdated refills it in place and raises "ScheduleList" itself.
        /// </summary>
        public ObservableCollection<ScheduleModel> ScheduleList
        {
            get
            {
                return this.scheduleList;
            }

            set
            {
                this.scheduleList = value;
            }
        }

        /// <summary>
        /// The item shown in the detail popup and the one deleted when the delete comes from the
        /// details. OnShowDetailedInfo writes the field directly, so this setter's notice is not
        /// raised there.
        /// </summary>
        public ScheduleModel DetailInfoScheduleModel
        {
            get
            {
                return this.detailInfoScheduleModel;
            }

            set
            {
                this.detailInfoScheduleModel = value;
                this.RisePropertyChanged("DetailInfoScheduleModel");
            }
        }

        public bool IsSelectAll
        {
            get { return this.isSelectAll; }
            set
            {
                this.isSelectAll = value;
                this.RisePropertyChanged("IsSelectAll");
            }
        }

        public bool IsEditEnabled
        {
            get
            {
                return this.isEditEnabled;
            }

            set
            {
                this.isEditEnabled = value;
                this.RisePropertyChanged("IsEditEnabled");
            }
        }

        public bool IsDeleteEnabled
        {
            get
            {
                return this.isDeleteEnabled;
            }

            set
            {
                this.isDeleteEnabled = value;
                this.RisePropertyChanged("IsDeleteEnabled");
            }
        }

        public int SelectedState
        {
            get { return this.selectedState; }
            set
            {
                this.selectedState = value;
                this.RisePropertyChanged("SelectedState");
            }
        }

        public ICommand AddScheduleCommand
        {
            get
            {
                return this.addScheduleCommand;
            }

            set
            {
                this.addScheduleCommand = value;
            }
        }

        public ICommand EditScheduleCommand
        {
            get
            {
                return this.editScheduleCommand;
            }

            set
            {
                this.editScheduleCommand = value;
            }
        }

        /// <summary>
        /// No command is created for this property in the constructor, so it stays null unless
        /// assigned from outside.
        /// </summary>
        public ICommand ChangeScheduleCommand
        {
            get
            {
                return this.changeScheduleCommand;
            }

            set
            {
                this.changeScheduleCommand = value;
            }
        }

        public ICommand SelectAllCommand
        {
            get
            {
                return this.selectAllCommand;
            }

            set
            {
                this.selectAllCommand = value;
            }
        }

        public ICommand SelectItemCommand
        {
            get
            {
                return this.selectItemCommand;
            }

            set
            {
                this.selectItemCommand = value;
            }
        }

        public ICommand ShowDetailedInfoCommand
        {
            get
            {
                return this.showDetailedInfoCommand;
            }

            set
            {
                this.showDetailedInfoCommand = value;
            }
        }

        public ICommand ChangeScheduleStateCommand
        {
            get
            {
                return this.changeScheduleStateCommand;
            }

            set
            {
                this.changeScheduleStateCommand = value;
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return this.backCommand;
            }

            set
            {
                this.backCommand = value;
            }
        }

        public ICommand ViewRecordedVideoCommand
        {
            get
            {
                return this.viewRecordedVideoCommand;
            }

            set
            {
                this.viewRecordedVideoCommand = value;
            }
        }

        public ICommand ReturnToMainCommand
        {
            get
            {
                return this.returnToMainCommand;
            }

            set
            {
                this.returnToMainCommand = value;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return this.deleteCommand;
            }

            set
            {
                this.deleteCommand = value;
            }
        }

        /// <summary>
        /// Wires the schedule manager, the commands and the update event, then requests the first
        /// load of the list.
        /// </summary>
        public ScheduleManagerViewModel()
        {
            this.threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);

            // baseDevice must already be set by the base constructor; this line dereferences it
            // right away.
            this.scheduleManager = this.baseDevice.ScheduleManager;

            this.scheduleList = new ObservableCollection<ScheduleModel>();

            // From here on the device event holds a reference to this instance until Clear removes
            // the handler.
            this.scheduleManager.ScheduleListUpdated += new DeviceEvent(this.device_ScheduleListUpdated);

            this.addScheduleCommand = new Command(this.OnAddSchedule);
            this.editScheduleCommand = new Command(this.OnEditSchedule);
            this.selectAllCommand = new Command(this.OnSelectAll);
            this.selectItemCommand = new Command(this.OnSelectItem);
            this.showDetailedInfoCommand = new Command(this.OnShowDetailedInfo);
            this.changeScheduleStateCommand = new Command(this.OnChangeScheduleState);
            this.backCommand = new Command(this.OnBack);
            this.returnToMainCommand = new Command(this.OnReturnToMain);
            this.deleteCommand = new Command(this.OnShowDeleteDialog);
            this.viewRecordedVideoCommand = new Command(this.OnViewRecordedVideo);

            // These lines write the fields directly, so no change notices are raised during
            // construction.
            this.isSelectAll = false;
            this.isDeleteEnabled = false;
            this.isEditEnabled = false;

            // ScheduleListUpdated only queues work, so this dispatcher call mainly makes sure the
            // load is requested from the main thread.
            this.MainDispatcher.Invoke(() => { this.ScheduleListUpdated(); });
        }

        /// <summary>
        /// Handler for the device's list-changed event. It queues a job that marshals onto the main
        /// dispatcher and calls ScheduleListUpdated, which queues the actual reload job in turn.
        /// </summary>
        private void device_ScheduleListUpdated()
        {
            this.threadPoolManager.AddAsyncWork(() =>
            {
                this.logger.Debug("Start device_ScheduleListUpdated");

                this.MainDispatcher.Invoke(() => { this.ScheduleListUpdated(); });

                this.logger.Debug("End device_ScheduleListUpdated");
            },
            "device_ScheduleListUpdated");
            // The name passed here must match the name given to AddAsyncWork above, or the queued
            // job is not the one started.
            this.threadPoolManager.RunByName("device_ScheduleListUpdated");
        }

        /// <summary>
        /// The argument must be a boxed bool: true when the delete comes from the detail popup,
        /// false when it comes from the list. A null argument does nothing, and any other type
        /// fails the cast.
        /// </summary>
        private void OnShowDeleteDialog(object obj)
        {
            this.logger.Debug("Start OnShowDeleteDialog");

            if (obj == null)
            {
                return;
            }

            this.isDeletingFromDetails = (bool)obj;

            // Closes the detail popup, if one is open, before the confirmation dialog is shown.
            this.OnBack(null);

            MessageDialog.Show(Resources.COM_SID_DO_YOU_WANT_TO_CANCEL_SCHEDULING + "?", false, MessageDialogType.YesNo, this.DeleteCallback);

            this.logger.Debug("End OnShowDeleteDialog");
        }

        /// <summary>
        /// Only a Yes answer continues to OnDelete. Any other button leaves the schedules
        /// untouched.
        /// </summary>
        private void DeleteCallback(MessageDialogEventArgs obj)
        {
            this.logger.Debug("Start DeleteCallback");

            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {
                this.OnDelete();
            }

            this.logger.Debug("End DeleteCallback");
        }

        /// <summary>
        /// Runs the deletion as a named background job with the loading indicator raised.
        /// IvyCoreException shows the DeleteSchedule error message; other exceptions are only
        /// logged.
        /// </summary>
        private void DeleteScheduleOrRecord(List<ScheduleModel> scheduleModels)
        {
            this.threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();
                this.logger.Debug("Start DeleteScheduleOrRecord");

                // A null list returns from the job at this point, so the steps below, including
                // LoadingHide, do not run.
                if (scheduleModels == null)
                {
                    this.logger.Debug("End DeleteScheduleOrRecord. List of Schedules is null");
                    return;
                }

                try
                {
                    this.logger.Debug("Trying to delete recorded video");
                    // Items are split by RecordType. RECORDING_COMPLETE items go to
                    // DeleteRecordedItem and every other type, ACTIVE included, goes to
                    // DeleteSchedule. Each call is made only when its part of the list is not
                    // empty.
                    var records = scheduleModels.Where(s => s.RecordType == RecordType.RECORDING_COMPLETE)
                        .Select(s => s.ScheduleInfo).ToList();
                    if (records.Count != 0)
                    {
                        this.scheduleManager.DeleteRecordedItem(records);
                    }

                    var schedules = scheduleModels.Where(s => s.RecordType != RecordType.RECORDING_COMPLETE)
                        .Select(s => s.ScheduleInfo).ToList();
                    if (schedules.Count != 0)
                    {
                        this.scheduleManager.DeleteSchedule(schedules);
                    }
                }
                catch (IvyCoreException ex)
                {
                    this.logger.Error(ex.Message);
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.DeleteSchedule);
                }
                catch (System.Exception ex)
                {
                    this.logger.Error("Recorded video deleting error", ex);
                }

                // Recomputes IsSelectAll, IsDeleteEnabled and IsEditEnabled from the rows
                // currently in ScheduleList. The rows themselves are not reloaded here.
                this.OnSelectItem(null);
                MainViewModel.Instance.LoadingHide();
                this.logger.Error("End DeleteScheduleOrRecord");
            },
            "DeleteScheduleOrRecord");
            this.threadPoolManager.RunByName("DeleteScheduleOrRecord");
        }

        /// <summary>
        /// Collects the items to delete after the user confirms. OnBack is called again here so the
        /// detail popup's close action runs once more.
        /// </summary>
        private void OnDelete()
        {
            this.logger.Debug("Start OnDelete");
            this.OnBack(null);

            // A details delete with no detail item falls through to the checked rows instead.
            if (this.isDeletingFromDetails && this.detailInfoScheduleModel != null)
            {
                List<ScheduleModel> scheduleModels = new List<ScheduleModel>();
                scheduleModels.Add(this.detailInfoScheduleModel);

                this.DeleteScheduleOrRecord(scheduleModels);
            }
            else
            {
                // For example, with three rows of which the first and third are checked, both are
                // passed and the second is kept.
                this.DeleteScheduleOrRecord(this.scheduleList.Where(s => s.IsSelected).ToList());
            }

            this.logger.Debug("End OnDelete");
        }

        /// <summary>
        /// The argument must be the FrameworkElement of the popup to close; any other type fails
        /// the cast.
        /// </summary>
        private void OnReturnToMain(object obj)
        {
            this.logger.Debug("Start OnReturnToMain");

            MainViewModel.Instance.ClosePopup((FrameworkElement)obj);

            this.logger.Debug("End OnReturnToMain");
        }

        /// <summary>
        /// Used as a plain close step by delete, delete-confirm and playback as well as by the Back
        /// command. With no callback set, it only logs.
        /// </summary>
        private void OnBack(object obj)
        {
            this.logger.Debug("Start OnBack");

            if (this.PopUpCloseCallBack != null)
            {
                this.PopUpCloseCallBack.Invoke(null);
            }

            this.logger.Debug("End OnBack");
        }

        /// <summary>
        /// The argument must be a boxed int state: 0, 1 or 2. The list is reloaded for that state.
        /// </summary>
        private void OnChangeScheduleState(object obj)
        {
            this.logger.Debug("Start OnChangeScheduleState");

            this.SelectedState = (int)obj;
            this.ScheduleListUpdated();
            // The reload also ends with OnSelectItem. This call updates the flags against whatever
            // rows the list holds at this point.
            this.OnSelectItem(null);

            this.logger.Debug("End OnChangeScheduleState");
        }

        private void OnShowDetailedInfo(object obj)
        {
            this.logger.Debug("Start OnShowDetailedInfo");

            // A non-ScheduleModel argument leaves the detail item null.
            this.detailInfoScheduleModel = obj as ScheduleModel;

            ScheduleDetailInfoControl detailInfoView = new ScheduleDetailInfoControl();
            // The popup binds to this view model, so its delete and back commands land in the
            // methods of this class.
            detailInfoView.DataContext = this;
            MainViewModel.Instance.ShowPopup(detailInfoView);

            // Each call replaces the previous callback, so OnBack only closes the most recently
            // opened detail view.
            this.PopUpCloseCallBack = o =>
            {
                MainViewModel.Instance.ClosePopup(detailInfoView);
            };

            this.logger.Debug("End OnShowDetailedInfo");
        }

        /// <summary>
        /// Derives the toolbar flags from the number of checked rows. With 3 rows and 1 checked,
        /// IsSelectAll is false and both delete and edit are enabled. With 3 of 3 checked,
        /// IsSelectAll is true, delete is enabled and edit is disabled. With 0 checked, everything
        /// is false.
        /// </summary>
        private void OnSelectItem(object obj)
        {
            this.logger.Debug("Start OnSelectItem");

            int count = this.scheduleList.Count(s => s.IsSelected);

            // The non-zero check keeps an empty list from counting as all selected, since 0 equals
            // 0.
            if (count == this.scheduleList.Count && this.scheduleList.Count != 0)
            {
                this.IsSelectAll = true;
            }
            else
            {
                this.IsSelectAll = false;
            }
         
            if (count == 0)
            {
                this.IsDeleteEnabled = false;
                this.IsEditEnabled = false;
            }
            else
            {
                this.IsDeleteEnabled = true;

                if (count == 1)
                {
                    this.IsEditEnabled = true;
                }
                else
                {
                    this.IsEditEnabled = false;
                }
            }

            this.logger.Debug("End OnSelectItem");
        }

        /// <summary>
        /// Copies the current IsSelectAll value, already updated by the bound check box, onto every
        /// row. For a single-row list, checking it makes the count 1, so edit is enabled as well as
        /// delete.
        /// </summary>
        private void OnSelectAll(object obj)
        {
            this.logger.Debug("Start OnSelectAll");
           
            foreach (ScheduleModel schedule in this.scheduleList)
            {
                schedule.IsSelected = this.IsSelectAll;
            }

            int count = this.scheduleList.Count(s => s.IsSelected);

            this.IsEditEnabled = count == 1;
            
            // When all rows are unchecked, IsSelectAll is false, so delete is disabled even though
            // the count is not tested on its own here.
            this.IsDeleteEnabled = this.IsSelectAll && count > 0;

            this.logger.Debug("End OnSelectAll");
        }

        /// <summary>
        /// The argument must be an IEnumerable&lt;ScheduleModel&gt;, normally the schedule list;
        /// anything else only logs. A popup opens for each checked row, not only the first.
        /// </summary>
        private void OnEditSchedule(object obj)
        {
            this.logger.Debug("Start OnEditSchedule");

            if (!(obj is IEnumerable<ScheduleModel>))
            {
                this.logger.Debug("End OnEditSchedule");
                return;
            }

            this.logger.Debug("Trying to edit schedule");

            foreach (ScheduleModel schedule in obj as IEnumerable<ScheduleModel>)
            {
                if (schedule.IsSelected)
                {
                    // The control is declared inside the loop, so each popup's close callback
                    // closes its own control.
                    AddEditScheduleControl addEditControl = new AddEditScheduleControl();
                    // The edit model gets no channel; its own schedule's channel is selected.
                    AddEditScheduleViewModel model = new AddEditScheduleViewModel(schedule, this.SelectedState, null, this.threadPoolManager);
                    addEditControl.DataContext = model;
                    model.PopUpCloseCallBack = o =>
                    {
                        MainViewModel.Instance.ClosePopup(addEditControl);
                    };

                    // As after an add, the list is reloaded when the TV does not report the change.
                    model.UpdateScheduleList = o =>
                    {
                        this.ScheduleListUpdated();
                    };

                    MainViewModel.Instance.ShowPopup(addEditControl);
                }
            }

            this.logger.Debug("End OnEditSchedule");
        }

        /// <summary>
        /// Opens the add popup seeded with the channel on the TV. The second channel is used when
        /// it is present, otherwise the main channel.
        /// </summary>
        private void OnAddSchedule(object obj)
        {
            this.logger.Debug("Start OnAddSchedule");

            try
            {
                this.logger.Debug("trying to add new schedule to device shedules list");

                AddEditScheduleControl addEditView = new AddEditScheduleControl();
                var viewControl = this.baseDevice.GetViewControl();
                ChannelInfo channel = null;

                if (viewControl.CurrentSecondChannel != null)
                {
                    channel = viewControl.CurrentSecondChannel;
                }
                else
                {
                    channel = viewControl.CurrentMainChannel;
                }

                // The new schedule starts with the current SelectedState, so the tab the user is
                // on picks the schedule's kind.
                var model = new AddEditScheduleViewModel(this.SelectedState, channel, this.threadPoolManager);
                addEditView.DataContext = model;
                model.PopUpCloseCallBack = o =>
                {
                    MainViewModel.Instance.ClosePopup(addEditView);
                };

                model.UpdateScheduleList = o =>
                {
                    this.ScheduleListUpdated();
                };

                MainViewModel.Instance.ShowPopup(addEditView);
            }
            catch (IvyCoreException ex)
            {
                this.logger.Error(ex.Message);
                // Only Uknown_TV_Time_Error gets a dialog, asking the user to set the TV date and
                // time first. Other IvyCoreException categories are only logged.
                if (ex.Category == ExceptionCategory.Uknown_TV_Time_Error)
                {
                    MessageDialog.Show(Resources.MAPP_SET_DATE_TIME_FIRST_MSG);
                }
            }
            catch (System.Exception ex)
            {
                this.logger.Error("Adding of new schedule was failed", ex);
                // Unexpected errors show their raw message in a dialog as well as being logged.
                MessageDialog.Show(ex.Message);
            }

            this.logger.Debug("End OnAddSchedule");
        }

        /// <summary>
        /// Plays a recorded show on the TV. It acts only on the recorded tab, state 2; any other
        /// state returns before OnBack, so no popup is closed.
        /// </summary>
        private void OnViewRecordedVideo(object obj)
        {
            this.logger.Debug("Start OnViewRecordedVideo");

            if (this.selectedState != 2)
            {
                return;
            }

            try
            {
                this.logger.Debug("Trying to play recorded video on device");

                this.scheduleManager.PlayRecordedItemAtTV((obj as ScheduleModel).ScheduleInfo);
            }
            catch (IvyCoreException ex)
            {
                this.logger.Error(ex.Message);
                // Maps only No_Device_Error and Other_Mode_Error to user messages; other
                // categories are only logged.
                this.MessageDialogForExceptions(ex);
            }
            catch (System.Exception ex)
            {
                this.logger.Error("Recorded video playing was failed", ex);
            }

            // Runs after success and after handled errors alike, closing the detail popup that
            // playback was started from.
            this.OnBack(null);

            this.logger.Debug("End OnViewRecordedVideo");
        }

        /// <summary>
        /// Reloads the list for SelectedState as a named background job with the loading indicator
        /// shown. The rows are built in the job, and only the collection change runs on the main
        /// dispatcher, where a bound ObservableCollection has to be changed.
        /// </summary>
        private void ScheduleListUpdated()
        {
            this.threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();
                this.logger.Debug("Start ScheduleListUpdated");
              
                this.MainDispatcher.Invoke(() =>
                {
                });

                // Built outside the dispatcher call so the manager and channel lookups do not run
                // on the UI thread.
                IEnumerable<ScheduleModel> schedules = this.getScheduleModelList();

                this.MainDispatcher.Invoke(() =>
                {
                    this.scheduleList.Clear();

                    foreach (ScheduleModel s in schedules)
                    {
                        this.scheduleList.Add(s);
                    }

                    // Every rebuilt row starts unchecked, so the select-all box is reset to match.
                    // OnSelectItem then turns delete and edit off.
                    this.IsSelectAll = false;
                    // Needed because the list is refilled in place and the property setter is not
                    // used.
                    this.RisePropertyChanged("ScheduleList");
                    this.OnSelectItem(null);
                });

                this.logger.Debug("End ScheduleListUpdated");
                MainViewModel.Instance.LoadingHide();
            },
            "ScheduleListUpdated");
            this.threadPoolManager.RunByName("ScheduleListUpdated");
        }

        /// <summary>
        /// Turns the manager's ScheduleInfo entries for the current state into new, unchecked
        /// ScheduleModel rows that carry their channel's display name and major number.
        /// </summary>
        private IEnumerable<ScheduleModel> getScheduleModelList()
        {
            List<ScheduleModel> scheduleModelList = new List<ScheduleModel>();
            IEnumerable<ScheduleInfo> schedules = new List<ScheduleInfo>();

            // SelectedState picks the list: 0 is planned viewings, 1 is planned recordings, 2 is
            // recorded shows (RECORDING_COMPLETE or ACTIVE). Any other value leaves the empty
            // list, so the screen shows no rows.
            switch (this.SelectedState)
            {
                case 0:
                    schedules = this.scheduleManager.ScheduleList.Where(s => s.IsViewed);
                    break;
                case 1:
                    schedules = this.scheduleManager.ScheduleList.Where(s => s.IsRecorded);
                    break;
                case 2:
                    schedules = this.scheduleManager.ScheduleList.Where(s => s.RecordType == RecordType.RECORDING_COMPLETE || s.RecordType == RecordType.ACTIVE);
                    break;
            }

            foreach (var schedule in schedules)
            {
                ChannelInfo channel = this.scheduleManager.GetChannelFromSchedule(schedule);

                // A schedule whose channel cannot be resolved gets no row, so it is neither shown
                // nor selectable for deletion.
                if (channel == null)
                {
                    continue;
                }

                ScheduleModel model = new ScheduleModel();
                model.ChannelName = channel.DisplayName;
                model.ChannelNumber = channel.MajorNumber;
                model.IsSelected = false;
                // Deletion and playback later pass this ScheduleInfo back to the schedule manager.
                model.ScheduleInfo = schedule;  
                scheduleModelList.Add(model);
            }

            return scheduleModelList;
        }

        /// <summary>
        /// Logs the message and shows a dialog for two categories. Other categories show nothing.
        /// </summary>
        private void MessageDialogForExceptions(IvyCoreException ex)
        {
            this.logger.Error(ex.Message);
            switch (ex.Category)
            {
                case ExceptionCategory.No_Device_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NoDeviceSchedule);
                    break;
                case ExceptionCategory.Other_Mode_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.OtherModeSchedule);
                    break;
            }
        }


        /// <summary>
        /// Removes the device event handler, so later list changes no longer trigger reloads here.
        /// Without this call the schedule manager keeps a reference to this instance.
        /// </summary>
        public override void Clear()
        {
            this.logger.Debug("Start Clear");
            this.scheduleManager.ScheduleListUpdated -= this.device_ScheduleListUpdated;
            this.logger.Debug("End Clear");
        }
    }
}
