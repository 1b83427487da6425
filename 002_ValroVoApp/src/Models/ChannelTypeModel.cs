using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    /// <summary>
    /// Holds one channel-list category and gives it a localized label for pickers.
    /// </summary>
    public class ChannelTypeModel : BaseModel
    {
        private ChannelListSupportType chListType;
        public ChannelTypeModel()
        {

        }

        public ChannelListSupportType ChListType
        {
            get { return chListType; }
            set
            {
                // Setting this raises only "ChListType". ChListTypeName is derived from it, so a
                // binding to the name is not refreshed.
                chListType = value;
                this.RisePropertyChanged("ChListType");
            }
        }

        #region picklist name need converter
        /// <summary>
        /// Maps each list type to a resource string. The CABLE type shows the "added" label, not a
        /// cable label.
        /// </summary>
        public string ChListTypeName
        {
            get
            {
                // A type with no case here falls through to the empty string below, so any new
                // enum member needs its own case to get a label.
                switch (chListType)
                {
                    case ChannelListSupportType.CH_LIST_TYPE_CABLE:
                        return Properties.Resources.COM_SID_ADDED;
                    case ChannelListSupportType.CH_LIST_TYPE_DTV:
                        return Properties.Resources.COM_SID_TV;
                    case ChannelListSupportType.CH_LIST_TYPE_RADIO:
                        return Properties.Resources.COM_SID_RADIO;
                    case ChannelListSupportType.CH_LIST_TYPE_DATA:
                        return Properties.Resources.COM_SID_DATA_OTHER;
                    case ChannelListSupportType.CH_LIST_TYPE_ENCRYPTED:
                        return Properties.Resources.COM_SID_SCRAMBLED;
                    case ChannelListSupportType.CH_LIST_TYPE_SEARCH:
                        return Properties.Resources.COM_SID_FOUND;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE:
                        return Properties.Resources.COM_TV_SID_FAVORITES;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE_1:
                        return Properties.Resources.COM_TV_SID_FAVORITES_1;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE_2:
                        return Properties.Resources.COM_TV_SID_FAVORITES_2;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE_3:
                        return Properties.Resources.COM_TV_SID_FAVORITES_3;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE_4:
                        return Properties.Resources.COM_TV_SID_FAVORITES_4;
                    case ChannelListSupportType.CH_LIST_TYPE_FREE:
                        return Properties.Resources.COM_SID_FREE;
                    case ChannelListSupportType.CH_LIST_TYPE_ANALOG:
                        return Properties.Resources.COM_SID_ANALOG;
                    case ChannelListSupportType.CH_LIST_TYPE_SATELLITE:
                        return Properties.Resources.COM_SID_SATELLITE;
                    case ChannelListSupportType.CH_LIST_TYPE_ASTRAHD:
                        return Properties.Resources.COM_SID_ASTRA_HD_PLUS;
                    case ChannelListSupportType.CH_LIST_TYPE_FAVORITE_5:
                        return Properties.Resources.COM_TV_SID_FAVORITES_5;
                    case ChannelListSupportType.CH_LIST_TYPE_ALL:
                        return Properties.Resources.COM_SID_ALL;
                    default:
                        break;
                }
                
                return "";
            }
        }
        #endregion picklist name need converter
    }
}
