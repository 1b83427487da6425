/*
 * Device exception with no extra members. Codes are mapped to categories by IvyCoreException,
 * while a message alone keeps InvalidArgs_Error.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class DeviceException : IvyCoreException
    {
        public DeviceException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode) : base(ivyCoreCode) { }

        public DeviceException(string message)
            : base(message)
        {

        }

        public DeviceException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode, string message)
            : base(ivyCoreCode, message)
        {

        }
    }
}
