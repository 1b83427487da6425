/*
 * Sets a static flag once, on first use of the type: true when an assembly already loaded in the
 * current domain has a full name starting with the test assembly name.
 */
using System;
using System.Linq;

namespace ValroVo.IvyCore.Helpers
{
    public static class UnitTestDetecter
    {
        #region Public Fields

        public static bool IsInUnitTest;

        #endregion Public Fields

        #region Public Constructors

        static UnitTestDetecter()
        {
            string testAssemblyName = "ValroVo.IvyCoreTest";
            IsInUnitTest = AppDomain.CurrentDomain.GetAssemblies().Any(
                a => a.FullName.StartsWith(testAssemblyName));
        }

        #endregion Public Constructors
    }
}
