/*
 * Wraps one channel list type for a picklist and turns it into a localized label. Setting
 * ChListType raises its own notification, and ChListTypeName is worked out again on each read by a
 * switch over the type.
 */
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class ChannelTypeModel : BaseModel
    {
        /// <summary>
        /// Holds the enum's zero value until it is set.
        /// </summary>
        private ChannelListSupportType chListType;
        public ChannelTypeModel()
        {

        }

        public ChannelListSupportType ChListType
        {
            get { return chListType; }
            // Only "ChListType" is announced, so a binding on ChListTypeName shows the new label
            // only when it reads the property again.
            set
            {
                chListType = value;
                this.RisePropertyChanged("ChListType");
            }
        }

        #region picklist name need converter
        /// <summary>
        /// Maps each list type to a resource string.
        /// </summary>
        public string ChListTypeName
        {
            get
            {
                // Each case fetches its resource string at read time, so the label follows the
                // resources' culture at that moment. The names do not always match:
                // CHLIST_SEARCHED maps to the FOUND text, and the favorites entries use the
                // TV-prefixed resources.
                switch (chListType)
                {
                    case ChannelListSupportType.CHLIST_ADDED:
                        return Properties.Resources.COM_SID_ADDED;
                    case ChannelListSupportType.CHLIST_TV:
                        return Properties.Resources.COM_SID_TV;
                    case ChannelListSupportType.CHLIST_RADIO:
                        return Properties.Resources.COM_SID_RADIO;
                    case ChannelListSupportType.CHLIST_DATA_OTHER:
                        return Properties.Resources.COM_SID_DATA_OTHER;
                    case ChannelListSupportType.CHLIST_SCRAMBLED:
                        return Properties.Resources.COM_SID_SCRAMBLED;
                    case ChannelListSupportType.CHLIST_SEARCHED:
                        return Properties.Resources.COM_SID_FOUND;
                    case ChannelListSupportType.CHLIST_FAVORITE:
                        return Properties.Resources.COM_TV_SID_FAVORITES;
                    case ChannelListSupportType.CHLIST_FAVORITE_ONE:
                        return Properties.Resources.COM_TV_SID_FAVORITES_1;
                    case ChannelListSupportType.CHLIST_FAVORITE_TWO:
                        return Properties.Resources.COM_TV_SID_FAVORITES_2;
                    case ChannelListSupportType.CHLIST_FAVORITE_THREE:
                        return Properties.Resources.COM_TV_SID_FAVORITES_3;
                    case ChannelListSupportType.CHLIST_FAVORITE_FOUR:
                        return Properties.Resources.COM_TV_SID_FAVORITES_4;
                    case ChannelListSupportType.CHLIST_FREE:
                        return Properties.Resources.COM_SID_FREE;
                    case ChannelListSupportType.CHLIST_ANALOG:
                        return Properties.Resources.COM_SID_ANALOG;
                    case ChannelListSupportType.CHLIST_SATELLITE:
                        return Properties.Resources.COM_SID_SATELLITE;
                    case ChannelListSupportType.CHLIST_ASTRA_HDPLUS:
                        return Properties.Resources.COM_SID_ASTRA_HD_PLUS;
                    case ChannelListSupportType.CHLIST_FAVORITE_FIVE:
                        return Properties.Resources.COM_TV_SID_FAVORITES_5;
                    case ChannelListSupportType.CHLIST_ALL:
                        return Properties.Resources.COM_SID_ALL;
                    // Any type not listed here falls through to an empty label and does not throw.
                    default:
                        break;
                }
                
                return "";
            }
        }
        #endregion picklist name need converter
    }
}
