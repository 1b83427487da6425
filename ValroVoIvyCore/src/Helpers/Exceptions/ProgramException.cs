/*
 * Program exception with no extra members. It takes a code, a message or both, and
 * IvyCoreException turns any code into a category.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class ProgramException : IvyCoreException
    {
        public ProgramException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode) : base(ivyCoreCode) { }

        public ProgramException(string message)
            : base(message)
        {

        }

        public ProgramException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode, string message)
            : base(ivyCoreCode, message)
        {

        }
    }
}
