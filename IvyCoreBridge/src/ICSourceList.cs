/*
 * Declares the source list as an element list of ICSource with no members of its own.
 */
namespace IvyCoreBridge
{
    public interface ICSourceList : ICElementList<ICSource>
    {
    }
}
