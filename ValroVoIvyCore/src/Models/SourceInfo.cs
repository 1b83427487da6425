/*
 * Managed view of one input source, keeping the native source handle that ViewManager passes back
 * to the view control.
 */
using ValroVo.IvyCore;
using ValroVo.IvyCore.Helpers;
using System;
using IvyCoreBridge;

namespace ValroVo.IvyCore.Models
{
    public class SourceInfo
    {
        internal ICSource currentSource;

        public SourceType Type;
        public SourceNameType NameType;
        public bool Connected;
        public bool SupportTVView;
        public String DeviceName;
        public SourceDeviceCategory DeviceCategory;
        public String Id;
    }
}
