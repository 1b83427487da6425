/*
 * Schedule exception mirroring the device and program variants. Categories such as
 * Conflict_Schedule_Error or Start_Time_Error come from IvyCoreException's code mapping, while a
 * message alone keeps InvalidArgs_Error.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class ScheduleException : IvyCoreException
    {
        public ScheduleException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode) : base(ivyCoreCode) { }

        public ScheduleException(string message)
            : base(message)
        {

        }

        public ScheduleException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode, string message)
            : base(ivyCoreCode, message)
        {

        }
    }
}
