/*
 * Drives the Living Room TV's channel, view and schedule managers through Core and checks both the
 * results and the log lines the TV adds. Each test connects with Connect and looks channels up by
 * display name with Channel. In finally, a test either resets what it changed or calls
 * DeleteRecordings, which stops any recording, deletes the items recorded since the test began and
 * disconnects. Disconnect sleeps 300 ms before Core.Disconnect, so the TV's pending events arrive
 * while a device is still connected. The recording tests rely on the TV recording on at most two
 * channels at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The channel list, instant recording and the programme guide of the Living Room TV, through the
    /// core as ChannelListViewModel, RecTimeViewModel and ProgramListViewModel call it.
    /// </summary>
    [Collection("Device")]
    public class ChannelTests
    {
        [Fact]
        public void TheChannelListLoadsItsTypesAndProgrammesAndFollowsTheAntenna()
        {
            var tv = Connect();
            IChannelBehavior channels = tv.ChannelManager;
            var updated = new ManualResetEventSlim();
            DeviceEvent handler = () => updated.Set();
            channels.ChannelListUpdated += handler;
            int from = Core.LogLength;
            try
            {
                // The four supported list types, in the order the TV gives them.
                Assert.Equal("CHLIST_ALL CHLIST_TV CHLIST_ANALOG CHLIST_FAVORITE", string.Join(" ", channels.GetSupportChannelListType().Select(t => t.ChListType)));
                // The guide's entry for Two must carry the same title as Two's current programme
                // asked for directly.
                Assert.Equal(channels.GetCurrentProgram(Channel(tv, "Two")).Title, channels.GetProgramList().First(p => p.DisplayName == "Two").Title);
                // SupportAntennaMode is read from the bridge's connected device and cast to flags;
                // this TV supports both air and cable.
                Assert.Equal(AntennaMode.AIR | AntennaMode.CABLE, (AntennaMode)Core.Connections.connectedDeviceIvy.SupportAntennaMode);

                // Changing the antenna reloads the channel list. Only after ChannelListUpdated
                // does the list hold the cable channels 11 to 14.
                channels.SetAntennaMode(AntennaMode.CABLE);
                Assert.True(updated.Wait(5000));
                Assert.Equal(AntennaMode.CABLE, channels.GetAntennaMode());
                Assert.Equal(new[] { 11, 12, 13, 14 }, channels.ChannelList.Select(c => c.MajorNumber));
                Assert.Contains("Living Room TV antenna CABLE", Core.Log(from));
            }
            finally
            {
                channels.ChannelListUpdated -= handler;
                // The antenna goes back to AIR, so later tests see the air channels again.
                channels.SetAntennaMode(AntennaMode.AIR);
                Disconnect();
            }
        }

        /// <summary>
        /// A first load whose handler reads the list, as TvDeviceViewModel's does, fetches and
        /// announces the list once, for the channels and the schedules alike.
        /// </summary>
        [Fact]
        public void AHandlerReadingTheListOnItsFirstLoadGetsItWithoutAnotherLoad()
        {
            Connect();
            try
            {
                var factory = ICIvyManager.GetIvyFactory();
                // Both managers are built through their non-public constructors over the factory's
                // lists. The first read of ChannelList or ScheduleList is therefore their first
                // load.
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var channels = (ChannelManager)Activator.CreateInstance(typeof(ChannelManager), flags, null, new object[] { factory.GetChannelList(), factory.GetProgramList() }, null);
                var schedules = (ScheduleManager)Activator.CreateInstance(typeof(ScheduleManager), flags, null, new object[] { factory.GetScheduleList() }, null);
                int channelLoads = 0, scheduleLoads = 0;
                // The handler reads the list while handling the first event. If that read started
                // another load, the counter would go past 1.
                channels.ChannelListUpdated += () => { if (++channelLoads == 1) Assert.NotEmpty(channels.ChannelList); };
                schedules.ScheduleListUpdated += () => { if (++scheduleLoads == 1) Assert.NotNull(schedules.ScheduleList); };

                Assert.NotEmpty(channels.ChannelList);
                Assert.NotNull(schedules.ScheduleList);
                // Exactly one event each means the reads inside the handlers were served without a
                // second load.
                Assert.Equal(new[] { 1, 1 }, new[] { channelLoads, scheduleLoads });
            }
            finally
            {
                Disconnect();
            }
        }

        [Fact]
        public void WatchingAChannelShowsItInTheSecondViewOrOnTheTv()
        {
            var tv = Connect();
            var view = tv.GetViewControl();
            int from = Core.LogLength;
            try
            {
                Assert.Equal(ViewControlMode.DualView, view.ViewSupport);
                // The second channel is set first. With DualView support, SetSecondChannel reports
                // StartDualViewSucces.
                Assert.Equal(StartViewState.StartDualViewSucces, view.SetSecondChannel(Channel(tv, "Two")));
                Assert.Equal("Two", view.CurrentSecondChannel.DisplayName);
                Assert.True(view.SetMainChannel(Channel(tv, "News 24")));
                Assert.Equal("News 24", view.CurrentMainChannel.DisplayName);
                // News 24 is channel 3 on this TV, as the expected log line shows.
                Assert.Contains("Living Room TV channel 3", Core.Log(from));
            }
            finally
            {
                // Teardown sets the main channel back to One HD, stops the second view, and sets
                // clone view through the bridge's factory, so the next test starts from One HD in
                // clone view.
                view.SetMainChannel(Channel(tv, "One HD"));
                view.StopView();
                ICIvyManager.GetIvyFactory().GetViewControl().SetViewMode(ViewMode.VIEWMODE_CLONE_VIEW);
                Disconnect();
            }
        }

        /// <summary>
        /// A duration of 0 to 360 minutes reaches the TV; another never does.
        /// </summary>
        [Theory]
        [InlineData("30", true)]
        [InlineData("361", false)]
        public void AnInstantRecordingTakesItsDurationAndStops(string minutes, bool accepted)
        {
            var tv = Connect();
            var one = Channel(tv, "One HD");
            int from = Core.LogLength;
            // The start time is taken one second back, so recordings created at the very start
            // still compare as at or after since.
            var since = DateTime.Now.AddSeconds(-1);
            try
            {
                tv.ChannelManager.StartInstantRecording(one);
                // With 30 the duration is sent and logged. With 361 the call throws, and no such
                // line appears in the log.
                if (accepted)
                    tv.ChannelManager.SetRecordDuration(one, minutes);
                else
                    Assert.Throws<IvyCoreException>(() => tv.ChannelManager.SetRecordDuration(one, minutes));
                tv.ChannelManager.StopRecord(one);

                var log = Core.Log(from);
                // For the accepted case the line reads "Living Room TV record 1 for 30 minutes", 1
                // being One HD's channel number.
                Assert.Equal(accepted, log.Contains("Living Room TV record 1 for " + minutes + " minutes"));
                Assert.Contains("Living Room TV stop record 1", log);
            }
            finally
            {
                DeleteRecordings(tv, since);
            }
        }

        [Fact]
        public void ARecordingWhenEveryTunerRecordsFailsAndTheOneToStopIsAskedFor()
        {
            var tv = Connect();
            var channels = tv.ChannelManager;
            var since = DateTime.Now.AddSeconds(-1);
            try
            {
                channels.StartInstantRecording(Channel(tv, "One HD"));
                channels.StartInstantRecording(Channel(tv, "Two"));
                // With One HD and Two already recording, the third start throws Record_Error and
                // both recordings are left in place.
                var refused = Assert.Throws<IvyCoreException>(() => channels.StartInstantRecording(Channel(tv, "News 24")));
                Assert.Equal(ExceptionCategory.Record_Error, refused.Category);
                Assert.Equal(new[] { "One HD", "Two" }, RecordChannels(channels));

                // Stopping One HD frees a slot. News 24 then records and is reported second, after
                // Two.
                channels.StopRecord(Channel(tv, "One HD"));
                channels.StartInstantRecording(Channel(tv, "News 24"));
                Assert.Equal(new[] { "Two", "News 24" }, RecordChannels(channels));
            }
            finally
            {
                DeleteRecordings(tv, since);
            }
        }

        /// <summary>
        /// The TV refuses to go to a third channel while both tuners record: ChannelListViewModel's
        /// AvOffFailed gets Record_Error and asks which recording to stop.
        /// </summary>
        [Fact]
        public void AChannelChangeWhileEveryTunerRecordsIsRefusedWithARecordError()
        {
            var tv = Connect();
            var view = tv.GetViewControl();
            // The category starts as a value other than Record_Error, so the assertion can pass
            // only if the handler ran.
            var category = ExceptionCategory.Uknown_Error;
            var refused = new ManualResetEventSlim();
            DeviceEventWithParam handler = c => { category = c; refused.Set(); };
            view.AVOffFailed += handler;
            var since = DateTime.Now.AddSeconds(-1);
            try
            {
                tv.ChannelManager.StartInstantRecording(Channel(tv, "One HD"));
                tv.ChannelManager.StartInstantRecording(Channel(tv, "Two"));
                // The refusal arrives through AVOffFailed, not as an exception from
                // SetMainChannel, which is why the test waits on the signal.
                view.SetMainChannel(Channel(tv, "News 24"));
                Assert.True(refused.Wait(5000));
                Assert.Equal(ExceptionCategory.Record_Error, category);
            }
            finally
            {
                view.AVOffFailed -= handler;
                DeleteRecordings(tv, since);
            }
        }

        [Fact]
        public void TheGuideSchedulesAViewingOfAProgrammeAndCancelsIt()
        {
            var tv = Connect();
            var one = Channel(tv, "One HD");
            int from = Core.LogLength;
            try
            {
                // Only today's programmes are kept, and the current programme must appear exactly
                // once among them.
                var programmes = tv.ChannelManager.GetProgramsFromChannel(one).Where(p => p.StartTime.Date == DateTime.Today).ToList();
                var current = tv.ChannelManager.GetCurrentProgram(one);
                Assert.Single(programmes, p => p.StartTime == current.StartTime && p.Title == current.Title);

                var last = programmes.Last();
                // The last of today's programmes is scheduled for viewing. Its log line ends with
                // "TIMER_VIEWING 1 23:59-23:59", which carries the channel number and that
                // programme's times.
                tv.ScheduleManager.AddScheduleWithProgram(Params(RecordType.TIMER_VIEWING, one), last);
                ScheduleInfo schedule = null;
                // The schedule list updates later, so the test polls for up to five seconds,
                // assigning schedule inside the predicate.
                Assert.True(SpinWait.SpinUntil(() => (schedule = tv.ScheduleManager.ScheduleList.FirstOrDefault(s => s.StartTime == last.StartTime && s.ProgramTitle == last.Title)) != null, 5000));
                Assert.True(schedule.IsViewed);
                tv.ScheduleManager.DeleteSchedule(new List<ScheduleInfo> { schedule });
                // Deletion is also seen only after an update, hence a second bounded poll.
                Assert.True(SpinWait.SpinUntil(() => !tv.ScheduleManager.ScheduleList.Any(s => s.ProgramTitle == last.Title), 5000));
                Assert.Contains(Core.Log(from), l => l.StartsWith("Living Room TV schedule") && l.EndsWith("TIMER_VIEWING 1 23:59-23:59"));
            }
            finally
            {
                Disconnect();
            }
        }

        /// <summary>
        /// A third overlapping recording on two tuners conflicts with both; the guide then replaces
        /// one of them (DeleteSchedule, AddScheduleWithProgram).
        /// </summary>
        [Theory]
        [InlineData(RecordType.TIMER_RECORDING, 2)]
        public void AConflictingScheduleListsTheOverlappingOnesAndReplacesOne(RecordType type, int conflicts)
        {
            var tv = Connect();
            var schedules = tv.ScheduleManager;
            // With conflicts set to 2 this takes One HD, Two and News 24. The first two are
            // scheduled and the third is the one that conflicts.
            var closeDowns = new[] { "One HD", "Two", "News 24" }.Take(conflicts + 1).Select(n => Channel(tv, n)).ToList();
            // The last programme of each channel is used. The cleanup in finally finds these
            // schedules by titles starting with "Close-down".
            Func<ChannelInfo, ProgramInfo> last = c => tv.ChannelManager.GetProgramsFromChannel(c).Last();
            try
            {
                closeDowns.Take(conflicts).ToList().ForEach(c => schedules.AddScheduleWithProgram(Params(type, c), last(c)));
                var conflict = Assert.Throws<IvyCoreException>(() => schedules.AddScheduleWithProgram(Params(type, closeDowns[conflicts]), last(closeDowns[conflicts])));
                Assert.Equal(ExceptionCategory.Conflict_Schedule_Error, conflict.Category);
                // The conflict list holds the schedules the rejected request overlaps, compared
                // here in channel order.
                var list = schedules.GetConflictScheduleList();
                Assert.Equal(closeDowns.Take(conflicts).Select(c => last(c).Title), list.Select(s => s.ProgramTitle));

                // Deleting one of the conflicting schedules frees a slot, so the same request now
                // succeeds.
                schedules.DeleteSchedule(new List<ScheduleInfo> { list[0] });
                schedules.AddScheduleWithProgram(Params(type, closeDowns[conflicts]), last(closeDowns[conflicts]));
            }
            finally
            {
                // The list is reloaded first, so every Close-down schedule is deleted, including
                // any left when the test fails part-way through.
                schedules.UpdateScheduleList();
                var mine = schedules.ScheduleList.Where(s => s.ProgramTitle.StartsWith("Close-down")).ToList();
                if (mine.Count > 0)
                    schedules.DeleteSchedule(mine);
                Disconnect();
            }
        }

        private static BaseDevice Connect()
        {
            Core.Connect(Core.Device(Core.TvIP));
            return Core.Connections.connectedDevice;
        }

        private static ChannelInfo Channel(BaseDevice tv, string name)
        {
            // Single throws if the name is missing or appears more than once.
            return tv.ChannelManager.ChannelList.Single(c => c.DisplayName == name);
        }

        private static ScheduleParamsInfo Params(RecordType type, ChannelInfo channel)
        {
            // Every schedule the tests create repeats once only.
            return new ScheduleParamsInfo { repeatType = RepeatType.ONCE, recordType = type, channel = channel };
        }

        private static string[] RecordChannels(IChannelBehavior channels)
        {
            ChannelInfo first, second;
            channels.GetRecordChannel(out first, out second);
            // An empty recording slot gives null in its place, so the compared arrays can hold
            // nulls.
            return new[] { first, second }.Select(c => c == null ? null : c.DisplayName).ToArray();
        }

        /// <summary>
        /// Stops what still records and deletes the items recorded since the test began, then
        /// disconnects.
        /// </summary>
        private static void DeleteRecordings(BaseDevice tv, DateTime since)
        {
            ChannelInfo first, second;
            tv.ChannelManager.GetRecordChannel(out first, out second);
            // Each channel still reported as recording is stopped before any recorded item is
            // deleted.
            new[] { first, second }.Where(c => c != null).ToList().ForEach(tv.ChannelManager.StopRecord);
            tv.ScheduleManager.UpdateScheduleList();
            // Only completed recordings that started at or after since are deleted, so items
            // recorded earlier stay.
            var recorded = tv.ScheduleManager.ScheduleList.Where(s => s.RecordType == RecordType.RECORDING_COMPLETE && s.StartTime >= since).ToList();
            if (recorded.Count > 0)
                tv.ScheduleManager.DeleteRecordedItem(recorded);
            Disconnect();
        }

        /// <summary>
        /// The TV's events of the last actions come back first: one that came after the disconnect
        /// would find no device.
        /// </summary>
        private static void Disconnect()
        {
            Thread.Sleep(300);
            Core.Disconnect();
        }
    }
}
