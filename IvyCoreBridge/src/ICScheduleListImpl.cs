/*
 * Makes a native schedule list pointer available to managed callers as ICScheduleList. List
 * operations and ReleaseImpl are in other parts of this partial class. op_Assign copies the
 * pointer, which leaves the source and the target wrapper sharing one native list.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICScheduleListImpl
    /// </summary>
    public partial class ICScheduleListImpl : ICScheduleList, IDisposable
    {
		#region Member Variables

        private unsafe global::ICScheduleList * m_impl;
		#endregion
        #region Construction/Destruction

        /// <summary>
        /// Only code in this assembly can construct the wrapper, and the pointer is stored without
        /// any check.
        /// </summary>
        internal unsafe ICScheduleListImpl(global::ICScheduleList* schedules)
        {
            m_impl = schedules; 
        }
        #endregion
        #region operators

        /// <summary>
        /// ICScheduleListImpl is assigned to
        /// </summary>
        public unsafe ICScheduleListImpl op_Assign(ICScheduleListImpl s) { m_impl = s.m_impl; return this; }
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
