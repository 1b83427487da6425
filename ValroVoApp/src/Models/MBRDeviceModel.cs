/*
 * Binds one device entry held in a wrapped MBRDeviceListInfo. Brand, type, model and source read
 * and write through that info and each raises a notification, while Id and FullName are read-only
 * views built from it.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;

namespace ValroVo.App.Models
{
    public class MBRDeviceModel : BaseModel
    {
        private MBRDeviceListInfo mBRDeviceInfo;

        /// <summary>
        /// Replacing the info raises only this notification, so bindings to BrandName, DeviceType
        /// and the other properties are not told.
        /// </summary>
        public MBRDeviceListInfo MBRDeviceInfo {
            get { return mBRDeviceInfo; }
            set
            {
                mBRDeviceInfo = value;
                this.RisePropertyChanged("MBRDeviceInfo");
            }
        }

        public string BrandName
        {
            get { return mBRDeviceInfo.BrandName; }
            set
            {
                mBRDeviceInfo.BrandName = value;
                this.RisePropertyChanged("BrandName");
            }
        }
        public MBRDeviceType DeviceType
        {
            get { return mBRDeviceInfo.DeviceType; }
            set
            {
                mBRDeviceInfo.DeviceType = value;
                this.RisePropertyChanged("DeviceType");
            }
        }
        public string ModelNumber
        {
            get { return mBRDeviceInfo.ModelNumber; }
            set
            {
                mBRDeviceInfo.ModelNumber = value;
                this.RisePropertyChanged("ModelNumber");
            }
        }
        public SourceType SourceType
        {
            get { return mBRDeviceInfo.SourceType; }
            set
            {
                mBRDeviceInfo.SourceType = value;
                this.RisePropertyChanged("SourceType");
            }
        }

        public string Id
        {
            // Read-only here, so an Id changes only when a different info is assigned.
            get { return mBRDeviceInfo.ID; }
        }

        public string FullName
        {
            // Gives the type's text, then " / ", then the brand. Nothing announces FullName when
            // either part changes, and SourceModel builds similar text by itself from its Mbr.
            get { return string.Format("{0} / {1}", DeviceType.ToString(), BrandName); }
        }

    }
}
