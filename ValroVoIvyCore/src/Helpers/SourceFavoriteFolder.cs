/*
 * Gives each of five favorite folders a single bit, from one to sixteen, so folders can be
 * OR-combined into one value.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum SourceFavoriteFolder
    {
	FAVORITE_ONE = (1<<0),
	FAVORITE_TWO = (1<<1),
	FAVORITE_THREE = (1<<2),
	FAVORITE_FOUR = (1<<3),
	FAVORITE_FIVE = (1<<4),
    }
}
