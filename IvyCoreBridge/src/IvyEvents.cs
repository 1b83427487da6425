/*
 * An interface used only as a container for event enums: EventsCategory holds the broad event
 * values and the other enums hold detail codes. Every detail enum starts at 1, so 0 names no
 * member. The same small numbers recur across enums: 1 is MAINTV_CHANNEL_CHANGED in TVView but
 * TV_CONNECTED in TVConnection, so a bare code is meaningless without knowing its enum.
 */
namespace IvyCoreBridge
{
    public interface IvyEvents
    {

        public enum ChannelListChangeReason
        {
            CHANNEL_LIST_ANTENNA_CHANGED= 1,
            CHANNEL_LIST_PROPERTY_CHANGED= 2,
            CHANNEL_LIST_UNKNOWN_CHANGED= 3
        };

        /// <summary>
        /// BROWSER_POINTER is 3 and BROWSER_TAB is 4, while in ICDeviceCommonControl.BrowserMode
        /// TAB is 1 and POINTER is 2, so casting one enum to the other lands on the wrong member.
        /// </summary>
        public enum Browser
        {
            BROWSER_ENABLE = 1,
            BROWSER_DISABLE= 2,

            BROWSER_POINTER= 3,
            BROWSER_TAB= 4
        };

        public enum RecordChannelChanged
        {
            RECORD_CHANNEL_ENABLE= 1,
            RECORD_CHANNEL_DISABLE= 2,
            RECORD_CHANNEL_UNKNOWN= 3
        };

        public enum HTSSpeakerLayoutChanged
        {
            HTS_SPEAKER_LAYOUT_SIMPLE= 1,
            HTS_SPEAKER_LAYOUT_MULTI= 2,
            HTS_SPEAKER_LAYOUT_UNKNOWN= 3
        };

        public enum AVOff
        {
            AVOFF_AV_ON = 1,
            AVOFF_AV_OFF= 2,
        };

        /// <summary>
        /// Results come in pairs: each success is odd and its failure is the next even value, so 3
        /// and 4 both concern the main TV channel.
        /// </summary>
        public enum SetActions
        {
            SET_AVOFF_SUCCESS = 1,
            SET_AVOFF_FAILED = 2,
            
            SET_MAINTVCHANNEL_SUCCESS = 3,
            SET_MAINTVCHANNEL_FAILED = 4,
            
            SET_MAINTVEXTERNALSOURCE_SUCCESS = 5,
            SET_MAINTVEXTERNALSOURCE_FAILED = 6
        };

        /// <summary>
        /// The values are consecutive from 19810711 to 19810719, well above every detail code, and
        /// EVENT_IVY_INTERNAL_INVALID_MAX closes the range.
        /// </summary>
        public enum EventsCategory
        {
            EVENT_IVY_PLAYER= 19810711,
            EVENT_IVY_TVVIEW= 19810712,
            EVENT_IVY_TV_CONNECTION= 19810713,
            EVENT_IVY_SET_ACTION_RESULT= 19810714,
            EVENT_IVY_INTERNAL_TVVIEW_EVENT= 19810715,
            EVENT_IVY_INTERNAL_TV_CONNECTION= 19810716,
            EVENT_IVY_ASYNC_FUNCTION_COMPLETE= 19810717,
            EVENT_IVY_RA_EVENT= 19810718,
            EVENT_IVY_INTERNAL_INVALID_MAX= 19810719
        };
        /// <summary>
        /// Every value is set explicitly from 1 to 26 with no gaps, so reordering the lines leaves
        /// the codes unchanged.
        /// </summary>
        public enum TVView
        {
            MAINTV_CHANNEL_CHANGED = 1,
            SECONDTV_CHANNEL_CHANGED = 2,
            CHANNEL_LIST_UPDATED = 3,
            PROGRAM_CHANGED = 4,
            MAINTV_SOURCE_CHANGED = 5,
            SECONDTV_SOURCE_CHANGED = 6,
            SOURCE_LIST_UPDATED = 7,
            SCHEDULE_LIST_UPDATED = 8,
            VIEW_STOPPED_DISCONNECT_SOURCE = 9,
            AVAILABLE_CLONEVIEW = 10,
            RECORD_CHANNEL_CHANGED = 11,
            CLONEVIEW_CHANNEL_CHANGED = 12,
            CLONEVIEW_SOURCE_CHANGED = 13,
            CHANNEL_LIST_TYPE_CHANGED = 14,
            UPDATE_BANNER_INFORMATION = 15,
            HTS_AUDIO_EFFECT_CHANGED = 16,
            HTS_SPEAKER_DISTANCE_CHANGED = 17,
            HTS_SPEAKER_LEVEL_CHANGED = 18,
            BROWSER_CHANGED = 19,
            AV_OFF_CHANGED = 20,
            MBR_DEVICE_LIST_CHANGED = 21,
            VIEW_DISCONNECT_PRIORITY = 22,
            FAVORITE_NAME_CHANGED = 23,
            ACR_CHANNEL_CHANGED = 24,
            ACR_MESSAGE_CHANGED = 25,
            HTS_SPEAKER_LAYOUT_CHANGED = 26
        };

        public enum TVConnection
        {
            TV_CONNECTED = 1,
            TV_DISCONNECTED = 2, // Network disconnected
            TV_ACTION_CACHE_UPDATE = 3,
            TV_POWER_OFF = 4, // Disconnected by power off
            TV_ADDED = 5,
            TV_DELETED = 6 // Disconnected by registry changed on TV
        };

        public enum Player
        {
            PLAY_MEDIA_AUDIO_ONLY = 1,
            PLAY_MEDIA_VIDEO_ONLY = 2,
            PLAY_MEDIA_AUDIO_VIDEO = 3,
            PLAY_MEDIA_INVALID = 4,
            PLAY_MEDIA_ERROR = 5,
            PLAY_RESOLUTION_CHANGED = 6,
            PLAY_AUDIO_SAMPLING_RATE_CHANGED = 7,
            PLAY_PMT_INFO_CHANGED = 8,
            PLAY_VIEW_BITRATE_CHANGED = 9,
            PLAY_GENERAL_ERROR = 10,
            PLAY_UNKNOWN = 11
        };


        /// <summary>
        /// Numbered separately from Player, so for example INVALID_LOCKED and PLAY_MEDIA_VIDEO_ONLY
        /// share the value 2.
        /// </summary>
        public enum Player_Invalid
        {
            INVALID_NO_SIGNAL = 1,
            INVALID_LOCKED = 2,
            INVALID_SERVICE_NOT_AVAILABLE = 3,
            INVALID_3D_NOT_AVAILABLE = 4,
            INVALID_SCRAMBLED_CHANNEL = 5,
            INVALID_DATA_SERVICE = 6,
            INVALID_CHECK_CABLE = 7,
            INVALID_ADULT_SCENE_BLOCK = 8,
            INVALID_PARENTAL_LOCK = 9,
            INVALID_NOT_AVAILABLE = 10
        };

        /// <summary>
        /// MAX_IVY_RA_EVENTS is 2, one more than the only real event, REQUEST_TO_DISCONNECT.
        /// </summary>
        public enum RA
        {
            REQUEST_TO_DISCONNECT = 1,
            MAX_IVY_RA_EVENTS = 2
        };

        

    };
}
