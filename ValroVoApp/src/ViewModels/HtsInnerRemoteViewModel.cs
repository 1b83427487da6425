/*
 * Each command is bound in the constructor to a handler that sends one fixed key and reports
 * nothing back, so the view gets no feedback from a keypress. The TV power command is the only one
 * that does not send a key at once; it opens a Yes/No dialog, and the dialog's callback sends the
 * key and ends the app. The Slider property holds the side pane and raises a change notification
 * so the view can bind to it. The command properties have public setters, so a caller can replace
 * any command after construction, and the handler wired here is then no longer reached.
 */
using log4net;
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Remote for the home-theater system. Playback, power, display and channel keys go to the
    /// home-theater device as MBR IR keys, while mute and the power-off prompt go to the base
    /// device as remote-control keys.
    /// </summary>
    public class HtsInnerRemoteViewModel : BaseDeviceViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned, so every MBR key from this remote
        /// goes to the same device.
        /// </summary>
        private BaseMBRDevice mbrDevice;

        #region CommandsProperties
        /// <summary>
        /// Runs OnPopupShow, which only sends KEY_INFO to the device.
        /// </summary>
        private ICommand htcPopupCommand;

        public ICommand HtcPopupCommand
        {
            get { return htcPopupCommand; }
            set { htcPopupCommand = value; }
        }

        private ICommand htsPowerCommand;

        public ICommand HtsPowerCommand
        {
            get { return htsPowerCommand; }
            set { htsPowerCommand = value; }
        }

        private ICommand channelUpCommand;

        public ICommand ChannelUpCommand
        {
            get { return channelUpCommand; }
            set { channelUpCommand = value; }
        }

        private ICommand channelDownCommand;

        public ICommand ChannelDownCommand
        {
            get { return channelDownCommand; }
            set { channelDownCommand = value; }
        }

        private ICommand muteCommand;

        public ICommand MuteCommand
        {
            get { return muteCommand; }
            set { muteCommand = value; }
        }

        /// <summary>
        /// Unlike HtsPowerCommand, which sends KEY_POWER to the home-theater device immediately,
        /// this goes through OnPowerTV and its confirmation dialog.
        /// </summary>
        private ICommand powerTV;

        public ICommand PowerTV
        {
            get { return powerTV; }
            set { powerTV = value; }
        }

        private ICommand stopCommand;

        public ICommand StopCommand
        {
            get { return stopCommand; }
            set { stopCommand = value; }
        }

        private ICommand playCommand;

        public ICommand PlayCommand
        {
            get { return playCommand; }
            set { playCommand = value; }
        }

        private ICommand pauseCommand;

        public ICommand PauseCommand
        {
            get { return pauseCommand; }
            set { pauseCommand = value; }
        }

        private ICommand previousCommand;

        public ICommand PreviousCommand
        {
            get { return previousCommand; }
            set { previousCommand = value; }
        }

        private ICommand rewindCommand;

        public ICommand RewindCommand
        {
            get { return rewindCommand; }
            set { rewindCommand = value; }
        }

        private ICommand fastForwardCommand;

        public ICommand FastForwardCommand
        {
            get { return fastForwardCommand; }
            set { fastForwardCommand = value; }
        }

        private ICommand nextCommand;

        public ICommand NextCommand
        {
            get { return nextCommand; }
            set { nextCommand = value; }
        }


        private ICommand soundMode;

        public ICommand SoundMode
        {
            get { return soundMode; }
            set { soundMode = value; }
        }
        #endregion commands

        #region Properties

        private FrameworkElement slider;

        public FrameworkElement Slider
        {
            get
            {
                return slider;
            }
            set
            {
                // Any value is accepted, including null, and the notification is raised even when
                // the same pane is assigned again.
                slider = value;
                RisePropertyChanged("Slider");
            }
            
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The device must not be null; every key handler calls it without a check. The slide pane
        /// is built from the same device.
        /// </summary>
        public HtsInnerRemoteViewModel(BaseMBRDevice mbrDevice)
        {
            this.mbrDevice = mbrDevice;
            // Assigned through the property rather than the field, so the first pane also raises
            // the change notification.
            this.Slider = new SideSlidePaneControlMbrHTS(mbrDevice);
            // Each command wraps exactly one handler. A command's setter replaces it without any
            // check.
            htcPopupCommand = new Command(OnPopupShow);
            htsPowerCommand = new Command(OnPower);
            channelUpCommand = new Command(OnChannelUp);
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
            soundMode = new Command(OnSoundMode);
        }
        #endregion Constructor

        private void OnSoundMode(object obj)
        {
            // This handler and the playback handlers below send their key and return, with no
            // state kept between presses.
            mbrDevice.SendKey(MBRIRKey.KEY_SOUND_MODE);
        }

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

        private void OnPrevious(object obj)
        {
            // Previous sends KEY_REWIND_, the trailing-underscore key. It is distinct from the
            // plain KEY_REWIND that OnRewind sends.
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

        private void OnNext(object obj)
        {
            // Next likewise sends KEY_FF_, not the KEY_FF that OnFastForward sends.
            mbrDevice.SendKey(MBRIRKey.KEY_FF_);
        }

        #region Methods
        #region Clear

        /// <summary>
        /// Does nothing, so the device and the slide pane stay referenced after Clear.
        /// </summary>
        public override void Clear()
        {
        }
        #endregion

        #region ICommand
        private void OnPower(object obj)
        {
            // Goes to the home-theater device with no confirmation and leaves the app running,
            // unlike OnPowerTV.
            mbrDevice.SendKey(MBRIRKey.KEY_POWER);
        }

        private void OnPopupShow(object obj)
        {
            this.mbrDevice.SendKey(MBRIRKey.KEY_INFO);
        }

        private void OnChannelDown(object obj)
        {
            this.mbrDevice.SendKey(MBRIRKey.KEY_CHDOWN);
        }

        private void OnChannelUp(object obj)
        {
            this.mbrDevice.SendKey(MBRIRKey.KEY_CHUP);
        }

        /// <summary>
        /// Mute is sent to the base device rather than the home-theater device, so it uses a
        /// RemoconKey instead of an MBRIRKey.
        /// </summary>
        private void OnMute(object obj)
        {
            baseDevice.SendKey(RemoconKey.REMOCON_MUTE);
        }

        /// <summary>
        /// Asks for a Yes/No confirmation before turning off the TV, because confirming also closes
        /// this app.
        /// </summary>
        public void OnPowerTV(Object obj)
        {
            // string.Format gets no arguments, so the resource text is shown as it is. A
            // placeholder such as {0} in that text would throw FormatException. The dialog is
            // modeless in the sense that this method returns before the user answers; the result
            // arrives only through the callback.
            MessageDialog.Show(string.Format(Resources.COM_TURN_OFF_TV_VALROVO_CLOSE_MSG), false, MessageDialogType.YesNo, PowerOffAppPopUpCallback);

        }

        /// <summary>
        /// Sends POWER before Shutdown, so the key is dispatched while the app is still running.
        /// Any answer other than Yes does nothing.
        /// </summary>
        void PowerOffAppPopUpCallback(MessageDialogEventArgs obj)
        {
            // The dialog arguments must not be null, since ButtonPressed is read without a check.
            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {
                baseDevice.SendKey(RemoconKey.REMOCON_POWER);
                Application.Current.Shutdown();
            }
        }
        #endregion ICommand
        #endregion Methods 
    }
}
