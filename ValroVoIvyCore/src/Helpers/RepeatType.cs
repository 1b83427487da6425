/*
 * Declares repeat choices with fixed values zero to four; ONCE is zero.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum RepeatType
    {
	ONCE = 0,
	EVERYDAY = 1,
	MONFRI = 2,
	SATSUN = 3,
	MANUAL = 4,
    }
}
