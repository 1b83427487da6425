/*
 * Owns a schedule handle and releases it when disposed. An explicit Dispose releases the native
 * schedule first, then disposes the handle object in a finally block, so that step runs even if
 * the release throws.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
	/// <summary>
	/// ICScheduleImpl
	/// </summary>
	internal partial class ICScheduleImpl : ICSchedule, IDisposable
	{
        private readonly SchedulePointer m_impl;
		#region  IDisposable Support

		private void ReleaseImpl()
		{
			FinalizeImpl();
		}

		private unsafe void FinalizeImpl()
		{
			// A handle whose native pointer is null is not released.
			if ((global::ICSchedule*)m_impl != null) {
				m_impl.release();
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseImpl();
				}
				finally
				{
					((IDisposable)m_impl).Dispose();
				}
			} else
			{
				// The non-disposing path only releases the native schedule and leaves the handle
				// object undisposed.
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
