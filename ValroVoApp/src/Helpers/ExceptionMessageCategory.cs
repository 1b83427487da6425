/*
 * Categories of error messages, many of them in Channel and Schedule pairs; UnknownError is 0, so
 * an unset or zero value maps to it.
 */
namespace ValroVo.App.Helpers
{
    public enum ExceptionMessageCategory
    {
        UnknownError,
        NoDeviceSchedule,
        NoDeviceChannel,
        NotSupportChannel,
        NotSupportSchedule,
        NotSupport,
        InvalidDeviceErrorChannel,
        InvalidDeviceErrorSchedule,
        UknownTVTimeChannel,
        UknownTVTimeSchedule,
        OtherModeChannel,
        OtherModeSchedule,
        LockChannel,
        ScrambledChannel,
        AnalogChannel,
        LockChannelSchedule,
        NoSignalChannel,
        NoSignalSchedule,
        ServiceNotAvailableChannel,
        NoCapacityRecordingChannel,
        InvalidStartTime,
        InvalidEndTime,
        ConflictSchedule,
        MaxItemSchedule,
        StopRecordChannel,
        /// <summary>
        /// The three members ending in HTS, SoundEffectSimpleModeHTS and SpeakerSoundEffect have no
        /// Channel or Schedule counterpart.
        /// </summary>
        SpeakerDistanceHTS,
        SpeakerLevelHTS,
        SoundEffectHTS,
        SoundEffectSimpleModeHTS,
        DeleteSchedule,
        SpeakerSoundEffect
    }
}
