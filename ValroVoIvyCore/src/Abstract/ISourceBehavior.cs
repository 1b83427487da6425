/*
 * Declares the input source list, renaming display names by type, and a list-updated event.
 */
using System.Collections.Generic;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Abstract
{
    public interface ISourceBehavior
    {
        List<SourceInfo> SourceList { get; }

        bool ModifyDisplayName(SourceNameType displayNameType);

        event DeviceEvent SourceListUpdated;
    }
}
