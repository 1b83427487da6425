/*
 * Schedule element read through the inherited indexer using its own Property keys. It adds enums
 * for repeat rules, weekday bits and record types, plus accessors for the linked channel and the
 * manual weekday set.
 */
using System.Reflection;

namespace IvyCoreBridge
{
    /// <summary>
    /// DefaultMember names Item, the name C# gives indexers, so reflection reports the inherited
    /// indexer as this type's default member.
    /// </summary>
    [DefaultMember("Item")]
    public interface ICSchedule : ICElement
    {
        /// <summary>
        /// Members after PROP_NULL count up from 0, so SCHEDULE_ID_STR is 1 and
        /// SCHEDULE_OVERLAPPED_BOOL is 17.
        /// </summary>
        new public enum Property
        {
            PROP_NULL = (int)ICElement.Property.PROP_NULL,

            SCHEDULE_ID_STR,

            SCHEDULE_DATE,

            SCHEDULE_START_TIME,

            SCHEDULE_END_TIME,

            SCHEDULE_DETAIL_INFO,

            SCHEDULE_REPEAT_ENUM,

            SCHEDULE_MANUAL_REPEAT_ENUM,

            SCHEDULE_RECORD_TYPE_ENUM,

            SCHEDULE_SERIES_ID_ENUM,

            SCHEDULE_RECORD_BOOL,

            SCHEDULE_VIEW_BOOL,

            SCHEDULE_PROGRAM_TITLE,

            SCHEDULE_DEVICE_STR,

            SCHEDULE_FAIL_REASON_STR,

            SCHEDULE_LENGTH_ENUM,

            SCHEDULE_SIZE_ENUM,

            SCHEDULE_OVERLAPPED_BOOL,
        };

        public enum RepeatType
        {
            ONCE = 0,

            EVERYDAY,

            MONFRI,

            SATSUN,

            MANUAL,
        };

        /// <summary>
        /// Days are single bits, so a set of days combines with OR: SUNDAY | SATURDAY is 0x41.
        /// </summary>
        public enum ManualCycle
        {
            SUNDAY = 0x01,

            MONDAY = 0x02,

            TUESDAY = 0x04,

            WEDNESDAY = 0x08,

            THURSDAY = 0x10,

            FRIDAY = 0x20,

            SATURDAY = 0x40,
        };

        public enum RecordType
        {
            TIMER_VIEWING = 0,

            TIMER_RECORDING,

            SERIES_RECORDING,

            ACTIVE,

            FAIL,

            RECORDING_COMPLETE,
        };

        ICChannel GetAssociatedChannel();

        ManualCycle[] GetManualCycle();
    }
}
