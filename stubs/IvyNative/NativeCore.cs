// Stand-in for the native TV-control core and for the TVs and players it talks to. The real core
// is a native library that cannot be had; this one keeps the devices of devices.xml in memory and
// behaves as they would. See the README.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using IvyCoreBridge;

/// <summary>
/// The stand-in's state: the devices of the devices file, the device connected to the app core
/// and to the full core, the last error, the event thread and the log of what the devices received.
/// </summary>
internal static class NativeCore
{
    internal const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";

    private static List<NativeDevice> devices;
    private static readonly BlockingCollection<Action> events = new BlockingCollection<Action>();
    private static readonly object logLock = new object();

    internal static NativeDevice AppDevice;
    internal static NativeDevice Connected;
    internal static IntPtr ConnectionCallback, AddedCallback, DeletedCallback, KeyboardCallback;
    internal static readonly List<IntPtr> EventHandlers = new List<IntPtr>();
    internal static int LastError;
    internal static string LastErrorText = "";

    static NativeCore()
    {
        // A handler that throws is logged and the next event still comes, so that one failing
        // handler of the app does not silence the device.
        Thread thread = new Thread(() =>
        {
            foreach (Action a in events.GetConsumingEnumerable())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Log("event handler failed: {0}", e.GetBaseException().Message);
                }
            }
        });
        thread.IsBackground = true;
        thread.Name = "IvyNative events";
        thread.Start();
    }

    /// <summary>
    /// The devices of the file that IVY_DEVICES_FILE names, or of devices.xml in the program's folder.
    /// </summary>
    internal static List<NativeDevice> Devices
    {
        get
        {
            if (devices == null)
            {
                string file = Environment.GetEnvironmentVariable("IVY_DEVICES_FILE");
                if (String.IsNullOrEmpty(file))
                    file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml");
                devices = XDocument.Load(file).Root.Elements("device").Select(d => new NativeDevice(d)).ToList();
            }
            return devices;
        }
    }

    internal static NativeDevice Find(string ip)
    {
        return Devices.FirstOrDefault(d => d.IP == ip);
    }

    /// <summary>
    /// Sets the error that ICIvyManager.GetLastErrorMessage returns; returns false for the caller.
    /// </summary>
    internal static bool Fail(IVY_ERROR_CODES code, string text)
    {
        LastError = (int)code;
        LastErrorText = text;
        return false;
    }

    /// <summary>
    /// The full-core device, or false with NOTOK_NotConnected when none is connected.
    /// </summary>
    internal static bool Device(out NativeDevice device)
    {
        device = Connected;
        return device != null || Fail(IVY_ERROR_CODES.NOTOK_NotConnected, "No device is connected");
    }

    /// <summary>
    /// Runs the action on the stand-in's event thread, as the native core raises its events.
    /// </summary>
    internal static void Post(Action action)
    {
        events.Add(action);
    }

    internal static unsafe void RaiseConnection(ConnectionEventType e)
    {
        IntPtr callback = ConnectionCallback;
        if (callback != IntPtr.Zero)
            Post(() => ((delegate* unmanaged[Cdecl]<NATIVEEVENTS, void>)callback)((NATIVEEVENTS)e));
    }

    internal static unsafe void RaiseIvyEvent(IvyEvents.EventsCategory category, int ivyEvent, IVY_ERROR_CODES error = IVY_ERROR_CODES.SUCCESS_NOERROR)
    {
        Post(() =>
        {
            // A TV's view events end with its connection: none comes after it is disconnected.
            if (category == IvyEvents.EventsCategory.EVENT_IVY_TVVIEW && Connected == null)
                return;
            IntPtr[] handlers;
            lock (EventHandlers) handlers = EventHandlers.ToArray();
            foreach (IntPtr h in handlers)
                ((delegate* unmanaged[Cdecl]<int, int, int, void>)h)((int)category, ivyEvent, (int)error);
        });
    }

    /// <summary>
    /// A view event of the full core; a device connected for remote keys only raises none.
    /// </summary>
    internal static void RaiseView(IvyEvents.TVView e)
    {
        if (Connected != null)
            RaiseIvyEvent(IvyEvents.EventsCategory.EVENT_IVY_TVVIEW, (int)e);
    }

    /// <summary>
    /// The TV's answer to a main channel or source change of the full core: AV-off success, or
    /// AV-off failed with the error.
    /// </summary>
    internal static void RaiseAVOff(IVY_ERROR_CODES error = IVY_ERROR_CODES.SUCCESS_NOERROR)
    {
        if (Connected != null)
            RaiseIvyEvent(IvyEvents.EventsCategory.EVENT_IVY_SET_ACTION_RESULT, (int)(error == IVY_ERROR_CODES.SUCCESS_NOERROR ? IvyEvents.SetActions.SET_AVOFF_SUCCESS : IvyEvents.SetActions.SET_AVOFF_FAILED), error);
    }

    internal static unsafe void RaiseDiscovery(IntPtr callback, NativeDevice device)
    {
        if (callback == IntPtr.Zero)
            return;
        Post(() =>
        {
            global::TVInfo tv = device.ToTVInfo();
            ((delegate* unmanaged[Cdecl]<global::TVInfo*, void>)callback)(&tv);
        });
    }

    internal static unsafe void RaiseKeyboard(KeyboardEventType type, string message)
    {
        IntPtr callback = KeyboardCallback;
        if (callback == IntPtr.Zero)
            return;
        Post(() =>
        {
            fixed (char* text = message)
            {
                std.aq m = new std.aq(text);
                ((delegate* unmanaged[Cdecl]<KEYBOARDEVENTS, std.aq*, void>)callback)((KEYBOARDEVENTS)type, &m);
            }
        });
    }

    /// <summary>
    /// Appends a line to the log of what the devices received: the file IVY_LOG_FILE names, or
    /// ivynative.log in the temp folder.
    /// </summary>
    internal static void Log(string format, params object[] args)
    {
        string file = Environment.GetEnvironmentVariable("IVY_LOG_FILE");
        if (String.IsNullOrEmpty(file))
            file = Path.Combine(Path.GetTempPath(), "ivynative.log");
        lock (logLock)
            File.AppendAllText(file, String.Format(CultureInfo.InvariantCulture, format, args) + Environment.NewLine);
    }

    internal static T ParseEnum<T>(string names)
    {
        return (T)Enum.Parse(typeof(T), names.Replace(' ', ','));
    }
}

