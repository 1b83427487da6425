using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Models
{
    /// <summary>
    /// Managed copy of one channel list type reported by the device, used for both supported and
    /// current types.
    /// </summary>
    public class ChannelListTypeInfo
    {
        /// <summary>
        ///   ChannelList Type
        /// </summary>

        /// <summary>
        /// ChannelList Type
        /// </summary>
        public ChannelListSupportType ChListType;

        /// <summary>
        ///   ChannelList Type ID
        /// </summary>

        /// <summary>
        /// ChannelList Type ID
        /// </summary>
        public string ChListTypeID;

        /// <summary>
        ///   ChannelList Type Name
        /// </summary>

        /// <summary>
        /// ChannelList Type Name
        /// </summary>
        public string ChListTypeName;

        /// <summary>
        ///   Favorite Name
        /// </summary>

        /// <summary>
        /// Favorite Name
        /// </summary>
        public string FavoriteName;
    }
}
