using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Devices
{
    /// <summary>
    /// The Blu-ray player behind the TV, controlled through the TV's infrared remote.
    /// </summary>
    public class MBRDeviceBDP : BaseMBRDevice
    {
        /// <summary>
        /// Does nothing while no device list is attached, so a key pressed before setup is dropped.
        /// </summary>
        public override void SendKey(MBRIRKey key)
        {
            if (mbrDeviceList != null)
                mbrControl.SendMBRIRKey(ICMBRControl.MBRDeviceType.BD, mbrDeviceList.ActivityIndex, key.ToNative());
        }
    }
}
