/*
 * Groups the inputs that describe one schedule: channel, start and end time, repeat and record
 * kind, series, and manual repeat cycles.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ScheduleParams
    /// </summary>
    public class ScheduleParams
    {
        public ICChannel channel;
        /// <summary>
        /// LPStr sends the string to native code as a null-terminated single-byte string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string startTime;
        [MarshalAs(UnmanagedType.LPStr)]
        public string endTime;
        public ICSchedule.RepeatType repeatType;
        public ICSchedule.RecordType recordType;
        [MarshalAs(UnmanagedType.LPStr)]
        public string seriesID;
        public ICSchedule.ManualCycle[] manualRepeat;
    }
}
