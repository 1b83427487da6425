/*
 * Defines DRM and forced-view enums and a control interface. Its GetBDVideoID returns success as a
 * one-byte bool and the ID through its out parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public enum DRMType
    {
        DRMTYPE_HDCP    = 1,
        DRMTYPE_PRIVATE = 2,
        DRMTYPE_PRIVATE_TZ = 4
    }

    public enum ForceViewType
    {
        FORCEVIEW_NORMAL = 0,
        FORCEVIEW_FORCED = 1,
        FORCEVIEW_ADOFF = 2,
        FORCEVIEW_FACTORY_TEST_LOCAL_FILE = 3
    }

    public interface ICBDControl
    {
        #region Public Methods
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetBDVideoID(out String bdVideoID);
        #endregion
    }
}
