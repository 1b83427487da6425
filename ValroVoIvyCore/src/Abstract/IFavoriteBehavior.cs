/*
 * Declares one query that returns the device's favorite entries as a list.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using System.Collections.Generic;


namespace ValroVo.IvyCore.Abstract
{
    public interface IFavoriteBehavior
    {
        List<FavoriteInfo> GetFavoriteList();

    }
}
