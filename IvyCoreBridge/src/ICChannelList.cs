using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICChannelList : ICElementList<ICChannel>
    {
        /// <summary>
        /// Returns the channels being recorded now, one per tuner; a tuner that does not record
        /// gives null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetRecordChannel(out ICChannel firstChannel, out ICChannel secondChannel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StartInstantRecording(ICChannel channel);

        /// <summary>
        /// The duration is a number of minutes, as a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetRecordDuration(ICChannel channel, String duration);

        [return: MarshalAs(UnmanagedType.U1)]
        bool StopRecord(ICChannel channel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSupportChannelListType(out ChannelListType[] types);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentMainTVChannelListType(out ChannelListType type);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetAntennaMode(ICChannel.AntennaMode mode);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetAntennaMode(ref ICChannel.AntennaMode mode);

        /// <summary>
        /// One channel list the TV offers: its type, its id and name, and for a favourite list
        /// the name the user gave it.
        /// </summary>
        public class ChannelListType
        {
            public ICChannel.ChannelListSupportType chListType_;
            public String chListTypeID_;
            public String chListTypeName_;
            public String favoriteName_;
        };
    }
}
