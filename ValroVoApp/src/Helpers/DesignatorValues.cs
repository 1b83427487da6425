/*
 * AM or PM designator values; Undefined is 0, so an unset field reads as Undefined.
 */
namespace ValroVo.App.Helpers
{
    public enum DesignatorValues
    {
        Undefined,
        AM,
        PM
    }
}
