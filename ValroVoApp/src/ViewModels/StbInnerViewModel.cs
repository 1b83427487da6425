/*
 * Backs the set-top box view inside the video device screen, turning menu, channel and power
 * presses into keys sent to the BaseMBRDevice given to the constructor. Two side panels are built
 * from that same device, one exposed as Slider and one as FullscreenSlider, and each raises a
 * change notification when replaced. Cleanup is left entirely to the base class Clear.
 */
using ValroVo.App.Controls;
using ValroVo.App.Helpers;
using ValroVo.App.Properties;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValroVo.App.ViewModels
{
    public class StbInnerViewModel : VideoDeviceInnerViewModel
    {
        #region Private Fields

        private DeviceTV device;

        private readonly IvyCore.Abstract.BaseMBRDevice mbrDevice;

        private FrameworkElement slider;

        private FrameworkElement fullscreenSlider;
        private readonly log4net.ILog logger = IvyCore.Managers.Logger.GetLogger;
        #endregion Private Fields

        #region Constructor

        public StbInnerViewModel(IvyCore.Abstract.BaseMBRDevice mbrDevice)
        {
            // The device comes from the connection manager's connected device, and the as cast
            // gives null when that device is not a DeviceTV.
            device = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice as DeviceTV;
            this.mbrDevice = mbrDevice;
            Slider = new SideSlidePanelMBRView(mbrDevice);
            // A second instance is built because a WPF element can have only one parent, so the
            // normal and fullscreen layouts cannot share one panel.
            FullscreenSlider = new SideSlidePanelMBRView(mbrDevice);
            stbMenuCommand = new Command(OnMenuShow);
            channelUpCommand = new Command(OnChannelUp);
            channelDownCommand = new Command(OnChannelDown);
            powerSTB = new Command(OnPowerSTB);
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
                RisePropertyChanged("Slider");
            }
        }

        public FrameworkElement FullscreenSlider
        {
            get
            {
                return fullscreenSlider;
            }
            set
            {
                fullscreenSlider = value;
                RisePropertyChanged("FullscreenSlider");
            }
        }

        /// <summary>
        /// Command setters raise no change notification, so a command swapped after binding is not
        /// seen by the view.
        /// </summary>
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
        private ICommand powerSTB;
        public ICommand PowerSTB
        {
            get
            {
                return powerSTB;
            }
            set
            {
                powerSTB = value;
            }
        }
        #endregion Public Properties

        #region Commands Methods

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
        /// <summary>
        /// Sends the set-top box power key straight away; unlike the TV power command in
        /// StbInnerRemoteViewModel, no confirmation dialog is shown.
        /// </summary>
        public void OnPowerSTB(object obj)
        {

            mbrDevice.SendKey(MBRIRKey.KEY_STB_POWER);

        }

        #endregion Commands Methods

        public override void Clear()
        {
            // Only the base class cleanup runs, and the sliders and commands built in the
            // constructor are kept.
            base.Clear();
        }
    }
}
