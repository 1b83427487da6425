/*
 * Plain record of one device entry: activity index, brand, id, device type, model number and
 * source type.
 */
using System;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Models
{
    public class MBRDeviceListInfo
    {

        #region properties
        public String ActivityIndex;
        public String BrandName;
        public String ID;
        public MBRDeviceType DeviceType;
        public String ModelNumber;
        public SourceType SourceType;
        #endregion properties
    }
}
