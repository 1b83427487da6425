/*
 * Adapts a native MBR control pointer to the ICMBRControl interface. The interface members and
 * ReleaseImpl are in other parts of this partial class. op_Assign copies only the raw pointer, so
 * afterwards two wrappers refer to one native object.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICMBRControlImpl
    /// </summary>
    internal partial class ICMBRControlImpl : ICMBRControl, IDisposable
    {
		#region Member Variables

        private unsafe global::ICMBRControl* m_impl;
		#endregion
        #region Construction/Destruction
        public unsafe ICMBRControlImpl(global::ICMBRControl* control)
        {
            // The pointer is kept as given and is not checked for null.
            m_impl = control; 
        }
        #endregion
        #region operators
        /// <summary>
        /// ICMBRControlImpl is assigned to
        /// </summary>
        public unsafe ICMBRControlImpl op_Assign(ICMBRControlImpl s) { m_impl = s.m_impl; return this; }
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
