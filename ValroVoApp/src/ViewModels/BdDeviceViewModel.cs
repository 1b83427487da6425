/*
 * Exposes remote-control commands for a BD-type device to a WPF view, and picks the inner view and
 * caption from the type the device reports. The constructor takes the device from the base view
 * model. Only when one exists does it cast that device to DeviceBDP and build the commands in
 * Initialize. Most commands send one remote key through baseDevice.SendKey, and others open popups
 * through MainViewModel.Instance. The movie-note and audio-settings commands queue named work on a
 * ThreadPoolManager, so the slow device or service calls run off the UI thread. Popup creation is
 * then handed back to MainDispatcher, and the shared loading indicator is raised and hidden around
 * the call.
 */
using log4net;
using System;
using System.Windows.Media;
using System.Windows;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using System.Windows.Input;
using ValroVo.App.Controls;
using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.App.Views;
using ValroVo.App.Views.BdDevice;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.App.Controls.MessageDialog;

namespace ValroVo.App.ViewModels
{
    public class BdDeviceViewModel : BaseDeviceViewModel
    {
        #region Private Fields
        private readonly ILog logger = ValroVo.IvyCore.Managers.Logger.GetLogger;
        /// <summary>
        /// Typed view of baseDevice, set only in the constructor. It is null when the base supplies
        /// no device or when that device is not a DeviceBDP.
        /// </summary>
        private DeviceBDP bdDevice;
        /// <summary>
        /// Keeps the manager object that was read in Initialize. OnAudioSettings calls ForceUpdate
        /// on it before opening its popup.
        /// </summary>
        private IHtsControlBehavior htsService;
        /// <summary>
        /// Runs the movie-note and audio-settings work off the UI thread. Each click registers work
        /// under a fixed name and then starts it by that name.
        /// </summary>
        private ThreadPoolManager threadPoolManager;
        /// <summary>
        /// Backing fields for the command properties. Initialize fills them, and they stay null
        /// when the constructor skips Initialize.
        /// </summary>
        private ICommand bDPowerCommand;
        private ICommand stopCommand;
        private ICommand playCommand;
        private ICommand pauseCommand;
        private ICommand previousCommand;
        private ICommand rewindCommand;
        private ICommand fastForwardCommand;
        private ICommand nextCommand;
        private ICommand bdPopupCommand;
        private ICommand hTSSoundEffectCommand;
        private ICommand muteCommand;
        private ICommand volumeUpCommand;
        private ICommand volumeDownCommand;
        private ICommand deviceReconnect;
        private ICommand channelListCommand;
        private ICommand scheduleManagerCommand;
        private ICommand channelUpCommand;
        private ICommand channelDownCommand;
        private ICommand hTSPowerCommand;
        private ICommand audioSettingsCommand;
        private ICommand movieNoteCommand;
        private ICommand settingsCommand;
        private ICommand recordCommand;
        /// <summary>
        /// Device-type specific control chosen in Initialize and shown by the host view.
        /// </summary>
        private FrameworkElement innerView;
        private ImageSource imageSource;

        private string bdDeviceName;
        #endregion
        #region Constructor
        /// <summary>
        /// Initialize runs only when the base supplied a device. Otherwise every command property
        /// stays null and InnerView is never set. Initialize also needs that device to be a
        /// DeviceBDP: a failed as-cast leaves bdDevice null, and Initialize calls
        /// bdDevice.GetDeviceType() right after building the commands.
        /// </summary>
        public BdDeviceViewModel()
            : base()
        {
            // Created before the device check, so the pool exists whether or not Initialize runs.
            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);
            if (baseDevice != null)
            {
                bdDevice = baseDevice as DeviceBDP;
                Initialize();
            }
      
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// The command properties are plain get/set with no change notification. A command assigned
        /// after a view has bound to it will not reach that view.
        /// </summary>
        public ICommand BDPowerCommand
        {
            get
            {
                return bDPowerCommand;
            }
            set
            {
                bDPowerCommand = value;
            }
        }

        public ICommand StopCommand
        {
            get
            {
                return stopCommand;
            }
            set
            {
                stopCommand = value;
            }
        }

        public ICommand PlayCommand
        {
            get
            {
                return playCommand;
            }
            set
            {
                playCommand = value;
            }
        }

        public ICommand PauseCommand
        {
            get
            {
                return pauseCommand;
            }
            set
            {
                pauseCommand = value;
            }
        }

