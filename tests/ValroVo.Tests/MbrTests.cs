/*
 * Connects to the TV and sends the power key through three kinds of BaseMBRDevice. Each one is
 * bound to the TV's MBR entry of its activity index. The test then checks that the TV logged one
 * infrared line per kind, in the same order.
 */
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The devices behind the TV (its MBR list) as TvDeviceViewModel makes them, and their panels'
    /// keys through BaseMBRDevice.SendKey.
    /// </summary>
    [Collection("Device")]
    public class MbrTests
    {
        [Fact]
        public void EachDeviceKindsInfraredKeyReachesItThroughTheTv()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var tv = (DeviceTV)Core.Connections.connectedDevice;
                int from = Core.LogLength;
                // As CreateMbrDevice makes them for their activity index.
                var devices = new BaseMBRDevice[] { new MBRDeviceSTB(), new MBRDeviceBDP(), new MBRDeviceHTS() };
                for (int i = 0; i < devices.Length; i++)
                {
                    // Position i takes the entry of activity index i + 1, which gives 1 for STB, 2
                    // for BD and 3 for HTS. Entries whose source is the TV itself are skipped.
                    devices[i].mbrDeviceList = tv.MBRDeviceList.FirstOrDefault(m => m.SourceType != SourceType.TV && m.ActivityIndex == (i + 1).ToString());
                    devices[i].SendKey(MBRIRKey.KEY_POWER);
                }
                // Waits so that all three infrared lines are logged before the log is read.
                Thread.Sleep(500);

                Assert.Equal(new[]
                {
                    "Living Room TV ir STB 1 KEY_POWER",
                    "Living Room TV ir BD 2 KEY_POWER",
                    "Living Room TV ir HTS 3 KEY_POWER"
                }, Core.Log(from).Where(l => l.Contains(" ir ")));
            }
            finally
            {
                Core.Disconnect();
            }
        }
    }
}
