/*
 * Declares a device interface extending ICElement that holds only enums: channel-number edit
 * modes, channel-info and lock support levels, tuner count, and device property keys numbered 0 to
 * 6.
 */
using System.Reflection;
using System.Timers;

namespace IvyCoreBridge
{
    [DefaultMember("Item")]
    public interface ICDevice : ICElement
    {
        #region Enums
        /// <summary>
        /// EDIT_NO_NONE is 0 and every other member is one bit from 1 to 8, so edit modes can be
        /// OR'ed.
        /// </summary>
        public enum EditChannelNoType
        {
            EDIT_NO_NONE = 0,
            DIGITAL_SWAP = 1,
            DIGITAL_INSERT = 2,
            ANALOG_INSERT = 4,
            CHANNEL_COPY = 8
        }

        public enum PossibleChannelInfo
        {
            CH_INFO_YES = 0,
            CH_INFO_NO = 1,
            CH_INFO_DTV_ONLY = 2
        }

        public enum Property
        {
            PROP_NULL = 0,
            TV_NAME,
            TV_MAC_ADDRESS,
            TV_IP_ADDRESS,
            TV_UPNP_DEVICE_ID,
            TUNER_TYPE_ENUM,
            PVR_SUPPORT_BOOL
        }

        public enum SupportChannelLock
        {
            LOCKMODE_YES = 0,
            LOCKMODE_NO = 1,
            LOCKMODE_TIME = 2
        }

        public enum TunerType
        {
            ONE_TUNER = 0,
            TWO_TUNER = 1
        }
        #endregion
    }
}
