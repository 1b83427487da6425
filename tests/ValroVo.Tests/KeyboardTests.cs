using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Abstract;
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
        /// <summary>
        /// KeyManager's 21 commands, each as the key it sends to the TV and the infrared key it
        /// sends to a device behind the TV.
        /// </summary>
        private static readonly (RemoconKey Tv, MBRIRKey Ir)[] KeyManagerKeys =
        {
            (RemoconKey.REMOCON_0, MBRIRKey.KEY_0), (RemoconKey.REMOCON_1, MBRIRKey.KEY_1), (RemoconKey.REMOCON_2, MBRIRKey.KEY_2),
            (RemoconKey.REMOCON_3, MBRIRKey.KEY_3), (RemoconKey.REMOCON_4, MBRIRKey.KEY_4), (RemoconKey.REMOCON_5, MBRIRKey.KEY_5),
            (RemoconKey.REMOCON_6, MBRIRKey.KEY_6), (RemoconKey.REMOCON_7, MBRIRKey.KEY_7), (RemoconKey.REMOCON_8, MBRIRKey.KEY_8),
            (RemoconKey.REMOCON_9, MBRIRKey.KEY_9), (RemoconKey.REMOCON_CHUP, MBRIRKey.KEY_CHUP), (RemoconKey.REMOCON_CHDOWN, MBRIRKey.KEY_CHDOWN),
            (RemoconKey.REMOCON_VOLUP, MBRIRKey.KEY_VOLUP), (RemoconKey.REMOCON_VOLDOWN, MBRIRKey.KEY_VOLDOWN), (RemoconKey.REMOCON_MUTE, MBRIRKey.KEY_MUTE),
            (RemoconKey.REMOCON_STOP, MBRIRKey.KEY_STOP), (RemoconKey.REMOCON_PLAY, MBRIRKey.KEY_PLAY), (RemoconKey.REMOCON_PAUSE, MBRIRKey.KEY_PAUSE),
            (RemoconKey.REMOCON_REC, MBRIRKey.KEY_REC), (RemoconKey.REMOCON_FF, MBRIRKey.KEY_FF), (RemoconKey.REMOCON_REW, MBRIRKey.KEY_REWIND),
        };

        [Fact]
        public void KeyManagersKeysReachTheTvAndByInfraredTheSetTopBoxBehindIt()
        {
            Core.Connect(Core.Device(Core.TvIP));
            try
            {
                var tv = Assert.IsType<DeviceTV>(Core.Connections.connectedDevice);
                BaseMBRDevice stb = new MBRDeviceSTB { mbrDeviceList = tv.MBRDeviceList.Single(m => m.DeviceType == MBRDeviceType.STB) };
                int from = Core.LogLength;

                foreach (var key in KeyManagerKeys)
                {
                    tv.SendKey(key.Tv);
                    stb.SendKey(key.Ir);
                }
                tv.SendKey(RemoconKey.REMOCON_MUTE);

                var expected = KeyManagerKeys.SelectMany(k => new[] { "Living Room TV key " + k.Tv + " press", "Living Room TV ir STB 1 " + k.Ir });
                Assert.Equal(expected.Concat(new[] { "Living Room TV key REMOCON_MUTE press" }), Core.Log(from));
            }
            finally
            {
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
                var events = Record(keyboard);
                int from = Core.LogLength;

                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 4, 5000));
                keyboard.KeyboardStringSend("hello");
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 5, 5000));
                Assert.Equal("hello", keyboard.Message);
                keyboard.KeyboardInputEnd();
                Assert.True(SpinWait.SpinUntil(() => Count(events) == 7, 5000));

                Assert.Equal(new[] { "Shown", "StyleChanged SingleLine", "TypeChanged Normal" }, events.Take(3));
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
                Assert.True(SpinWait.SpinUntil(() => Count(events, "TextChanged") == 2, 5000));
                keyboard.KeyboardInputEnd();
                Core.Connections.connectedDevice.SendKey(RemoconKey.REMOCON_SEARCH);
                Assert.True(SpinWait.SpinUntil(() => Count(events, "TextChanged") == 3, 5000));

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
            lock (events) events.Add(e);
        }

        private static int Count(List<string> events, string prefix = "")
        {
            lock (events) return events.Count(e => e.StartsWith(prefix));
        }
    }
}
