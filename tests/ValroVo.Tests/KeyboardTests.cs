/*
 * Connects to the TV and drives text entry and key sending through the core. KeyManager's commands
 * go out as TV remote keys, or as infrared codes once an MBR set-top box is attached to it. The
 * KeyboardManager's events are recorded in order while the TV opens and closes its text entry.
 * Tests compare the device lines logged after a recorded log length, and disconnect in finally so
 * the next test in the Device collection starts unconnected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValroVo.App.Helpers;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// Text typed into the TV through the connected device's KeyboardManager, and the keys the
    /// app's KeyManager sends: to the TV, or by infrared to the device behind it.
    /// </summary>
    [Collection("Device")]
    public class KeyboardTests
    {
        [Fact]
        public void KeyManagersKeysReachTheTvAndByInfraredTheSetTopBoxBehindIt()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var tv = Assert.IsType<DeviceTV>(Core.Connections.connectedDevice);
                IKeyManager keys = KeyManager.Instance;
                keys.Device = tv;
                // With no MbrDevice set, the channel commands below reach the TV itself as remote
                // keys.
                keys.MbrDevice = null;
                // Only lines logged after this count are compared, so lines left by earlier tests
                // do not matter.
                int from = Core.LogLength;

                keys.ChannelUpCommand.Execute(null);
                keys.ChannelDownCommand.Execute(null);
                // Attaching the TV's STB entry makes the digit and rewind commands go out as
                // infrared for that box, logged as STB 1, instead of as TV keys.
                keys.MbrDevice = new MBRDeviceSTB { mbrDeviceList = tv.MBRDeviceList.Single(m => m.DeviceType == MBRDeviceType.STB) };
                keys.Num5Command.Execute(null);
                keys.RewCommand.Execute(null);

                Assert.Equal(new[]
                {
                    "Living Room TV key REMOCON_CHUP press", "Living Room TV key REMOCON_CHDOWN press",
                    "Living Room TV ir STB 1 KEY_5", "Living Room TV ir STB 1 KEY_REWIND"
                }, Core.Log(from));
            }
            finally
            {
                // KeyManager.Instance is shared, so it is cleared so that the Device and MbrDevice
                // set here are not left on it for other tests.
                KeyManager.Instance = null;
                Core.Disconnect();
            }
        }

        [Fact]
        public void TheTvAskingForTextShowsTheKeyboardAndTheStringSentComesBackAsItsText()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                KeyboardManager keyboard = Core.Connections.connectedDevice.KeyboardManager;
                // The handlers are attached before the key is sent, so no event of the request is
                // missed.
                var events = Record(keyboard);
                int from = Core.LogLength;

                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                // The search key makes the TV ask for text. Shown, StyleChanged, TypeChanged and a
                // first TextChanged arrive, four in all, on other threads, so the test polls the
                // count.
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 4, 5000));
                keyboard.KeyboardStringSend("hello");
                // The sent string comes back as a fifth event, a TextChanged carrying it as
                // Message.
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 5, 5000));
                Assert.Equal("hello", keyboard.Message);
                keyboard.KeyboardInputEnd();
                // Ending input adds InputEnded and then Hidden, seven events in all.
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 7, 5000));

                Assert.Equal(new[] { "Shown", "StyleChanged SingleLine", "TypeChanged Normal" }, events.Take(3));
                // The first TextChanged carries whatever text the TV had, so only its prefix is
                // checked.
                Assert.StartsWith("TextChanged", events[3]);
                Assert.Equal(new[] { "TextChanged hello", "InputEnded hello", "Hidden" }, events.Skip(4));
                Assert.False(keyboard.IsKeyboardShow);
                Assert.Equal(new[] { "Living Room TV key REMOCON_SEARCH press", "Living Room TV text \"hello\"", "Living Room TV input end \"hello\"" }, Core.Log(from));
            }
            finally
            {
                Core.Disconnect();
            }
        }

        [Fact]
        public void ASecondRequestWhileTheKeyboardIsShownRaisesKeyboardShownOnlyOnce()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                KeyboardManager keyboard = Core.Connections.connectedDevice.KeyboardManager;
                var events = Record(keyboard);

                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                // Waiting on two TextChanged events, not on Shown, is what confirms that both
                // requests were answered.
                Assert.True(SpinWait.SpinUntil(() => Count(events, "TextChanged") == 2, 5000));
                keyboard.KeyboardInputEnd();
                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                Assert.True(SpinWait.SpinUntil(() => Count(events, "TextChanged") == 3, 5000));

                // Three requests with one input end between them give two Shown. The second
                // request came while the keyboard was shown and added none; the third came after
                // it was hidden.
                Assert.Equal(2, Count(events, "Shown"));
                Assert.True(keyboard.IsKeyboardShow);
            }
            finally
            {
                Core.Disconnect();
            }
        }

        /// <summary>
        /// The keyboard's events in order, each with the state it changed.
        /// </summary>
        private static List<string> Record(KeyboardManager keyboard)
        {
            var events = new List<string>();
            // Each handler reads the manager's property when its event fires, so each entry holds
            // the state that event announced.
            keyboard.KeyboardShown += () => Add(events, "Shown");
            keyboard.KeyboardStyleChanged += () => Add(events, "StyleChanged " + keyboard.KeyboardStyle);
            keyboard.KeyboardTypeChanged += () => Add(events, "TypeChanged " + keyboard.KeyboardType);
            keyboard.KeyboardTextChanged += () => Add(events, "TextChanged " + keyboard.Message);
            keyboard.KeyboardInputEnded += () => Add(events, "InputEnded " + keyboard.Message);
            keyboard.KeyboardHidden += () => Add(events, "Hidden");
            return events;
        }

        private static void Add(List<string> events, string e)
        {
            // Events arrive on other threads while the test reads the list, so every access takes
            // its lock.
            lock (events) events.Add(e);
        }

        private static int Count(List<string> events, string prefix = "")
        {
            // The empty default prefix matches every entry, so the call then gives the total
            // count.
            lock (events) return events.Count(e => e.StartsWith(prefix));
        }
    }
}
