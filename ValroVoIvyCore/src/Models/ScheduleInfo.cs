/*
 * Managed schedule entry that keeps its native schedule handle with the title, times, record and
 * repeat types, status flags and series id.
 */
using System;
using ValroVo.IvyCore.Helpers;
using IvyCoreBridge;

namespace ValroVo.IvyCore.Models
{
    public class ScheduleInfo
    {
        internal ICSchedule currentSchedule;

        #region properties
        public String ProgramTitle;
        public String DetailInfo;
        public DateTime Date;
        public bool IsRecorded;
        public bool IsViewed;
        public bool IsOverlapped;
        public DateTime StartTime;
        public DateTime EndTime;
        public RepeatType RepeatType;
        public RecordType RecordType;
        public string SeriesID;

        /// <summary>
        /// Holds a single manual cycle, whereas ScheduleParamsInfo takes a list of them.
        /// </summary>
        public ManualCycle ManualRepeat;
        #endregion properties

    }
}
