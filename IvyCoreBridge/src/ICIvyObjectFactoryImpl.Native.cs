/*
 * Hands out managed wrappers for the controls and lists of the native factory. A getter asks the
 * native factory only while its field is null and returns the stored wrapper after that. This
 * matters most for the event manager, whose constructor registers a native callback. ReleaseImpl
 * clears only the native pointer.
 */
using System;

namespace IvyCoreBridge
{
    internal partial class ICIvyObjectFactoryImpl
    {
        #region ICIvyObjectFactory Members
        // Each getter wraps the native control once; later calls of any factory return the
        // cached wrapper.

        public unsafe ICViewControl GetViewControl()
        {
            if (viewControl == null)
                viewControl = new ICViewControlImpl(m_impl->GetViewControl());
            return viewControl;
        }

        public unsafe ICDeviceCommonControl GetDeviceCommonControl()
        {
            if (deviceCommonControl == null)
                deviceCommonControl = new ICDeviceCommonControlImpl(m_impl->GetDeviceCommonControl());
            return deviceCommonControl;
        }

        public unsafe ICSourceList GetSourceList()
        {
            if (sourceList == null)
                sourceList = new ICSourceListImpl(m_impl->GetSourceList());
            return sourceList;
        }

        public unsafe ICProgramList GetProgramList()
        {
            if (programList == null)
                programList = new ICProgramListImpl(m_impl->GetProgramList());
            return programList;
        }

        public unsafe ICChannelList GetChannelList()
        {
            if (channelList == null)
                channelList = new ICChannelListImpl(m_impl->GetChannelList());
            return channelList;
        }

        public unsafe ICFavoriteList GetFavoriteList()
        {
            if (favoriteList == null)
                favoriteList = new ICFavoriteListImpl(m_impl->GetFavoriteList());
            return favoriteList;
        }

        public unsafe ICScheduleList GetScheduleList()
        {
            if (scheduleList == null)
                scheduleList = new ICScheduleListImpl(m_impl->GetScheduleList());
            return scheduleList;
        }

        public unsafe ICEventManager GetEventManager()
        {
            // Building a second ICEventManagerImpl would register another native callback, so
            // keeping one wrapper keeps one subscription.
            if (eventManager == null)
                eventManager = new ICEventManagerImpl(m_impl->GetEventManager());
            return eventManager;
        }

        public unsafe ICDeviceList GetDeviceList()
        {
            if (deviceList == null)
                deviceList = new ICDeviceListImpl(m_impl->GetDeviceList());
            return deviceList;
        }

        public unsafe ICBDControl GetBDControl()
        {
            if (BDControl == null)
                BDControl = new ICBDControlImpl(m_impl->GetBDControl());
            return BDControl;
        }

        public unsafe ICHTSControl GetHTSControl()
        {
            if (HTSControl == null)
                HTSControl = new ICHTSControlImpl(m_impl->GetHTSControl());
            return HTSControl;
        }

        public unsafe ICMBRControl GetMBRControl()
        {
            if (MBRControl == null)
                MBRControl = new ICMBRControlImpl(m_impl->GetMBRControl());
            return MBRControl;
        }

        /// <summary>
        /// Not cached: the native factory is asked on every call.
        /// </summary>
        public unsafe bool IsMobileUsingToUPnPStack()
        {
            return m_impl->IsMobileUsingToUPnPStack();
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            // Wrappers that are already stored remain in their fields; only the native pointer is
            // cleared.
            m_impl = null;
        }
    }
}
