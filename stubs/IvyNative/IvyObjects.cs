// Stand-in for the native TV-control core and the devices: the native objects that the bridge's
// *Impl classes wrap. Each is a handle into the stand-in's tables; its methods do the work on the
// connected device of NativeCore. See the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using IvyCoreBridge;

/// <summary>
/// Native pointers for the stand-in's objects: one 4-byte block per object, holding its index.
/// </summary>
internal static unsafe class Handles
{
    private static readonly List<object> objects = new List<object>();
    private static readonly Dictionary<object, IntPtr> pointers = new Dictionary<object, IntPtr>();

    internal static T* Of<T>(object target) where T : unmanaged
    {
        if (target == null)
            return null;
        lock (objects)
        {
            IntPtr p;
            if (!pointers.TryGetValue(target, out p))
            {
                objects.Add(target);
                p = Marshal.AllocHGlobal(4);
                *(int*)p = objects.Count - 1;
                pointers.Add(target, p);
            }
            return (T*)p;
        }
    }

    internal static T*[] Array<T>(IEnumerable<object> targets) where T : unmanaged
    {
        List<object> list = targets.ToList();
        T*[] pointers = new T*[list.Count];
        for (int i = 0; i < list.Count; i++)
            pointers[i] = Of<T>(list[i]);
        return pointers;
    }

    internal static object Get(int handle)
    {
        lock (objects)
            return objects[handle];
    }

    /// <summary>
    /// Splits a property value into the int, bool and string of a native property.
    /// </summary>
    internal static void Value(object value, out int i, out bool b, out string s)
    {
        i = 0;
        b = false;
        s = "";
        if (value is string)
            s = (string)value;
        else if (value is bool)
            b = (bool)value;
        else if (value is DateTime)
            s = ((DateTime)value).ToString(NativeCore.TimeFormat, CultureInfo.InvariantCulture);
        else if (value != null)
            i = Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// The native core's entry points of the full core.
/// </summary>
internal static unsafe class IvyNativeManager
{
    internal static bool Initialized;

    internal static bool Init()
    {
        Initialized = true;
        return true;
    }

    internal static bool DeInit()
    {
        NativeCore.Connected = null;
        NativePlayer.Stream(false);
        Initialized = false;
        return true;
    }

    internal static bool FactoryReset()
    {
        foreach (NativeDevice d in NativeCore.Devices)
            d.Schedules.Clear();
        return true;
    }

    internal static global::ICIvyObjectFactory* GetFactory()
    {
        return Handles.Of<global::ICIvyObjectFactory>(typeof(global::ICIvyObjectFactory));
    }
}

internal unsafe struct ICIvyObjectFactory
{
    private int handle;

    internal global::ICViewControl* GetViewControl() { return Handles.Of<global::ICViewControl>(typeof(global::ICViewControl)); }
    internal global::ICDeviceCommonControl* GetDeviceCommonControl() { return Handles.Of<global::ICDeviceCommonControl>(typeof(global::ICDeviceCommonControl)); }
    internal global::ICSourceList* GetSourceList() { return Handles.Of<global::ICSourceList>(typeof(global::ICSourceList)); }
    internal global::ICProgramList* GetProgramList() { return Handles.Of<global::ICProgramList>(typeof(global::ICProgramList)); }
    internal global::ICChannelList* GetChannelList() { return Handles.Of<global::ICChannelList>(typeof(global::ICChannelList)); }
    internal global::ICFavoriteList* GetFavoriteList() { return Handles.Of<global::ICFavoriteList>(typeof(global::ICFavoriteList)); }
    internal global::ICScheduleList* GetScheduleList() { return Handles.Of<global::ICScheduleList>(typeof(global::ICScheduleList)); }
    internal global::ICEventManager* GetEventManager() { return Handles.Of<global::ICEventManager>(typeof(global::ICEventManager)); }
    internal global::ICDeviceList* GetDeviceList() { return Handles.Of<global::ICDeviceList>(typeof(global::ICDeviceList)); }
    internal global::ICBDControl* GetBDControl() { return Handles.Of<global::ICBDControl>(typeof(global::ICBDControl)); }
    internal global::ICHTSControl* GetHTSControl() { return Handles.Of<global::ICHTSControl>(typeof(global::ICHTSControl)); }
    internal global::ICMBRControl* GetMBRControl() { return Handles.Of<global::ICMBRControl>(typeof(global::ICMBRControl)); }

    internal bool IsMobileUsingToUPnPStack()
    {
        return false;
    }
}

internal unsafe struct ICChannel
{
    private int handle;

    internal NativeChannel Data { get { return (NativeChannel)Handles.Get(handle); } }

    internal void Get(int key, out int i, out bool b, out string s)
    {
        NativeChannel c = Data;
        object value = null;
        switch ((IvyCoreBridge.ICChannel.Property)key)
        {
            case IvyCoreBridge.ICChannel.Property.CHANNEL_TYPE_ENUM: value = c.Type; break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_DISPLAY_NAME: value = c.Name; break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_DISPLAY_NUMBER:
            case IvyCoreBridge.ICChannel.Property.CHANNEL_MAJOR_NUMBER:
            case IvyCoreBridge.ICChannel.Property.CHANNEL_PTC:
            case IvyCoreBridge.ICChannel.Property.CHANNEL_PROGRAM_NUMBER: value = c.Number; break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_ANTENNA_MODE_ENUM: value = c.Antenna; break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_FORMAT_ENUM: value = c.Format; break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_LOCKED_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_LOCKED); break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_FAVORITE_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_FAVORITE); break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_ADDED_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_ADDED); break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_SEARCHED_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_SEARCHED); break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_HIDDEN_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_HIDDEN); break;
            case IvyCoreBridge.ICChannel.Property.CHANNEL_SCRAMBLED_BOOL: value = c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_SCRAMBLED); break;
        }
        Handles.Value(value, out i, out b, out s);
    }

    internal global::ICProgram* GetCurrentProgram()
    {
        NativeProgram p = Data.CurrentProgram;
        if (p == null)
            NativeCore.Fail(IVY_ERROR_CODES.ELEMENT_NOT_FOUND_ERROR, "No programme is on air");
        return Handles.Of<global::ICProgram>(p);
    }

    internal global::ICProgram*[] GetAllPrograms()
    {
        return Handles.Array<global::ICProgram>(Data.Programs);
    }
}

