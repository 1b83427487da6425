using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public partial class IPlayer
    {
        /// <summary>
        /// Hands the native player the frame callback; it answers with the buffer it paints the
        /// frames into, which Pixels then points at.
        /// </summary>
        unsafe private void Initialize()
        {
            del = new FrameReceivedDelegate(FrameReceived);
            Pixels = m_impl->SetFrameCallback(Marshal.GetFunctionPointerForDelegate(del));
        }

        private void OnDispose()
        {
            DeInitialize();
        }

        private void OnFinalize()
        {
            DeInitialize();
        }
    }
}