        public ICommand PreviousCommand
        {
            get
            {
                return previousCommand;
            }
            set
            {
                previousCommand = value;
            }
        }

        public ICommand RewindCommand
        {
            get
            {
                return rewindCommand;
            }
            set
            {
                rewindCommand = value;
            }
        }

        public ICommand FastForwardCommand
        {
            get
            {
                return fastForwardCommand;
            }
            set
            {
                fastForwardCommand = value;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                return nextCommand;
            }
            set
            {
                nextCommand = value;
            }
        }

        public ICommand BdPopupCommand
        {
            get
            {
                return bdPopupCommand;
            }
            set
            {
                bdPopupCommand = value;
            }
        }

        public ICommand HTSSoundEffectCommand
        {
            get
            {
                return hTSSoundEffectCommand;
            }
            set
            {
                hTSSoundEffectCommand = value;
            }
        }

        public ICommand MuteCommand
        {
            get
            {
                return muteCommand;
            }
            set
            {
                muteCommand = value;
            }
        }

        public ICommand VolumeUpCommand
        {
            get
            {
                return volumeUpCommand;
            }
            set
            {
                volumeUpCommand = value;
            }
        }

        public ICommand VolumeDownCommand
        {
            get
            {
                return volumeDownCommand;
            }
            set
            {
                volumeDownCommand = value;
            }
        }

        public ICommand DeviceReconnect
        {
            get
            {
                return deviceReconnect;
            }
            set
            {
                deviceReconnect = value;
            }
        }

        public ICommand ChannelListCommand
        {
            get
            {
                return channelListCommand;
            }
            set
            {
                channelListCommand = value;
            }
        }

        public ICommand ScheduleManagerCommand
        {
            get
            {
                return scheduleManagerCommand;
            }
            set
            {
                scheduleManagerCommand = value;
            }
        }

        public ICommand ChannelUpCommand
        {
            get
            {
                return channelUpCommand;
            }
            set
            {
                channelUpCommand = value;
            }
        }

        public ICommand ChannelDownCommand
        {
            get
            {
                return channelDownCommand;
            }
            set
            {
                channelDownCommand = value;
            }
        }

        public ICommand HTSPowerCommand
        {
            get
            {
                return hTSPowerCommand;
            }
            set
            {
                hTSPowerCommand = value;
            }
        }

        public ICommand AudioSettingsCommand
        {
            get
            {
                return audioSettingsCommand;
            }
            set
            {
                audioSettingsCommand = value;
            }
        }

        public ICommand MovieNoteCommand
        {
            get
            {
                return movieNoteCommand;
            }
            set
            {
                movieNoteCommand = value;
            }
        }

        public ICommand SettingsCommand
        {
            get
            {
                return settingsCommand;
            }
            set
            {
                settingsCommand = value;
            }
        }

        public ICommand RecordCommand
        {
            get
            {
                return recordCommand;
            }
            set
            {
                recordCommand = value;
            }
        }

