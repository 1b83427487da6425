/*
 * Turns touchpad input into calls on native remote-control objects. The constructor builds a
 * native touchpad in a 52-byte allocation, and most methods forward taps, movement checks and
 * sensitivity or mode changes to Module1 functions with it. MouseClick instead works on the object
 * from Module1.cfy. A private helper scales touch fractions into the hardware box set by the
 * constants.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
	public class IRemoteTouchPad
	{
        #region Constants
        /// <summary>
        /// The touchpad maps onto the hardware box from LEFT,TOP to RIGHT,BOTTOM, a 750 by 780
        /// area; CENTER_X and CENTER_Y are not read.
        /// </summary>
        private static int CENTER_X = 525;
        private static int CENTER_Y = 550;
        private static int LEFT = 150;
        private static int TOP = 160;
        private static int RIGHT = 900;
        private static int BOTTOM = 940;

        private static int WIDTH_OF_DISPLAY = RIGHT - LEFT;
        private static int HEIGHT_OF_DISPLAY = BOTTOM - TOP;
        private static float SENSITIVITY = 0.5F;
        #endregion
        #region Declaration

        unsafe private global::IRemoteTouchPad* m_impl;
        unsafe private IRemoteCommunicator* rc;

        unsafe private void getHardwareCoordinates(float x, float y, float* newx, float* newy)
        {
            double hyPercent, hxPercent, x_value, y_value;

            // Dividing by SENSITIVITY 0.5 doubles the input, so x from 0 to 0.5 spans LEFT to
            // RIGHT. For example, x = 0.25 gives 0.5 × 750 + 150 = 525, and y = 0.25 gives 0.5 ×
            // 780 + 160 = 550. Values outside that range are not clamped.
            x_value = x / (double)SENSITIVITY;
            hxPercent = WIDTH_OF_DISPLAY * x_value;
            *newx = (float)(LEFT + hxPercent);
            y_value = y / (double)SENSITIVITY;
            hyPercent = HEIGHT_OF_DISPLAY * y_value;
            *newy = (float)(TOP + hyPercent);
        }
        #endregion
        #region Implementation

        unsafe public IRemoteTouchPad()
        {
            // Same guarded construction as IPlayer: the memory is deleted only if Module1.cfq
            // throws.
            global::IRemoteTouchPad* memory = (global::IRemoteTouchPad*)Module1.@new(52u);
            bool constructed = false;
            global::IRemoteTouchPad* impl;
            try
            {
                if (memory != null)
                {
                    impl = Module1.cfq(memory);
                }
                else
                {
                    impl = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)memory);
                }
            }
            m_impl = impl;
        }

        #region remote behavior
        unsafe public void MouseClick(int x, int y)
        {
            // rc is fetched again on every click and kept in the field. The three Module1.cgl
            // calls, with codes 13, 11 and 12, all use the same point, and they run after
            // Module1.cgk and cgn and before the closing Module1.cgm.
            rc = Module1.cfy();
            Module1.cgk(rc);
            Module1.cgn(rc);

            Module1.cgl(rc, 13, x, y, 0, 0, 0);
            Module1.cgl(rc, 11, x, y, 0, 0, 1);
            Module1.cgl(rc, 12, x, y, 0, 0, 1);

            Module1.cgm(rc);
        }

        unsafe public void TouchUp(int tapCount)
        {
            Module1.cft(m_impl, tapCount);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsMoved()
        {
            return Module1.cfu(m_impl);
        }

        unsafe public void SetSensitivity(int moveCount, float x, float y)
        {
            Module1.cfv(m_impl, moveCount, x, y);
        }

        unsafe public void SetNavigationOnly()
        {
            Module1.cfw(m_impl);
        }

        unsafe public void SetChVolOnly()
        {
            Module1.cfx(m_impl);
        }
        #endregion
        #endregion
    }
}
