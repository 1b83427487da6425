using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// Single entry point for every control and list interface of the bridge.
    /// </summary>
    public interface ICIvyObjectFactory
    {
        ICViewControl GetViewControl();

        ICDeviceCommonControl GetDeviceCommonControl();

        ICSourceList GetSourceList();
        ICProgramList GetProgramList();
        ICChannelList GetChannelList();
        ICFavoriteList GetFavoriteList();
        ICScheduleList GetScheduleList();

        ICEventManager GetEventManager();

        ICDeviceList GetDeviceList();

        ICBDControl GetBDControl();
        ICHTSControl GetHTSControl();

        ICMBRControl GetMBRControl();

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsMobileUsingToUPnPStack();
    }
}
