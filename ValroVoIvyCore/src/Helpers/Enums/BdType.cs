/*
 * Declares four device kinds, the last of which marks that support is absent.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum BdType
    {
	BDP,
	BDP_HTS,
	BD_PVR,
	BD_NOSupport,
    }
}
