using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// IVolume class is defined
    /// </summary>
    public partial class IVolume : IDisposable
    {
        /// <summary>
        /// Cdecl matches the calling convention that native code uses when it calls back into
        /// managed code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void VolumeEvent(float Level, [MarshalAs(UnmanagedType.U1)] bool IsMute);

		#region Member Variables
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReceivedDelegate(float Level, [MarshalAs(UnmanagedType.U1)] bool IsMute);
        /// <summary>
        /// Static, so one native callback serves every instance; whatever assigns it must keep it
        /// referenced, or the GC may collect a delegate that native code still calls.
        /// </summary>
        private static ReceivedDelegate del = null;
        private static IVolume instance = null;
        /// <summary>
        /// Static and shared by all instances; handlers are only added, never removed, so each one
        /// stays alive for the life of the process.
        /// </summary>
        static readonly List<VolumeEvent> handlers = new List<VolumeEvent>();
        private unsafe VolumeController* m_impl;
        #endregion
        #region properties

        /// <summary>
        /// The null check and creation are not locked, so two threads that call this at the same
        /// time can each create their own instance.
        /// </summary>
        public static IVolume GetInstance()
        {
            if (instance == null)
                instance = new IVolume();
            
            return instance;
        }

        /// <summary>
        /// VolumeLevel of the device
        /// </summary>
        public unsafe float VolumeLevel
        {
            get 
            { 
                // Each access goes straight to native code; the value is not cached in managed
                // code.
                return GetVolumeLevel(m_impl); 
            }
            set 
            { 
                SetVolumeLevel(m_impl, value); 
            }
        }

        /// <summary>
        /// Increases the VolumeLevel in the controller by the defined volume interval size.
        /// If the new volume level is greater than maximum the volume will be set to maximum volume level.
        /// 
        /// Returns specified as follow
        /// 
        /// 1. If new volume level set to maximum volume level: false
        /// 2. Otherwise: true
        /// </summary>
        /// <returns>true or false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VolumeUp() 
        {
            // Per the summary above, false means the level was clamped to the maximum rather than
            // that the call failed.
            return (VolumeController_VolumeUp(m_impl));
        }

        /// <summary>
        /// Decreases the VolumeLevel in the controller by the defined volume interval size.
        /// If new volume level is lower than minimum volume level the volume will be set to minimum volume level.
        /// 
        /// Returns specified as follow
        /// 
        /// 1. If new volume level set to minimum volume level: false
        /// 2. Otherwise: true
        /// </summary>
        /// <returns>true or false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VolumeDown() 
        { 
            // Per the summary above, false means the level was clamped to the minimum.
            return (VolumeController_VolumeDown(m_impl));
        }

        /// <summary>
        /// Gets or sets the mute status of the controlled device.
        /// </summary>
        public unsafe bool IsVolumeMuted
        {
            // The bool crosses as a single byte in both directions, matching the native one-byte
            // bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (VolumeController_MuteGet(m_impl));
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                VolumeController_MuteSet(m_impl, value);
            }
        }

        public unsafe void DeInitialize() 
        {
            // This only de-initialises the native controller; it does not release the pointer, so
            // Dispose is still needed afterwards.
            VolumeController_DeInit(m_impl);
        }

        public void AddVolumeEventCallback(VolumeEvent handler)
        {
            // A null handler is accepted here, and VolumeReceived skips it when raising events.
            handlers.Add(handler);	
        }

        /// <summary>
        /// Calls every registered handler in the order added; if a handler throws, the later
        /// handlers are not called.
        /// </summary>
        private void VolumeReceived(float level, [MarshalAs(UnmanagedType.U1)] bool muted)
        {
            // The list is indexed without a lock, so adding a handler while this loop runs can
            // race with it.
            for (int i = 0; i < handlers.Count; i++)
            {
                if (handlers[i] != null)
                    handlers[i](level, muted);
            }
        }
        #endregion
        #region  IDisposable Support

        /// <summary>
        /// This attribute lets the method catch corrupted-state exceptions, such as access
        /// violations raised by the native release.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseImpl();
            }
            else
            {
                // When not disposing, a separate finalize path runs instead of ReleaseImpl.
                FinalizeImpl();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		#endregion
	}
}
