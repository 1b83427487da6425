/*
 * Recording-time choices: Current, User, then 30-minute steps from Min30, which has value 2, up to
 * Min360.
 */
namespace ValroVo.App.Helpers
{
    public enum ChannelRecTime
    {
        Current,
        User,
        Min30,
        Min60,
        Min90,
        Min120,
        Min150,
        Min180,
        Min210,
        Min240,
        Min270,
        Min300,
        Min330,
        Min360
    }
}