internal unsafe struct ICProgram
{
    private int handle;

    internal NativeProgram Data { get { return (NativeProgram)Handles.Get(handle); } }

    internal void Get(int key, out int i, out bool b, out string s)
    {
        NativeProgram p = Data;
        object value = null;
        switch ((IvyCoreBridge.ICProgram.Property)key)
        {
            case IvyCoreBridge.ICProgram.Property.DispCHName: value = p.Channel.Name; break;
            case IvyCoreBridge.ICProgram.Property.DispCHnum: value = p.Channel.Number; break;
            case IvyCoreBridge.ICProgram.Property.Title: value = p.Title; break;
            case IvyCoreBridge.ICProgram.Property.DetailedInfo: value = p.Detail; break;
            case IvyCoreBridge.ICProgram.Property.BeginTime: value = p.Begin; break;
            case IvyCoreBridge.ICProgram.Property.EndTime: value = p.End; break;
        }
        Handles.Value(value, out i, out b, out s);
    }
}

internal unsafe struct ICSource
{
    private int handle;

    internal NativeSource Data { get { return (NativeSource)Handles.Get(handle); } }

    internal void Get(int key, out int i, out bool b, out string s)
    {
        NativeSource src = Data;
        object value = null;
        switch ((IvyCoreBridge.ICSource.Property)key)
        {
            case IvyCoreBridge.ICSource.Property.SOURCE_TYPE_ENUM: value = src.Type; break;
            case IvyCoreBridge.ICSource.Property.SOURCE_NAME_TYPE_ENUM: value = src.NameType; break;
            case IvyCoreBridge.ICSource.Property.SOURCE_CONNECTED_BOOL: value = src.Connected; break;
            case IvyCoreBridge.ICSource.Property.SOURCE_ID_STR: value = src.Type.ToString(); break;
            case IvyCoreBridge.ICSource.Property.SOURCE_DEVICE_NAME_STR: value = src.DeviceName; break;
            case IvyCoreBridge.ICSource.Property.SOURCE_DEVICE_CATEGORY_ENUM: value = src.Category; break;
            case IvyCoreBridge.ICSource.Property.SOURCE_SUPPORT_TVVIEW_BOOL: value = src.TvView; break;
        }
        Handles.Value(value, out i, out b, out s);
    }
}

internal unsafe struct ICDevice
{
    private int handle;

