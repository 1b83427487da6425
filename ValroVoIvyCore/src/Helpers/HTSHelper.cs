using System.Collections.Generic;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Helpers
{
    /// <summary>
    /// Turns the home theatre's distance and level snapshots into one entry per speaker that the
    /// speaker layout has.
    /// </summary>
    internal static class HTSHelper
    {
        /// <summary>
        /// The speakers in the order a layout adds them: 2 channels are the front pair, 3 add the
        /// centre, 5 the surround pair and 7 the surround back pair.
        /// </summary>
        private static readonly SoundSpeakerType[] channelOrder =
        {
            SoundSpeakerType.frontLeft,
            SoundSpeakerType.frontRight,
            SoundSpeakerType.center,
            SoundSpeakerType.surroundLeft,
            SoundSpeakerType.surroundRight,
            SoundSpeakerType.surroundBackLeft,
            SoundSpeakerType.surroundBackRight,
        };

        /// <summary>
        /// The first speakerChannel speakers of the layout order, then the LFE speaker when the
        /// layout has one.
        /// </summary>
        internal static List<HTSSoundInfo> ToManaged(HTSAllSpeakerDistanceInfo distance, HTSAllSpeakerLevelInfo level, uint speakerChannel, bool hasLfe)
        {
            var output = new List<HTSSoundInfo>();
            for (int i = 0; i < speakerChannel && i < channelOrder.Length; i++)
                output.Add(ToManaged(channelOrder[i], distance, level));
            if (hasLfe)
                output.Add(ToManaged(SoundSpeakerType.LFE, distance, level));
            return output;
        }

        private static HTSSoundInfo ToManaged(SoundSpeakerType speaker, HTSAllSpeakerDistanceInfo distance, HTSAllSpeakerLevelInfo level)
        {
            var output = new HTSSoundInfo { SpeakerType = speaker };
            switch (speaker)
            {
                case SoundSpeakerType.frontLeft:
                    output.CurrentDistance = distance.frontLeft;
                    output.CurrentLevel = level.frontLeft;
                    break;
                case SoundSpeakerType.frontRight:
                    output.CurrentDistance = distance.frontRight;
                    output.CurrentLevel = level.frontRight;
                    break;
                case SoundSpeakerType.center:
                    output.CurrentDistance = distance.center;
                    output.CurrentLevel = level.center;
                    break;
                case SoundSpeakerType.surroundLeft:
                    output.CurrentDistance = distance.surroundLeft;
                    output.CurrentLevel = level.surroundLeft;
                    break;
                case SoundSpeakerType.surroundRight:
                    output.CurrentDistance = distance.surroundRight;
                    output.CurrentLevel = level.surroundRight;
                    break;
                case SoundSpeakerType.surroundBackLeft:
                    output.CurrentDistance = distance.surroundBackLeft;
                    output.CurrentLevel = level.surroundBackLeft;
                    break;
                case SoundSpeakerType.surroundBackRight:
                    output.CurrentDistance = distance.surroundBackRight;
                    output.CurrentLevel = level.surroundBackRight;
                    break;
                case SoundSpeakerType.LFE:
                    output.CurrentDistance = distance.LFE;
                    output.CurrentLevel = level.LFE;
                    break;
            }
            return output;
        }
    }
}
