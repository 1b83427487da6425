/*
 * Parameters for creating a schedule: the channel, time range, repeat and record types, series id
 * and manual repeat cycles.
 */
using System;
using System.Collections.Generic;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Models
{
    public class ScheduleParamsInfo
    {
        public ChannelInfo channel;
        public DateTime startTime;
        public DateTime endTime;
        public RepeatType repeatType;
        public RecordType recordType;
        public String seriesID;
        public List<ManualCycle> manualRepeat;

        public ScheduleParamsInfo()
        {
            // Starts as an empty list, so callers can add cycles without a null check.
            manualRepeat = new List<ManualCycle>();
        }
    }
}
