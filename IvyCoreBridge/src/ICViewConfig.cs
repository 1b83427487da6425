using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// The views the TV can send. The names match the core's ViewModeInfo one for one.
    /// </summary>
    public enum ViewMode
    {
        VIEWMODE_CLONE_VIEW,
        VIEWMODE_SECOND_TV_VIEW,
        VIEWMODE_EXTERNAL_SOURCE_VIEW,
        VIEWMODE_YOUTUBE_TVCOMMN_BROWSER,
        VIEWMODE_FORCED_SECOND_TV_VIEW,
        VIEWMODE_NO_VIEW,
        VIEWMODE_UNKNOWN
    }

    /// <summary>
    /// Why a started view shows no picture; VIEWAUXINFO_OK when it does.
    /// </summary>
    public enum ViewAuxInfo
    {
        VIEWAUXINFO_NO_SIGNAL,
        VIEWAUXINFO_LOCKED,
        VIEWAUXINFO_SERVICE_NOT_AVAILABLE,
        VIEWAUXINFO_3D_NOT_AVAILABLE,
        VIEWAUXINFO_SCRAMBLED_CHANNEL,
        VIEWAUXINFO_DATA_SERVICE,
        VIEWAUXINFO_CHECK_CABLE,
        VIEWAUXINFO_ADULT_SCENE_BLOCK,
        VIEWAUXINFO_PARENTAL_LOCK,
        VIEWAUXINFO_NOT_AVAILABLE,
        VIEWAUXINFO_OK
    }

    public enum TVCommnMode
    {
        TVCOMMN_MODE_WIDGET,
        TVCOMMN_MODE_BROWSER,
        TVCOMMN_MODE_UNKNOWN
    }

    /// <summary>
    /// What a view shows: the channel or source, its list type, and how the view is sent.
    /// </summary>
    public class ICViewConfig
    {
        public ICChannel channelPtr;
        public ICChannel.ChannelListSupportType chListType;
        public String chListTypeID;
        public ICSource.CloneViewOtherModeType cloneViewOtherModeType;
        public DRMType drmType;
        public ForceViewType forceView;
        public String programTitle;
        public ICSource sourcePtr;
        public ViewAuxInfo viewAuxInfo;
        public ViewMode viewMode;
        public String viewURL;
    }
}
