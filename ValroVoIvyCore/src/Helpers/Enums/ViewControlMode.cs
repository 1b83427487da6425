/*
 * Declares view control modes; None, value zero, is what an unset field holds.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum ViewControlMode
    {
        None,
        CloneView,
        DualView,
    }
}