    internal void Get(int key, out int i, out bool b, out string s)
    {
        NativeDevice d = (NativeDevice)Handles.Get(handle);
        object value = null;
        switch ((IvyCoreBridge.ICDevice.Property)key)
        {
            case IvyCoreBridge.ICDevice.Property.TV_NAME: value = d.Name; break;
            case IvyCoreBridge.ICDevice.Property.TV_MAC_ADDRESS: value = d.MAC; break;
            case IvyCoreBridge.ICDevice.Property.TV_IP_ADDRESS: value = d.IP; break;
            case IvyCoreBridge.ICDevice.Property.TV_UPNP_DEVICE_ID: value = d.Model; break;
            case IvyCoreBridge.ICDevice.Property.TUNER_TYPE_ENUM: value = d.Tuners > 1 ? IvyCoreBridge.ICDevice.TunerType.TWO_TUNER : IvyCoreBridge.ICDevice.TunerType.ONE_TUNER; break;
            case IvyCoreBridge.ICDevice.Property.PVR_SUPPORT_BOOL: value = d.Channels.Count > 0; break;
        }
        Handles.Value(value, out i, out b, out s);
    }
}

/// <summary>
/// A favourite is a channel marked CHANNEL_FAVORITE.
/// </summary>
internal unsafe struct ICFavorite
{
    private int handle;

    internal void Get(int key, out int i, out bool b, out string s)
    {
        object value = null;
        if ((IvyCoreBridge.ICFavorite.Property)key == IvyCoreBridge.ICFavorite.Property.FAVORITE_KIND_ENUM)
            value = IvyCoreBridge.ICFavorite.KindType.FAVORITE_CHANNEL;
        else if ((IvyCoreBridge.ICFavorite.Property)key == IvyCoreBridge.ICFavorite.Property.FAVORITE_FOLDER_ENUM)
            value = IvyCoreBridge.ICFavorite.FavoriteFolder.FAVORITE_ONE;
        Handles.Value(value, out i, out b, out s);
    }

    internal global::ICChannel* GetAssociatedChannel()
    {
        return Handles.Of<global::ICChannel>(Handles.Get(handle));
    }
}

internal unsafe struct ICSchedule
{
    private int handle;

    internal NativeSchedule Data { get { return (NativeSchedule)Handles.Get(handle); } }

    /// <summary>
    /// Schedules stay in the stand-in's tables, so there is nothing to hand back.
    /// </summary>
    internal static void Release(global::ICSchedule* schedule)
    {
    }

    internal void Get(int key, out int i, out bool b, out string s)
    {
        NativeSchedule sc = Data;
        object value = null;
        switch ((IvyCoreBridge.ICSchedule.Property)key)
        {
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_ID_STR: value = sc.Id; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_DATE:
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_START_TIME: value = sc.Start; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_END_TIME: value = sc.End; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_DETAIL_INFO: value = sc.Detail; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_REPEAT_ENUM: value = sc.Repeat; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_MANUAL_REPEAT_ENUM: value = sc.Manual.Aggregate(0, (m, d) => m | (int)d); break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_RECORD_TYPE_ENUM: value = sc.Record; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_SERIES_ID_ENUM: value = sc.SeriesId; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_RECORD_BOOL: value = sc.IsRecording; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_VIEW_BOOL: value = sc.Record == IvyCoreBridge.ICSchedule.RecordType.TIMER_VIEWING; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_PROGRAM_TITLE: value = sc.Title; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_DEVICE_STR: value = sc.Channel.Device.Name; break;
            case IvyCoreBridge.ICSchedule.Property.SCHEDULE_OVERLAPPED_BOOL: value = sc.Channel.Device.Schedules.Any(o => o.Overlaps(sc)); break;
        }
        Handles.Value(value, out i, out b, out s);
    }

    internal global::ICChannel* GetAssociatedChannel()
    {
        return Handles.Of<global::ICChannel>(Data.Channel);
    }

    internal int GetManualCycle()
    {
        return Data.Manual.Aggregate(0, (m, d) => m | (int)d);
    }
}

/// <summary>
/// The view of the TV sent to the PC: the second TV view of a channel, the clone of the main
/// picture, or an external source.
/// </summary>
internal unsafe struct ICViewControl
{
    private int handle;

    internal void SetViewMode(ViewMode mode)
    {
        NativeDevice d;
        if (NativeCore.Device(out d))
            d.ViewMode = mode;
    }

    internal ViewMode GetViewMode()
    {
        NativeDevice d;
        return NativeCore.Device(out d) ? d.ViewMode : ViewMode.VIEWMODE_NO_VIEW;
    }

