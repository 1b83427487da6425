/*
 * Adapts the native MBR controller behind m_impl to the ICMBRControl interface. Both queries read
 * the same native device list: one copies it into managed entries, and the other reduces it to a
 * dongle status. Key sends and the release pass straight through.
 */
using System.Linq;

namespace IvyCoreBridge
{
    internal partial class ICMBRControlImpl
    {
        #region ICMBRControl Members

        public unsafe bool GetMBRDeviceList(out ICMBRControl.MBRDeviceList[] deviceList)
        {
            // A null native list means the query failed, while an empty one still succeeds with an
            // empty array.
            var list = m_impl->GetList();
            deviceList = list == null ? null : list.Select(m => new ICMBRControl.MBRDeviceList(m.sourceType, m.deviceType, m.activityIndex, m.brandName, m.modelNumber, m.ID)).ToArray();
            return deviceList != null;
        }

        public unsafe bool GetMBRDongleStatus(out ICMBRControl.MBRDongleStatus status)
        {
            var list = m_impl->GetList();
            status = list == null ? ICMBRControl.MBRDongleStatus.UNKNOWN_STATUS : list.Count > 0 ? ICMBRControl.MBRDongleStatus.Enable : ICMBRControl.MBRDongleStatus.Disable;
            return list != null;
        }

        public unsafe bool SendMBRIRKey(ICMBRControl.MBRDeviceType deviceType, string activityIndex, ICMBRControl.MBRIRKey key)
        {
            return m_impl->SendKey(deviceType, activityIndex, key);
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
