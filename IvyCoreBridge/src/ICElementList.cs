/*
 * Generic list contract: GetList takes the properties to fetch and returns the elements through an
 * out array.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICElementList<T>
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetList(IvyProperty[] getProperties, out T[] outElements);
    }
}
