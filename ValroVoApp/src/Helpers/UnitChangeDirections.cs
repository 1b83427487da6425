/*
 * Step direction for changing a unit value; Undefined is 0, the default.
 */
namespace ValroVo.App.Helpers
{
    public enum UnitChangeDirections
    {
        Undefined,
        PlusOne,
        MinusOne
    }
}
