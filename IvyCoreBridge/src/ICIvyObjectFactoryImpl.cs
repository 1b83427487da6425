/*
 * Wraps the native object factory pointer and holds one static slot for each control or list
 * interface type. Those slots start null and, being static, are shared by every factory wrapper
 * rather than held per instance. Disposal runs ReleaseImpl, which lives in another part of the
 * partial class.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
	/// <summary>
	/// ICIvyObjectFactoryImpl
	/// </summary>
	internal partial class ICIvyObjectFactoryImpl : ICIvyObjectFactory, IDisposable
	{
        private static ICViewControl viewControl = null;
        private static ICDeviceCommonControl deviceCommonControl = null;
	    private static ICSourceList sourceList = null;
	    private static ICProgramList programList = null;
	    private static ICChannelList channelList = null;
	    private static ICFavoriteList favoriteList = null;
	    private static ICScheduleList scheduleList = null;
	    private static ICEventManager eventManager = null;
	    private static ICDeviceList deviceList = null;
	    private static ICBDControl BDControl = null;
	    private static ICHTSControl HTSControl = null;
	    private static ICMBRControl MBRControl = null;
		#region Member Variables

        private unsafe global::ICIvyObjectFactory * m_impl;
		#endregion
		#region Construction/Destruction

        public unsafe ICIvyObjectFactoryImpl(global::ICIvyObjectFactory * objectFactory)
        {
            m_impl =  objectFactory;          
        }
        /// <summary>
        /// Leaves m_impl null, and because it is private only code inside this class can call it.
        /// </summary>
        private ICIvyObjectFactoryImpl()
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
