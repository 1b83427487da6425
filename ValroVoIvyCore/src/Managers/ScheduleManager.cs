/*
 * Wraps the bridge's schedule list object so callers can read, add, change and delete schedules,
 * find a schedule's channel and its conflicts, and play recordings. Each bridge-facing method
 * calls the bridge, and on a false result reads the last error description and code from
 * ICIvyManager, logs it and throws IvyCoreException with that code. The overloads that take model
 * types check their arguments, unwrap them to bridge objects and delegate to those methods. The
 * schedule array is cached: ScheduleList fetches it on first read unless UpdateScheduleList has
 * already succeeded, and later reads reuse it until UpdateScheduleList runs again and raises
 * ScheduleListUpdated.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using log4net;

namespace ValroVo.IvyCore.Managers
{
    public class ScheduleManager : IScheduleBehavior
    {
        #region Fields (4) 

        private readonly ILog logger = Logger.GetLogger;
        /// <summary>
        /// Bridge object that every schedule operation goes through; set once by the constructor.
        /// </summary>
        private ICScheduleList scheduleControl;
        /// <summary>
        /// Last array fetched by UpdateScheduleList; ScheduleList maps it to model objects on each
        /// read.
        /// </summary>
        private ICSchedule[] scheduleList;
        /// <summary>
        /// Becomes true after the first successful fetch and is never reset, so from then on
        /// ScheduleList serves the cached array; a failed fetch leaves it false, so the next read
        /// tries again.
        /// </summary>
        private bool isInitialize;

        #endregion Fields 

        #region Properties (2) 

        /// <summary>
        /// Raised with no arguments after each successful UpdateScheduleList, including the fetch
        /// that the first ScheduleList read triggers.
        /// </summary>
        public event DeviceEvent ScheduleListUpdated;

        public List<ScheduleInfo> ScheduleList
        {
            get
            {
                // The fetch can throw IvyCoreException here, so reading the property can fail on
                // first use.
                if (!isInitialize)
                {
                    UpdateScheduleList();
                }
                // ToList builds a new list on each read, so adding to or removing from the
                // returned list leaves the cached array as it is.
                return scheduleList.Select(s => s.ToManaged()).ToList();
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Nothing is fetched here; the list is first loaded when ScheduleList is read or
        /// UpdateScheduleList is called.
        /// </summary>
        internal ScheduleManager(ICScheduleList scheduleControl)
        {
            this.scheduleControl = scheduleControl;
        }

        #endregion Constructors 

        #region Methods (19) 

        #region IScheduleBehavior Members

        public void UpdateScheduleList()
        { 
            logger.Debug("Start UpdateScheduleList");
            // The bridge gets an empty property array here, unlike the source list fetch, which
            // passes one property.
            IvyProperty[] config = {};
            // The bridge fills scheduleList through the out parameter; on failure the exception
            // below skips both setting the flag and raising the event.
            if (!scheduleControl.GetList(config, out scheduleList))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't get schedule list " + err;
                logger.Error(errDesc);
                // The bridge's error code is cast to IVY_ERROR_CODES so callers can branch on it;
                // each bridge-facing method below follows the same pattern.
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            // isInitialize is set before handlers run, so a handler reading ScheduleList gets this
            // list and does not fetch it again.
            isInitialize = true;
            // Skipped when nothing subscribes.
            if (ScheduleListUpdated != null)
            {
                ScheduleListUpdated();
            }
            logger.Debug("End UpdateScheduleList");            
        }

        public ICChannel GetChannelFromSchedule(ICSchedule schedule)
        {
            logger.Debug("Start GetChannelFromSchedule");
            // A null schedule throws an IvyCoreException with no error code, since the bridge is
            // never called in that case.
            if (schedule != null)
            {
                ICChannel channel = schedule.GetAssociatedChannel();
                logger.Debug("End GetChannelFromSchedule");

                return channel;
            }
            else
            {
                string errDesc = "Schedule is null";
                logger.Error(errDesc);
                throw new IvyCoreException(errDesc);
            }
        }

        public void AddSchedule(ScheduleParams scheduleParams)
        {
            logger.Debug("Start AddSchedule");
            // Neither this method nor the change and delete methods call UpdateScheduleList or
            // raise ScheduleListUpdated, so callers must refresh the list themselves to see the
            // result.
            if (!scheduleControl.AddSchedule(scheduleParams))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't add new schedule. Description: " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End AddSchedule");
        }

        public void AddScheduleWithProgram(ScheduleParams scheduleParams, ICProgram program)
        {
            logger.Debug("Start AddScheduleWithProgram");
            // The bridge takes the program first and the parameters second, the reverse of this
            // method's order.
            if (!scheduleControl.AddScheduleWithProgram(program, scheduleParams))
            {
                // A conflicting schedule (NOTOK_ConflictRemindInfo) is thrown with its code, so the
                // caller sees Conflict_Schedule_Error and reads the conflicts; nothing is logged.
                if (ICIvyManager.GetLastErrorMessage().GetErrorCode() == (int)IVY_ERROR_CODES.NOTOK_ConflictRemindInfo)
                {
                    throw new IvyCoreException(IVY_ERROR_CODES.NOTOK_ConflictRemindInfo, "Conflict Schedule!");
                }
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't add new schedule " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End AddScheduleWithProgram");
        }

        public void ChangeSchedule(ICSchedule schedule, ScheduleParams scheduleParams)
        {
            logger.Debug("Start ChangeSchedule");
            if (!scheduleControl.ChangeSchedule(schedule, scheduleParams))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't change schedule " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End ChangeSchedule");
        }

        public void DeleteSchedule(ICSchedule[] schedules)
        {
            logger.Debug("Start DeleteSchedule");
            // The whole array goes to the bridge in one call, and a single true or false comes
            // back for all of it.
            if (!scheduleControl.DeleteSchedule(schedules))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't delete schedules " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End DeleteSchedule");
        }

        public void DeleteRecordedItem(ICSchedule[] schedules)
        {
            logger.Debug("Start DeleteRecordedItem");
            if (!scheduleControl.DeleteRecordedItem(schedules))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't delete recorded item " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End DeleteRecordedItem");
        }

        public void GetConflictScheduleList(out ICSchedule[] schedules)
        {
            logger.Debug("Start GetConflictScheduleList");
            // On success, schedules holds the bridge's conflict array; the parameterless overload
            // below maps it to models.
            if (!scheduleControl.GetConflictScheduleList(out schedules))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't get conflict schedule list " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End GetConflictScheduleList");
        }

        public void PlayRecordedItemAtTV(ICSchedule schedule)
        {
            logger.Debug("Start PlayRecordedItemAtTV");
            if (!scheduleControl.PlayRecordedItemAtTV(schedule))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                string errDesc = "Can't play recorded item " + err;
                logger.Error(errDesc);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errDesc);
            }
            logger.Debug("End PlayRecordedItemAtTV");
        }

        public ChannelInfo GetChannelFromSchedule(ScheduleInfo schedule)
        {
            // A failed check throws ScheduleException before the bridge is reached; the bridge
            // channel that comes back is converted with ToManaged.
            CheckScheduleInfo(schedule);
            return GetChannelFromSchedule(schedule.currentSchedule).ToManaged();
        }

        public void AddSchedule(ScheduleParamsInfo scheduleParams)
        {
            // Only null params and a null channel are rejected here; the other fields go to the
            // bridge unchecked.
            CheckScheduleParamsInfo(scheduleParams);
            AddSchedule(scheduleParams.ToNative());
        }

        public void AddScheduleWithProgram(ScheduleParamsInfo scheduleParams, ProgramInfo program)
        {
            CheckScheduleParamsInfo(scheduleParams);
            // One call can therefore throw ScheduleException, ChannelException or ProgramException
            // before the bridge is reached, or IvyCoreException from the bridge.
            CheckProgramInfo(program);
            AddScheduleWithProgram(scheduleParams.ToNative(), program.currentProgram);
        }

        public void ChangeSchedule(ScheduleInfo schedule, ScheduleParamsInfo scheduleParams)
        {
            CheckScheduleInfo(schedule);
            CheckScheduleParamsInfo(scheduleParams);
            // The params are converted with ToNative, while the schedule passes the bridge object
            // it already holds.
            ChangeSchedule(schedule.currentSchedule, scheduleParams.ToNative());
        }

        public void DeleteSchedule(List<ScheduleInfo> schedules)
        {
            // Null and empty lists are rejected with ScheduleException instead of being sent to
            // the bridge as an empty array.
            if (schedules == null || schedules.Count == 0)
            {
                throw new ScheduleException("schedules is null or schedules is empty");
            }
            // Every element is checked before anything is deleted, so a single null entry, or an
            // entry without a bridge schedule, rejects the whole list and deletes nothing.
            foreach (var schedule in schedules)
            {
                CheckScheduleInfo(schedule);
            }
            DeleteSchedule(schedules.ToNative().ToArray());
        }

        public void DeleteRecordedItem(List<ScheduleInfo> schedules)
        {
            if (schedules == null || schedules.Count == 0)
            {
                throw new ScheduleException("schedules is null or schedules is empty");
            }
            foreach (var schedule in schedules)
            {
                CheckScheduleInfo(schedule);
            }
            // Uses the same checks and the same single-call conversion as DeleteSchedule.
            DeleteRecordedItem(schedules.ToNative().ToArray());
        }

        public List<ScheduleInfo> GetConflictScheduleList()
        {
            ICSchedule[] nSchedules;
            // There are no arguments to check; a failure surfaces as IvyCoreException from the out
            // overload.
            GetConflictScheduleList(out nSchedules);

            // A new list is built on each call; the conflict array is not cached.
            return nSchedules.ToManaged().ToList();
        }

        public void PlayRecordedItemAtTV(ScheduleInfo schedule)
        {
            CheckScheduleInfo(schedule);
            PlayRecordedItemAtTV(schedule.currentSchedule);
        }

        #endregion IScheduleBehavior Members



        private void CheckScheduleParamsInfo(ScheduleParamsInfo scheduleParams)
        {
            if (scheduleParams == null)
            {
                throw new ScheduleException("scheduleParams is null");
            }
            // A missing channel throws ChannelException, not ScheduleException, so a caller that
            // catches only ScheduleException will miss it.
            if (scheduleParams.channel == null)
            {
                throw new ChannelException("scheduleParams.channel is null");
            }
        }

        private void CheckProgramInfo(ProgramInfo program)
        {
            if (program == null)
            {
                throw new ProgramException("program is null");
            }
            if (program.currentProgram == null)
            {
                throw new ProgramException("program.currentProgram is null");
            }
        }

        /// <summary>
        /// Used by every overload that takes a ScheduleInfo, because each one needs currentSchedule
        /// to reach the bridge.
        /// </summary>
        private void CheckScheduleInfo(ScheduleInfo schedule)
        {
            if (schedule == null)
            {
                throw new ScheduleException("schedule is null");
            }
            if (schedule.currentSchedule == null)
            {
                throw new ScheduleException("schedule.currentSchedule is null");
            }
        }

        #endregion
    }
}
