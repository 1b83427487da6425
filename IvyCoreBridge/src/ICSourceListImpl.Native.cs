/*
 * Returns the native source list wrapped as ICSource elements, or false when the native list is
 * null; the filter properties are not used.
 */
namespace IvyCoreBridge
{
    internal partial class ICSourceListImpl
    {
        #region ICSourceList Members

        public unsafe bool GetList(IvyProperty[] getProperties, out ICSource[] outElements)
        {
            outElements = ICSourceImpl.Wrap(m_impl->GetList());
            return outElements != null;
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
