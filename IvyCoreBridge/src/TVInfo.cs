using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// A device found on the network. The layout matches the native TVInfo, so the whole struct is
    /// marshalled from it; the two flags are native ints, marshalled as 4-byte bools.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TVInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String IP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String MAC;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String ModelName;
        public int DeviceType;
        public int ModelYear;
        public int Port;
        public int SupportFunction;
        public int Type;
        public bool MHP;
        public bool TTX;
    }
}
