/*
 * Wraps a native source list pointer as ICSourceList, with the list members and ReleaseImpl
 * supplied by other partial parts. The pointer is stored without checks, and native cleanup
 * happens only through Dispose, which calls ReleaseImpl.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICSourceListImpl
    /// </summary>
    internal partial class ICSourceListImpl : ICSourceList, IDisposable
    {
		#region Member Variables

        private unsafe global::ICSourceList * m_impl;
		#endregion
        #region Construction/Destruction
        /// <summary>
        /// Public on an internal class, so only code in this assembly can reach it.
        /// </summary>
        public unsafe ICSourceListImpl(global::ICSourceList* device)
        {
            m_impl = device; 
        }
        #endregion
        #region operators
        /// <summary>
        /// ICSourceListImpl is assigned to
        /// </summary>
        public unsafe ICSourceListImpl op_Assign(ICSourceListImpl s) { m_impl = s.m_impl; return this; }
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
