/*
 * Forwards a remote key to the native control as a set-top-box device, and does nothing while no
 * device list is set.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Devices
{
    public class MBRDeviceSTB : BaseMBRDevice
    {
        public override void SendKey(MBRIRKey key)
        {
            if (mbrDeviceList != null)
                mbrControl.SendMBRIRKey(
                    ICMBRControl.MBRDeviceType.STB, mbrDeviceList.ActivityIndex, key.ToNative());

        }
    }
}
