/*
 * Declares single-line or multi-line keyboard style; SingleLine, value zero, is the default.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum KeyboardStyle
    {
        SingleLine,
        MultiLine,
    }
}
