/*
 * Declares timer and recording kinds plus result states, with explicit values zero to five.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum RecordType
    {	    
	TIMER_VIEWING = 0,
	TIMER_RECORDING = 1,
	SERIES_RECORDING = 2,
	ACTIVE=3,
	FAIL=4,
	RECORDING_COMPLETE=5,
    }
}
