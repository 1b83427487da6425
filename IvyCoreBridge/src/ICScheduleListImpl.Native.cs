/*
 * Maps the schedule list interface onto the native schedule list. Managed wrappers are unwrapped
 * to native pointers on the way in, repeat and record types go as ints and manual days as one
 * mask, and native results come back wrapped. Adding and changing share one native Add, which
 * receives the old schedule only when changing.
 */
using System;

namespace IvyCoreBridge
{
    public partial class ICScheduleListImpl
    {
        #region ICScheduleList Members

        public unsafe bool GetList(IvyProperty[] getProperties, out ICSchedule[] outElements)
        {
            outElements = ICScheduleImpl.Wrap(m_impl->GetList());
            return outElements != null;
        }

        public unsafe bool AddScheduleWithProgram(ICProgram program, ScheduleParams @params)
        {
            return m_impl->AddWithProgram(program == null ? null : ((ICProgramImpl)program).m_impl,
                (int)@params.repeatType, (int)@params.recordType, ManualMask(@params.manualRepeat));
        }

        public unsafe bool AddSchedule(ScheduleParams @params)
        {
            return Add(@params, null);
        }

        public unsafe bool ChangeSchedule(ICSchedule schedule, ScheduleParams @params)
        {
            // The schedule must be an ICScheduleImpl, and a null one throws when Pointer is read.
            return Add(@params, ((ICScheduleImpl)schedule).Pointer);
        }

        public unsafe bool DeleteSchedule(ICSchedule[] schedules)
        {
            // The same native Delete serves scheduled and recorded items; the flag is false for
            // schedules and true for recordings.
            return m_impl->Delete(Pointers(schedules), false);
        }

        public unsafe bool PlayRecordedItemAtTV(ICSchedule schedule)
        {
            return m_impl->Play(((ICScheduleImpl)schedule).Pointer);
        }

        public unsafe bool DeleteRecordedItem(ICSchedule[] schedules)
        {
            return m_impl->Delete(Pointers(schedules), true);
        }

        public unsafe bool GetConflictScheduleList(out ICSchedule[] conflictScheduleList)
        {
            conflictScheduleList = ICScheduleImpl.Wrap(m_impl->GetConflicts());
            return conflictScheduleList != null;
        }
        #endregion

        private unsafe bool Add(ScheduleParams @params, global::ICSchedule* old)
        {
            // The two null arguments are passed as they are; old is null for a new schedule and is
            // the replaced schedule for a change.
            return m_impl->Add(@params.channel == null ? null : ((ICChannelImpl)@params.channel).m_impl,
                @params.startTime, @params.endTime, (int)@params.repeatType, (int)@params.recordType,
                ManualMask(@params.manualRepeat), null, null, old);
        }

        /// <summary>
        /// The manual days go to the native side as one mask.
        /// </summary>
        internal static int ManualMask(ICSchedule.ManualCycle[] days)
        {
            int mask = 0;
            if (days != null)
            {
                foreach (ICSchedule.ManualCycle day in days)
                    mask |= (int)day;
            }
            return mask;
        }

        private static unsafe global::ICSchedule*[] Pointers(ICSchedule[] schedules)
        {
            // A null array throws here, and every element must be an ICScheduleImpl.
            global::ICSchedule*[] pointers = new global::ICSchedule*[schedules.Length];
            for (int i = 0; i < schedules.Length; i++)
                pointers[i] = ((ICScheduleImpl)schedules[i]).Pointer;
            return pointers;
        }

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
