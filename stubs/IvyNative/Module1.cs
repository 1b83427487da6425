// Stand-in for the native TV-control core and the devices: the native entry points that the bridge
// calls through Module1, and the app core's native types. See NativeCore.cs and the README.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using IvyCoreBridge;

internal enum NATIVEEVENTS { }
internal enum KEYBOARDEVENTS { }
internal enum REMOCONCODE { }
internal enum REMOCON_TYPE { }

namespace std
{
    /// <summary>
    /// A native string handed to a callback; valid only during the call.
    /// </summary>
    internal unsafe struct aq
    {
        private char* text;

        internal aq(char* text)
        {
            this.text = text;
        }

        internal char* c_str()
        {
            return text;
        }
    }
}

/// <summary>
/// The native device record of discovery. Strings are fixed char arrays, the flags ints.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct TVInfo
{
    internal fixed sbyte IP[64];
    internal fixed sbyte Name[64];
    internal fixed sbyte MAC[64];
    internal fixed sbyte ModelName[64];
    internal int DeviceType;
    internal int ModelYear;
    internal int Port;
    internal int SupportFunction;
    internal int Type;
    internal int MHP;
    internal int TTX;

    internal static void Copy(string value, sbyte* target)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(value ?? "");
        for (int i = 0; i < 63 && i < bytes.Length; i++)
            target[i] = (sbyte)bytes[i];
    }
}

/// <summary>
/// The native app core: discovery, the app-core connection, keys and text.
/// </summary>
internal unsafe struct IAppCoreUnmanaged
{
    private int handle;

    internal static IAppCoreUnmanaged* Create(IntPtr connection, IntPtr added, IntPtr deleted, IntPtr keyboard)
    {
        NativeCore.ConnectionCallback = connection;
        NativeCore.AddedCallback = added;
        NativeCore.DeletedCallback = deleted;
        NativeCore.KeyboardCallback = keyboard;
        Module1.acl = true;
        return (IAppCoreUnmanaged*)Module1.@new(4u);
    }

    /// <summary>
    /// The devices discovery has announced.
    /// </summary>
    internal global::TVInfo[] GetTVList()
    {
        return Module1.Discovering ? NativeCore.Devices.Select(d => d.ToTVInfo()).ToArray() : new global::TVInfo[0];
    }

    /// <summary>
    /// Connects the app core; the result comes back as a connection event.
    /// </summary>
    internal void Connect(global::TVInfo* tv)
    {
        NativeDevice device = NativeCore.Find(new string(tv->IP));
        NativeCore.AppDevice = device;
        NativeCore.RaiseConnection(device != null ? ConnectionEventType.CONNECT_SUCCESS : ConnectionEventType.CONNECT_FAIL);
    }
}

/// <summary>
/// The discovery of devices on the network.
/// </summary>
internal struct DeviceFinder
{
    private int handle;
}

/// <summary>
/// The channel to the app-core device for text and pointer input.
/// </summary>
internal unsafe struct IRemoteCommunicator
{
    private int handle;

    internal void SendString(string text)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device == null)
            return;
        device.Text = text;
        NativeCore.Log("{0} text \"{1}\"", device.Name, text);
        NativeCore.RaiseKeyboard(KeyboardEventType.TEXT, device.Text);
    }
}

