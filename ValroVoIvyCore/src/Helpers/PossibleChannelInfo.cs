/*
 * Declares three channel info answers: yes, no, or only for DTV.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum PossibleChannelInfo
    {
	CH_INFO_YES,
	CH_INFO_NO,
	CH_INFO_DTV_ONLY
    }
}
