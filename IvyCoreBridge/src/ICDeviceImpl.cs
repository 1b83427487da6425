/*
 * Wraps a native device pointer as the managed ICDevice. Its only member is the property indexer,
 * which reads from the native element. The static Wrap helpers map native pointers and arrays to
 * wrappers and keep nulls as null.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICDeviceImpl
    /// </summary>
    internal class ICDeviceImpl : ICDevice
    {
        #region Member Variables

        /// <summary>
        /// Native element the wrapper reads its properties from.
        /// </summary>
        internal unsafe global::ICDevice* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICDeviceImpl(global::ICDevice* element)
        {
            m_impl = element;
        }

        /// <summary>
        /// Null for a null native element.
        /// </summary>
        internal static unsafe ICDevice Wrap(global::ICDevice* element)
        {
            return element == null ? null : new ICDeviceImpl(element);
        }

        /// <summary>
        /// A null array gives null; otherwise each slot is wrapped in place, so null native entries
        /// stay null.
        /// </summary>
        internal static unsafe ICDevice[] Wrap(global::ICDevice*[] elements)
        {
            if (elements == null)
                return null;
            ICDevice[] list = new ICDevice[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                list[i] = Wrap(elements[i]);
            return list;
        }
        #endregion
        #region ICElement Members

        /// <summary>
        /// The key is turned into an int with Convert.ToInt32 and the native Get fills an int, a
        /// bool and a string. IvyProperty receives 0 as its third value.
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
    }
}