/// <summary>
/// One device of the devices file and its state while the stand-in runs.
/// </summary>
internal class NativeDevice
{
    internal string Name, Model, IP, MAC, VideoId;
    internal int Type, Code, Year, Tuners;
    internal bool FullCore;
    internal string[] Actions;
    internal List<NativeChannel> Channels;
    internal List<NativeSource> Sources;
    internal List<NativeSchedule> Schedules = new List<NativeSchedule>();
    internal List<IvyCoreBridge.ICMBRControl.MBRDeviceList> Mbr;
    internal NativeHts Hts;

    internal NativeChannel MainChannel, ViewChannel;
    internal NativeSource MainSource, ViewSource;
    internal IvyCoreBridge.ICChannel.AntennaMode Antenna;
    internal ViewMode ViewMode = ViewMode.VIEWMODE_CLONE_VIEW;
    internal bool ViewStarted;
    internal string Text = "";
    internal IvyPlayerDisplayArea DisplayArea;
    internal List<NativeSchedule> Conflicts = new List<NativeSchedule>();
    private int nextScheduleId = 1;

    internal NativeDevice(XElement d)
    {
        Name = (string)d.Attribute("name");
        Model = (string)d.Attribute("model");
        IP = (string)d.Attribute("ip");
        MAC = (string)d.Attribute("mac");
        Type = (int?)d.Attribute("type") ?? 0;
        Code = (int?)d.Attribute("code") ?? 0;
        Year = (int?)d.Attribute("year") ?? 0;
        Tuners = (int?)d.Attribute("tuners") ?? 1;
        FullCore = (bool?)d.Attribute("fullCore") ?? true;
        VideoId = (string)d.Attribute("videoId");
        Actions = ((string)d.Attribute("actions") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Channels = d.Elements("channel").Select(c => new NativeChannel(this, c)).ToList();
        Sources = d.Elements("source").Select(s => new NativeSource(s)).ToList();
        Mbr = d.Elements("mbr").Select(m => new IvyCoreBridge.ICMBRControl.MBRDeviceList(
            NativeCore.ParseEnum<IvyCoreBridge.ICSource.SourceType>((string)m.Attribute("source")),
            NativeCore.ParseEnum<IvyCoreBridge.ICMBRControl.MBRDeviceType>((string)m.Attribute("device")),
            (string)m.Attribute("activity"), (string)m.Attribute("brand"), (string)m.Attribute("model"), (string)m.Attribute("id"))).ToList();
        XElement hts = d.Element("hts");
        if (hts != null)
            Hts = new NativeHts(hts);
        MainChannel = ViewChannel = Channels.FirstOrDefault();
        MainSource = ViewSource = Sources.FirstOrDefault();
        if (MainChannel != null)
            Antenna = MainChannel.Antenna;
    }

    internal unsafe global::TVInfo ToTVInfo()
    {
        global::TVInfo tv = new global::TVInfo();
        global::TVInfo.Copy(IP, tv.IP);
        global::TVInfo.Copy(Name, tv.Name);
        global::TVInfo.Copy(MAC, tv.MAC);
        global::TVInfo.Copy(Model, tv.ModelName);
        tv.DeviceType = Type;
        tv.ModelYear = Year;
        tv.Port = 7676;
        tv.SupportFunction = FullCore ? 1 : 0;
        tv.Type = Code;
        return tv;
    }

    /// <summary>
    /// The channels of the current antenna, in number order.
    /// </summary>
    internal List<NativeChannel> AntennaChannels
    {
        get { return Channels.Where(c => c.Antenna == Antenna).OrderBy(c => c.Number).ToList(); }
    }

    internal NativeChannel StepChannel(NativeChannel from, int step)
    {
        List<NativeChannel> list = AntennaChannels;
        if (list.Count == 0)
            return from;
        int i = list.IndexOf(from);
        return list[((i < 0 ? 0 : i + step) % list.Count + list.Count) % list.Count];
    }

    /// <summary>
    /// Whether the TV refuses to go to the channel because every tuner records another one; it then
    /// answers with AV-off failed, NOTOK_Recording.
    /// </summary>
    internal bool Refuses(NativeChannel c)
    {
        if (Channels.Count(x => x.Recording != null && x != c) < Tuners)
            return false;
        NativeCore.Log("{0} channel {1} refused: every tuner is recording", Name, c.Number);
        NativeCore.RaiseAVOff(IVY_ERROR_CODES.NOTOK_Recording);
        return true;
    }

    /// <summary>
    /// The colour of the picture now sent: one per channel, or one per source.
    /// </summary>
    internal uint ViewColour
    {
        get
        {
            if (ViewMode == ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW && ViewSource != null)
                return 0xFF000000 | (uint)(ViewSource.Type.GetHashCode() * 0x2F1B3D) & 0xFFFFFF;
            NativeChannel channel = ViewMode == ViewMode.VIEWMODE_SECOND_TV_VIEW ? ViewChannel : MainChannel;
            if (ViewMode != ViewMode.VIEWMODE_SECOND_TV_VIEW && MainSource != null && MainSource.Type != IvyCoreBridge.ICSource.SourceType.TV)
                return 0xFF000000 | (uint)(MainSource.Type.GetHashCode() * 0x2F1B3D) & 0xFFFFFF;
            return 0xFF000000 | (uint)((channel == null ? 0 : channel.Number) * 0x51A7C3) & 0xFFFFFF;
        }
    }

    /// <summary>
    /// What the view now sends, as the player reports it: sound and picture, sound only from a
    /// radio channel, or no stream, with the reason, from a scrambled, locked or data channel.
    /// </summary>
    internal IvyEvents.Player ViewMedia(out IvyEvents.Player_Invalid reason)
    {
        reason = 0;
        bool source = ViewMode == ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW && ViewSource != null
            || ViewMode != ViewMode.VIEWMODE_SECOND_TV_VIEW && MainSource != null && MainSource.Type != IvyCoreBridge.ICSource.SourceType.TV;
        NativeChannel channel = ViewMode == ViewMode.VIEWMODE_SECOND_TV_VIEW ? ViewChannel : MainChannel;
        if (source || channel == null)
            return IvyEvents.Player.PLAY_MEDIA_AUDIO_VIDEO;
        IvyCoreBridge.ICChannel.ChannelFormat format = channel.Format;
        if (format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_SCRAMBLED))
            reason = IvyEvents.Player_Invalid.INVALID_SCRAMBLED_CHANNEL;
        else if (format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_LOCKED))
            reason = IvyEvents.Player_Invalid.INVALID_LOCKED;
        else if (format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_DATA_OTHER))
            reason = IvyEvents.Player_Invalid.INVALID_DATA_SERVICE;
        else if (format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_RADIO))
            return IvyEvents.Player.PLAY_MEDIA_AUDIO_ONLY;
        else
            return IvyEvents.Player.PLAY_MEDIA_AUDIO_VIDEO;
        return IvyEvents.Player.PLAY_MEDIA_INVALID;
    }

    internal NativeSchedule NewSchedule()
    {
        return new NativeSchedule { Id = (nextScheduleId++).ToString(CultureInfo.InvariantCulture) };
    }
}