    internal bool StartView(bool clone)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        if (d.MainSource != null && !d.MainSource.TvView)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotStreaming, "The source cannot be viewed");
        if (clone)
            d.ViewMode = ViewMode.VIEWMODE_CLONE_VIEW;
        if (d.ViewChannel == null)
            d.ViewChannel = d.MainChannel;
        d.ViewStarted = true;
        NativePlayer.Stream(true);
        return true;
    }

    internal bool StopView()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        d.ViewStarted = false;
        NativePlayer.Stream(false);
        return true;
    }

    internal bool IsStarted()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        return d.ViewStarted || NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotStreaming, "The view is not started");
    }

    internal global::ICChannel* GetChannel()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Of<global::ICChannel>(d.ViewMode == ViewMode.VIEWMODE_SECOND_TV_VIEW ? d.ViewChannel : d.MainChannel);
    }

    internal bool SetChannel(global::ICChannel* channel)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        if (c == null || !d.Channels.Contains(c))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidCh, "The channel is not on this TV");
        d.ViewMode = ViewMode.VIEWMODE_SECOND_TV_VIEW;
        d.ViewChannel = c;
        NativeCore.RaiseView(IvyEvents.TVView.SECONDTV_CHANNEL_CHANGED);
        return true;
    }

    /// <summary>
    /// Steps the view to the next or previous channel; fails when the view is not started.
    /// </summary>
    internal bool StepChannel(int step, out global::ICChannel* channel)
    {
        channel = null;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        channel = Handles.Of<global::ICChannel>(d.StepChannel(d.ViewChannel ?? d.MainChannel, step));
        if (!d.ViewStarted)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotStreaming, "The view is not started");
        return SetChannel(channel);
    }

    internal global::ICSource* GetSource()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        // A second TV view shows a channel of the TV's tuner, whatever the TV itself shows.
        if (d.ViewMode == ViewMode.VIEWMODE_SECOND_TV_VIEW)
            return Handles.Of<global::ICSource>(d.Sources.FirstOrDefault(s => s.Type == IvyCoreBridge.ICSource.SourceType.TV) ?? d.MainSource);
        return Handles.Of<global::ICSource>(d.ViewMode == ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW ? d.ViewSource : d.MainSource);
    }

    internal bool SetSource(global::ICSource* source)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeSource s = source == null ? null : source->Data;
        if (s == null || !d.Sources.Contains(s) || !s.Connected)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidSrcType, "The source is not connected");
        // The TV takes in one external source at a time: while it shows one, no other can be viewed.
        if (s != d.MainSource && d.MainSource != null && d.MainSource.Type != IvyCoreBridge.ICSource.SourceType.TV)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_SourceConflict, "The TV shows another external source");
        d.ViewMode = ViewMode.VIEWMODE_EXTERNAL_SOURCE_VIEW;
        d.ViewSource = s;
        NativeCore.RaiseView(IvyEvents.TVView.SECONDTV_SOURCE_CHANGED);
        return true;
    }

    internal bool SetDisplayArea(IvyPlayerDisplayArea area)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        d.DisplayArea = area;
        return true;
    }

    internal IvyPlayerDisplayArea GetDisplayArea()
    {
        NativeDevice d;
        return NativeCore.Device(out d) ? d.DisplayArea : new IvyPlayerDisplayArea();
    }
}

/// <summary>
/// The TV's own channel and source, and its browser, clock and ACR.
/// </summary>
internal unsafe struct ICDeviceCommonControl
{
    private int handle;

