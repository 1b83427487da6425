/*
 * Wraps one native source pointer as an ICSource whose properties are read through the indexer on
 * each access; the Wrap overloads build wrappers for single pointers and for arrays, giving null
 * for null input.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICSourceImpl
    /// </summary>
    internal class ICSourceImpl : ICSource
    {
        #region Member Variables

        /// <summary>
        /// Native element the wrapper reads its properties from.
        /// </summary>
        internal unsafe global::ICSource* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICSourceImpl(global::ICSource* element)
        {
            m_impl = element;
        }

        /// <summary>
        /// Null for a null native element.
        /// </summary>
        internal static unsafe ICSource Wrap(global::ICSource* element)
        {
            return element == null ? null : new ICSourceImpl(element);
        }

        /// <summary>
        /// Keeps length and order, and a null native entry becomes a null element.
        /// </summary>
        internal static unsafe ICSource[] Wrap(global::ICSource*[] elements)
        {
            if (elements == null)
                return null;
            ICSource[] list = new ICSource[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                list[i] = Wrap(elements[i]);
            return list;
        }
        #endregion
        #region ICElement Members

        public unsafe IvyProperty this[Object propertyEnumType]
        {
            get
            {
                int intValue;
                bool boolValue;
                String stringValue;
                // The boxed property enum is converted to its number for the native call; the type
                // passed to IvyProperty is 0 and is not stored.
                m_impl->Get(Convert.ToInt32(propertyEnumType), out intValue, out boolValue, out stringValue);
                return new IvyProperty(intValue, boolValue, 0, stringValue);
            }
        }
        #endregion
    }
}
