/*
 * Forwards channel and source get/set to the native common control, wrapping native pointers on
 * the way out and unwrapping them on the way in. The browser and ACR calls do no work here and
 * return whatever the native NotSupported call returns. The current time string is passed through
 * as it comes.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICDeviceCommonControlImpl
    /// </summary>
    internal class ICDeviceCommonControlImpl : ICDeviceCommonControl
    {
        #region Member Variables

        /// <summary>
        /// Native object the wrapper forwards to; it is received through the constructor.
        /// </summary>
        private unsafe global::ICDeviceCommonControl* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICDeviceCommonControlImpl(global::ICDeviceCommonControl* control)
        {
            m_impl = control;
        }
        #endregion
        #region ICDeviceCommonControl Members

        /// <summary>
        /// True only when the native side reports a current channel.
        /// </summary>
        public unsafe bool GetChannel(out ICChannel channel)
        {
            channel = ICChannelImpl.Wrap(m_impl->GetChannel());
            return channel != null;
        }

        /// <summary>
        /// The type argument is not passed to the native call; only the channel pointer is, and it
        /// is null for a null channel.
        /// </summary>
        public unsafe bool SetChannel(ICChannel channel, ICChannel.ChannelListSupportType type)
        {
            return m_impl->SetChannel(channel == null ? null : ((ICChannelImpl)channel).m_impl);
        }

        public unsafe bool GetSource(out ICSource source)
        {
            source = ICSourceImpl.Wrap(m_impl->GetSource());
            return source != null;
        }

        public unsafe bool SetSource(ICSource source)
        {
            // The source must come from ICSourceImpl or the cast throws; a null source becomes a
            // null pointer.
            return m_impl->SetSource(source == null ? null : ((ICSourceImpl)source).m_impl);
        }

        public unsafe bool RunBrowser(ref String url)
        {
            return m_impl->NotSupported();
        }

        public unsafe bool GetCurrentBrowserURL(ref String url)
        {
            return m_impl->NotSupported();
        }

        public unsafe bool StopBrowser()
        {
            return m_impl->NotSupported();
        }

        /// <summary>
        /// mode is given UNKNOWN before the native call because an out parameter must be assigned
        /// on every path.
        /// </summary>
        public unsafe bool GetCurrentBrowserMode(out ICDeviceCommonControl.BrowserMode mode)
        {
            mode = ICDeviceCommonControl.BrowserMode.UNKNOWN;
            return m_impl->NotSupported();
        }

        public unsafe bool SendBrowserCommand(ICDeviceCommonControl.BrowserCommand command)
        {
            return m_impl->NotSupported();
        }

        public unsafe bool GetCurrentTimeInfo(out String currentTime)
        {
            // Always true, whatever string the native side returns.
            currentTime = m_impl->GetCurrentTimeInfo();
            return true;
        }

        public unsafe bool GetACRCurrentChannelName(ref String channelName)
        {
            return m_impl->NotSupported();
        }

        public unsafe bool GetACRCurrentProgramName(ref String programName)
        {
            return m_impl->NotSupported();
        }

        public unsafe bool GetACRMessage(ref String url, ref String appID)
        {
            return m_impl->NotSupported();
        }
        #endregion
    }
}
