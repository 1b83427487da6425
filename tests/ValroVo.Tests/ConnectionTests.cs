/*
 * Defines the "Device" collection with parallel runs disabled. Every test class in these files
 * joins it, so only one test at a time drives Core's single connection. The tests read the
 * discovered device list and connect to the TV, a keys-only TV, an address no device announces,
 * and the player. They watch the ConnectionManager's disconnect and failure events. Each test ends
 * with no device connected, through Core.Disconnect or, for the TV, by powering it off and
 * awaiting AppCoreDisconnect.
 */
using System;
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using Xunit;

namespace ValroVo.Tests
{
    [CollectionDefinition("Device", DisableParallelization = true)]
    public class DeviceCollection
    {
    }

    /// <summary>
    /// Start, discovery and connection through the core's ConnectionManager.
    /// </summary>
    [Collection("Device")]
    public class ConnectionTests
    {
        [Fact]
        public void StartDiscoversTheDevicesOfTheDevicesFile()
        {
            var names = Core.Connections.DeviceList.Select(d => d.Name).OrderBy(n => n).ToArray();
            var tv = Core.Device(Core.TvIP);

            Assert.Equal(new[] { "Bedroom Player", "Home Cinema", "Kitchen TV", "Living Room TV", "Study Player" }, names);
            Assert.Equal("UE46ES8000", tv.ModelName);
            Assert.Equal(3, tv.ModelYear);
            Assert.Equal(1, Core.Device(Core.PlayerIP).DeviceType);
        }

        [Fact]
        public void ConnectingToTheTvGivesItsManagersAndItsPowerOffRaisesAppCoreDisconnect()
        {
            Core.Connect(Core.Device(Core.TvIP));
            var tv = Assert.IsType<DeviceTV>(Core.Connections.connectedDevice);
            try
            {
                Assert.True(tv.DeviceInfo.SupportedIvyCore);
                Assert.Equal(new[] { 1, 2, 3, 5 }, tv.ChannelManager.ChannelList.Select(c => c.DisplayNumber));
                Assert.Equal("Two", tv.ChannelManager.ChannelList[1].DisplayName);
                Assert.Equal(5, tv.SourceManager.SourceList.Count);
                Assert.Equal("One HD", tv.GetViewControl().CurrentMainChannel.DisplayName);
                Assert.Equal(3, tv.MBRDeviceList.Count(m => m.DeviceType != MBRDeviceType.TV));
                // Connecting again to the TV that is already connected keeps the same device
                // object.
                Core.Connect(Core.Device(Core.TvIP));
                Assert.Same(tv, Core.Connections.connectedDevice);
            }
            finally
            {
                var disconnected = new ManualResetEventSlim();
                EventHandler<EventArgs> handler = (s, e) => disconnected.Set();
                Core.Connections.AppCoreDisconnect += handler;
                // The power key turns the TV off, which the core reports as AppCoreDisconnect.
                // This also serves as the test's disconnect.
                tv.SendKey(RemoconKey.REMOCON_POWER);
                Assert.True(disconnected.Wait(5000));
                Core.Connections.AppCoreDisconnect -= handler;
            }
        }

        [Fact]
        public void ATvWithoutTheFullCoreConnectsForRemoteKeysOnly()
        {
            Core.Connect(Core.Device(Core.KeysOnlyTvIP));
            try
            {
                var tv = Assert.IsType<DeviceTV>(Core.Connections.connectedDevice);
                Assert.False(tv.DeviceInfo.SupportedIvyCore);
                // Without full core support no channel manager is built, yet SendKey still reaches
                // the TV.
                Assert.Null(tv.ChannelManager);
                int from = Core.LogLength;
                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_VOLUP);

                Assert.Contains("Kitchen TV key REMOCON_VOLUP press", Core.Log(from));
            }
            finally
            {
                Core.Disconnect();
            }
        }

        [Fact]
        public void ConnectingToADeviceNotAnnouncedFailsWithCannotFindDevice()
        {
            var device = Core.Device(Core.TvIP);
            device.IP = "127.0.0.77";
            string message = null;
            var failed = new ManualResetEventSlim();
            EventHandler<ConnectionFailEventArgs> handler = (s, e) => { message = e.Message; failed.Set(); };
            Core.Connections.DeviceConnectionFailed += handler;
            try
            {
                Core.Connections.Connect(device);
                // The failure arrives through DeviceConnectionFailed rather than as an exception
                // from Connect.
                Assert.True(failed.Wait(5000));
            }
            finally
            {
                Core.Connections.DeviceConnectionFailed -= handler;
            }

            Assert.Equal(String.Format(ValroVo.IvyCore.Properties.Resources.CannotFindDevice, "127.0.0.77"), message);
            // After the failure no device is connected, and DeviceInfo.IP stays null.
            Assert.Null(Core.Connections.DeviceInfo.IP);
        }

        [Fact]
        public void ConnectingToThePlayerWhileTheTvIsConnectedReconnectsToIt()
        {
            Core.Connect(Core.Device(Core.TvIP));
            // Connecting to the player while the TV is connected switches to the player. The
            // connected device and DeviceInfo.IP both follow the switch.
            Core.Connect(Core.Device(Core.PlayerIP));
            try
            {
                var player = Assert.IsType<DeviceBDP>(Core.Connections.connectedDevice);
                Assert.Equal(Core.PlayerIP, Core.Connections.DeviceInfo.IP);
                Assert.Equal("BDV-2012-0001", player.BdManager.GetBDVideoID());
            }
            finally
            {
                Core.Disconnect();
            }
        }
    }
}
