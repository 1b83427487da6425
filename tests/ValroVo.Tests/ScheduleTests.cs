/*
 * Drives the connected TV's ScheduleManager and ChannelManager as the app's schedule views do.
 * Each test connects, then adds schedules on its own day weeks ahead or records a channel at once,
 * and checks the TV's ScheduleList. In finally it deletes what it added and disconnects. Every
 * change goes through Updated, which blocks until the TV has reported both its schedule list and
 * its channel list updated, so the reads that follow see the new state. Mine narrows the list to a
 * test's day and to the recordings finished since the test began, and State splits that into the
 * three lists the views show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The schedule manager's jobs through the core's ScheduleManager, as ScheduleManagerViewModel
    /// and AddEditScheduleViewModel call it, on schedules each test adds and deletes again.
    /// </summary>
    [Collection("Device")]
    public class ScheduleTests
    {
        private static ScheduleManager Schedules
        {
            get { return Core.Connections.connectedDevice.ScheduleManager; }
        }

        private static ChannelManager Channels
        {
            get { return Core.Connections.connectedDevice.ChannelManager; }
        }

        /// <summary>
        /// The schedules of the given day and the recordings made since the given time.
        /// </summary>
        private static List<ScheduleInfo> Mine(DateTime day, DateTime since)
        {
            // A schedule counts if it starts on the given day, or if it started at or after since
            // and has already ended. With since at DateTime.MaxValue only the day matters; with
            // day at DateTime.MinValue only the finished recordings match.
            return Schedules.ScheduleList.Where(s => s.StartTime.Date == day || (s.StartTime >= since && s.EndTime <= DateTime.Now)).ToList();
        }

        /// <summary>
        /// The lists of ScheduleManagerViewModel.getScheduleModelList: 0 viewings, 1 recordings,
        /// 2 recorded items.
        /// </summary>
        private static List<ScheduleInfo> State(int state, DateTime day, DateTime since)
        {
            var mine = Mine(day, since);
            switch (state)
            {
                case 0:
                    return mine.Where(s => s.IsViewed).ToList();
                case 1:
                    return mine.Where(s => s.IsRecorded).ToList();
                default:
                    // Completed recordings and active ones both count as recorded items.
                    return mine.Where(s => s.RecordType == RecordType.RECORDING_COMPLETE || s.RecordType == RecordType.ACTIVE).ToList();
            }
        }

        /// <summary>
        /// Makes the change and waits for the ScheduleListUpdated that the view model follows, then
        /// for the channel list update that ends the TV's event, so no handler runs after the
        /// disconnect.
        /// </summary>
        private static void Updated(Action change)
        {
            // Both handlers are attached before the change, so an event raised during it is not
            // lost.
            var updated = new ManualResetEventSlim();
            var ended = new ManualResetEventSlim();
            DeviceEvent onSchedules = () => updated.Set(), onChannels = () => ended.Set();
            Schedules.ScheduleListUpdated += onSchedules;
            Channels.ChannelListUpdated += onChannels;
            try
            {
                change();
                // Both waits must succeed, and a timeout on either fails the test. Because of the
                // &&, the channel wait is skipped when the schedule wait has already timed out.
                Assert.True(updated.Wait(5000) && ended.Wait(5000));
            }
            finally
            {
                Schedules.ScheduleListUpdated -= onSchedules;
                Channels.ChannelListUpdated -= onChannels;
            }
        }

        /// <summary>
        /// Built as AddEditScheduleViewModel.OnAddSchedule builds it; days are the pressed weekdays.
        /// </summary>
        private static ScheduleParamsInfo Params(int channel, DateTime start, DateTime end, RecordType record, RepeatType repeat = RepeatType.ONCE, int days = 0)
        {
            // A ManualCycle value is kept when it shares a bit with days, so days works as a bit
            // mask of those values, and 0 keeps none.
            return new ScheduleParamsInfo
            {
                channel = Channels.ChannelList[channel],
                startTime = start,
                endTime = end,
                recordType = record,
                repeatType = repeat,
                manualRepeat = Enum.GetValues(typeof(ManualCycle)).Cast<ManualCycle>().Where(d => (days & (int)d) != 0).ToList()
            };
        }

        /// <summary>
        /// An instant recording of the channel, stopped at once: the TV keeps it as a recorded item.
        /// </summary>
        private static void Record(int channel)
        {
            Updated(() => Channels.StartInstantRecording(Channels.ChannelList[channel]));
            // Each step waits for its own update, so the stop is sent only after the TV has
            // reported the recording started.
            Updated(() => Channels.StopRecord(Channels.ChannelList[channel]));
        }

        /// <summary>
        /// Deletes what the test added as DeleteScheduleOrRecord does, recorded items apart.
        /// </summary>
        private static void DeleteAll(DateTime day, DateTime since)
        {
            // Recorded items and schedules are deleted by different calls, so the list is split.
            // Each call is made only when its part has entries.
            var mine = Mine(day, since);
            if (mine.Any(s => s.RecordType == RecordType.RECORDING_COMPLETE))
                Updated(() => Schedules.DeleteRecordedItem(mine.Where(s => s.RecordType == RecordType.RECORDING_COMPLETE).ToList()));
            if (mine.Any(s => s.RecordType != RecordType.RECORDING_COMPLETE))
                Updated(() => Schedules.DeleteSchedule(mine.Where(s => s.RecordType != RecordType.RECORDING_COMPLETE).ToList()));
        }

        /// <summary>
        /// Runs the test on the connected TV, then deletes what it added and disconnects.
        /// </summary>
        private static void OnTv(DateTime day, DateTime since, Action test)
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                test();
            }
            finally
            {
                // The nested finally disconnects even when the deletion fails, so the next test
                // finds no device connected.
                try
                {
                    DeleteAll(day, since);
                }
                finally
                {
                    Core.Disconnect();
                }
            }
        }

        [Theory]
        [InlineData(RepeatType.ONCE, 0)]
        [InlineData(RepeatType.MANUAL, 0x22)]
        public void AddedScheduleKeepsItsRepeatAndManualDays(RepeatType repeat, int days)
        {
            DateTime day = DateTime.Today.AddDays(22);
            // With since at DateTime.MaxValue, Mine matches by the day alone.
            OnTv(day, DateTime.MaxValue, () =>
            {
                Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(9), day.AddHours(10), RecordType.TIMER_RECORDING, repeat, days)));

                // A timer recording belongs to state 1, the recordings list, and Single also
                // checks that only one schedule was added on the day.
                ScheduleInfo added = State(1, day, DateTime.MaxValue).Single();
                Assert.Equal(repeat, added.RepeatType);
                // Casting days back compares the whole mask, so the schedule must return exactly
                // the manual days it was sent with.
                Assert.Equal((ManualCycle)days, added.ManualRepeat);
                Assert.Equal(day.AddHours(9), added.StartTime);
            });
        }

        /// <summary>
        /// The times reach the TV in the one format it reads, under a culture that writes them
        /// otherwise.
        /// </summary>
        [Fact]
        public void AScheduleAddedUnderAnotherTimeSeparatorKeepsItsTimes()
        {
            DateTime day = DateTime.Today.AddDays(26);
            // The clone keeps the invariant formats but writes times with a dot, so 09:00:00 would
            // appear as 09.00.00.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            dotted.DateTimeFormat.TimeSeparator = ".";
            OnTv(day, DateTime.MaxValue, () =>
            {
                Thread.CurrentThread.CurrentCulture = dotted;
                try
                {
                    Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(9), day.AddHours(10), RecordType.TIMER_RECORDING)));
                }
                finally
                {
                    // The culture is restored before the reads, so only the add runs under the
                    // dotted separator.
                    Thread.CurrentThread.CurrentCulture = culture;
                }

                ScheduleInfo added = State(1, day, DateTime.MaxValue).Single();
                Assert.Equal(new[] { day.AddHours(9), day.AddHours(10) }, new[] { added.StartTime, added.EndTime });
            });
        }

        [Fact]
        public void EditChangesTheScheduleInPlace()
        {
            DateTime day = DateTime.Today.AddDays(23);
            OnTv(day, DateTime.MaxValue, () =>
            {
                Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(12), day.AddHours(13), RecordType.TIMER_RECORDING)));
                ScheduleInfo schedule = State(1, day, DateTime.MaxValue).Single();

                // The change moves the schedule to channel 1, from 14:00 to 15:30, repeating
                // SATSUN. The manual days passed with it are not checked afterwards.
                Updated(() => Schedules.ChangeSchedule(schedule, Params(1, day.AddHours(14), day.AddHours(15.5), RecordType.TIMER_RECORDING, RepeatType.SATSUN, 0x41)));

                // Single shows the schedule was changed in place and no second one was added.
                ScheduleInfo changed = State(1, day, DateTime.MaxValue).Single();
                Assert.Equal(new[] { day.AddHours(14), day.AddHours(15.5) }, new[] { changed.StartTime, changed.EndTime });
                Assert.Equal("Two", Schedules.GetChannelFromSchedule(changed).DisplayName);
                Assert.Equal(RepeatType.SATSUN, changed.RepeatType);
            });
        }

        /// <summary>
        /// Beside recordings 12:00-13:00 on both tuners; day -1 is yesterday.
        /// </summary>
        [Theory]
        [InlineData(24, 15, 14, RecordType.TIMER_RECORDING, ExceptionCategory.End_Time_Error)]
        [InlineData(-1, 10, 11, RecordType.TIMER_RECORDING, ExceptionCategory.Start_Time_Error)]
        [InlineData(24, 12.5, 13.5, RecordType.TIMER_RECORDING, ExceptionCategory.Conflict_Schedule_Error)]
        public void RefusedScheduleCarriesTheCategoryOfItsMessage(int days, double start, double end, RecordType record, ExceptionCategory category)
        {
            // day holds the two blocking recordings. at is the day of the refused request: the
            // same day, or yesterday when days is -1.
            DateTime day = DateTime.Today.AddDays(24), at = DateTime.Today.AddDays(days);
            OnTv(day, DateTime.MaxValue, () =>
            {
                Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(12), day.AddHours(13), RecordType.TIMER_RECORDING)));
                // Recordings from 12:00 to 13:00 on channels 0 and 1 take both tuners, so a third
                // overlapping request on channel 2 conflicts.
                Updated(() => Schedules.AddSchedule(Params(1, day.AddHours(12), day.AddHours(13), RecordType.TIMER_RECORDING)));

                // End before start (15 to 14) gives End_Time_Error, a start yesterday gives
                // Start_Time_Error, and 12:30 to 13:30, which overlaps both, gives
                // Conflict_Schedule_Error.
                var refused = Assert.ThrowsAny<IvyCoreException>(() => Schedules.AddSchedule(Params(2, at.AddHours(start), at.AddHours(end), record)));
                Assert.Equal(category, refused.Category);
                // The refusal leaves only the two blocking schedules on the day.
                Assert.Equal(2, Schedules.ScheduleList.Count(s => s.StartTime.Date == day));
            });
        }

        [Fact]
        public void DeleteRemovesTheCheckedScheduleAndRecordedItemOnly()
        {
            // since is one second before the test starts, so Mine also picks up the instant
            // recording made during it.
            DateTime day = DateTime.Today.AddDays(25), since = DateTime.Now.AddSeconds(-1);
            OnTv(day, since, () =>
            {
                Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(8), day.AddHours(9), RecordType.TIMER_VIEWING)));
                Updated(() => Schedules.AddSchedule(Params(0, day.AddHours(10), day.AddHours(11), RecordType.TIMER_VIEWING)));
                Record(1);

                // Only the 8:00 viewing is passed for deletion, so the 10:00 one must remain in
                // the viewings.
                Updated(() => Schedules.DeleteSchedule(State(0, day, since).Where(s => s.StartTime.Hour == 8).ToList()));
                // State 2 holds the recording made above, which is the recorded item to delete.
                Updated(() => Schedules.DeleteRecordedItem(State(2, day, since)));

                Assert.Equal(new[] { day.AddHours(10) }, State(0, day, since).Select(s => s.StartTime));
                Assert.Empty(State(2, day, since));
            });
        }

        [Fact]
        public void PlayingARecordedItemPlaysItOnTheTv()
        {
            DateTime since = DateTime.Now.AddSeconds(-1);
            // DateTime.MinValue matches no schedule's date, so only the recordings made since the
            // test began are in its lists.
            OnTv(DateTime.MinValue, since, () =>
            {
                Record(2);
                ScheduleInfo recorded = State(2, DateTime.MinValue, since).Single();
                int from = Core.LogLength;

                Schedules.PlayRecordedItemAtTV(recorded);

                // The TV logs the playback with the item's title in quotes at the end of the line.
                Assert.Contains(Core.Log(from), l => l.StartsWith("Living Room TV play recorded ") && l.EndsWith("\"" + recorded.ProgramTitle + "\""));
            });
        }
    }
}
