/*
 * Declares three mode values, with UNKNOWN last at value two.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum TVCommnModeInfo
    {
	TVCOMMN_MODE_WIDGET,
	TVCOMMN_MODE_BROWSER,
	TVCOMMN_MODE_UNKNOWN,
    }
}
