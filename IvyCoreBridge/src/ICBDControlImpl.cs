/*
 * Forwards the video-id query to the native control pointer it was built with, passing back the
 * out string and success flag unchanged.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICBDControlImpl
    /// </summary>
    internal class ICBDControlImpl : ICBDControl
    {
        private unsafe global::ICBDControl* m_impl;

        internal unsafe ICBDControlImpl(global::ICBDControl* control)
        {
            m_impl = control;
        }

        public unsafe bool GetBDVideoID(out String bdVideoID)
        {
            return m_impl->GetVideoID(out bdVideoID);
        }
    }
}
