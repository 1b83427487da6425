/*
 * Declares the lifecycle of a view, from stopped through starting or restarting to started, failed
 * or web.
 */
namespace ValroVo.IvyCore.Managers
{
    public enum ViewState
    {
        Stoped,
        Starting,
        Restarting,
        Started,
        Faild,
        Web,
    }
}
