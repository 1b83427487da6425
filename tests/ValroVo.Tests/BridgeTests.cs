/*
 * Drives IvyCoreBridge directly, without the core's managers. It initializes the bridge, takes the
 * factory and connects to the TV at TvIP. It then reads channel and schedule values through
 * indexers keyed by Property values and converted with GetString, GetInt or GetBool. The test adds
 * a manual-repeat schedule, finds it again by its start time, checks its days and channel, deletes
 * it, and disconnects in finally.
 */
using System;
using System.Linq;
using IvyCoreBridge;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The bridge's own code over the stand-in of stubs/IvyNative and its devices.xml.
    /// </summary>
    [Collection("Device")]
    public class BridgeTests
    {
        private const string TvIP = "127.0.0.2";

        [Fact]
        public void ElementsAndSchedulesReadTheirPropertiesAndManualDays()
        {
            // The bridge is initialized before the factory is taken. The channel and schedule
            // lists below then work on the device connected through the factory's device list.
            ICIvyManager.InitializeIvyCore();
            ICIvyObjectFactory factory = ICIvyManager.GetIvyFactory();
            Assert.True(factory.GetDeviceList().ConnectDeviceWithIPAddress(TvIP));
            try
            {
                ICChannel[] channels;
                // An empty property array is passed to GetList. The test relies on the first two
                // channels being One HD and Two.
                Assert.True(factory.GetChannelList().GetList(new IvyProperty[0], out channels));
                Assert.Equal("One HD", channels[0][ICChannel.Property.CHANNEL_DISPLAY_NAME].GetString());
                Assert.Equal(1, channels[0][ICChannel.Property.CHANNEL_DISPLAY_NUMBER].GetInt());
                Assert.True(channels[0][ICChannel.Property.CHANNEL_FAVORITE_BOOL].GetBool());

                // The schedule starts a day ahead, so it lies in the future. Its start-time string
                // is also the key used to find it again in the list.
                DateTime start = DateTime.Now.AddDays(1);
                var schedule = new ScheduleParams
                {
                    channel = channels[1],
                    startTime = start.ToString("yyyy-MM-ddTHH:mm:ss"),
                    endTime = start.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ss"),
                    repeatType = ICSchedule.RepeatType.MANUAL,
                    recordType = ICSchedule.RecordType.TIMER_VIEWING,
                    manualRepeat = new[] { ICSchedule.ManualCycle.WEDNESDAY, ICSchedule.ManualCycle.MONDAY }
                };
                ICScheduleList scheduleList = factory.GetScheduleList();
                Assert.True(scheduleList.AddSchedule(schedule));
                ICSchedule[] schedules;
                Assert.True(scheduleList.GetList(new IvyProperty[0], out schedules));
                ICSchedule added = schedules.Single(s => s[ICSchedule.Property.SCHEDULE_START_TIME].GetString() == schedule.startTime);

                // Monday comes back before Wednesday, in week order, although Wednesday was given
                // first.
                Assert.Equal(new[] { ICSchedule.ManualCycle.MONDAY, ICSchedule.ManualCycle.WEDNESDAY }, added.GetManualCycle());
                Assert.Equal("Two", added.GetAssociatedChannel()[ICChannel.Property.CHANNEL_DISPLAY_NAME].GetString());
                // The schedule is deleted inside the try block, so the TV's schedule list ends as
                // it began.
                Assert.True(scheduleList.DeleteSchedule(new[] { added }));
            }
            finally
            {
                factory.GetDeviceList().DisconnectDevice();
            }
        }
    }
}
