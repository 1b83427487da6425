/*
 * Wraps a native player behind a single shared instance. GetInstance creates it on first use, and
 * the constructor allocates and builds the native object and then calls Initialize. The methods
 * forward to Module1 functions with m_impl. Render delegates and the default size are static, so
 * they outlive any one instance.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace IvyCoreBridge
{
    public partial class IPlayer : IDisposable
    {
        #region Diclaration 
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe public delegate void CallbackFuncDelegate(int iPID, byte* pData, uint length);

        public static IntPtr Pixels = new IntPtr();
        /// <summary>
        /// Clear, Private and PrivateTZ are 0, 1 and 2, unlike DRMType, whose private values are 2
        /// and 4, so the two enums do not match by number.
        /// </summary>
        public enum EncryptionTypes
        {
            Clear = 0, Private, PrivateTZ
        }

        unsafe private NativePlayer* m_impl;

        private static IPlayer instance;
        private static int width = 960;
        private static int height = 540;
        private static volatile int setScaleCount = 0;
        private static volatile int stopCount = 0;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void FrameReceivedDelegate(int w, int h);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void RenderDelegate(int w, int h);

        private static FrameReceivedDelegate del;
        private static readonly List<RenderDelegate> handlers = new List<RenderDelegate>();

        #endregion
        #region Public Methods
        public static IPlayer GetInstance()
        {
            if (instance == null)
            {
                instance = new IPlayer();
            }
            return instance;
        }

        /// <summary>
        /// Reads the byte at offset 44 of the native player, inside its 48-byte allocation; any
        /// nonzero byte counts as playing.
        /// </summary>
        unsafe public  bool IsPlaying
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return *((byte*)m_impl + 44) != 0; }
        }

        public void AddFrameReceivedCallback(RenderDelegate paint)
        {
            // Duplicates are not checked, so a delegate added twice is called twice per frame.
            handlers.Add(paint);
        }

        unsafe public void ClearScreen()
        {
            Module1.cif(m_impl);
        }

        unsafe public void SetVolume(int level)
        {
            Module1.cig(m_impl, level);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private bool DeInitialize()
        {
            return Module1.cic(m_impl);
        }
        #endregion
        #region Private Methods

        unsafe private IPlayer()
        {
            // If Module1.chz throws, constructed stays false and the finally block deletes the raw
            // memory. If Module1.@new returns null, m_impl becomes null and Initialize still runs.
            NativePlayer* memory = (NativePlayer*)Module1.@new(48u);
            bool constructed = false;
            NativePlayer* player;
            try
            {
                if (memory != null)
                {
                    player = Module1.chz(memory);
                }
                else
                {
                    player = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)memory);
                }
            }
            m_impl = player;

            Initialize();
        }

        private void FrameReceived(int w, int h)
        {
            // Count is read once, so a delegate added during dispatch waits until the next frame;
            // null entries are skipped.
            for (int i = 0, count = handlers.Count; i < count; i++)
            {
                if (handlers[i] != null)
                {
                    handlers[i](w, h);
                }
            }
        }
        #endregion
        #region IDisposable

        // This code added to correctly implement the disposable pattern.
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }
        #endregion IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
