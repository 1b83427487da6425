/*
 * Declares the favourite list as an element list of ICFavorite, with no members of its own.
 */
namespace IvyCoreBridge
{
    public interface ICFavoriteList : ICElementList<ICFavorite>
    {
    }
}
