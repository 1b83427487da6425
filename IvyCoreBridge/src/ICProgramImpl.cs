/*
 * Wraps one native programme pointer as an ICProgram, so callers read its guide fields through the
 * property indexer; the static Wrap overloads turn native pointers and pointer arrays into
 * wrappers, mapping null to null.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICProgramImpl
    /// </summary>
    internal class ICProgramImpl : ICProgram
    {
        #region Member Variables

        /// <summary>
        /// Native element the wrapper reads its properties from.
        /// </summary>
        internal unsafe global::ICProgram* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICProgramImpl(global::ICProgram* element)
        {
            m_impl = element;
        }

        /// <summary>
        /// Null for a null native element.
        /// </summary>
        internal static unsafe ICProgram Wrap(global::ICProgram* element)
        {
            return element == null ? null : new ICProgramImpl(element);
        }

        /// <summary>
        /// The result has the same length and order as the input, and a null native entry stays a
        /// null entry.
        /// </summary>
        internal static unsafe ICProgram[] Wrap(global::ICProgram*[] elements)
        {
            if (elements == null)
                return null;
            ICProgram[] list = new ICProgram[elements.Length];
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
                // Convert.ToInt32 turns the boxed Property value into its number, and a null
                // argument becomes 0; the native call fills all three slots, and the 0 passed as
                // type is not stored by IvyProperty.
                m_impl->Get(Convert.ToInt32(propertyEnumType), out intValue, out boolValue, out stringValue);
                return new IvyProperty(intValue, boolValue, 0, stringValue);
            }
        }
        #endregion
    }
}
