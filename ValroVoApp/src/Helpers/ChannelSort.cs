/*
 * Channel sort orders; None is 0, so an unset field reads as None.
 */
namespace ValroVo.App.Helpers
{
    public enum ChannelSort
    {
        None,
        Number,
        Name
    }
}
