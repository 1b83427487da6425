/*
 * Wraps a native channel pointer as the managed ICChannel. Property reads and programme queries go
 * straight to the native element, and the Wrap helpers turn native pointers, single or in arrays,
 * into wrappers or null. The m_impl field is internal so other wrappers, such as the channel list
 * and the common control, can turn a channel back into its native pointer before passing it to
 * native calls.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICChannelImpl
    /// </summary>
    internal class ICChannelImpl : ICChannel
    {
        #region Member Variables

        /// <summary>
        /// Native element the wrapper reads its properties from.
        /// </summary>
        internal unsafe global::ICChannel* m_impl;
        #endregion
        #region Construction/Destruction
        internal unsafe ICChannelImpl(global::ICChannel* element)
        {
            m_impl = element;
        }

        /// <summary>
        /// Null for a null native element.
        /// </summary>
        internal static unsafe ICChannel Wrap(global::ICChannel* element)
        {
            return element == null ? null : new ICChannelImpl(element);
        }

        /// <summary>
        /// A null array gives null. Otherwise the result has the same length, and each null native
        /// entry stays null in the same slot.
        /// </summary>
        internal static unsafe ICChannel[] Wrap(global::ICChannel*[] elements)
        {
            if (elements == null)
                return null;
            ICChannel[] list = new ICChannel[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                list[i] = Wrap(elements[i]);
            return list;
        }
        #endregion
        #region ICElement Members

        /// <summary>
        /// The property key can be any value Convert.ToInt32 accepts, usually an enum member. The
        /// native Get fills all three outs, and the caller picks the one that fits the property.
        /// </summary>
        public unsafe IvyProperty this[Object propertyEnumType]
        {
            get
            {
                int intValue;
                bool boolValue;
                String stringValue;
                m_impl->Get(Convert.ToInt32(propertyEnumType), out intValue, out boolValue, out stringValue);
                // The third IvyProperty argument is always 0 here, whatever property is asked for.
                return new IvyProperty(intValue, boolValue, 0, stringValue);
            }
        }
        #endregion
        #region ICChannel Members

        /// <summary>
        /// Succeeds only when the native channel has a current programme; otherwise program is null
        /// and the result is false.
        /// </summary>
        public unsafe bool GetCurrentProgram(out ICProgram program)
        {
            program = ICProgramImpl.Wrap(m_impl->GetCurrentProgram());
            return program != null;
        }

        /// <summary>
        /// The native guide holds every programme in full, so the programme comes back as it is.
        /// </summary>
        public bool GetDetailProgramInfo(ref ICProgram inoutProgram, ref String startTime)
        {
            return inoutProgram != null;
        }

        /// <summary>
        /// getProperties is not used. The result is true even when the native side gives no array
        /// and outProgram is null.
        /// </summary>
        public unsafe bool GetAllPrograms(IvyProperty[] getProperties, out ICProgram[] outProgram)
        {
            outProgram = ICProgramImpl.Wrap(m_impl->GetAllPrograms());
            return true;
        }
        #endregion
    }
}
