/*
 * Declares tuner counts: ONE_TUNER is zero and TWO_TUNER is one.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum TunerType
    {
	ONE_TUNER = 0,
	TWO_TUNER = 1,
    }
}
