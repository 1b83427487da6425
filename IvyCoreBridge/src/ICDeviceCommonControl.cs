/*
 * Declares device-level control: switching channel and source, running a browser driven by
 * BrowserCommand values and reading its mode back as BrowserMode, a time query, and ACR channel,
 * program and message lookups. Each bool result is marshaled as a one-byte value, and the data
 * comes back through out or ref parameters rather than the return value.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICDeviceCommonControl
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetChannel(out ICChannel channel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetChannel(ICChannel channel, ICChannel.ChannelListSupportType type);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSource(out ICSource source);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetSource(ICSource source);

        /// <summary>
        /// url is passed by ref, so the callee can replace the caller's string as well as read it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RunBrowser(ref String url);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentBrowserURL(ref String url);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StopBrowser();


        /// <summary>
        /// Only BC_SetTabMode has an explicit value and the rest count up from it, so BC_GoBack is
        /// 5 and UnknownBrowserCommand is 10; reordering members changes these numbers.
        /// </summary>
        enum BrowserCommand { BC_SetTabMode = 0, BC_SetPointerMode, BC_SetZoomIn, BC_SetZoomOut, BC_SetZoomDefault, BC_GoBack, BC_GoForward, BC_Refresh/* Reload */, BC_Stop, BC_GoHomepage, UnknownBrowserCommand};

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentBrowserMode(out BrowserMode mode);
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendBrowserCommand(BrowserCommand command);

        /// <summary>
        /// Starts at 1, so default(BrowserMode) is 0, which names no member.
        /// </summary>
        enum BrowserMode
        {
            TAB = 1,
            POINTER = 2,
            UNKNOWN = 3
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentTimeInfo(out String currentTime);

        // For ACR
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetACRCurrentChannelName(ref String channelName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetACRCurrentProgramName(ref String programName);
        /// <summary>
        /// Both strings are ref, so one call can return the URL and the app ID together.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetACRMessage(ref String url, ref String appID);
    }
}
