/*
 * Adapts a native channel list to ICChannelList. Channels coming from native calls are wrapped
 * through ICChannelImpl.Wrap, and channels going to native calls are unwrapped by Pointer into
 * their native pointers. List types are built on the managed side from the native support-type
 * enum by ToListType.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICChannelListImpl
    /// </summary>
    internal class ICChannelListImpl : ICChannelList
    {
        #region Member Variables

        /// <summary>
        /// Native object the wrapper forwards to; it is received through the constructor.
        /// </summary>
        private unsafe global::ICChannelList* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICChannelListImpl(global::ICChannelList* channels)
        {
            m_impl = channels;
        }
        #endregion
        #region ICChannelList Members

        /// <summary>
        /// getProperties is not used; success means the native side returned an array, which may be
        /// empty.
        /// </summary>
        public unsafe bool GetList(IvyProperty[] getProperties, out ICChannel[] outElements)
        {
            outElements = ICChannelImpl.Wrap(m_impl->GetList());
            return outElements != null;
        }

        /// <summary>
        /// Both outs are wrapped even when the native result is false. A null native pointer, such
        /// as a tuner that is not recording, gives a null channel.
        /// </summary>
        public unsafe bool GetRecordChannel(out ICChannel firstChannel, out ICChannel secondChannel)
        {
            global::ICChannel* first;
            global::ICChannel* second;
            bool result = m_impl->GetRecordChannels(out first, out second);
            firstChannel = ICChannelImpl.Wrap(first);
            secondChannel = ICChannelImpl.Wrap(second);
            return result;
        }

        public unsafe bool StartInstantRecording(ICChannel channel)
        {
            // A null channel is passed to the native side as a null pointer.
            return m_impl->StartInstantRecording(Pointer(channel));
        }

        public unsafe bool SetRecordDuration(ICChannel channel, String duration)
        {
            return m_impl->SetRecordDuration(Pointer(channel), duration);
        }

        public unsafe bool StopRecord(ICChannel channel)
        {
            return m_impl->StopRecord(Pointer(channel));
        }

        /// <summary>
        /// When the native side returns null, types is null and the result is false. An empty
        /// native array gives an empty types array and true.
        /// </summary>
        public unsafe bool GetSupportChannelListType(out ICChannelList.ChannelListType[] types)
        {
            ICChannel.ChannelListSupportType[] supported = m_impl->GetSupportTypes();
            types = null;
            if (supported == null)
                return false;
            types = new ICChannelList.ChannelListType[supported.Length];
            for (int i = 0; i < supported.Length; i++)
                types[i] = ToListType(supported[i]);
            return true;
        }

        public unsafe bool GetCurrentMainTVChannelListType(out ICChannelList.ChannelListType type)
        {
            // Always true, because a single enum value is always available to convert.
            type = ToListType(m_impl->GetCurrentType());
            return true;
        }

        public unsafe bool SetAntennaMode(ICChannel.AntennaMode mode)
        {
            return m_impl->SetAntennaMode(mode);
        }

        public unsafe bool GetAntennaMode(ref ICChannel.AntennaMode mode)
        {
            return m_impl->GetAntennaMode(ref mode);
        }
        #endregion

        /// <summary>
        /// Only channels created by ICChannelImpl can be unwrapped; any other ICChannel
        /// implementation makes the cast throw InvalidCastException.
        /// </summary>
        private static unsafe global::ICChannel* Pointer(ICChannel channel)
        {
            return channel == null ? null : ((ICChannelImpl)channel).m_impl;
        }

        /// <summary>
        /// A list type, named and identified by its support type.
        /// </summary>
        private static ICChannelList.ChannelListType ToListType(ICChannel.ChannelListSupportType type)
        {
            // The id is the enum's numeric value as text and the name is its member name, so a
            // member with value 2 gets id "2". favoriteName_ is always empty here.
            return new ICChannelList.ChannelListType
            {
                chListType_ = type,
                chListTypeID_ = ((int)type).ToString(),
                chListTypeName_ = type.ToString(),
                favoriteName_ = ""
            };
        }
    }
}