/// <summary>
/// The native player: 48 bytes, the byte at 44 tells whether it plays. A started view sends it
/// plain 720x480 frames, one colour per channel or source, that it hands to the frame callback;
/// it reports what the stream carries when the stream starts and when that changes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct NativePlayer
{
    internal const int Width = 720, Height = 480;

    [FieldOffset(0)] private IntPtr callback;
    [FieldOffset(8)] private IntPtr pixels;
    [FieldOffset(44)] private byte playing;

    private static NativePlayer* player;
    private static Timer timer;
    private static int reported;

    internal IntPtr SetFrameCallback(IntPtr frameCallback)
    {
        callback = frameCallback;
        return pixels;
    }

    internal static void Stream(bool start)
    {
        if (timer != null)
            timer.Dispose();
        timer = null;
        if (player == null)
            return;
        player->playing = (byte)(start ? 1 : 0);
        reported = 0;
        // The first frame comes a frame's time after the start, as a stream does.
        if (start)
            timer = new Timer(_ => Frame(), null, 100, 100);
    }

    private static void Frame()
    {
        NativeDevice device = NativeCore.Connected;
        NativePlayer* p = player;
        if (device == null || p == null || p->playing == 0 || p->callback == IntPtr.Zero)
            return;
        IvyEvents.Player_Invalid reason;
        IvyEvents.Player media = device.ViewMedia(out reason);
        if ((int)media * 100 + (int)reason != reported)
        {
            reported = (int)media * 100 + (int)reason;
            NativeCore.RaiseIvyEvent(IvyEvents.EventsCategory.EVENT_IVY_PLAYER, (int)media, (IVY_ERROR_CODES)reason);
        }
        if (media != IvyEvents.Player.PLAY_MEDIA_AUDIO_VIDEO)
            return;
        uint colour = device.ViewColour;
        uint* target = (uint*)p->pixels;
        for (int i = 0; i < Width * Height; i++)
            target[i] = colour;
        ((delegate* unmanaged[Cdecl]<int, int, void>)p->callback)(Width, Height);
    }

    internal static NativePlayer* Construct(NativePlayer* memory)
    {
        memory->callback = IntPtr.Zero;
        memory->pixels = Marshal.AllocHGlobal(Width * Height * 4);
        memory->playing = 0;
        player = memory;
        return memory;
    }

    internal void Clear()
    {
        uint* target = (uint*)pixels;
        for (int i = 0; i < Width * Height; i++)
            target[i] = 0xFF000000;
    }

    internal bool DeInitialize()
    {
        Stream(false);
        return true;
    }
}

/// <summary>
/// The volume of the stream played on the PC: 0 to 100 in steps of 5, and mute.
/// </summary>
internal unsafe struct VolumeController
{
    private float level;
    private bool muted;
    private IntPtr callback;

    internal static VolumeController* Create(IntPtr volumeCallback)
    {
        VolumeController* c = (VolumeController*)Marshal.AllocHGlobal(sizeof(VolumeController));
        c->level = 50;
        c->muted = false;
        c->callback = volumeCallback;
        return c;
    }

    internal float Level
    {
        get { return level; }
        set { level = Math.Max(0, Math.Min(100, value)); Changed(); }
    }

    internal bool Step(float step)
    {
        float old = level;
        Level = level + step;
        return level == old + step;
    }

    internal bool Muted
    {
        get { return muted; }
        set { muted = value; Changed(); }
    }

    private void Changed()
    {
        if (callback != IntPtr.Zero)
            ((delegate* unmanaged[Cdecl]<float, byte, void>)callback)(level, (byte)(muted ? 1 : 0));
    }
}

/// <summary>
/// The native touchpad: 52 bytes holding whether it moved.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct IRemoteTouchPad
{
    [FieldOffset(16)] internal byte Moved;
}

