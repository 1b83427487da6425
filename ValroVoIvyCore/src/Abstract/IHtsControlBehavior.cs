/*
 * Declares home theater audio control covering speaker distance, speaker level, sound effect and
 * speaker layout. The getters return several values at once through out parameters, including the
 * maximum for distance and level. The int properties expose the limits and the string properties
 * the current settings. Each setting has its own change event.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using System.Collections.Generic;

namespace ValroVo.IvyCore.Abstract
{
    public interface IHtsControlBehavior
    {
        List<HTSSoundInfo> SoundInfoList { get; }

        void GetHTSAllSpeakerDistance(out uint maxDistance, out HTSAllSpeakerDistanceInfo speakerDiatance);

        void GetHTSAllSpeakerLevel(out uint maxLevel, out HTSAllSpeakerLevelInfo speakerLevel);

        /// <summary>
        /// One call yields both the current effect and the array of effect names.
        /// </summary>
        void GetHTSSoundEffect(out string soundEffect, out string[] vSoundEffect);

        void SetHTSAllSpeakerDistance(HTSAllSpeakerDistanceInfo speakerDistance);

        void SetHTSAllSpeakerLevel(HTSAllSpeakerLevelInfo speakerLevel);

        void SetHTSSoundEffect(string soundEffect);

        void GetHTSSpeakerConfig(out uint speakerChannel, out uint speakerLFE);

        void GetCurrentHTSSpeakerLayout(out string speakerLayout);

        void ForceUpdate();

        int MaxDistance { get; }

        int MinDistance { get; }

        int MaxLevel { get; }

        int MinLevel { get; }

        string[] SoundEffects { get; }

        string CurrentSoundEffect { get; }

        string CurrentSpeakerLayout { get; }

        event DeviceEvent HtsAudioEffectChanged;

        event DeviceEvent HtsSpeakerDistanceChanged;

        event DeviceEvent HtsSpeakerLevelChanged;

        event DeviceEvent HtsSpeakerLayoutChanged;
    }
}
