/*
 * Drives the live TV picture by copying each raw frame from the device's player into a 720 by 480
 * bitmap that the view displays. Player failures and view status changes become a message shown
 * with the MESSAGE status. Volume and mute are mirrored from the player and saved to settings. The
 * constructor subscribes to the player, view control and device events, and Clear removes all of
 * them, so Clear must be called when the view is dropped. After a stop with the source
 * disconnected, a 30-second timer watches the restart and retries it while viewing has not
 * started.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;

using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.App.Controls.MessageDialog;
using log4net;
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.App.ViewModels
{
    public class VideoDeviceInnerViewModel : BaseDeviceViewModel
    {
        #region Variables

        /// <summary>
        /// Fires only while a restart has not got the view started yet (Restarting); a tick in any
        /// other state just stops the timer.
        /// </summary>
        private readonly DispatcherTimer videoFrameTimeoutTimer = new DispatcherTimer();
        private WriteableBitmap videoFrame;
        /// <summary>
        /// Covers the whole bitmap, so every write replaces the entire frame.
        /// </summary>
        private readonly Int32Rect outputRect = new Int32Rect(0, 0, 720, 480);

        private IPlayerBehavior playerService;
        private IViewControl ViewControl;
        private ILog logger;

        private ImageSource imageSource;

        private PlayerManager.VideoFrameStatus videoStatus;

        /// <summary>
        /// Starts at 0 and is set only from VolumeChanged; the constructor reads the player's mute
        /// state but not its level.
        /// </summary>
        private float volumeLevel = 0f;

        private bool volumeMuted = false;

        private string videoMessage = "";

        private bool isCleared = false;

        private ICommand volumeUpCommand;

        private ICommand volumeDownCommand;

        private ICommand muteCommand;
        #endregion
        #region Properties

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

        public PlayerManager.VideoFrameStatus VideoStatus
        {
            get
            {
                return videoStatus;
            }
            set
            {
                videoStatus = value;
                RisePropertyChanged("VideoStatus");
            }
        }

        public String VideoMessage
        {
            get
            {
                return videoMessage;
            }
            set
            {
                videoMessage = value;
                RisePropertyChanged("VideoMessage");
            }
        }

        public float VolumeLevel
        {
            get
            {
                return volumeLevel;
            }
            set
            {
                volumeLevel = value;
                RisePropertyChanged("VolumeLevel");
            }
        }

        public bool VolumeMuted
        {
            get
            {
                return volumeMuted;
            }
            set
            {
                volumeMuted = value;
                RisePropertyChanged("VolumeMuted");
            }
        }

        #endregion

        #region Commands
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
        #endregion

        #region Constructor

        public VideoDeviceInnerViewModel()
        {
            logger = Logger.GetLogger;

            // A fixed 720 by 480 BGRA bitmap, created once and rewritten in place by every frame,
            // so ImageSource stays the same object.
            videoFrame = new WriteableBitmap(720, 480, 96.0, 96.0, PixelFormats.Bgra32, null);
            ImageSource = videoFrame;

            playerService = baseDevice.PlayerManager;

            ViewControl = baseDevice.GetViewControl();

            VolumeMuted = playerService.VolumeMuted;
            VideoStatus = PlayerManager.VideoFrameStatus.NULL;

            // FrameChanged gets two handlers. One copies every frame. The other stops the timeout
            // and detaches itself on the first frame, so only the first frame after construction
            // stops the timer.
            playerService.FrameChanged += playerService_FrameChanged;
            playerService.FrameChanged += timeout_handler;
            playerService.VolumeChanged += PlayerManager_VolumeChanged;
            ViewControl.ViewStatusChanged += ViewControl_ViewStatusChanged;
            playerService.MessageChanged += playerService_MessageChanged;
            playerService.PlayerFailed += playerService_PlayerFailed;
            playerService.VideoStatusChanged += playerService_VideoStatusChanged;
            playerService.PlayerAudioOnly += playerService_PlayerAudioOnly;
            (baseDevice as DeviceTV).ViewStoppedDisconnectSource += VideoDeviceInnerViewModel_ViewStoppedDisconnectSource;

			volumeUpCommand = new Command(OnVolumeUp, null);
            volumeDownCommand = new Command(OnVolumeDown, null);
            muteCommand = new Command(OnMute, null);

            // The timer is configured but not started here. It is started when the device reports
            // the view stopped with the source disconnected, or re-armed after a tick's restart.
            videoFrameTimeoutTimer.Interval = TimeSpan.FromSeconds(30);
            videoFrameTimeoutTimer.Tick += videoFrameTimeoutTimer_Tick;

            // Called once directly so the initial status reflects the view control's current state
            // before any change event arrives.
            ViewControl_ViewStatusChanged();
        }

        private void playerService_PlayerAudioOnly()
        {
            logger.Debug("Start playerService_PlayerAudioOnly()");
            SetVideoMessage(Properties.Resources.AudioOnly);
            logger.Debug("End playerService_PlayerAudioOnly()");
        }

        private void VideoDeviceInnerViewModel_ViewStoppedDisconnectSource()
        {
            logger.Debug("Start VideoDeviceInnerViewModel_ViewStoppedDisconnectSource()");
            // Resets the status to NULL, then restarts viewing and arms the 30-second timeout, so
            // a restart that does not get the view started ends in the timeout message.
            playerService.VideoStatus = PlayerManager.VideoFrameStatus.NULL;
            ViewControl.Restart();
            videoFrameTimeoutTimer.Start();
            logger.Debug("End VideoDeviceInnerViewModel_ViewStoppedDisconnectSource()");
        }
        #endregion
        #region Event Handlers

        //Video Status change listener
        private void playerService_VideoStatusChanged()
        {
            // The event may come from another thread, so the bound property is set through the
            // dispatcher. Invoke blocks the caller until the update is done, and the update is
            // skipped once the dispatcher has shut down.
            if (!MainDispatcher.HasShutdownFinished)
                MainDispatcher.Invoke((Action)(() =>
                {
                    VideoStatus = playerService.VideoStatus;
                }));
        }

        //Play Failed listener
        private void playerService_PlayerFailed(ExceptionCategory category)
        {
            logger.Debug("Start player failed with exception caterogy " + category.ToString());

            // The message is cleared first so that the check after the switch can tell whether any
            // case set one.
            ViewControl.ViewStatus = StartViewState.StartViewFailed;
            playerService.ErrorMessage = "";

            // Example: Player_No_Signal sets the no-signal text, so the check below finds a
            // non-empty message and does nothing more. An unlisted category falls to default,
            // leaves the message empty, and gets the generic SomethingWrong text.
            switch (category)
            {
                case ExceptionCategory.Player_Check_Cable:
                    SetVideoMessage(Resources.COM_TV_SID_CHECK_CABLE_CONNECTION);
                    break;

                case ExceptionCategory.Player_Data_Service:
                    SetVideoMessage(Resources.COM_TV_SID_DATA_SERVICE_CHANNEL);
                    break;

                case ExceptionCategory.Player_Locked:
                    SetVideoMessage(Resources.COM_SID_THIS_CHANNEL_LOCKED_MSG);
                    break;

                case ExceptionCategory.Player_No_Signal:
                    SetVideoMessage(Resources.COM_SID_NO_SIGNAL);
                    break;

                case ExceptionCategory.Player_Not_Available:
                    SetVideoMessage(Resources.COM_SID_NOTAVAILABLE_POPUP);
                    break;

                case ExceptionCategory.Player_Scrambled_Channel:
                    SetVideoMessage(Resources.COM_THIS_CHANNEL_IS_SCRAMBLED);
                    break;

                default:
                    break;
            }
            if (playerService.ErrorMessage == "")
            {
                SetVideoMessage(Resources.SomethingWrong);
                playerService.ErrorMessage = Resources.SomethingWrong;
            }
            logger.Debug("End player failed with exception caterogy " + category.ToString());
        }

        private void SetVideoMessage(string message)
        {
            logger.Debug("Start set video messages");
            // ErrorMessage is written last, after ViewStatus, so it is the message left in place
            // even if changing ViewStatus leads to another message being written.
            ViewControl.ViewStatus = StartViewState.StartViewFailed;
            playerService.VideoStatus = PlayerManager.VideoFrameStatus.MESSAGE;
            playerService.ErrorMessage = message;
            logger.Debug("End set video messages");
        }
        //Message Change Listener
        private void playerService_MessageChanged()
        {
            // Reads ErrorMessage at the moment of the event, so the view shows whichever message
            // was written last.
            VideoMessage = playerService.ErrorMessage;
        }
        //Viewing Status Change Listener
        private void ViewControl_ViewStatusChanged()
        {
            // A failed start shows the HDMI port message. Any other view state clears the status
            // to NULL, and that includes the call made from the constructor.
            if (ViewControl.ViewStatus == StartViewState.StartViewFailed)
            {
                playerService.ErrorMessage = Resources.COM_HDMI_NOT_SUPPORTED_ANOTHER_PORT;
                playerService.VideoStatus = PlayerManager.VideoFrameStatus.MESSAGE;
            }
            else
            {
                playerService.VideoStatus = PlayerManager.VideoFrameStatus.NULL;
            }
        }

        //Timeout Ticker (if viewing has not started within 30 seconds, it will show a warning on TV window and restart)
        private void videoFrameTimeoutTimer_Tick(object sender, EventArgs e)
        {
            if (playerService.ViewState == ViewState.Restarting)
            {
                // The timer is stopped before the retry so it cannot tick again during the
                // 5-second wait.
                videoFrameTimeoutTimer.Stop();
                playerService.VideoStatus = PlayerManager.VideoFrameStatus.MESSAGE;

                playerService.ErrorMessage = Resources.COM_SID_MODE_NOTSUPPORT;


                // The restart and the wait run on a new thread so the 5-second sleep does not
                // block the UI. The follow-up goes back through the dispatcher to touch the timer
                // and the bound status.
                new Thread(() =>
                {
                    //Restart it
                    ViewControl.Restart();

                    // Example: the timer is armed at 0 s. A tick at 30 s shows the message and
                    // restarts, the status clears and the timer re-arms at about 35 s, and the
                    // next check falls at about 65 s.
                    Thread.Sleep(5000);

                    MainDispatcher.Invoke((Action)(() =>
                    {
                        // Re-arms the timer only while viewing is still neither started nor idle,
                        // so a stalled start keeps retrying every 30 seconds, until Clear.
                        if (!isCleared && playerService.ViewState != ViewState.Started &&
                            playerService.ViewState != ViewState.Stoped)
                        {
                            playerService.VideoStatus = PlayerManager.VideoFrameStatus.NULL;
                            videoFrameTimeoutTimer.Start();
                        }
                    }));

                }).Start();

            }
            else
            {
                videoFrameTimeoutTimer.Stop();
            }
        }

        //When video frame change, stop timeout timer
        private void timeout_handler()
        {
            // Stopping here cancels a pending timeout as soon as a picture arrives, so a restart
            // that produced a frame before the tick shows no timeout message.
            videoFrameTimeoutTimer.Stop();
            playerService.FrameChanged -= timeout_handler;
        }

        //Volume Change Listener
        private void PlayerManager_VolumeChanged(float level, bool isMuted)
        {
            logger.Debug("Start player manager volume changing");
            // When the reported level equals the current one, the value is first nudged off an end
            // stop, so bound views get two changes with different values. For example, at 1 a
            // repeated VolumeUp report gives 0.99 then 1, while a repeated 0.5 gets only one
            // notification.
            if (volumeLevel == level)
            {
                if (volumeLevel == 0f)
                {
                    VolumeLevel = 0.01f;
                }
                else if (volumeLevel == 1f)
                {
                    VolumeLevel = 0.99f;
                }
            }

            VolumeLevel = level;
            VolumeMuted = isMuted;
            // Level and mute are stored in the application settings each time the player reports
            // them.
            Settings.Default.VolumeLevel = level;
            Settings.Default.VolumeMuted = isMuted;
            logger.Debug("End player manager volume changing");
        }
        #endregion

        #region UI event listeners

        //New Frame Change Listener
        private void playerService_FrameChanged()
        {
            try
            {
                // BeginInvoke queues the copy without waiting, so the frame buffer pointer is read
                // and copied later on the UI thread, not at the moment the event fires.
                MainDispatcher.BeginInvoke((Action)(() =>
                {
                    // With a zero pointer nothing is copied and the status is left unchanged, so
                    // the bitmap keeps its previous picture.
                    if (playerService.FrameBuffer != IntPtr.Zero)
                    {
                        // In the Web state frames are still copied, but the status is not switched
                        // to FRAME.
                        if (playerService.ViewState != ViewState.Web)
                        {
                            playerService.VideoStatus = PlayerManager.VideoFrameStatus.FRAME;
                        }

                        // The buffer size is 720 × 480 × 4 = 1,382,400 bytes and the stride is 32
                        // bits × 720 / 8 = 2,880 bytes per row, matching the BGRA bitmap.
                        videoFrame.WritePixels(outputRect, playerService.FrameBuffer, 720 * 480 * 4, videoFrame.Format.BitsPerPixel * 720 / 8);
                    }
                }));
            }
            catch
            {
                logger.Error("Video Frame Changing: Something wrong happened");
            }
        }
        #endregion
        #region Private Methods
        private void OnVolumeDown(Object obj)
        {
            logger.Debug("Start volume down");
            // The new level is not set here; it comes back through VolumeChanged.
            playerService.VolumeDown();
            logger.Debug("End volume down");
        }

        private void OnVolumeUp(Object obj)
        {
            logger.Debug("Start volume up");
            playerService.VolumeUp();
            logger.Debug("End volume up");
        }

        private void OnMute(Object obj)
        {
            logger.Debug("Start mute");
            playerService.Mute();
            logger.Debug("End mute");
        }
        #endregion

        /// <summary>
        /// timeout_handler is detached here too, in case no frame has arrived to detach it.
        /// </summary>
        public override void Clear()
        {
            // Set first so that a background restart whose dispatcher callback is still pending
            // sees it and does not re-arm the timer.
            isCleared = true;
            playerService.FrameChanged -= playerService_FrameChanged;
            playerService.FrameChanged -= timeout_handler;
            playerService.VolumeChanged -= PlayerManager_VolumeChanged;
            ViewControl.ViewStatusChanged -= ViewControl_ViewStatusChanged;
            playerService.MessageChanged -= playerService_MessageChanged;
            playerService.PlayerFailed -= playerService_PlayerFailed;
            playerService.VideoStatusChanged -= playerService_VideoStatusChanged;
            playerService.PlayerAudioOnly -= playerService_PlayerAudioOnly;
            (baseDevice as DeviceTV).ViewStoppedDisconnectSource -= VideoDeviceInnerViewModel_ViewStoppedDisconnectSource;
            // Stopping the timer ends any pending timeout. A restart already running on its own
            // thread still completes, but it will not re-arm the timer.
            videoFrameTimeoutTimer.Stop();
        }
    }
}
