/*
 * Wraps an unmanaged application core for managed callers. Native callbacks report connection
 * changes and TVs appearing or disappearing to private handlers, which build managed
 * event-argument objects and raise the public events. Public methods forward discovery,
 * disconnect, remote-key and character input to Module1 functions. IsInitialized and DeInitialize
 * read and clear the static Module1.acl flag, which every instance shares. Each event is copied
 * into a local before the null check, so a handler removed on another thread between the check and
 * the call cannot cause a null invocation.
 */
using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Timers;

namespace IvyCoreBridge
{
    public partial class IAppCore : IDisposable
    {
        #region Declaration

        // Delegates
        public delegate void ConnectionEventHandler(IAppCore sender, ConnectionEventArgs args);
        public delegate void DiscoveryEventHandler(IAppCore sender, DiscoveryEventArgs args);
        public delegate void KeyboardEventHandler(IAppCore sender, KeyboardEventArgs args);
        public event ConnectionEventHandler ConnectionEvent;
        public event DiscoveryEventHandler TVAddedEvent;
        public event DiscoveryEventHandler TVDeletedEvent;
        public event KeyboardEventHandler KeyboardEvent;

        /// <summary>
        /// The private delegate types take native types (NATIVEEVENTS, a global::TVInfo pointer).
        /// The public ones take the managed event-argument classes, and the private handler methods
        /// below convert one into the other.
        /// </summary>
        private delegate void ConnectionEventDelegate(NATIVEEVENTS e);
        private unsafe delegate void DiscoveryEventDelegate(global::TVInfo* tv);
        private unsafe delegate void KeyboardEventDelegate(KEYBOARDEVENTS k, std.aq* m);

