using System;
using System.IO;
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;

namespace ValroVo.Tests
{
    /// <summary>
    /// The core as the app starts it, once for the test process, over the stand-in's devices.xml;
    /// what the devices receive is logged to a file of the tests.
    /// </summary>
    internal static class Core
    {
        internal const string TvIP = "127.0.0.2", PlayerIP = "127.0.0.3", KeysOnlyTvIP = "127.0.0.4";
        internal const string HomeCinemaIP = "127.0.0.5", NotSupportedPlayerIP = "127.0.0.6";
        internal static readonly string LogFile = Path.Combine(Path.GetTempPath(), "valrovo-tests-" + Guid.NewGuid().ToString("N") + ".log");
        internal static readonly ValroVo.IvyCore.IvyCore IvyCore;

        static Core()
        {
            Environment.SetEnvironmentVariable("IVY_LOG_FILE", LogFile);
            IvyCore = new ValroVo.IvyCore.IvyCore("en-US");
            SpinWait.SpinUntil(() => IvyCore.ConnectionManager.DeviceList.Count == 5, 10000);
        }

        internal static ConnectionManager Connections
        {
            get { return IvyCore.ConnectionManager; }
        }

        internal static DeviceInfo Device(string ip)
        {
            return Connections.DeviceList.Single(d => d.IP == ip);
        }

        /// <summary>
        /// Connects as the app does and waits for DeviceConnected.
        /// </summary>
        internal static void Connect(DeviceInfo device)
        {
            var connected = new ManualResetEventSlim();
            ValroVo.IvyCore.Helpers.DeviceEvent handler = () => connected.Set();
            Connections.DeviceConnected += handler;
            try
            {
                Connections.Connect(device);
                if (!connected.Wait(10000))
                    throw new TimeoutException("No DeviceConnected for " + device.IP);
            }
            finally
            {
                Connections.DeviceConnected -= handler;
            }
        }

        internal static void Disconnect()
        {
            Connections.Disconnect();
            Thread.Sleep(200);
        }

        /// <summary>
        /// The lines the stand-in logged since the given count of lines.
        /// </summary>
        internal static string[] Log(int from = 0)
        {
            Thread.Sleep(200);
            return File.Exists(LogFile) ? File.ReadAllLines(LogFile).Skip(from).ToArray() : new string[0];
        }

        internal static int LogLength
        {
            get { return Log().Length; }
        }
    }
}
