/*
 * Provides the view model for a video device with no MBR device attached, adding a TV power
 * command on top of the shared base behaviour. The power command opens a Yes/No dialog. Only a Yes
 * answer sends the power key through the base device and then shuts down the application.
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
using System.Windows.Input;
using ValroVo.IvyCore.Devices;

namespace ValroVo.App.ViewModels
{
    public class NoMbrInnerViewModel : VideoDeviceInnerViewModel
    {
        #region Variables
        DeviceTV device;
        ICommand powerTV;
        #endregion

        #region Commands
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
        #endregion

        public NoMbrInnerViewModel()
        {
            // baseDevice comes from the base class. The as-cast leaves device null when it is not
            // a DeviceTV.
            device = baseDevice as DeviceTV;
			powerTV = new Command(OnPowerTV, null);
        }
		
        private void OnPowerTV(Object obj)
        {
            // Power-off happens only after the Yes/No dialog returns through the callback.
            MessageDialog.Show(string.Format(Resources.COM_TURN_OFF_TV_VALROVO_CLOSE_MSG), false, MessageDialogType.YesNo, this.PowerOffAppPopUpCallback);
        }

        private void PowerOffAppPopUpCallback(MessageDialogEventArgs obj)
        {
            // Any other button closes the dialog without sending a key or exiting.
            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {
                // The power-off key is sent before Shutdown, so it is issued while the app is
                // still running.
                baseDevice.SendKey(RemoconKey.REMOCON_POWER);

                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
    }
}
