/*
 * A device type that adds nothing to BaseDevice's inherited behavior.
 */
using ValroVo.IvyCore.Abstract;

namespace ValroVo.IvyCore.Devices
{

    public class DeviceSTB : BaseDevice
    {

    }
}