        /// <summary>
        /// Raises the change event so a bound host picks up the control that Initialize assigns
        /// through this setter.
        /// </summary>
        public FrameworkElement InnerView
        {
            get
            {
                return innerView;
            }
            set
            {
                innerView = value;
                RisePropertyChanged("InnerView");
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
                RisePropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Set per device type in Initialize. The BD_NOSupport case and any unlisted type leave it
        /// null.
        /// </summary>
        public string BdDeviceName
        {
            get
            {
                return bdDeviceName;
            }
            set
            {
                bdDeviceName = value;
                RisePropertyChanged("BdDeviceName");
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Binds each command to its handler, then sets the inner view, caption and HTS service
        /// from the device type. hTSPowerCommand is bound to OnBDPower, so it sends the same key as
        /// BDPowerCommand. The commands are assigned to fields, so they raise no change events.
        /// </summary>
        private void Initialize()
        {
            bDPowerCommand = new Command(OnBDPower);
            stopCommand = new Command(OnStop);
            playCommand = new Command(OnPlay);
            pauseCommand = new Command(OnPause);
            previousCommand = new Command(OnPrevious);
            rewindCommand = new Command(OnRewind);
            fastForwardCommand = new Command(OnFastForward);
            nextCommand = new Command(OnNext);
            bdPopupCommand = new Command(OnBdPopup);
            muteCommand = new Command(OnMute);
            hTSSoundEffectCommand = new Command(OnHtsSoundEffect);
            volumeUpCommand=new Command(OnVolumeUp);
            volumeDownCommand = new Command(OnVolumeDown);
            deviceReconnect = new Command(OnDeviceReconnect);
            channelListCommand = new Command(OnChannelList);
            scheduleManagerCommand = new Command(OnScheduleManager);
            channelUpCommand=new Command(OnChannelUp);
            channelDownCommand = new Command(OnChannelDown);
            hTSPowerCommand = new Command(OnBDPower);
            audioSettingsCommand = new Command(OnAudioSettings);
            movieNoteCommand = new Command(OnMovieNote);
            settingsCommand = new Command(OnSettings);
            recordCommand = new Command(OnRecord);
           

            // Only the HTS case sets htsService; for BDP, BD-PVR and BD_NOSupport it stays null and
            // audio settings skip the refresh.
            switch (bdDevice.GetDeviceType())
            {
                // A BdType value not listed in this switch sets nothing, leaving InnerView null
                // and the view empty.
                case IvyCore.Helpers.Enums.BdType.BDP:
                    InnerView = new BDPView();
                    BdDeviceName = "BDP Controls";
                    break;
                case IvyCore.Helpers.Enums.BdType.BDP_HTS:
                    InnerView = new BDHTSView();
                    BdDeviceName = "HTS Control";
                    htsService = baseDevice.HtsManager;
                    break;
                case IvyCore.Helpers.Enums.BdType.BD_PVR:
                    InnerView = new BDPVRView();
                    BdDeviceName = "BD-PVR Control";
                    break;
                case IvyCore.Helpers.Enums.BdType.BD_NOSupport:
                    InnerView = new BDNotSupportView();
                    // The not-supported view is assigned first, then the dialog is shown while the
                    // view model is still being constructed.
                    ValroVo.App.Controls.MessageDialog.MessageDialog.Show(Properties.Resources.COM_CONNECTION_TO_THIS_DEVICE_IS_NOT_SUPPORTED);
                    break;
            }
        }

        private void OnRecord(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_POPUPMENU);
        }

        /// <summary>
        /// Opens a new TvSettings popup on each call. No close callback is wired here, unlike the
        /// channel list, reconnect and audio settings popups.
        /// </summary>
        private void OnSettings(object obj)
        {
            MainViewModel.Instance.ShowPopup(new TvSettings());
        }

        /// <summary>
        /// Runs on the pool: the disc's video id from the player, then its movie from the
        /// movie-notes service; the movie notes open on that movie back on the dispatcher.
        /// </summary>
        private void OnMovieNote(object obj)
        {
            // The loading indicator is raised from the pool thread when the work starts, not at
            // click time.
            threadPoolManager.AddAsyncWork(() =>
            {
                MainViewModel.Instance.LoadingRise();
                try
                {
                    // Blocking call to the player. A failure here, or in the lookup below, lands
                    // in the catches, and no popup opens.
                    string videoId = bdDevice.BdManager.GetBDVideoID();
                    var dataProvider = new MovieNote.MediaHubDataProvider(new MovieNote.MediaHubRequestUtility());
                    // A second blocking call, made on the pool thread so the UI stays responsive
                    // while the movie is fetched.
                    var movie = dataProvider.GetMovieByDisc(videoId);
                    // WPF elements belong to their dispatcher thread, so the view model and view
                    // are created inside Invoke. The provider is passed along so the notes view
                    // model can reuse it.
                    MainDispatcher.Invoke(() =>
                    {
                        var movieNote = new MovieNote.MovieNoteViewModel(dataProvider);
                        // The lambda returns the movie already fetched above instead of calling
                        // the provider again.
                        movieNote.SetMovie(() => movie);
                        MainViewModel.Instance.ShowPopup(new Views.MovieNote.MovieNoteView { DataContext = movieNote });
                    });
                }
                catch (IvyCoreException ex)
                {
                    // An IvyCoreException goes through its category handling. Any other exception
                    // gets the generic not-supported message.
                    MessageDialogForException(ex);
                }
                catch (Exception)
                {
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);
                }
                finally
                {
                    // Runs on every path, including after MessageDialogForException has already
                    // hidden the indicator, so the indicator is hidden twice on that path.
                    MainViewModel.Instance.LoadingHide();
                }
            }, "MovieNoteClick");
            // The work must be added under this name before RunByName is called. RunByName starts
            // the work that was registered with the matching string.
            threadPoolManager.RunByName("MovieNoteClick");
        }

        /// <summary>
        /// Refreshes the HTS service on the pool thread when one exists, then opens the audio
        /// settings popup on the dispatcher. If the refresh fails, an error message is shown
        /// instead and no popup opens.
        /// </summary>
        private void OnAudioSettings(object obj)
        {
            threadPoolManager.AddAsyncWork(() =>
            {
                // The loading indicator is shown only while htsService refreshes, and the finally
                // below hides it.
                if (htsService != null)
                {
                    MainViewModel.Instance.LoadingRise();
                    try
                    {
                        htsService.ForceUpdate();
                    }
                    catch (IvyCoreException ex)
                    {
                        MessageDialogForException(ex);
                        // The return skips the popup, and the finally block below still hides the
                        // indicator. When an HTS service exists, the popup opens only after
                        // ForceUpdate succeeds.
                        return;
                    }
                    catch(Exception)
                    {
                        ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);
                        return;
                        
                    }
                    finally
                    {
                         MainViewModel.Instance.LoadingHide();
                    }
                }
              
                // Reached straight away when htsService is null. For BDP and BD-PVR devices, for
                // example, the popup opens with no refresh and no loading indicator.
                MainDispatcher.Invoke(()=>{
                    // The control's DataContext must be an AudioSettingsViewModel, or the as-cast
                    // yields null and setting the callback throws. The delegate captures this
                    // popup instance, so closing removes exactly it.
                    AudioSettingsControl popup=new AudioSettingsControl();
                    (popup.DataContext as AudioSettingsViewModel).PopUpCloseCallBack =delegate
                    {
                        MainViewModel.Instance.ClosePopup(popup);
                    };
                    MainViewModel.Instance.ShowPopup(popup);
         
                });
                
            },"AudioSettingsClick");
            threadPoolManager.RunByName("AudioSettingsClick");
 
        }

        /// <summary>
        /// Hides the loading indicator itself before showing the message. The switch has only a
        /// default branch, so every exception category maps to the not-supported message.
        /// </summary>
        private void MessageDialogForException(IvyCoreException ex)
        {
            MainViewModel.Instance.LoadingHide();
            switch (ex.Category)
            {
                default:
                     ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);
                    break;
            }
        }
        /// <summary>
        /// Each key handler sends one remote key to the device directly, without the thread pool,
        /// and catches no exceptions from SendKey.
        /// </summary>
        private void OnChannelDown(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_CHDOWN);
        }

