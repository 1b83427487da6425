/*
 * Fetches programme guide lists from the native list and wraps each native entry as an ICProgram;
 * a null native result makes the call return false.
 */
using System;

namespace IvyCoreBridge
{
    public partial class ICProgramListImpl
    {
        #region ICProgramList Members

        public unsafe bool GetList(IvyProperty[] getProperties, out ICProgram[] outElements)
        {
            outElements = ICProgramImpl.Wrap(m_impl->GetList(""));
            return outElements != null;
        }

        public unsafe bool GetFilteredPrograms(String keyword, out ICProgram[] outElements)
        {
            // A null keyword is sent as the same empty string that GetList uses.
            outElements = ICProgramImpl.Wrap(m_impl->GetList(keyword ?? ""));
            return outElements != null;
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
