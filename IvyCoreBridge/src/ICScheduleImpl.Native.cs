/*
 * Wraps a native schedule as an ICSchedule. The pointer is kept inside a SchedulePointer, and
 * every native call goes through the Pointer property, which converts it back. Properties, the
 * associated channel and the manual repeat days are read from the native schedule on each call,
 * and the channel comes back as a wrapper or null.
 */
using System;
using System.Collections.Generic;

namespace IvyCoreBridge
{
    internal partial class ICScheduleImpl
    {
        #region Construction/Destruction
        internal unsafe ICScheduleImpl(global::ICSchedule* schedule)
        {
            m_impl = new SchedulePointer(schedule);
        }

        internal static unsafe ICSchedule Wrap(global::ICSchedule* schedule)
        {
            return schedule == null ? null : new ICScheduleImpl(schedule);
        }

        internal static unsafe ICSchedule[] Wrap(global::ICSchedule*[] schedules)
        {
            if (schedules == null)
                return null;
            ICSchedule[] list = new ICSchedule[schedules.Length];
            for (int i = 0; i < schedules.Length; i++)
                list[i] = Wrap(schedules[i]);
            return list;
        }

        internal unsafe global::ICSchedule* Pointer
        {
            // Uses SchedulePointer's explicit conversion, so after that object's release() this
            // yields null.
            get { return (global::ICSchedule*)m_impl; }
        }
        #endregion
        #region ICSchedule Members

        public unsafe IvyProperty this[Object propertyEnumType]
        {
            get
            {
                int intValue;
                bool boolValue;
                String stringValue;
                Pointer->Get(Convert.ToInt32(propertyEnumType), out intValue, out boolValue, out stringValue);
                return new IvyProperty(intValue, boolValue, 0, stringValue);
            }
        }

        public unsafe ICChannel GetAssociatedChannel()
        {
            return ICChannelImpl.Wrap(Pointer->GetAssociatedChannel());
        }

        /// <summary>
        /// The native schedule holds its manual days as one mask; each set day becomes one entry,
        /// Sunday first.
        /// </summary>
        public unsafe ICSchedule.ManualCycle[] GetManualCycle()
        {
            int mask = Pointer->GetManualCycle();
            List<ICSchedule.ManualCycle> days = new List<ICSchedule.ManualCycle>();
            foreach (ICSchedule.ManualCycle day in Enum.GetValues(typeof(ICSchedule.ManualCycle)))
            {
                // A day is kept when any of its bits is set in the mask: with a mask of 5, days
                // valued 1 and 4 are kept and a day valued 2 is not.
                if ((mask & (int)day) != 0)
                    days.Add(day);
            }
            return days.ToArray();
        }
        #endregion
    }
}
