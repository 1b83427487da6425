using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICFavoriteListImpl
    /// </summary>
    public partial class ICFavoriteListImpl : ICFavoriteList, IDisposable
    {
		#region Member Variables

        /// <summary>
        /// Native object this wrapper forwards to; it is not created here, only received through
        /// the constructor.
        /// </summary>
        private unsafe global::ICFavoriteList* m_impl;
		#endregion
        #region Construction/Destruction

        internal unsafe ICFavoriteListImpl(global::ICFavoriteList* device)
        {
            // The pointer is stored as given, with no null check, so a null here surfaces only
            // when a member forwards to it.
            m_impl = device; 
        }
        #endregion

        #region operators

        /// <summary>
        /// ICFavoriteListImpl is assigned to
        /// </summary>
        public unsafe ICFavoriteListImpl op_Assign(ICFavoriteListImpl s) { m_impl = s.m_impl; return this; }
        #endregion
        #region  IDisposable Support

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native release runs only on explicit disposal; with no finalizer, an undisposed
            // wrapper does not release the native object.
            if (disposing)
            {
                ReleaseImpl();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared, so this call only matters if a derived class adds one.
            GC.SuppressFinalize(this);
        }
		#endregion
	}
}