        // Implementation
        unsafe private IAppCoreUnmanaged* m_impl;
        /// <summary>
        /// Handles and native-callback delegates pair by suffix: connection, added, deleted and
        /// keyboard. OnFinalize frees the handles and leaves the delegate fields alone.
        /// </summary>
        GCHandle delegateHandle_connection;
        GCHandle delegateHandle_added;
        GCHandle delegateHandle_deleted;
        GCHandle delegateHandle_keyboard;
        ConnectionEventDelegate nativeCallback_connection;
        DiscoveryEventDelegate nativeCallback_added;
        DiscoveryEventDelegate nativeCallback_deleted;
        KeyboardEventDelegate nativeCallback_keyboard;
        #endregion
        #region Public Methods
        /// <summary>
        /// Each raise_ method forwards the caller-supplied sender rather than this, so a subclass
        /// can raise an event on behalf of another instance.
        /// </summary>
        protected void raise_ConnectionEvent(IAppCore sender, ConnectionEventArgs args)
        {
            ConnectionEventHandler handler = ConnectionEvent;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        protected void raise_TVAddedEvent(IAppCore sender, DiscoveryEventArgs args)
        {
            DiscoveryEventHandler handler = TVAddedEvent;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        protected void raise_TVDeletedEvent(IAppCore sender, DiscoveryEventArgs args)
        {
            DiscoveryEventHandler handler = TVDeletedEvent;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        protected void raise_KeyboardEvent(IAppCore sender, KeyboardEventArgs args)
        {
            KeyboardEventHandler handler = KeyboardEvent;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        /// <summary>
        /// MarshalAs U1 marshals the bool result as a single byte. The value is the static
        /// Module1.acl, so it is the same for every IAppCore.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsInitialized()
        {
            return Module1.acl;
        }
        #endregion
        #region Private Methods
        private void connectionEventHandler(NATIVEEVENTS e)
        {
            ConnectionEventHandler tempEvent;
            // The native value is cast by number, so native 2 becomes DISCONNECT. A value outside
            // 0 to 7 passes through as an unnamed ConnectionEventType, because enum casts do not
            // check range.
            ConnectionEventArgs eArgs = new ConnectionEventArgs((ConnectionEventType)e);

            tempEvent = ConnectionEvent;
            if (tempEvent != null)
            {
                tempEvent(this, eArgs);
            }
        }

        unsafe private void addedEventHandler(global::TVInfo* tv)
        {
            DiscoveryEventHandler tempEvent;
            DiscoveryEventArgs eArgs;
            IntPtr pTVInfo = new IntPtr(tv);
            TVInfo tempTVInfo;

            // Filling TVInfo - array read,
            tempTVInfo = (TVInfo)Marshal.PtrToStructure(pTVInfo, typeof(TVInfo));
            // PtrToStructure has already copied the whole struct using TVInfo's layout. These
            // assignments then re-read the listed fields straight from the native pointer, turning
            // MHP and TTX from integers into bools: nonzero such as 1 gives true, and 0 gives
            // false.
            tempTVInfo.DeviceType = tv->DeviceType;
            tempTVInfo.MHP = (tv->MHP != 0);
            tempTVInfo.ModelYear = tv->ModelYear;
            tempTVInfo.Port = tv->Port;
            tempTVInfo.SupportFunction = tv->SupportFunction;
            tempTVInfo.TTX = tv->TTX != 0;
            tempTVInfo.Type = tv->Type;

            // eArgs holds the managed TVInfo built above, not the native pointer.
            eArgs = new DiscoveryEventArgs(tempTVInfo);

            // Event out to Host OS
            tempEvent = TVAddedEvent;
            if (tempEvent != null)
            {
                tempEvent(this, eArgs);
            }
        }

        /// <summary>
        /// Same conversion as addedEventHandler, but raises TVDeletedEvent.
        /// </summary>
        unsafe private void deletedEventHandler(global::TVInfo* tv)
        {
            DiscoveryEventHandler tempEvent;
            DiscoveryEventArgs eArgs;
            IntPtr pTVInfo = new IntPtr(tv);
            TVInfo tempTVInfo;

            // Filling TVInfo - array read,
            tempTVInfo = (TVInfo)Marshal.PtrToStructure(pTVInfo, typeof(TVInfo));
            tempTVInfo.DeviceType = tv->DeviceType;
            tempTVInfo.MHP = (tv->MHP != 0);
            tempTVInfo.ModelYear = tv->ModelYear;
            tempTVInfo.Port = tv->Port;
            tempTVInfo.SupportFunction = tv->SupportFunction;
            tempTVInfo.TTX = tv->TTX != 0;
            tempTVInfo.Type = tv->Type;

            eArgs = new DiscoveryEventArgs(tempTVInfo);

            // Event out to Host OS
            tempEvent = TVDeletedEvent;
            if (tempEvent != null)
            {
                tempEvent(this, eArgs);
            } 
        }

        private void OnDispose()
        {
        }

        /// <summary>
        /// Releases the four callback handles. The IsAllocated checks let this run safely more
        /// than once.
        /// </summary>
        private void OnFinalize()
        {
            if (delegateHandle_connection.IsAllocated)
            {
                delegateHandle_connection.Free();
            }
            if (delegateHandle_added.IsAllocated)
            {
                delegateHandle_added.Free();
            }
            if (delegateHandle_deleted.IsAllocated)
            {
                delegateHandle_deleted.Free();
            }
            if (delegateHandle_keyboard.IsAllocated)
            {
                delegateHandle_keyboard.Free();
            }
        }
        #endregion
        #region Implementation

        unsafe public void StartDeviceDiscovery()
        {
            // Starting discovery passes this instance's m_impl, while stopping, disconnecting and
            // character input pass the result of Module1.cgz or Module1.cfy instead.
            Module1.bmf(m_impl);
        }

        unsafe public void StopDeviceDiscovery()
        {
            Module1.chc(Module1.cgz());
        }

        public void RefreshUPnP()
        {

        }

        unsafe public void Disconnect()
        {
            // Makes the same call as DeInitialize but leaves Module1.acl unchanged, so
            // IsInitialized keeps its previous result.
            Module1.cga(Module1.cfy());
        }

        public void SendRemoteKey(RemoteKey key)
        {
            // The three key methods differ only in the REMOCON_TYPE value: 0 here, 2 for long
            // press and 3 for release. RemoteKey is cast to REMOCONCODE by number, so the two
            // enums must keep matching numbering.
            Module1.che((REMOCONCODE)key, (REMOCON_TYPE)0, false);
        }

        public void SendLongPressedKey(RemoteKey key)
        {
            Module1.che((REMOCONCODE)key, (REMOCON_TYPE)2, false);
        }

        public void SendReleasedKey(RemoteKey key)
        {
            Module1.che((REMOCONCODE)key, (REMOCON_TYPE)3, false);
        }

        unsafe public void SendChar(sbyte c)
        {
            // The char is read as an unsigned byte, so bytes above 127 reach the native side as
            // 0x80 to 0xFF rather than sign-extended.
            Module1.cge(Module1.cfy(), (ushort)(byte)c);
        }

        unsafe public void SendKeyInputEnd()
        {
            Module1.cgf(Module1.cfy());
        }

        unsafe public void DeInitialize()
        {
            Module1.cga(Module1.cfy());
            // Clearing this static flag makes IsInitialized return false for every IAppCore
            // instance, not only this one.
            Module1.acl = false;
        }
        #region IDisposable

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native handles are released on both paths, since Dispose(true) suppresses
            // finalization.
            OnFinalize();
        }

        public void Dispose()
        {
            Dispose(true);
            // After Dispose(true) has freed the handles, SuppressFinalize stops the runtime from
            // finalizing this object again.
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable
        #endregion
    }
}
