/*
 * Declares four source device categories with fixed values zero to three.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum SourceDeviceCategory
    {
	PLAYER_DEVICE = 0,
	AUDIO_DEVICE = 1,
	SATELLITE_DEVICE = 2,
	TV_DEVICE = 3,
    }
}
