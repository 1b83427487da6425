/*
 * Declares keyboard input kinds; Normal is zero, so an unset field reads as Normal.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum KeyboardType
    {
        Normal,
        Numeric,
        Password,
    }
}
