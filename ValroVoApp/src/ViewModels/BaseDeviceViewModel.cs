/*
 * Base for view models bound to the device that the shared main view model's connection manager
 * holds when the view model is built.
 */
using ValroVo.IvyCore.Abstract;
using System.Windows;

namespace ValroVo.App.ViewModels
{
    public abstract class BaseDeviceViewModel : BaseViewModel
    {
        protected BaseDevice baseDevice;

        public Visibility IsIvyCoreConnect
        {
            // Any value other than exactly true collapses the element.
            get { return baseDevice.DeviceInfo.SupportedIvyCore == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        public BaseDeviceViewModel()
        {
            // This is read once, so a device connected later is not picked up by this instance.
            this.baseDevice = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice;
        }
    }
}
