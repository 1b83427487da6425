/*
 * Source element keyed by its own Property enum. Its enums describe source type, attached device
 * category, favorite folder bits, clone-view other modes and source names. Several of these enums
 * rely on implicit sequential values, so their numbers depend on member order.
 */
using System.Reflection;

namespace IvyCoreBridge
{
    [DefaultMember("Item")]
    public interface ICSource : ICElement
    {
        /// <summary>
        /// Counts up from PROP_NULL = 0: SOURCE_TYPE_ENUM is 1, SOURCE_FOLDER_ENUM is 9 and
        /// SOURCE_SUPPORT_TVVIEW_BOOL is 15.
        /// </summary>
        new public enum Property
        {
            PROP_NULL = (int)ICElement.Property.PROP_NULL,
            SOURCE_TYPE_ENUM,
            SOURCE_NAME_TYPE_ENUM,
            SOURCE_CONNECTED_BOOL,
            SOURCE_EDITABLE_BOOL,
            SOURCE_ID_STR,
            SOURCE_DEVICE_NAME_STR,
            SOURCE_DEVICE_CATEGORY_ENUM,
            SOURCE_FAVORITE_BOOL,
            SOURCE_FOLDER_ENUM,
            SOURCE_FOLDER_ONE_ORDER,
            SOURCE_FOLDER_TWO_ORDER,
            SOURCE_FOLDER_THREE_ORDER,
            SOURCE_FOLDER_FOUR_ORDER,
            SOURCE_FOLDER_FIVE_ORDER,
            SOURCE_SUPPORT_TVVIEW_BOOL,
        };
       
        
        /// <summary>
        /// No member has an explicit value, so TV is 0, HDMI is 16, HDMI1 is 17 and UNKNOWN_SOURCE
        /// is 46. Inserting a member shifts every later value. MAX is 45, so it sits before
        /// UNKNOWN_SOURCE rather than at the end.
        /// </summary>
        public enum SourceType
        {
            TV,

            AV,
            AV1,
            AV2,
            AV3,

            SVIDEO,
            SVIDEO1,
            SVIDEO2,
            SVIDEO3,
            SVIDEO4,

            COMPONENT,
            COMPONENT1,
            COMPONENT2,
            COMPONENT3,
            COMPONENT4,

            PC,

            HDMI,
            HDMI1,
            HDMI2,
            HDMI3,
            HDMI4,

            HDMI_DVI,
            HDMI1_DVI,
            HDMI2_DVI,
            HDMI3_DVI,
            HDMI4_DVI,

            SCART,
            SCART1,
            SCART2,
            SCART3,
            SCART4,

            DVI,

            DISPLAY_PORT1,
            DISPLAY_PORT2,

            IPTV,
            BLUETOOTH,
            HDMI_CEC,

            USB,
            PVR,
            PTP,
            HDD,

            VOD,
            DLNA,
            RUI,
            RVU,

            MAX,
            UNKNOWN_SOURCE
        };

        public enum SourceDeviceCategory
        {
            PLAYER_DEVICE = 0,
            AUDIO_DEVICE,
            SATELLITE_DEVICE,
            TV_DEVICE,
        };

        /// <summary>
        /// Same bit values as ICFavorite.FavoriteFolder, but it is a separate type, so moving a
        /// value between them needs a cast.
        /// </summary>
        public enum SourceFavoriteFolder
        {
            FAVORITE_ONE = 0x01,
            FAVORITE_TWO = 0x02,
            FAVORITE_THREE = 0x04,
            FAVORITE_FOUR = 0x08,
            FAVORITE_FIVE = 0x10,
        };

        
        public enum CloneViewOtherModeType
        {
            CLONEVIEW_OTHERMODE_NONE = 0,
            CLONEVIEW_OTHERMODE_BD_DVD = 1,
            CLONEVIEW_OTHERMODE_WISELINK = 2,
            CLONEVIEW_OTHERMODE_RECORDED_CONTENT = 3,
            CLONEVIEW_OTHERMODE_UNKNOWN = 4,
        };
        /// <summary>
        /// Runs from SOURCENAME_NONE = 0 to SOURCENAME_UNKNOWN = 18, with SOURCENAME_TV at 13.
        /// </summary>
        public enum SourceNameType
        {
            SOURCENAME_NONE = 0,
            SOURCENAME_VCR,
            SOURCENAME_DVD,
            SOURCENAME_CABLE_STB,
            SOURCENAME_SATI_STB,
            SOURCENAME_PVR_STB,
            SOURCENAME_AV_RCV,
            SOURCENAME_GAME,
            SOURCENAME_CAM,
            SOURCENAME_PC,
            SOURCENAME_DVI,
            SOURCENAME_DVI_PC,
            SOURCENAME_DVI_DEVICES,

            SOURCENAME_TV,
            SOURCENAME_IPTV,

            SOURCENAME_BLUE_RAY,
            SOURCENAME_HD_DVD,
            SOURCENAME_DMA,
            SOURCENAME_UNKNOWN
        };


    }
}
