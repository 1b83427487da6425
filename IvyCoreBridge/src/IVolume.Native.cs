/*
 * Creates the native volume controller with a managed callback and exposes its level, step and
 * mute through static helpers that take the controller pointer. The callback delegate lives in a
 * field so it stays reachable while the native side holds its function pointer. Both release paths
 * end in FinalizeImpl, which frees the controller memory only once.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public partial class IVolume
    {
        public unsafe IVolume()
        {
            del = new ReceivedDelegate(VolumeReceived);
            m_impl = VolumeController.Create(Marshal.GetFunctionPointerForDelegate(del));
        }

        #region native helpers
        private static unsafe float GetVolumeLevel(VolumeController* controller)
        {
            return controller->Level;
        }

        private static unsafe void SetVolumeLevel(VolumeController* controller, float level)
        {
            controller->Level = level;
        }

        private static unsafe bool VolumeController_VolumeUp(VolumeController* controller)
        {
            // Up and down step by 5 and -5, and the helper returns what Step reports.
            return controller->Step(5);
        }

        private static unsafe bool VolumeController_VolumeDown(VolumeController* controller)
        {
            return controller->Step(-5);
        }

        private static unsafe bool VolumeController_MuteGet(VolumeController* controller)
        {
            return controller->Muted;
        }

        private static unsafe void VolumeController_MuteSet(VolumeController* controller, bool muted)
        {
            controller->Muted = muted;
        }

        private static unsafe void VolumeController_DeInit(VolumeController* controller)
        {
            // Only clears the mute flag; freeing is left to FinalizeImpl.
            controller->Muted = false;
        }

        private void ReleaseImpl()
        {
            FinalizeImpl();
        }

        private unsafe void FinalizeImpl()
        {
            if (m_impl != null)
            {
                Marshal.FreeHGlobal(new IntPtr(m_impl));
                m_impl = null;
            }
        }
        #endregion
    }
}
