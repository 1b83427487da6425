/*
 * Puts the ICHTSControl interface over a native HTS control pointer; the interface methods and
 * ReleaseImpl live in other parts of this partial class. The wrapper keeps whatever pointer it is
 * given, and Dispose passes native cleanup to ReleaseImpl.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICHTSControlImpl
    /// </summary>
    internal partial class ICHTSControlImpl : ICHTSControl, IDisposable
    {
		#region Member Variables

        private unsafe global::ICHTSControl* m_impl;
		#endregion
        #region Construction/Destruction

        public unsafe ICHTSControlImpl(global::ICHTSControl* channel)
        {
            // The pointer is stored as given, and nothing here checks it for null.
            m_impl = channel;
        }
        #endregion

        #region operators
        /// <summary>
        /// ICHTSControlImpl is assigned to
        /// </summary>
        public unsafe ICHTSControlImpl op_Assign(ICHTSControlImpl s) { m_impl = s.m_impl; return this; }
        #endregion
        #region  IDisposable Support

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native release runs only on explicit disposal; finalization does nothing.
            if (disposing)
            {
                ReleaseImpl();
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
