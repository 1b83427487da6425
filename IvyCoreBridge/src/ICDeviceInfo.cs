/*
 * Plain data holder for what the connected device reports it supports. It is filled through the
 * out parameter of the native GetInformation call that
 * ICDeviceListImpl.GetCurrentDeviceInformation makes. Limits and formats are kept as strings,
 * flags as bools, and a few modes as ints or ICDevice types.
 */
using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// What the connected device supports, as it reports it.
    /// </summary>
    public class ICDeviceInfo
    {
        /// <summary>
        /// Max/min pairs such as this one are stored as strings exactly as reported; nothing here
        /// parses or checks them.
        /// </summary>
        public String analogMax;
        public String analogMin;
        public String audioChannels;
        public String audioFormat;
        public String audioSamplingRate;
        public String copyMax;
        public String copyMin;
        public String digitalMax;
        public String digitalMin;
        public bool isJapaneseTarget;
        public String numberOfRecord;
        public String playerContainer;
        public int supportAntennaMode;
        public bool supportBluetooth;
        public bool supportChannelDelete;
        public ICDevice.PossibleChannelInfo supportChannelInfo;
        public ICDevice.SupportChannelLock supportChannelLock;
        public int supportDRMType;
        public bool supportDTV;
        public int supportEditNumMode;
        public bool supportGetAvailableActions;
        public bool supportGUICloneView;
        public bool supportPredefinedChannel;
        public bool supportPVR;
        public bool supportRegionalVariant;
        public bool supportStream;
        public String supportTVVersion;
        public String videoFormat;
        public String xResolution;
        public String yResolution;
    }
}