internal class NativeChannel
{
    internal NativeDevice Device;
    internal int Number;
    internal string Name;
    internal IvyCoreBridge.ICChannel.ChannelType Type;
    internal IvyCoreBridge.ICChannel.AntennaMode Antenna;
    internal IvyCoreBridge.ICChannel.ChannelFormat Format;
    internal List<NativeProgram> Programs;
    internal NativeSchedule Recording;

    internal NativeChannel(NativeDevice device, XElement c)
    {
        Device = device;
        Number = (int)c.Attribute("number");
        Name = (string)c.Attribute("name");
        Type = NativeCore.ParseEnum<IvyCoreBridge.ICChannel.ChannelType>((string)c.Attribute("type"));
        Antenna = NativeCore.ParseEnum<IvyCoreBridge.ICChannel.AntennaMode>((string)c.Attribute("antenna"));
        Format = NativeCore.ParseEnum<IvyCoreBridge.ICChannel.ChannelFormat>((string)c.Attribute("format") ?? "CHANNEL_ADDED CHANNEL_TV");
        Programs = c.Elements("program").Select(p => new NativeProgram(this, p)).ToList();
    }

    internal NativeProgram CurrentProgram
    {
        get { return Programs.FirstOrDefault(p => p.Begin <= DateTime.Now && DateTime.Now < p.End); }
    }
}

