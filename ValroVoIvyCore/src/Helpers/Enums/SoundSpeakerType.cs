/*
 * Declares speaker positions in the order declared, from frontLeft at zero to LFE at seven.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum SoundSpeakerType
    {
        frontLeft,
        frontRight,
        surroundLeft,
        surroundRight,
        center,
        surroundBackLeft,
        surroundBackRight,
        LFE,
    }
}
