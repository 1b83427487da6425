namespace ValroVo.IvyCore.Helpers
{
    /// <summary>
    /// Converted to and from the bridge's ICSource.SourceType by name, so every bridge name is
    /// here. Wired has no bridge counterpart and no bridge source converts to it. The default is
    /// TV.
    /// </summary>
    public enum SourceType
    {
        TV,

        AV,
        AV1,
        AV2,
        AV3,

        SVIDEO,
        SVIDEO1,
        SVIDEO2,
        SVIDEO3,
        SVIDEO4,

        COMPONENT,
        COMPONENT1,
        COMPONENT2,
        COMPONENT3,
        COMPONENT4,

        PC,

        HDMI,
        HDMI1,
        HDMI2,
        HDMI3,
        HDMI4,

        HDMI_DVI,
        HDMI1_DVI,
        HDMI2_DVI,
        HDMI3_DVI,
        HDMI4_DVI,

        SCART,
        SCART1,
        SCART2,
        SCART3,
        SCART4,

        DVI,

        DISPLAY_PORT1,
        DISPLAY_PORT2,

        IPTV,
        BLUETOOTH,
        HDMI_CEC,

        USB,
        PVR,
        PTP,
        HDD,

        VOD,
        DLNA,
        RUI,
        RVU,

        MAX,
        UNKNOWN_SOURCE,

        Wired
    }
}
