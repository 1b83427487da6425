/*
 * Managed form of a view configuration. ViewManager reads its viewMode, sourcePtr and channelPtr
 * to decide how to start a view and converts it back to native form.
 */
using System;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Models
{
    public class ViewConfigInfo
    {
        public ChannelInfo channelPtr;
        public ChannelListSupportType chListType;
        public String chListTypeID;
        public CloneViewOtherModeType cloneViewOtherModeType;
        public DRMTypeInfo drmType;
        public ForceViewTypeInfo forceView;
        public String programTitle;
        public SourceInfo sourcePtr;
        public ViewAuxInfoInfo viewAuxInfo;
        public ViewModeInfo viewMode;
        public string viewURL;
    }
}
