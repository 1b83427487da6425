/*
 * Drives an HTS device view by turning command invocations into IR key presses on the given
 * BaseMBRDevice. The constructor builds two separate slide panels for the normal and fullscreen
 * layouts, both targeting the same device, and wires the info and power commands. Every key
 * handler except power first shows the dual-view message and then sends its key.
 */
using log4net;
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Properties;
using System;
using System.Windows;
using System.Windows.Input;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Helpers;
using System.Windows.Threading;
using ValroVo.App.Models;
using ValroVo.IvyCore.Managers;
using ValroVo.App.Helpers;
using System.Windows.Controls;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;

namespace ValroVo.App.ViewModels
{
    public class HtsInnerViewModel : VideoDeviceInnerViewModel
    {
        private DeviceTV device;

        private BaseMBRDevice mbrDevice;

        private IViewControl viewControl;

        private FrameworkElement slider;

        public FrameworkElement Slider
        {
            get { return slider; }
            // Raising PropertyChanged lets the bound view swap in a new panel after construction.
            set { slider = value; RisePropertyChanged("Slider"); }
        }

        private FrameworkElement fullscreenSlider;

        public FrameworkElement FullscreenSlider
        {
            get { return fullscreenSlider; }
            set { fullscreenSlider = value; RisePropertyChanged("FullscreenSlider"); }
        }

        #region CommandsProperties
        private ICommand htcPopupCommand;

        public ICommand HtcPopupCommand
        {
            get { return htcPopupCommand; }
            set { htcPopupCommand = value; }
        }

        private ICommand powerHTS;

        public ICommand PowerHTS
        {
            get { return powerHTS; }
            set { powerHTS = value; }
        }
        #endregion commands

        #region Constructor

        public HtsInnerViewModel(BaseMBRDevice mbrDevice)
        {
            // This is resolved with as, so it is null when the connected device is not a DeviceTV.
            device = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice as DeviceTV;
            // These panels are built from the parameter, so they do not depend on the mbrDevice
            // field assigned below.
            this.Slider = new SideSlidePanelMBRView(mbrDevice);
            // This is a second instance because a WPF FrameworkElement can have only one visual
            // parent.
            this.FullscreenSlider = new SideSlidePanelMBRView(mbrDevice);
            this.mbrDevice = mbrDevice;
            this.htcPopupCommand = new Command(OnPopupShow);
            powerHTS = new Command(OnPowerHTS);
        }
        #endregion Constructor

        private void OnPopupShow(object obj)
        {
            MainViewModel.ShowMessageDualView();
            this.mbrDevice.SendKey(MBRIRKey.KEY_INFO);
        }

        private void OnChannelDown(object obj)
        {
            MainViewModel.ShowMessageDualView();
            this.mbrDevice.SendKey(MBRIRKey.KEY_CHDOWN);
        }

        private void OnChannelUp(object obj)
        {
            MainViewModel.ShowMessageDualView();
            this.mbrDevice.SendKey(MBRIRKey.KEY_CHUP);
        }

        public void OnPowerHTS(Object obj)
        {
            // This sends power directly, without the dual-view message that the other handlers
            // show first.
            mbrDevice.SendKey(MBRIRKey.KEY_POWER);
        }

        #region Methods


        #region Clear

        public override void Clear()
        {
            base.Clear();
        }
        #endregion
        #endregion Methods 
    }
}
