/*
 * Adapts the native device list to ICDeviceList. Listing, connecting and disconnecting go to the
 * native list. Connecting by device goes through the device's IP address property. Several members
 * are aliases of one another, and the connection-event hooks do nothing.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICDeviceListImpl
    /// </summary>
    internal class ICDeviceListImpl : ICDeviceList
    {
        #region Member Variables

        /// <summary>
        /// Native object the wrapper forwards to; it is received through the constructor.
        /// </summary>
        private unsafe global::ICDeviceList* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICDeviceListImpl(global::ICDeviceList* devices)
        {
            m_impl = devices;
        }
        #endregion
        #region ICDeviceList Members

        public unsafe bool GetList(IvyProperty[] getProperties, out ICDevice[] outElements)
        {
            outElements = ICDeviceImpl.Wrap(m_impl->GetList());
            // Always true, even when the native list is null and outElements is null.
            return true;
        }

        /// <summary>
        /// Gives the same result as GetList, because the properties array is not used by GetList.
        /// </summary>
        public bool GetNewDeviceList(out ICDevice[] deviceList)
        {
            return GetList(new IvyProperty[0], out deviceList);
        }

        public unsafe bool ConnectDevice(ICDevice device)
        {
            // Connects by the IP address string read from the device's TV_IP_ADDRESS property. A
            // null device throws before the native call is made.
            return ConnectDeviceWithIPAddress(device[ICDevice.Property.TV_IP_ADDRESS].GetString());
        }

        public unsafe bool ConnectDeviceWithIPAddress(String IPAddress)
        {
            return m_impl->Connect(IPAddress);
        }

        public unsafe bool DisconnectDevice()
        {
            return m_impl->Disconnect();
        }

        public unsafe void GetPairedDeviceData(out ICDevice device)
        {
            device = ICDeviceImpl.Wrap(m_impl->GetConnected());
        }

        public unsafe bool IsPairedDeviceConnected()
        {
            // A paired device counts as connected exactly when the native list has a connected
            // device.
            return m_impl->GetConnected() != null;
        }

        /// <summary>
        /// Does the same as DisconnectDevice.
        /// </summary>
        public unsafe bool ResetConnection()
        {
            return m_impl->Disconnect();
        }

        public unsafe bool GetCurrentDeviceInformation(out ICDeviceInfo deviceInfo)
        {
            return m_impl->GetInformation(out deviceInfo);
        }

        /// <summary>
        /// Returns the same result as GetNewDeviceList; no separate cache is kept here.
        /// </summary>
        public bool GetCachedDeviceList(out ICDevice[] deviceList)
        {
            return GetList(new IvyProperty[0], out deviceList);
        }

        public unsafe bool GetAvailableActions(out String[] actions)
        {
            actions = m_impl->GetAvailableActions();
            // Success means the native side returned an array; an empty array still counts as
            // success.
            return actions != null;
        }

        /// <summary>
        /// The native core raises the connection events itself.
        /// </summary>
        public void ProcessDeviceConnectedEvent(bool forceUpdate)
        {
        }

        public void ProcessDeviceDisConnectedEvent(bool forceUpdate)
        {
        }
        #endregion
    }
}
