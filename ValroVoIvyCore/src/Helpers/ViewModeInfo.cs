/*
 * Declares seven view modes, numbered zero to six, with NO_VIEW at five and UNKNOWN at six.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum ViewModeInfo
    {
	VIEWMODE_CLONE_VIEW,
	VIEWMODE_SECOND_TV_VIEW,
	VIEWMODE_EXTERNAL_SOURCE_VIEW,
	VIEWMODE_YOUTUBE_TVCOMMN_BROWSER,
	VIEWMODE_FORCED_SECOND_TV_VIEW,
	VIEWMODE_NO_VIEW,
	VIEWMODE_UNKNOWN,
    }
}
