using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// Holds the native schedule of an ICScheduleImpl. release() hands it back to the native side
    /// and resets the pointer, so a second release does nothing.
    /// </summary>
    internal unsafe class SchedulePointer : IDisposable
    {
        private global::ICSchedule* pointer;

        public SchedulePointer(global::ICSchedule* schedule)
        {
            pointer = schedule;
        }

        public static explicit operator global::ICSchedule*(SchedulePointer schedule)
        {
            return schedule.pointer;
        }

        public void release()
        {
            global::ICSchedule.Release(pointer);
            pointer = null;
        }

        public void Dispose()
        {
            pointer = null;
        }
    }
}