/// <summary>
/// A programme of the guide. Its times in the file are times of day: the guide is always today's.
/// </summary>
internal class NativeProgram
{
    internal NativeChannel Channel;
    internal string Title, Detail;
    internal DateTime Begin, End;

    internal NativeProgram(NativeChannel channel, XElement p)
    {
        Channel = channel;
        Title = (string)p.Attribute("title");
        Detail = (string)p.Attribute("detail") ?? "";
        Begin = DateTime.Today + TimeSpan.Parse((string)p.Attribute("begin"), CultureInfo.InvariantCulture);
        End = DateTime.Today + TimeSpan.Parse((string)p.Attribute("end"), CultureInfo.InvariantCulture);
    }
}

internal class NativeSource
{
    internal IvyCoreBridge.ICSource.SourceType Type;
    internal IvyCoreBridge.ICSource.SourceNameType NameType;
    internal IvyCoreBridge.ICSource.SourceDeviceCategory Category;
    internal string DeviceName;
    internal bool Connected, TvView;

    internal NativeSource(XElement s)
    {
        Type = NativeCore.ParseEnum<IvyCoreBridge.ICSource.SourceType>((string)s.Attribute("type"));
        NameType = NativeCore.ParseEnum<IvyCoreBridge.ICSource.SourceNameType>((string)s.Attribute("nameType") ?? "SOURCENAME_NONE");
        Category = NativeCore.ParseEnum<IvyCoreBridge.ICSource.SourceDeviceCategory>((string)s.Attribute("category") ?? "TV_DEVICE");
        DeviceName = (string)s.Attribute("name") ?? Type.ToString();
        Connected = (bool?)s.Attribute("connected") ?? true;
        TvView = (bool?)s.Attribute("tvView") ?? true;
    }
}

internal class NativeSchedule
{
    internal string Id, Title, Detail = "", SeriesId = "";
    internal NativeChannel Channel;
    internal DateTime Start, End;
    internal IvyCoreBridge.ICSchedule.RepeatType Repeat;
    internal IvyCoreBridge.ICSchedule.RecordType Record;
    internal IvyCoreBridge.ICSchedule.ManualCycle[] Manual = new IvyCoreBridge.ICSchedule.ManualCycle[0];
    internal bool Recorded;

    internal bool IsRecording
    {
        get { return Record != IvyCoreBridge.ICSchedule.RecordType.TIMER_VIEWING && !Recorded; }
    }

    internal bool Overlaps(NativeSchedule other)
    {
        return other != this && Start < other.End && other.Start < End;
    }
}

/// <summary>
/// The home theatre's speakers, in the order of ICHTSControl's speaker fields.
/// </summary>
internal class NativeHts
{
    internal uint Channels, Lfe, MaxDistance, MaxLevel;
    internal int[] Distances, Levels;
    internal string[] Effects;
    internal string Effect, Layout;

    internal NativeHts(XElement h)
    {
        Channels = (uint)h.Attribute("channels");
        Lfe = (uint)h.Attribute("lfe");
        MaxDistance = (uint)h.Attribute("maxDistance");
        MaxLevel = (uint)h.Attribute("maxLevel");
        Distances = ((string)h.Attribute("distances")).Split(' ').Select(int.Parse).ToArray();
        Levels = ((string)h.Attribute("levels")).Split(' ').Select(int.Parse).ToArray();
        Effects = ((string)h.Attribute("effects")).Split(',');
        Effect = (string)h.Attribute("effect");
        Layout = (string)h.Attribute("layout");
    }
}
