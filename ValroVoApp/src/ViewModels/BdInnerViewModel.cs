/*
 * Adds set-top box control to the TV video view, on top of the video, volume and message handling
 * inherited from VideoDeviceInnerViewModel. Its commands send infrared key codes through the
 * BaseMBRDevice passed to the constructor. The guide, channel-up and channel-down commands first
 * call MainViewModel.ShowMessageDualView and then send their key. The power command sends only the
 * power-off key. Two side panels are built from the same device, one for the normal layout and one
 * for the fullscreen layout.
 */
using System;
using System.Windows;

using ValroVo.App.Controls;
using ValroVo.App.Helpers;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Properties;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Devices;
using System.Windows.Input;
using log4net;

namespace ValroVo.App.ViewModels
{
    public class BdInnerViewModel : VideoDeviceInnerViewModel
    {
        #region Variables
        DeviceTV device;

        FrameworkElement slider;
        FrameworkElement fullscreenSlider;
        BaseMBRDevice mbrDevice;

        ICommand bdPopupCommand;
        ICommand channelUpCommand;
        ICommand channelDownCommand;
        ICommand powerBD;

        #endregion
        #region Properties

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
        #endregion

        #region Commands
        /// <summary>
        /// The command setters raise no change notification, so a command replaced after the view
        /// has bound to it is not picked up.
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

        public ICommand PowerBD
        {
            get
            {
                return powerBD;
            }
            set
            {
                powerBD = value;
            }
        }
        #endregion

        /// <summary>
        /// The base constructor has already subscribed to the player events when this body runs.
        /// mbrDevice must not be null, because every command calls SendKey on it when invoked.
        /// </summary>
        public BdInnerViewModel(BaseMBRDevice mbrDevice)
        {
            device = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice as DeviceTV;
            this.mbrDevice = mbrDevice;
            // Two separate panel instances are built because a WPF element can have only one
            // parent, so the normal and fullscreen views cannot share one.
            Slider = new SideSlidePanelMBRView(mbrDevice);
            FullscreenSlider = new SideSlidePanelMBRView(mbrDevice);

            bdPopupCommand = new Command(OnPopupShow, null);
            channelUpCommand = new Command(OnChannelUp, null);
            channelDownCommand = new Command(OnChannelDown, null);
			powerBD = new Command(OnPowerBD, null);
        }

        private void OnPopupShow(Object obj)
        {
            MainViewModel.ShowMessageDualView();
            mbrDevice.SendKey(MBRIRKey.KEY_GUIDE);
        }

        private void OnChannelDown(Object obj)
        {
            MainViewModel.ShowMessageDualView();
            mbrDevice.SendKey(MBRIRKey.KEY_CHDOWN);
        }

        private void OnChannelUp(Object obj)
        {
            MainViewModel.ShowMessageDualView();
            mbrDevice.SendKey(MBRIRKey.KEY_CHUP);
        }

        /// <summary>
        /// Unlike the other commands, power-off does not call ShowMessageDualView before sending
        /// its key.
        /// </summary>
        public void OnPowerBD(Object obj)
        {
            mbrDevice.SendKey(MBRIRKey.KEY_POWEROFF);
        }

        /// <summary>
        /// Nothing of its own is released, since the key commands hold no subscriptions, so only
        /// the base class cleanup runs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
    }
}