/// <summary>
/// The native entry points the bridge calls.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>
    /// Whether the app core is initialised.
    /// </summary>
    internal static bool acl;
    internal static bool Discovering;
    private static readonly IRemoteCommunicator* communicator = (IRemoteCommunicator*)@new(4u);
    private static readonly DeviceFinder* finder = (DeviceFinder*)@new(4u);

    internal static void* @new(uint size)
    {
        void* memory = (void*)Marshal.AllocHGlobal((int)size);
        for (uint i = 0; i < size; i++)
            ((byte*)memory)[i] = 0;
        return memory;
    }

    internal static void delete(void* memory)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }

    /// <summary>
    /// Starts discovery: each device of the devices file is announced.
    /// </summary>
    internal static void bmf(IAppCoreUnmanaged* core)
    {
        Discovering = true;
        foreach (NativeDevice device in NativeCore.Devices)
            NativeCore.RaiseDiscovery(NativeCore.AddedCallback, device);
    }

    internal static DeviceFinder* cgz()
    {
        return finder;
    }

    internal static void chc(DeviceFinder* deviceFinder)
    {
        Discovering = false;
    }

    internal static IRemoteCommunicator* cfy()
    {
        return communicator;
    }

    /// <summary>
    /// Disconnects the app core and the full core.
    /// </summary>
    internal static void cga(IRemoteCommunicator* rc)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device == null)
            return;
        NativeCore.AppDevice = null;
        NativeCore.Connected = null;
        device.ViewStarted = false;
        NativePlayer.Stream(false);
        NativeCore.RaiseConnection(ConnectionEventType.DISCONNECT);
    }

    /// <summary>
    /// A remote key: type 0 press, 2 long press, 3 release. Presses change what the key changes.
    /// </summary>
    internal static void che(REMOCONCODE code, REMOCON_TYPE type, bool repeat)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device == null)
            return;
        RemoteKey key = (RemoteKey)code;
        NativeCore.Log("{0} key {1} {2}", device.Name, key, (int)type == 3 ? "release" : (int)type == 2 ? "longpress" : "press");
        if ((int)type == 3)
            return;
        switch (key)
        {
            case RemoteKey.REMOCON_CHUP:
            case RemoteKey.REMOCON_CHDOWN:
                NativeChannel next = device.StepChannel(device.MainChannel, key == RemoteKey.REMOCON_CHUP ? 1 : -1);
                if (device.Refuses(next))
                    break;
                device.MainChannel = next;
                NativeCore.RaiseView(IvyEvents.TVView.MAINTV_CHANNEL_CHANGED);
                NativeCore.RaiseAVOff();
                break;
            case RemoteKey.REMOCON_SEARCH:
                NativeCore.RaiseKeyboard(KeyboardEventType.SHOW, "");
                NativeCore.RaiseKeyboard(KeyboardEventType.SET_SINGLELINE, "");
                NativeCore.RaiseKeyboard(KeyboardEventType.SET_NORMAL, "");
                NativeCore.RaiseKeyboard(KeyboardEventType.TEXT, device.Text);
                break;
            case RemoteKey.REMOCON_POWER:
                bool ivyConnected = NativeCore.Connected != null;
                cga(rc: communicator);
                if (ivyConnected)
                    NativeCore.RaiseIvyEvent(IvyEvents.EventsCategory.EVENT_IVY_TV_CONNECTION, (int)IvyEvents.TVConnection.TV_POWER_OFF);
                break;
        }
    }

    internal static void cge(IRemoteCommunicator* rc, ushort c)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device == null)
            return;
        rc->SendString(device.Text + (char)c);
    }

    internal static void cgf(IRemoteCommunicator* rc)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device == null)
            return;
        NativeCore.Log("{0} input end \"{1}\"", device.Name, device.Text);
        NativeCore.RaiseKeyboard(KeyboardEventType.INPUT_END, device.Text);
        NativeCore.RaiseKeyboard(KeyboardEventType.HIDE, "");
    }

    internal static void cgk(IRemoteCommunicator* rc)
    {
    }

    internal static void cgn(IRemoteCommunicator* rc)
    {
    }

    internal static void cgm(IRemoteCommunicator* rc)
    {
    }

    /// <summary>
    /// A pointer event: 13 move, 11 press, 12 release.
    /// </summary>
    internal static void cgl(IRemoteCommunicator* rc, int code, int x, int y, int wheel, int buttons, int pressed)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device != null && code == 12)
            NativeCore.Log("{0} click {1},{2}", device.Name, x, y);
    }

    internal static NativePlayer* chz(NativePlayer* memory)
    {
        return NativePlayer.Construct(memory);
    }

    internal static void cif(NativePlayer* p)
    {
        p->Clear();
    }

    internal static void cig(NativePlayer* p, int level)
    {
    }

    internal static bool cic(NativePlayer* p)
    {
        return p->DeInitialize();
    }

    internal static global::IRemoteTouchPad* cfq(global::IRemoteTouchPad* memory)
    {
        return memory;
    }

    /// <summary>
    /// The finger left the touchpad after tapCount taps.
    /// </summary>
    internal static void cft(global::IRemoteTouchPad* tp, int tapCount)
    {
        NativeDevice device = NativeCore.AppDevice;
        if (device != null)
            NativeCore.Log("{0} touch up {1}", device.Name, tapCount);
        tp->Moved = 0;
    }

    internal static bool cfu(global::IRemoteTouchPad* tp)
    {
        return tp->Moved != 0;
    }

    internal static void cfv(global::IRemoteTouchPad* tp, int moveCount, float x, float y)
    {
    }

    internal static void cfw(global::IRemoteTouchPad* tp)
    {
    }

    internal static void cfx(global::IRemoteTouchPad* tp)
    {
    }
}
