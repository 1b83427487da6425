/*
 * Favorite element keyed by its own Property enum, with kind and folder enums and access to its
 * associated channel.
 */
using System.Reflection;

namespace IvyCoreBridge
{
    [DefaultMember("Item")]
    public interface ICFavorite : ICElement
    {
        new public enum Property
        {
            PROP_NULL = (int)ICElement.Property.PROP_NULL,
            FAVORITE_KIND_ENUM,
            FAVORITE_FOLDER_ENUM,
            FAVORITE_FOLDER_ORDER,
        };

        public enum KindType
        {
            FAVORITE_CHANNEL = 0,
            FAVORITE_SOURCE
        };

        /// <summary>
        /// Each folder is a separate bit, so folders combine with bitwise OR: FAVORITE_ONE |
        /// FAVORITE_THREE is 0x05.
        /// </summary>
        public enum FavoriteFolder
        {
            FAVORITE_ONE = 0x01,
            FAVORITE_TWO = 0x02,
            FAVORITE_THREE = 0x04,
            FAVORITE_FOUR = 0x08,
            FAVORITE_FIVE = 0x10,
        };

        ICChannel GetAssociatedChannel();
    }
}
