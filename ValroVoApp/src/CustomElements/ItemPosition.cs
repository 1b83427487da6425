/*
 * Five positions an item can take; First is 0 and None is 4.
 */
namespace ValroVo.App.CustomElements
{
    public enum ItemPosition
    {
        First,
        Last,
        Center,
        Single,
        None
    }
}
