using System;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Models
{
    /// <summary>
    /// Value-type record, so assigning or passing it copies every field; changing a copy leaves the
    /// original unchanged. A default instance has every Boolean false, every Int32 zero and every
    /// String null, so a null range or format string can mean the value was never filled in.
    /// </summary>
    public struct DeviceIvyInfo
    {
        /// <summary>
        /// supportModes
        /// 0: no support
        /// 1: support auto tuning
        /// 2: support instant replay
        /// 3: support both
        /// </summary>
        public Int32 SupportAntennaMode;
        /// <summary>
        /// true if support and NumFound greated than 0
        /// </summary>
        public Boolean SupportDTV;
        /// <summary>
        /// version of tv, return null if failed
        /// </summary>
        public String SupportTVVersion;
        /// <summary>
        /// Unlock condition
        /// 0,3: non-support ChannelProtection|NumberingMode
        /// 1,4: support ChannelProtection, non-support NumberingMode
        /// 2,5: support NumberingMode, non-support ChannelProtection
        /// </summary>
        public SupportChannelLock SupportChannelLock;
        /// <summary>
        /// SupportChannelInfo for TV
        /// </summary>
        public PossibleChannelInfo SupportChannelInfo;
        /// <summary>
        /// supportModes  is support Delete CH
        /// </summary>
        public Boolean SupportChannelDelete;
        /// <summary>
        /// supportModes is support Edit Number
        /// 0x1: support change mode between Adt and Man
        /// 0x2: support change number between Digital and Analog
        /// 0x4: support change number to copy
        /// </summary>
        public Int32 SupportEditNumMode;
        /// <summary>
        /// Digital Min Number
        /// </summary>
        public String DigitalMin;
        /// <summary>
        /// Digital Max Number
        /// </summary>
        public String DigitalMax;
        /// <summary>
        /// Analog Min Number
        /// </summary>
        public String AnalogMin;
        /// <summary>
        /// Analog Max Number
        /// </summary>
        public String AnalogMax;
        /// <summary>
        /// Copy Channel Min Number
        /// </summary>
        public String CopyMin;
        /// <summary>
        /// Copy Channel Max Number
        /// </summary>
        public String CopyMax;
        /// <summary>
        /// Support regional variant for TV feature
        /// </summary>
        public Boolean SupportRegionalVariant;
        /// <summary>
        /// Support the IPStreaming
        /// </summary>
        public Boolean SupportStream;
        /// <summary>
        /// X screen resolution
        /// </summary>
        public String XResolution;
        /// <summary>
        /// Y screen resolution
        /// </summary>
        public String YResolution;
        /// <summary>
        /// Media Container
        /// </summary>
        public String PlayerContainer;
        /// <summary>
        /// Media VideoFormat
        /// </summary>
        public String VideoFormat;
        /// <summary>
        /// Media AudioFormat
        /// </summary>
        public String AudioFormat;
        /// <summary>
        /// Media AudioSamplingRate
        /// </summary>
        public String AudioSamplingRate;
        /// <summary>
        /// Media AudioChannels
        /// </summary>
        public String AudioChannels;
        /// <summary>
        /// true if TV Support PVR
        /// </summary>
        public Boolean SupportPVR;
        /// <summary>
        /// PVR record size
        /// </summary>
        public String NumberOfRecord;
        /// <summary>
        /// true if contains action tag info
        /// </summary>
        public Boolean SupportGetAvailableActions;
        /// <summary>
        /// true if TV the channel list is predefined
        /// </summary>
        public Boolean SupportPredefinedChannel;
        /// <summary>
        /// "true" means support for Bluetooth function ,"false" means non- support
        /// </summary>
        public Boolean SupportBluetooth;
        /// <summary>
        /// "true" means the product is released for Japan market ,"false" means not
        /// </summary>
        public Boolean IsJapaneseTarget;
        /// <summary>
        /// No comment states the meaning of these two values. With no flag table given for
        /// SupportDRMType, zero is only the default and should not be taken as a defined mode.
        /// </summary>
        public Int32 SupportDRMType;
        public Boolean SupportGUICloneView;
    }
}