    internal global::ICChannel* GetChannel()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        if (d.MainChannel == null)
            NativeCore.Fail(IVY_ERROR_CODES.NOTOK_EmptyChList, "The TV has no channels");
        return Handles.Of<global::ICChannel>(d.MainChannel);
    }

    internal bool SetChannel(global::ICChannel* channel)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        if (c == null || !d.Channels.Contains(c))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidCh, "The channel is not on this TV");
        if (d.Refuses(c))
            return true;
        d.MainChannel = c;
        d.MainSource = d.Sources.FirstOrDefault(s => s.Type == IvyCoreBridge.ICSource.SourceType.TV) ?? d.MainSource;
        NativeCore.Log("{0} channel {1}", d.Name, c.Number);
        NativeCore.RaiseView(IvyEvents.TVView.MAINTV_CHANNEL_CHANGED);
        NativeCore.RaiseAVOff();
        return true;
    }

    internal global::ICSource* GetSource()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        if (d.MainSource == null)
            NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidSrcType, "The TV has no sources");
        return Handles.Of<global::ICSource>(d.MainSource);
    }

    internal bool SetSource(global::ICSource* source)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeSource s = source == null ? null : source->Data;
        if (s == null || !d.Sources.Contains(s) || !s.Connected)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidSrcType, "The source is not connected");
        d.MainSource = s;
        NativeCore.Log("{0} source {1}", d.Name, s.Type);
        NativeCore.RaiseView(IvyEvents.TVView.MAINTV_SOURCE_CHANGED);
        // A clone view of the TV stops when the TV goes to a source that cannot be viewed.
        if (d.ViewStarted && d.ViewMode == ViewMode.VIEWMODE_CLONE_VIEW && !s.TvView)
        {
            d.ViewStarted = false;
            NativePlayer.Stream(false);
            NativeCore.RaiseView(IvyEvents.TVView.VIEW_STOPPED_DISCONNECT_SOURCE);
        }
        NativeCore.RaiseAVOff();
        return true;
    }

    internal bool NotSupported()
    {
        return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotSupport, "The TV does not support this");
    }

    internal string GetCurrentTimeInfo()
    {
        return DateTime.Now.ToString(NativeCore.TimeFormat, CultureInfo.InvariantCulture);
    }
}

internal unsafe struct ICSourceList
{
    private int handle;

    internal global::ICSource*[] GetList()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICSource>(d.Sources);
    }
}

internal unsafe struct ICProgramList
{
    private int handle;

    /// <summary>
    /// The programmes of every channel, from the one on air, whose title holds the keyword; all
    /// with an empty one.
    /// </summary>
    internal global::ICProgram*[] GetList(string keyword)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICProgram>(d.Channels.SelectMany(c => c.Programs)
            .Where(p => p.End > DateTime.Now && p.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
            );
    }
}

internal unsafe struct ICFavoriteList
{
    private int handle;

    internal global::ICFavorite*[] GetList()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICFavorite>(d.Channels.Where(c => c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_FAVORITE)));
    }
}

/// <summary>
/// The channel list of the current antenna, its list types and instant recording.
/// </summary>
internal unsafe struct ICChannelList
{
    private int handle;
    private static IvyCoreBridge.ICChannel.ChannelListSupportType currentType = IvyCoreBridge.ICChannel.ChannelListSupportType.CHLIST_ALL;

