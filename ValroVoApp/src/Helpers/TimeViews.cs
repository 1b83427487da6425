/*
 * Time display styles; Undefined is 0 and stays the value until one is set.
 */
namespace ValroVo.App.Helpers
{
    public enum TimeViews
    {
        Undefined,
        FrenchView,
        EnglishView
    }
}
