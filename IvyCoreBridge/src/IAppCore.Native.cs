using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public partial class IAppCore
    {
        #region Implementation

        /// <summary>
        /// Creates the native app core and hands it the four callbacks. The handles keep the
        /// delegates alive while the native side holds their pointers.
        /// </summary>
        unsafe public void Initialize()
        {
            nativeCallback_connection = new ConnectionEventDelegate(connectionEventHandler);
            nativeCallback_added = new DiscoveryEventDelegate(addedEventHandler);
            nativeCallback_deleted = new DiscoveryEventDelegate(deletedEventHandler);
            nativeCallback_keyboard = new KeyboardEventDelegate(keyboardEventHandler);
            delegateHandle_connection = GCHandle.Alloc(nativeCallback_connection);
            delegateHandle_added = GCHandle.Alloc(nativeCallback_added);
            delegateHandle_deleted = GCHandle.Alloc(nativeCallback_deleted);
            delegateHandle_keyboard = GCHandle.Alloc(nativeCallback_keyboard);

            m_impl = IAppCoreUnmanaged.Create(
                Marshal.GetFunctionPointerForDelegate(nativeCallback_connection),
                Marshal.GetFunctionPointerForDelegate(nativeCallback_added),
                Marshal.GetFunctionPointerForDelegate(nativeCallback_deleted),
                Marshal.GetFunctionPointerForDelegate(nativeCallback_keyboard));
        }

        /// <summary>
        /// The devices discovery has found so far.
        /// </summary>
        unsafe public List<TVInfo> GetTVList()
        {
            List<TVInfo> list = new List<TVInfo>();
            foreach (global::TVInfo tv in m_impl->GetTVList())
            {
                global::TVInfo native = tv;
                TVInfo tempTVInfo = (TVInfo)Marshal.PtrToStructure(new IntPtr(&native), typeof(TVInfo));
                list.Add(tempTVInfo);
            }
            return list;
        }

        /// <summary>
        /// Connects the app core to the device; the result comes back as a ConnectionEvent.
        /// </summary>
        unsafe public void Connect(TVInfo tv)
        {
            global::TVInfo native;
            Marshal.StructureToPtr(tv, new IntPtr(&native), false);
            m_impl->Connect(&native);
        }

        /// <summary>
        /// Sends the whole text of the TV's input field.
        /// </summary>
        unsafe public void SendString(String s)
        {
            Module1.cfy()->SendString(s);
        }

        unsafe private void keyboardEventHandler(KEYBOARDEVENTS k, std.aq* m)
        {
            KeyboardEventHandler tempEvent;
            KeyboardEventArgs eArgs = new KeyboardEventArgs((KeyboardEventType)k, new String(m->c_str()));

            tempEvent = KeyboardEvent;
            if (tempEvent != null)
            {
                tempEvent(this, eArgs);
            }
        }
        #endregion
    }
}
