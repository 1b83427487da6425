/*
 * Turns two UI commands into actions on the TV. One sends the channel-list remote key. The other
 * asks the user with a Yes/No dialog and, on Yes, sends the power key and then shuts the
 * application down. Both act through the device field, taken from the base class's device in the
 * constructor.
 */
namespace ValroVo.App.ViewModels
{
    using ValroVo.App.Controls.MessageDialog;
    using ValroVo.App.Helpers;
    using ValroVo.App.Properties;
    using ValroVo.IvyCore;
    using ValroVo.IvyCore.Devices;
    using ValroVo.IvyCore.Helpers;
    using System;
    using System.Windows.Input;

    public class TvInnerRemoteViewModel : BaseDeviceViewModel
    {
        ValroVo.IvyCore.Abstract.BaseDevice device;
        ICommand channelListCommand;
        ICommand powerTV;

        public ICommand ChannelListCommand
        {
            get
            {
                return this.channelListCommand;
            }

            set
            {
                this.channelListCommand = value;
            }
        }

        public ICommand PowerTV
        {
            get
            {
                return this.powerTV;
            }

            set
            {
                this.powerTV = value;
            }
        }
        public TvInnerRemoteViewModel()
        {
            // The as cast leaves device null unless baseDevice is a DeviceTV, and both command
            // handlers call SendKey on it.
            device = baseDevice as DeviceTV;
            channelListCommand = new Command(this.OnChannelListShow);
            powerTV = new Command(OnPowerTV);

        }

        private void OnChannelListShow(object obj)
        {

            this.device.SendKey(RemoconKey.REMOCON_CHLIST);
        }

        /// <summary>
        /// Opens PopUp and wait for action.
        /// </summary>
        /// <param name="obj"></param>
        public void OnPowerTV(object obj)
        {
            // The dialog returns at once; the user's answer arrives later through
            // PowerOffAppPopUpCallback.
            MessageDialog.Show(String.Format(Resources.COM_TURN_OFF_TV_VALROVO_CLOSE_MSG), false, MessageDialogType.YesNo, PowerOffAppPopUpCallback);
        }
        /// <summary>
        /// Wait for user click action
        /// </summary>
        /// <param name="obj">clicked button</param>
        private void PowerOffAppPopUpCallback(MessageDialogEventArgs obj)
        {
            // Any button other than Yes leaves the TV and application untouched. The power key is
            // sent before Shutdown so it goes out while the application is still running.
            if (obj.ButtonPressed == MessageDialogButtons.Yes)
            {
                
                //turn off TV
                this.device.SendKey(RemoconKey.REMOCON_POWER);
                //turn off application
                System.Windows.Application.Current.Shutdown();
                
            }

        }

        public override void Clear()
        {
        }
    }
}
