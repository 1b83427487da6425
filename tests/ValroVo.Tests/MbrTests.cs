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
    /// The devices behind the TV (its MBR list) as TvDeviceViewModel finds them for a source, and
    /// their panels' keys through BaseMBRDevice.SendKey and, on a model year 3 TV, the TV's keys.
    /// </summary>
    [Collection("Device")]
    public class MbrTests
    {
        /// <summary>
        /// The MBR entry a source leads to, as TvDeviceViewModel.IsMbrTypeSource matches it on a
        /// model year 3 TV (type and id), or null.
        /// </summary>
        private static MBRDeviceListInfo MbrOf(DeviceTV tv, SourceType source)
        {
            var info = tv.SourceManager.SourceList.Single(s => s.Type == source);
            return tv.MBRDeviceList.FirstOrDefault(m => m.SourceType == info.Type && m.ID == info.Id);
        }

        [Theory]
        [InlineData(SourceType.HDMI1, MBRDeviceType.STB, "1")]
        [InlineData(SourceType.HDMI2, MBRDeviceType.BD, "2")]
        [InlineData(SourceType.HDMI3, MBRDeviceType.HTS, "3")]
        [InlineData(SourceType.AV1, null, null)]
        public void ASourceLeadsToTheDeviceBehindIt(SourceType source, MBRDeviceType? type, string activity)
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var mbr = MbrOf((DeviceTV)Core.Connections.connectedDevice, source);

                Assert.Equal(type, mbr == null ? (MBRDeviceType?)null : mbr.DeviceType);
                Assert.Equal(activity, mbr == null ? null : mbr.ActivityIndex);
            }
            finally
            {
                Core.Disconnect();
            }
        }

        [Fact]
        public void EachDeviceKindsInfraredKeyReachesItThroughTheTv()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var tv = (DeviceTV)Core.Connections.connectedDevice;
                int from = Core.LogLength;
                // As CreateMbrDevice makes them for the source's activity index.
                foreach (var device in new BaseMBRDevice[] { new MBRDeviceSTB(), new MBRDeviceBDP(), new MBRDeviceHTS() })
                {
                    var mbr = MbrOf(tv, device is MBRDeviceSTB ? SourceType.HDMI1 : device is MBRDeviceBDP ? SourceType.HDMI2 : SourceType.HDMI3);
                    device.mbrDeviceList = tv.MBRDeviceList.FirstOrDefault(m => m.SourceType != SourceType.TV && m.ActivityIndex == mbr.ActivityIndex);
                    device.SendKey(MBRIRKey.KEY_POWER);
                }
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

        [Fact]
        public void OnAModelYear3TvThePanesKeysGoToTheTv()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var tv = Core.Connections.connectedDevice;
                int from = Core.LogLength;
                // SideSlidePanelMBR.MBRCommand takes the TV's key on model year 3.
                Assert.Equal(3, tv.DeviceInfo.ModelYear);
                tv.SendKey(RemoconKey.REMOCON_TOOLS);
                Thread.Sleep(500);

                Assert.Contains("Living Room TV key REMOCON_TOOLS press", Core.Log(from));
            }
            finally
            {
                Core.Disconnect();
            }
        }
    }
}