    internal global::ICChannel*[] GetList()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICChannel>(d.AntennaChannels);
    }

    internal bool GetRecordChannels(out global::ICChannel* first, out global::ICChannel* second)
    {
        first = second = null;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel[] recording = d.Channels.Where(c => c.Recording != null).ToArray();
        first = Handles.Of<global::ICChannel>(recording.ElementAtOrDefault(0));
        second = Handles.Of<global::ICChannel>(recording.ElementAtOrDefault(1));
        return true;
    }

    internal bool StartInstantRecording(global::ICChannel* channel)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        if (c == null || !d.Channels.Contains(c))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidCh, "The channel is not on this TV");
        if (c.Recording != null)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_Recording, "The channel is already being recorded");
        if (d.Channels.Count(x => x.Recording != null) >= d.Tuners)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_Recording, "Every tuner is recording");
        NativeSchedule s = d.NewSchedule();
        s.Channel = c;
        s.Start = DateTime.Now;
        s.End = c.CurrentProgram != null ? c.CurrentProgram.End : s.Start.AddHours(1);
        s.Title = c.CurrentProgram != null ? c.CurrentProgram.Title : c.Name;
        s.Record = IvyCoreBridge.ICSchedule.RecordType.ACTIVE;
        c.Recording = s;
        d.Schedules.Add(s);
        NativeCore.Log("{0} record {1}", d.Name, c.Number);
        NativeCore.RaiseView(IvyEvents.TVView.RECORD_CHANNEL_CHANGED);
        NativeCore.RaiseView(IvyEvents.TVView.SCHEDULE_LIST_UPDATED);
        return true;
    }

    /// <summary>
    /// The recording ends the given number of minutes after it started.
    /// </summary>
    internal bool SetRecordDuration(global::ICChannel* channel, string minutes)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        int duration;
        if (c == null || c.Recording == null)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotRecording, "The channel is not being recorded");
        if (!int.TryParse(minutes, NumberStyles.Integer, CultureInfo.InvariantCulture, out duration) || duration <= 0)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidArgs, "Invalid duration " + minutes);
        c.Recording.End = c.Recording.Start.AddMinutes(duration);
        NativeCore.Log("{0} record {1} for {2} minutes", d.Name, c.Number, duration);
        return true;
    }

    internal bool StopRecord(global::ICChannel* channel)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        if (c == null || c.Recording == null)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotRecording, "The channel is not being recorded");
        c.Recording.End = DateTime.Now;
        c.Recording.Recorded = true;
        c.Recording.Record = IvyCoreBridge.ICSchedule.RecordType.RECORDING_COMPLETE;
        c.Recording = null;
        NativeCore.Log("{0} stop record {1}", d.Name, c.Number);
        NativeCore.RaiseView(IvyEvents.TVView.RECORD_CHANNEL_CHANGED);
        NativeCore.RaiseView(IvyEvents.TVView.SCHEDULE_LIST_UPDATED);
        return true;
    }

    /// <summary>
    /// All channels, the TV channels, the analogue ones and the favourites, where the TV has them.
    /// </summary>
    internal IvyCoreBridge.ICChannel.ChannelListSupportType[] GetSupportTypes()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        var types = new List<IvyCoreBridge.ICChannel.ChannelListSupportType> { IvyCoreBridge.ICChannel.ChannelListSupportType.CHLIST_ALL, IvyCoreBridge.ICChannel.ChannelListSupportType.CHLIST_TV };
        if (d.Channels.Any(c => c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_ANALOG)))
            types.Add(IvyCoreBridge.ICChannel.ChannelListSupportType.CHLIST_ANALOG);
        if (d.Channels.Any(c => c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_FAVORITE)))
            types.Add(IvyCoreBridge.ICChannel.ChannelListSupportType.CHLIST_FAVORITE);
        return types.ToArray();
    }

    internal IvyCoreBridge.ICChannel.ChannelListSupportType GetCurrentType()
    {
        return currentType;
    }

    internal bool SetAntennaMode(IvyCoreBridge.ICChannel.AntennaMode mode)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        if (!d.Channels.Any(c => c.Antenna == mode))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidAntMode, "The TV has no channels on " + mode);
        d.Antenna = mode;
        d.MainChannel = d.AntennaChannels.First();
        NativeCore.Log("{0} antenna {1}", d.Name, mode);
        NativeCore.RaiseView(IvyEvents.TVView.CHANNEL_LIST_UPDATED);
        return true;
    }

    internal bool GetAntennaMode(ref IvyCoreBridge.ICChannel.AntennaMode mode)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        mode = d.Antenna;
        return true;
    }
}

/// <summary>
/// Schedules of viewings and recordings, and the recorded items. A schedule must start before it
/// ends and not in the past; more overlapping recordings than tuners, or two overlapping
/// viewings, are a conflict.
/// </summary>
internal unsafe struct ICScheduleList
{
    private int handle;

