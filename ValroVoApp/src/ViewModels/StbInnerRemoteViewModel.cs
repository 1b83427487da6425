/*
 * Backs the set-top box remote screen, where each command sends one key. Menu, channel and set-top
 * box power keys go to the BaseMBRDevice passed to the constructor, while mute goes to the TV
 * taken from the inherited baseDevice. The TV power command first asks for confirmation; on Yes it
 * sends the TV power key and then shuts the application down. The side panel in Slider is built
 * once from the same MBR device.
 */
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;

using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class StbInnerRemoteViewModel : BaseDeviceViewModel
    {
        #region Private Fields

        private DeviceTV device;
        private readonly IvyCore.Abstract.BaseMBRDevice mbrDevice;
        private FrameworkElement slider;
        private readonly log4net.ILog logger = IvyCore.Managers.Logger.GetLogger;
        #endregion Private Fields

        #region Constructor

        public StbInnerRemoteViewModel(IvyCore.Abstract.BaseMBRDevice mbrDevice)
        {
            // OnMute calls SendKey on this field, so baseDevice must be a DeviceTV for mute to
            // reach the TV; the as cast otherwise leaves it null.
            device = baseDevice as DeviceTV;
            this.mbrDevice = mbrDevice;
            // The panel is given the same mbrDevice this view model sends its keys to.
            Slider = new SideSlidePaneControlMbrSTB(mbrDevice);
            stbMenuCommand = new Command(OnMenuShow);
            stbPowerCommand = new Command(OnPower);
            channelUpCommand = new Command(OnChannelUp);
            channelDownCommand = new Command(OnChannelDown);
            muteCommand = new Command(OnMute);
            powerTV = new Command(OnPowerTV);
        }

        #endregion Constructor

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
                // The change notification lets a bound host pick up a replaced panel. The command
                // setters below raise none, so bindings keep the command they first read.
                RisePropertyChanged("Slider");
            }
        }
        private ICommand stbMenuCommand;
        public ICommand StbMenuCommand
        {
            get
            {
                return stbMenuCommand;
            }
            set
            {
                stbMenuCommand = value;
            }
        }
        private ICommand stbPowerCommand;
        public ICommand StbPowerCommand
        {
            get
            {
                return stbPowerCommand;
            }
            set
            {
                stbPowerCommand = value;
            }
        }
        private ICommand channelUpCommand;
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
        private ICommand channelDownCommand;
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

        private ICommand muteCommand;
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
        private ICommand powerTV;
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
        #endregion Public Properties


        public override void Clear()
        {
        }


        #region Commands Methods
        /// <summary>
        /// Sends the set-top box power key, which is separate from the TV power handled by
        /// OnPowerTV.
        /// </summary>
        private void OnPower(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_STB_POWER);
        }

        private void OnMenuShow(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_MENU);
        }

        private void OnChannelDown(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_CHDOWN);
        }

        private void OnChannelUp(object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_CHUP);
        }

        private void OnMute(object obj)
        {
            // Mute goes to the TV through device rather than to mbrDevice, unlike the menu,
            // channel and set-top box power keys.
            device.SendKey(RemoconKey.REMOCON_MUTE);
        }
        #endregion Commands Methods
        public void OnPowerTV(object obj)
        {

            // The answer goes to PowerOffAppPopUpCallback; this method itself sends no key.
            MessageDialog.Show(string.Format(Resources.COM_TURN_OFF_TV_VALROVO_CLOSE_MSG), false, MessageDialogType.YesNo, PowerOffAppPopUpCallback);

        }
        private void PowerOffAppPopUpCallback(MessageDialogEventArgs obj)
        {
            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {

                // The power key is sent through baseDevice before Shutdown, so it goes out while
                // the application is still running; a No answer does nothing.
                baseDevice.SendKey(RemoconKey.REMOCON_POWER);
                System.Windows.Application.Current.Shutdown();


            }
        }
    }
}
