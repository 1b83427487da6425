using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICProgramList : ICElementList<ICProgram>
    {
        /// <summary>
        /// Filters programs by a keyword; the result comes back through the out array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetFilteredPrograms(String keyword, out ICProgram[] outElements);
    }
}
