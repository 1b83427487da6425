/*
 * Native side of the favourite list. GetList wraps the native array and succeeds only when one is
 * returned. ReleaseImpl drops the native pointer.
 */
namespace IvyCoreBridge
{
    public partial class ICFavoriteListImpl
    {
        #region ICFavoriteList Members

        public unsafe bool GetList(IvyProperty[] getProperties, out ICFavorite[] outElements)
        {
            outElements = ICFavoriteImpl.Wrap(m_impl->GetList());
            return outElements != null;
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
