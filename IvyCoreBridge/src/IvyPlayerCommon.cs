/*
 * Interop structs and enums describing where and how the player draws: a rectangle plus a rotation
 * angle and a scaling mode.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    [StructLayout(LayoutKind.Sequential)]
    public struct IvyRectangle
    {
        /// <summary>
        /// SysInt marshals each field as a pointer-sized native integer, so natively the struct
        /// takes 16 bytes on 32-bit and 32 bytes on 64-bit, though each managed field is a 4-byte
        /// int.
        /// </summary>
        [MarshalAs(UnmanagedType.SysInt)]
        public int x;
        [MarshalAs(UnmanagedType.SysInt)]
        public int y;
        [MarshalAs(UnmanagedType.SysInt)]
        public int width;
        [MarshalAs(UnmanagedType.SysInt)]
        public int height;
    };




    public enum IvyPlayerScalingAngle
    {
        IVY_SCALING_0 = 0,
        IVY_SCALING_90,
        IVY_SCALING_180,
        IVY_SCALING_270,
        /// <summary>
        /// IVY_SCALING_MAX is 4, the count of angles before it.
        /// </summary>
        IVY_SCALING_MAX
    };

    public enum IvyPlayerScalingType
    {
        IVY_SCALING_FULL = 0,
        IVY_SCALING_FIT,
        IVY_SCALING_ORIGINAL,
        IVY_SCALING_ZOOM_HALF,
        IVY_SCALING_ZOOM_THREE_QUARTERS,

        IVY_SCALING_SIZE
    };

    /// <summary>
    /// Both enum fields are also marshaled as SysInt ahead of the embedded rectangle, giving 24
    /// native bytes on 32-bit and 48 on 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IvyPlayerDisplayArea
    {
        [MarshalAs(UnmanagedType.SysInt)]
        public IvyPlayerScalingAngle scalingAngle;
        [MarshalAs(UnmanagedType.SysInt)]
        public IvyPlayerScalingType scalingType;
        public IvyRectangle rect;
    };
}
