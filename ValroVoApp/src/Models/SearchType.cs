/*
 * Kinds of search target passed as the type argument of RequestSearch; Movie is 0.
 */
namespace ValroVo.App.Models
{
    public enum SearchType
    {
        Movie,
        TvShow,
        Person
    }
}
