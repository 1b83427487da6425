/*
 * Declares device discovery and connection on top of the inherited GetList from
 * ICElementList<ICDevice>. It adds fresh and cached device lists, connecting by device object or
 * by an IP address string, disconnect and reset, paired-device queries, and hooks for connect and
 * disconnect events.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICDeviceList : ICElementList<ICDevice>
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetNewDeviceList(out ICDevice[] deviceList);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ConnectDevice(ICDevice device);

        [return: MarshalAs(UnmanagedType.U1)]
        bool ConnectDeviceWithIPAddress(String IPAddress);

        [return: MarshalAs(UnmanagedType.U1)]
        bool DisconnectDevice();

        /// <summary>
        /// Unlike its neighbours this returns void, so the caller gets no success flag, only the
        /// out value.
        /// </summary>
        void GetPairedDeviceData(out ICDevice device);

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsPairedDeviceConnected();

        [return: MarshalAs(UnmanagedType.U1)]
        bool ResetConnection();

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentDeviceInformation(out ICDeviceInfo deviceInfo);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCachedDeviceList(out ICDevice[] deviceList);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetAvailableActions(out String[] actions);

        /// <summary>
        /// forceUpdate is itself marshaled as a one-byte bool, matching the return values
        /// elsewhere.
        /// </summary>
        void ProcessDeviceConnectedEvent([MarshalAs(UnmanagedType.U1)]bool forceUpdate);
        void ProcessDeviceDisConnectedEvent([MarshalAs(UnmanagedType.U1)]bool forceUpdate);
        
    }
}
