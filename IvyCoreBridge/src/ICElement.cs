/*
 * Base for elements read by property key; derived interfaces restart Property numbering from
 * PROP_NULL.
 */
using System;

namespace IvyCoreBridge
{
    public interface ICElement
    {
        public enum Property { PROP_NULL = 0 };
        /// <summary>
        /// The key is typed Object, so any enum, such as ICSource.Property, can be passed.
        /// </summary>
        IvyProperty this[Object propertyEnumType] { get;}
    }
}
