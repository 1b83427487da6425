/*
 * Gives each day of the week its own bit, Sunday lowest, so days combine with OR: MONDAY | FRIDAY
 * is 0x22.
 */
using System;

namespace ValroVo.IvyCore.Helpers
{
    [Flags]
    public enum ManualCycle
    {
        SUNDAY = 0x01,
        MONDAY = 0x02,
        TUESDAY = 0x04,
        WEDNESDAY = 0x08,
        THURSDAY = 0x10,
        FRIDAY = 0x20,
        SATURDAY = 0x40,
    }
}
