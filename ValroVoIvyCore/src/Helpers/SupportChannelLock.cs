/*
 * Declares channel lock support as yes, no, or a time-based mode.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum SupportChannelLock
    {
	LOCKMODE_YES,
	LOCKMODE_NO,
	LOCKMODE_TIME,
    }
}
