/*
 * Exposes a native program list pointer as ICProgramList. Its members and ReleaseImpl come from
 * other partial parts. Dispose(true) is the only path that calls ReleaseImpl.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
	/// <summary>
	/// ICProgramListImpl
	/// </summary>
	public partial class ICProgramListImpl : ICProgramList, IDisposable
	{
		#region Member Variables

        private unsafe global::ICProgramList * m_impl;
		#endregion
		#region Construction/Destruction

        /// <summary>
        /// Internal, so only this assembly can build a wrapper around a native pointer, even though
        /// the class itself is public.
        /// </summary>
        internal unsafe ICProgramListImpl(global::ICProgramList* device)
        {
            m_impl = device; 
        }
        #endregion
		#region operators

		/// <summary>
		/// ICProgramListImpl is assigned to 
		/// </summary>
		public unsafe ICProgramListImpl op_Assign(ICProgramListImpl s) { m_impl = s.m_impl; return this; }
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