    internal global::ICSchedule*[] GetList()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICSchedule>(d.Schedules);
    }

    internal bool AddWithProgram(global::ICProgram* program, int repeat, int record, int manual)
    {
        NativeProgram p = program == null ? null : program->Data;
        if (p == null)
            return NativeCore.Fail(IVY_ERROR_CODES.ELEMENT_NOT_FOUND_ERROR, "No such programme");
        return Add(Handles.Of<global::ICChannel>(p.Channel), p.Begin.ToString(NativeCore.TimeFormat, CultureInfo.InvariantCulture),
            p.End.ToString(NativeCore.TimeFormat, CultureInfo.InvariantCulture), repeat, record, manual, p.Title, p.Detail, null);
    }

    /// <summary>
    /// Adds a schedule, or changes the old one; times are yyyy-MM-ddTHH:mm:ss.
    /// </summary>
    internal bool Add(global::ICChannel* channel, string startTime, string endTime, int repeat, int record, int manual, string title, string detail, global::ICSchedule* oldSchedule)
    {
        NativeSchedule old = oldSchedule == null ? null : oldSchedule->Data;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeChannel c = channel == null ? null : channel->Data;
        if (c == null || !d.Channels.Contains(c))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidCh, "The channel is not on this TV");
        DateTime start, end;
        if (!DateTime.TryParseExact(startTime, NativeCore.TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidStartTime, "Invalid start time " + startTime);
        if (!DateTime.TryParseExact(endTime, NativeCore.TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidEndTime, "Invalid end time " + endTime);
        if (end <= start)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidEndTime, "The schedule ends before it starts");
        if (start < DateTime.Now.AddMinutes(-1))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidStartTime, "The schedule starts in the past");
        NativeSchedule s = old ?? d.NewSchedule();
        DateTime oldStart = s.Start, oldEnd = s.End;
        s.Start = start;
        s.End = end;
        bool viewing = (IvyCoreBridge.ICSchedule.RecordType)record == IvyCoreBridge.ICSchedule.RecordType.TIMER_VIEWING;
        List<NativeSchedule> overlapping = d.Schedules.Where(o => o.Overlaps(s) && !o.Recorded && (o.Record == IvyCoreBridge.ICSchedule.RecordType.TIMER_VIEWING) == viewing).ToList();
        if (overlapping.Count >= (viewing ? 1 : d.Tuners))
        {
            s.Start = oldStart;
            s.End = oldEnd;
            d.Conflicts = overlapping;
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_ConflictRemindInfo, "The schedule conflicts with " + overlapping.Count + " others");
        }
        s.Channel = c;
        s.Repeat = (IvyCoreBridge.ICSchedule.RepeatType)repeat;
        s.Record = (IvyCoreBridge.ICSchedule.RecordType)record;
        s.Manual = Enum.GetValues(typeof(IvyCoreBridge.ICSchedule.ManualCycle)).Cast<IvyCoreBridge.ICSchedule.ManualCycle>().Where(m => (manual & (int)m) != 0).ToArray();
        s.Title = title ?? c.Name;
        s.Detail = detail ?? "";
        if (old == null)
            d.Schedules.Add(s);
        NativeCore.Log("{0} schedule {1} {2} {3} {4:HH:mm}-{5:HH:mm}", d.Name, s.Id, s.Record, c.Number, start, end);
        NativeCore.RaiseView(IvyEvents.TVView.SCHEDULE_LIST_UPDATED);
        return true;
    }

    internal bool Delete(global::ICSchedule*[] schedules, bool recorded)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        foreach (global::ICSchedule* p in schedules)
        {
            NativeSchedule s = p->Data;
            if (!d.Schedules.Contains(s) || s.Recorded != recorded)
                return NativeCore.Fail(IVY_ERROR_CODES.ELEMENT_NOT_FOUND_ERROR, "No such " + (recorded ? "recorded item" : "schedule"));
        }
        foreach (global::ICSchedule* p in schedules)
        {
            d.Schedules.Remove(p->Data);
            if (p->Data.Channel.Recording == p->Data)
                p->Data.Channel.Recording = null;
            NativeCore.Log("{0} delete {1}", d.Name, p->Data.Id);
        }
        NativeCore.RaiseView(IvyEvents.TVView.SCHEDULE_LIST_UPDATED);
        return true;
    }

    internal bool Play(global::ICSchedule* schedule)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        NativeSchedule s = schedule == null ? null : schedule->Data;
        if (s == null || !s.Recorded || !d.Schedules.Contains(s))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NoFile, "No such recorded item");
        NativeCore.Log("{0} play recorded {1} \"{2}\"", d.Name, s.Id, s.Title);
        return true;
    }

    internal global::ICSchedule*[] GetConflicts()
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return null;
        return Handles.Array<global::ICSchedule>(d.Conflicts);
    }
}

internal unsafe struct ICEventManager
{
    private int handle;

    internal void Subscribe(IntPtr callback)
    {
        lock (NativeCore.EventHandlers)
            NativeCore.EventHandlers.Add(callback);
    }
}

/// <summary>
/// The devices discovered and the full-core connection.
/// </summary>
internal unsafe struct ICDeviceList
{
    private int handle;

    internal global::ICDevice*[] GetList()
    {
        return Handles.Array<global::ICDevice>(NativeCore.Devices);
    }

