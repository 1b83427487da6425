/*
 * Sends remote keys to an HTS through the inherited MBR control.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Devices
{
    public class MBRDeviceHTS : BaseMBRDevice
    {
        public override void SendKey(MBRIRKey key)
        {
            // With no device entry set, the key is silently dropped.
            if (mbrDeviceList != null)
                mbrControl.SendMBRIRKey(ICMBRControl.MBRDeviceType.HTS, mbrDeviceList.ActivityIndex, key.ToNative());
        }
    }
}
