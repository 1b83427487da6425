/*
 * Holds one speaker type with its current distance and level as settable values.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Models
{
    public class HTSSoundInfo
    {
        public SoundSpeakerType SpeakerType { get; set; }
        public int CurrentDistance { get; set; }
        public int CurrentLevel { get; set; }
    }
}
