/*
 * Wraps a native favourite pointer as the managed ICFavorite. Property reads go to the native
 * element, and the favourite's associated channel is wrapped through ICChannelImpl. The static
 * Wrap helpers map null pointers to null.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICFavoriteImpl
    /// </summary>
    internal class ICFavoriteImpl : ICFavorite
    {
        #region Member Variables

        /// <summary>
        /// Native element the wrapper reads its properties from.
        /// </summary>
        internal unsafe global::ICFavorite* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICFavoriteImpl(global::ICFavorite* element)
        {
            m_impl = element;
        }

        /// <summary>
        /// Null for a null native element.
        /// </summary>
        internal static unsafe ICFavorite Wrap(global::ICFavorite* element)
        {
            return element == null ? null : new ICFavoriteImpl(element);
        }

        /// <summary>
        /// A null array gives null; otherwise the result has the same length, with null entries
        /// kept in place.
        /// </summary>
        internal static unsafe ICFavorite[] Wrap(global::ICFavorite*[] elements)
        {
            if (elements == null)
                return null;
            ICFavorite[] list = new ICFavorite[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                list[i] = Wrap(elements[i]);
            return list;
        }
        #endregion
        #region ICElement Members

        /// <summary>
        /// The key is converted to an int and the native Get fills the int, bool and string outs.
        /// The third IvyProperty value is always 0.
        /// </summary>
        public unsafe IvyProperty this[Object propertyEnumType]
        {
            get
            {
                int intValue;
                bool boolValue;
                String stringValue;
                m_impl->Get(Convert.ToInt32(propertyEnumType), out intValue, out boolValue, out stringValue);
                return new IvyProperty(intValue, boolValue, 0, stringValue);
            }
        }
        #endregion
        #region ICFavorite Members

        /// <summary>
        /// Returns null when the native favourite has no associated channel, because
        /// ICChannelImpl.Wrap maps a null pointer to null.
        /// </summary>
        public unsafe ICChannel GetAssociatedChannel()
        {
            return ICChannelImpl.Wrap(m_impl->GetAssociatedChannel());
        }
        #endregion
    }
}
