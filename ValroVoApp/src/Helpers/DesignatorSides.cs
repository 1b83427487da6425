/*
 * Which side a designator sits on; None is 0, the default value.
 */
namespace ValroVo.App.Helpers
{
    public enum DesignatorSides
    {
        None,
        LeftSide,
        RightSide
    }
}
