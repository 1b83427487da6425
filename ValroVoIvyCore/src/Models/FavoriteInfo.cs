/*
 * Pairs a native favorite handle with its kind and folder for managed callers.
 */
using ValroVo.IvyCore.Helpers;
using IvyCoreBridge;

namespace ValroVo.IvyCore.Models
{
    public class FavoriteInfo
    {
        internal ICFavorite currentFavorite;

        #region properties
        public KindType KindType;
        public FavoriteFolder FavoriteFolder;
        #endregion properties
    }
}
