/*
 * Wraps a native view control pointer as ICViewControl. Native cleanup goes through ReleaseImpl
 * when Dispose is called.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICViewControlImpl
    /// </summary>
    internal partial class ICViewControlImpl : ICViewControl, IDisposable
    {
		#region Member Variables

        private unsafe global::ICViewControl* m_impl;
		#endregion
        #region Construction/Destruction
        public unsafe ICViewControlImpl(global::ICViewControl* viewControl)
        {
            m_impl = viewControl;
        }
        /// <summary>
        /// Private and leaves m_impl null, so only code inside this class can create such an
        /// instance.
        /// </summary>
        private ICViewControlImpl()
        {
        }
        #endregion
        #region  IDisposable Support

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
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
