using System;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// Broadcast data type bits of a channel, one bit per standard in the order of the channel
    /// list filter; a channel may carry several, so test with a mask.
    /// </summary>
    [Flags]
    public enum ChannelDataType
    {
        DVB_Cable_Data = 0x0001,
        DVB_Terrestrial_Data = 0x0002,
        DVB_Satellite_Data = 0x0004,
        DVB_Terrestrial2_Data = 0x0008,
        Analog_Data = 0x0010,
        Analog_VHF_UHF_DATA = 0x0020,
        Analog_CATV_DATA = 0x0040,
        ISDBT_DATA = 0x0080,
        ISDBC_DATA = 0x0100,
        ISDBS_DATA = 0x0200,
        DTMB_DATA = 0x0400,
        ATSC_DATA = 0x0800,
        DVB_Satellite2_Data = 0x1000
    }
}
