using System;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// The bit of ChannelInfo.Format that puts a channel in a list type the TV reports, one per
    /// list type of the channel list filter; a channel may carry several, so test with a mask.
    /// </summary>
    [Flags]
    public enum ChannelDataType
    {
        TV_Data = (int)ChannelFormat.CHANNEL_TV,
        Favorite_Data = (int)ChannelFormat.CHANNEL_FAVORITE,
        Analog_Data = (int)ChannelFormat.CHANNEL_ANALOG
    }
}
