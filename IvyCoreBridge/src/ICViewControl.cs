/*
 * View contract: sets the view mode, starts and stops normal and clone views, switches channel and
 * source, steps to the next or previous channel, reads banner information and manages the player
 * display area.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICViewControl
    {
        void SetViewMode(ViewMode mode);

        void GetViewMode(out ViewMode mode);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StartView(out ICViewConfig inoutViewConfig);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StopView();

        [return: MarshalAs(UnmanagedType.U1)]
        bool StartCloneView(out ICViewConfig inoutViewConfig);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StartLocalView(out String localUrl);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetBannerInformation(out ICViewConfig viewConfig);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StopCloneView();

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetChannel(out ICChannel channel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetChannel(ICChannel channel);

        /// <summary>
        /// chlistType is ref, so the caller must initialize it and may find it changed after the
        /// call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetChannelWithChType(ICChannel channel, ref ICChannel.ChannelListSupportType chlistType);

        /// <summary>
        /// Returns the resulting channel through the out parameter in the same call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetNextChannelReturnChannel(out ICChannel channel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetPreviousChannelReturnChannel(out ICChannel channel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSource(out ICSource source);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetSource(ICSource source);

        /// <summary>
        /// The struct is passed by ref, so changes the callee makes are visible to the caller after
        /// return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetPlayerDisplayArea(ref IvyPlayerDisplayArea displayArea);
        /// <summary>
        /// The result arrives as a boxed ValueType; callers must cast it to the concrete struct to
        /// read its fields.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetPlayerDisplayArea(out ValueType displayArea);
	
        [return: MarshalAs(UnmanagedType.U1)]
        bool EnforceAKE();
    }
}
