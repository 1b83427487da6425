/*
 * Schedule list operations: add, change and delete schedules, play or delete recorded items, and
 * fetch conflicting schedules. Each reports success as a one-byte bool.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICScheduleList : ICElementList<ICSchedule>
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddScheduleWithProgram([In] ICProgram program, [In] ScheduleParams @params);
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddSchedule([In] ScheduleParams @params);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ChangeSchedule([In] ICSchedule schedule, [In] ScheduleParams @params);
        /// <summary>
        /// Takes an array, so several schedules can be removed in one call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteSchedule([In] ICSchedule[] schedules);

        [return: MarshalAs(UnmanagedType.U1)]
        bool PlayRecordedItemAtTV([In] ICSchedule schedule);
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteRecordedItem([In] ICSchedule[] schedules);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetConflictScheduleList(out ICSchedule[] conflictScheduleList);
    }
}
