/*
 * Turns a speaker value into the title the app shows for it, with one fixed title per listed
 * speaker and the enum's own text for anything else.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.App.Helpers
{
    public static class ConvertAudioTypeToString
    {
        /// <summary>
        /// Title shown for one home-theatre speaker; a value outside the enum gives its number.
        /// </summary>
        public static string getNameOfSpeaker(SoundSpeakerType speakerType)
        {
            switch (speakerType)
            {
                case SoundSpeakerType.frontLeft:
                    return "Front Left";
                case SoundSpeakerType.frontRight:
                    return "Front Right";
                case SoundSpeakerType.surroundLeft:
                    return "Surround Left";
                case SoundSpeakerType.surroundRight:
                    return "Surround Right";
                case SoundSpeakerType.center:
                    return "Center";
                case SoundSpeakerType.surroundBackLeft:
                    return "Surround Back Left";
                case SoundSpeakerType.surroundBackRight:
                    return "Surround Back Right";
                // LFE is the only case whose title does not follow its member name.
                case SoundSpeakerType.LFE:
                    return "Subwoofer";
                // A named member without a case above would show its raw member name, such as
                // camel-case text.
                default:
                    return speakerType.ToString();
            }
        }
    }
}
