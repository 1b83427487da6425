/*
 * Turns button presses on a media box remote panel into infrared key sends. The constructor builds
 * a slide pane for the box and wraps each private handler in a Command, which the public
 * properties hand to the view. Playback, channel, home and box power handlers each send one fixed
 * MBRIRKey to the media box. Mute and TV power send RemoconKey values through the TV-side device
 * objects. TV power takes two steps: a Yes/No dialog, then a callback that may send the key and
 * end the application.
 */
using log4net;
using ValroVo.App.Controls;
using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using System.Windows;
using System.Windows.Input;


namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// View model for the media box panel: playback keys go to the media box, while mute and power
    /// go to the TV.
    /// </summary>
    public class BdInnerRemoteViewModel : BaseDeviceViewModel
    {
        #region Private Fields
        private readonly ILog logger = ValroVo.IvyCore.Managers.Logger.GetLogger;
        /// <summary>
        /// TV-typed view of baseDevice; only OnMute reads it.
        /// </summary>
        private DeviceTV device;
        /// <summary>
        /// Receives every MBRIRKey the handlers send; it comes from the constructor argument.
        /// </summary>
        private BaseMBRDevice mbrDevice;
        private FrameworkElement slider;
        private ICommand bdPopupCommand;
        private ICommand bdPowerCommand;
        private ICommand channelUpCommand;
        private ICommand channelDownCommand;
        private ICommand muteCommand;
       
        /// <summary>
        /// Bound to a handler that opens a confirmation dialog rather than sending a key straight
        /// away.
        /// </summary>
        private ICommand powerTV;
        private ICommand stopCommand;
        private ICommand playCommand;
        private ICommand pauseCommand;
        private ICommand previousCommand;
        private ICommand rewindCommand;
        private ICommand fastForwardCommand;
        private ICommand nextCommand;
        private ICommand recordCommand;
        #endregion
        #region Public Properties
        public FrameworkElement Slider
        {
            get
            {
                return slider;
            }
            set
            {
                slider = value;
                // The literal must match the property name. If the property is renamed and this
                // string is not, bound views stop refreshing the pane.
                RisePropertyChanged("Slider");
            }
        }

        /// <summary>
        /// This setter and the other command setters below raise no change notification, unlike
        /// Slider. A view that has already bound keeps the command it first read if one is replaced
        /// later.
        /// </summary>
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
        public ICommand BdPowerCommand
        {
            get
            {
                return bdPowerCommand;
            }
            set
            {
                bdPowerCommand = value;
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

        public ICommand PowerTV
        {
            get
            {
                return powerTV;
            }
            set
            {
                powerTV = value;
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
        #endregion



        #region Constructor
        /// <summary>
        /// base() runs before this body, so the cast below reads baseDevice as the base class left
        /// it; nothing in this constructor assigns it.
        /// </summary>
        public BdInnerRemoteViewModel(BaseMBRDevice mbrDevice)
            : base()
        {
            // The slider pane gets the constructor argument directly, before the field below is
            // assigned.
            Slider = new SideSlidePaneControlMbrBD(mbrDevice);
            // If baseDevice is not a DeviceTV, device is null and mute fails on the cast-and-send.
            device = baseDevice as DeviceTV;
            this.mbrDevice = mbrDevice;
            // Each Command wraps a handler that reads mbrDevice or device only when it runs.
            // Presses therefore use whatever those fields hold at that moment, not what they held
            // here.
            bdPopupCommand = new Command(OnPopupShow);
            bdPowerCommand = new Command(OnPower);
            channelUpCommand=new Command(OnChannelUp);
            channelDownCommand = new Command(OnChannelDown);
            muteCommand = new Command(OnMute);
            powerTV = new Command(OnPowerTV);
            stopCommand = new Command(OnStop);
            playCommand = new Command(OnPlay);
            pauseCommand = new Command(OnPause);
            previousCommand = new Command(OnPrevious);
            rewindCommand = new Command(OnRewind);
            fastForwardCommand = new Command(OnFastForward);
            nextCommand = new Command(OnNext);
            recordCommand = new Command(OnRecord);

        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Each playback handler ignores its command parameter and sends exactly one key.
        /// </summary>
        private void OnStop(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_STOP);
        }

        private void OnPlay(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_PLAY);
        }

        private void OnPause(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_PAUSE);
        }

        /// <summary>
        /// Previous sends KEY_REWIND_, with a trailing underscore, which is a separate key from the
        /// KEY_REWIND that OnRewind sends.
        /// </summary>
        private void OnPrevious(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_REWIND_);
        }

        private void OnRewind(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_REWIND);
        }

        private void OnFastForward(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_FF);
        }

        /// <summary>
        /// Next sends KEY_FF_, which is separate from the KEY_FF that OnFastForward sends.
        /// </summary>
        private void OnNext(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_FF_);
        }

        private void OnRecord(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_REC);
        }
        #endregion



        /// <summary>
        /// The body is empty, so calling Clear leaves the devices, pane and commands as they were.
        /// </summary>
        public override void Clear()
        {
            
        }

        /// <summary>
        /// Powers the media box only; switching off the TV goes through OnPowerTV.
        /// </summary>
        private void OnPower(object obj)
        {

            mbrDevice.SendKey(MBRIRKey.KEY_POWER);

        }

        /// <summary>
        /// Bound through BdPopupCommand, but it opens nothing itself; it sends KEY_HOME to the
        /// media box.
        /// </summary>
        private void OnPopupShow(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_HOME);
        }

        /// <summary>
        /// Channel down is carried by the joystick down key on the media box.
        /// </summary>
        private void OnChannelDown(object obj)
        {
            // The two debug lines bracket the send, so the log shows whether SendKey returned.
            logger.Debug("Start Channel Down");
            mbrDevice.SendKey(MBRIRKey.KEY_JOYSTICK_DOWN);
            logger.Debug("End Channel Down");
        }

        /// <summary>
        /// Channel up sends KEY_JOYSTICK_UP, as channel down sends KEY_JOYSTICK_DOWN.
        /// </summary>
        private void OnChannelUp(object obj)
        {
            logger.Debug("Start Channel Up");
            mbrDevice.SendKey(MBRIRKey.KEY_JOYSTICK_UP);
            logger.Debug("End Channel Up");
        }
        /// <summary>
        /// Mute goes to the TV through the TV key set, not to the media box.
        /// </summary>
        private void OnMute(object obj)
        {
            // Sends through the cast field device, while the power callback sends through
            // baseDevice directly.
            device.SendKey(RemoconKey.REMOCON_MUTE);//device volume mute
        }

        /// <summary>
        /// Only asks for confirmation; the TV is switched off and the program closed in the
        /// callback.
        /// </summary>
        public void OnPowerTV(object obj)
        {
            // The message text comes from the COM_TURN_OFF_TV_VALROVO_CLOSE_MSG resource, so its
            // wording is changed in Resources, not here. YesNo supplies the two buttons that the
            // callback tests.
            Controls.MessageDialog.MessageDialog.Show(string.Format(Resources.COM_TURN_OFF_TV_VALROVO_CLOSE_MSG),
                        false,
                        Controls.MessageDialog.MessageDialogType.YesNo,
                        PowerOffAppPopUpCallback
                        );

        }
        /// <summary>
        /// Any answer other than Yes leaves both the TV and the program running.
        /// </summary>
        private void PowerOffAppPopUpCallback(Controls.MessageDialog.MessageDialogEventArgs obj)
        {
            // Only an exact match on Yes acts; closing or dismissing the dialog any other way
            // falls through and does nothing.
            if (obj.ButtonPressed == Controls.MessageDialog.MessageDialogButtons.Yes)
            {
                // The power key is sent before shutdown so it goes out while the app is still
                // alive to send it.
                baseDevice.SendKey(RemoconKey.REMOCON_POWER);

                 // Application.Current.Shutdown ends the whole WPF application, closing every
                 // window, not just this panel.
                 Application.Current.Shutdown();
                  
            }
        }
        
    }
    
}
