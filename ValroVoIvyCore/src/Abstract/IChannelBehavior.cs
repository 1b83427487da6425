/*
 * Declares what a device offers for channels: channel and program lists, list types, antenna mode,
 * instant and timed recording, and the current program, with parameterless events when the channel
 * list or the recording channel changes.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using System.Collections.Generic;

namespace ValroVo.IvyCore.Abstract
{
    public interface IChannelBehavior
    {
        List<ChannelInfo> ChannelList { get; }

        List<ProgramInfo> GetProgramList();

        List<ProgramInfo> GetProgramsFromChannel(ChannelInfo channel);

        /// <summary>
        /// Both recording channels come back through out parameters from one call, so the caller
        /// reads them as a pair.
        /// </summary>
        void GetRecordChannel(out ChannelInfo channel1, out ChannelInfo channel2);

        void StartInstantRecording(ChannelInfo channel);

        void SetRecordDuration(ChannelInfo channel, string duration);

        void StopRecord(ChannelInfo channel);

        List<ChannelListTypeInfo> GetSupportChannelListType();

        ChannelListTypeInfo GetCurrentMainTVChannelListType();

        void SetAntennaMode(AntennaMode antenaMode);

        ProgramInfo GetCurrentProgram(ChannelInfo channel);

        AntennaMode GetAntennaMode();

        event DeviceEvent ChannelListUpdated;

        event DeviceEvent RecordChannelChanged;

    }
}
