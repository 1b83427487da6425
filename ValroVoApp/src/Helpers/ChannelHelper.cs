using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;

namespace ValroVo.App.Helpers
{
    public static class ChannelHelper
    {
        /// <summary>
        /// True when the channel's format carries the digital flag (DTV or digital radio); an
        /// analog channel, or no channel, is not digital.
        /// </summary>
        public static bool IsDigital(ChannelInfo channel)
        {
            return channel != null && (channel.Format & ChannelFormat.CHANNEL_DIGITAL) == ChannelFormat.CHANNEL_DIGITAL;
        }
    }
}
