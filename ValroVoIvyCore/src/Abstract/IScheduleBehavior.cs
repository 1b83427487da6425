/*
 * Declares recording schedule management: reading the list, adding a schedule with or without a
 * program, changing it, deleting schedules or recorded items in batches, finding conflicts and
 * playing a recording on the TV, with one list-updated event.
 */
using System.Collections.Generic;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Abstract
{
    public interface IScheduleBehavior
    {
        List<ScheduleInfo> ScheduleList { get; }

        ChannelInfo GetChannelFromSchedule(ScheduleInfo schedule);

        void AddSchedule(ScheduleParamsInfo scheduleParams);

        void AddScheduleWithProgram(ScheduleParamsInfo scheduleParams, ProgramInfo program);

        void ChangeSchedule(ScheduleInfo schedule, ScheduleParamsInfo scheduleParams);

        void DeleteSchedule(List<ScheduleInfo> schedules);

        void DeleteRecordedItem(List<ScheduleInfo> schedules);

        List<ScheduleInfo> GetConflictScheduleList();

        void PlayRecordedItemAtTV(ScheduleInfo schedule);

        event DeviceEvent ScheduleListUpdated;

    }
}
