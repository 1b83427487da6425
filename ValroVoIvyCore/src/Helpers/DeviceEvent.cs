/*
 * Declares two event signatures: one without parameters, one carrying an ExceptionCategory.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Helpers
{
    public delegate void DeviceEvent();
    public delegate void DeviceEventWithParam(ExceptionCategory category);
}
