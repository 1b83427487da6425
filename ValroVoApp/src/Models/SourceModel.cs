/*
 * Presents one input source. Type, name type, id, device name, connection flag and capability
 * flags read and write through a wrapped SourceInfo, with a notification each. When IsMbrSource is
 * set, a linked MBRDeviceModel supplies the display name. FullName chooses between that device
 * text, a fixed label for DLNA and the source type's name.
 */
using System;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class SourceModel : BaseModel
    {
        private SourceInfo sourceInfo;
        /// <summary>
        /// Read only by FullName, and only when IsMbrSource is true.
        /// </summary>
        private MBRDeviceModel mbr;
        public SourceModel()
        {
            this.IsMbrSource = false;
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no notification and bindings on FullName
        /// are not refreshed by it.
        /// </summary>
        public bool IsMbrSource { get; set; }

        public SourceInfo SourceInfo {
            get { return sourceInfo; }
            // Replacing the info announces only SourceInfo, not Type, FullName or the other
            // properties that go through it.
            set
            {
                sourceInfo = value;
                this.RisePropertyChanged("SourceInfo");
            }
        }

        public SourceType Type
        {
            get { return sourceInfo.Type; }
            set
            {
                sourceInfo.Type = value;
                this.RisePropertyChanged("Type");
            }
        }

        public SourceNameType NameType
        {
            get { return sourceInfo.NameType; }
            set
            {
                sourceInfo.NameType = value;
                this.RisePropertyChanged("NameType");
            }
        }

        public string Id
        {
            get { return sourceInfo.Id; }
            set
            {
                sourceInfo.Id = value;
                this.RisePropertyChanged("Id");
            }
        }

        public string DeviceName
        {
            get { return sourceInfo.DeviceName; }
            set
            {
                sourceInfo.DeviceName = value;
                this.RisePropertyChanged("DeviceName");
            }
        }

        public bool Connected
        {
            get { return sourceInfo.Connected; }
            set
            {
                sourceInfo.Connected = value;
                this.RisePropertyChanged("Connected");
            }
        }

        public bool SupportTVView
        {
            get { return sourceInfo.SupportTVView; }
            set
            {
                sourceInfo.SupportTVView = value;
                this.RisePropertyChanged("SupportTVView");
            }
        }

        public SourceDeviceCategory DeviceCategory
        {
            get { return sourceInfo.DeviceCategory; }
            set
            {
                sourceInfo.DeviceCategory = value;
                this.RisePropertyChanged("DeviceCategory");
            }
        }

        public string FullName
        {
            get
            {
                // With IsMbrSource true, Mbr must be assigned first: mbr is null until then, and
                // reading BrandName on it throws.
                if (IsMbrSource)
                {
                    // A brand equal to "" gives the device type alone. Any other brand, null
                    // included, takes this branch and gives the type, " / " and the brand.
                    if (mbr.BrandName != "")
                    {
                        return string.Format("{0} / {1}", mbr.DeviceType.ToString(), mbr.BrandName);
                    }
                    else return string.Format("{0}", mbr.DeviceType.ToString());
                }
                else if(Type == SourceType.DLNA)
                {
                    // DLNA sources get this fixed label whatever their device name is.
                    return "Ext.";
                }
                else
                {
                    // Formatting the enum value gives its member name, or the number for a value
                    // the enum does not define.
                    return string.Format("{0}", Type);
                }
            }
        }

        public MBRDeviceModel Mbr {
            get { return mbr; }
            set
            {
                // Announces only Mbr, so a binding on FullName shows the new device only when it
                // reads again.
                mbr = value;
                this.RisePropertyChanged("Mbr");
            }
        }
    }
}