    internal bool Connect(string ip)
    {
        NativeDevice d = NativeCore.Find(ip);
        if (d == null)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NoDevice, "No device at " + ip);
        if (!d.FullCore)
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NotSupport, d.Name + " does not support the full core");
        NativeCore.Connected = d;
        NativeCore.Log("{0} connected", d.Name);
        NativeCore.RaiseIvyEvent(IvyEvents.EventsCategory.EVENT_IVY_TV_CONNECTION, (int)IvyEvents.TVConnection.TV_CONNECTED);
        return true;
    }

    internal bool Disconnect()
    {
        NativeCore.Connected = null;
        NativePlayer.Stream(false);
        return true;
    }

    internal global::ICDevice* GetConnected()
    {
        return Handles.Of<global::ICDevice>(NativeCore.Connected);
    }

    /// <summary>
    /// What the connected device supports.
    /// </summary>
    internal bool GetInformation(out ICDeviceInfo info)
    {
        info = null;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        info = new ICDeviceInfo
        {
            supportTVVersion = d.Year.ToString(CultureInfo.InvariantCulture),
            supportAntennaMode = d.Channels.Aggregate(0, (m, c) => m | (int)c.Antenna),
            supportDTV = d.Channels.Any(c => c.Format.HasFlag(IvyCoreBridge.ICChannel.ChannelFormat.CHANNEL_DIGITAL)),
            supportPVR = d.Channels.Count > 0,
            supportStream = true,
            supportGUICloneView = true,
            supportGetAvailableActions = d.Actions.Length > 0,
            supportDRMType = (int)DRMType.DRMTYPE_HDCP,
            numberOfRecord = d.Tuners.ToString(CultureInfo.InvariantCulture),
            xResolution = NativePlayer.Width.ToString(CultureInfo.InvariantCulture),
            yResolution = NativePlayer.Height.ToString(CultureInfo.InvariantCulture),
            playerContainer = "TS",
            videoFormat = "RAW",
            audioFormat = "PCM",
            audioChannels = "2",
            audioSamplingRate = "48000",
            analogMin = "1", analogMax = "99", digitalMin = "1", digitalMax = "999", copyMin = "1", copyMax = "1"
        };
        return true;
    }

    internal string[] GetAvailableActions()
    {
        NativeDevice d;
        return NativeCore.Device(out d) ? d.Actions : null;
    }
}

internal unsafe struct ICBDControl
{
    private int handle;

    internal bool GetVideoID(out string id)
    {
        id = null;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        id = d.VideoId;
        return id != null || NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NoDisk, "No disc in the player");
    }
}

/// <summary>
/// The home theatre's speakers and sound effects. Distances go from 0 to the maximum, levels from
/// minus to plus the maximum.
/// </summary>
internal unsafe struct ICHTSControl
{
    private int handle;

    internal bool Get(out NativeHts hts)
    {
        hts = null;
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        hts = d.Hts;
        return hts != null || NativeCore.Fail(IVY_ERROR_CODES.NOTOK_NoDevice, "No home theatre");
    }

    internal bool SetDistances(int[] distances)
    {
        NativeHts hts;
        if (!Get(out hts))
            return false;
        if (distances.Any(x => x < 0 || x > hts.MaxDistance))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidArgs, "A distance is out of range");
        hts.Distances = distances;
        NativeCore.Log("hts distances {0}", String.Join(" ", distances));
        NativeCore.RaiseView(IvyEvents.TVView.HTS_SPEAKER_DISTANCE_CHANGED);
        return true;
    }

    internal bool SetLevels(int[] levels)
    {
        NativeHts hts;
        if (!Get(out hts))
            return false;
        if (levels.Any(x => Math.Abs(x) > hts.MaxLevel))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidArgs, "A level is out of range");
        hts.Levels = levels;
        NativeCore.Log("hts levels {0}", String.Join(" ", levels));
        NativeCore.RaiseView(IvyEvents.TVView.HTS_SPEAKER_LEVEL_CHANGED);
        return true;
    }

    internal bool SetEffect(string effect)
    {
        NativeHts hts;
        if (!Get(out hts))
            return false;
        if (!hts.Effects.Contains(effect))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidArgs, "No sound effect " + effect);
        hts.Effect = effect;
        NativeCore.Log("hts effect {0}", effect);
        NativeCore.RaiseView(IvyEvents.TVView.HTS_AUDIO_EFFECT_CHANGED);
        return true;
    }
}

/// <summary>
/// The devices behind the TV that it controls by infrared.
/// </summary>
internal unsafe struct ICMBRControl
{
    private int handle;

    internal List<IvyCoreBridge.ICMBRControl.MBRDeviceList> GetList()
    {
        NativeDevice d;
        return NativeCore.Device(out d) ? d.Mbr : null;
    }

    internal bool SendKey(IvyCoreBridge.ICMBRControl.MBRDeviceType type, string activityIndex, IvyCoreBridge.ICMBRControl.MBRIRKey key)
    {
        NativeDevice d;
        if (!NativeCore.Device(out d))
            return false;
        if (type != IvyCoreBridge.ICMBRControl.MBRDeviceType.TV && !d.Mbr.Any(m => m.deviceType == type && m.activityIndex == activityIndex))
            return NativeCore.Fail(IVY_ERROR_CODES.NOTOK_InvalidDevice, "No " + type + " device " + activityIndex);
        NativeCore.Log("{0} ir {1} {2} {3}", d.Name, type, activityIndex, key);
        return true;
    }
}