        private void OnChannelUp(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_CHUP);
        }

        private void OnBDPower(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_HMDIIN);
        }

        /// <summary>
        /// Opens a new schedule manager popup with no close callback attached.
        /// </summary>
        private void OnScheduleManager(object obj)
        {
            ScheduleManagerControl popUp=new ScheduleManagerControl ();
            MainViewModel.Instance.ShowPopup(popUp);
        }

        /// <summary>
        /// Same popup pattern as audio settings, but it runs on the caller's thread with no device
        /// call first. The control's DataContext must be a ChannelListViewModel for the callback
        /// assignment to succeed.
        /// </summary>
        private void OnChannelList(object obj)
        {
                 ChannelListControl popup=new ChannelListControl();
                    (popup.DataContext as ChannelListViewModel).PopUpCloseCallBack =delegate
                    {
                        MainViewModel.Instance.ClosePopup(popup);
                    };
                    MainViewModel.Instance.ShowPopup(popup);

        }

        /// <summary>
        /// Opens a DeviceListControl popup. Its DataContext must be a ConnectionViewModel, whose
        /// close callback removes this popup instance through MainViewModel.
        /// </summary>
        private void OnDeviceReconnect(object obj)
        {
                 DeviceListControl popup=new DeviceListControl();
                    (popup.DataContext as ConnectionViewModel).PopUpCloseCallBack =delegate
                    {
                        MainViewModel.Instance.ClosePopup(popup);
                    };
                    MainViewModel.Instance.ShowPopup(popup);
        }

        private void OnVolumeDown(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_VOLDOWN);
        }

        private void OnVolumeUp(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_VOLUP);
        }

        private void OnMute(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_MUTE);
        }

        private void OnHtsSoundEffect(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_DEVICE);
        }

        private void OnBdPopup(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_MENU);
        }
        private void OnNext(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_NEXT);
        }

        private void OnFastForward(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_FF);
        }

        private void OnRewind(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_REW);
        }

        private void OnPrevious(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_PREV);
        }

        private void OnPause(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_PAUSE);
        }

        private void OnPlay(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_PLAY);
        }

        private void OnStop(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_BD_STOP);
        }
        #endregion
        public override void  Clear()
        {
            
        }
    }
}
