/*
 * Declares layout kinds; Unknown is value two, not the default zero.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum HtsLayout
    {
        Simple,
        Normal,
        Unknown,
    }
}
