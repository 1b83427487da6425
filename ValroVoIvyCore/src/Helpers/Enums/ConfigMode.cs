/*
 * Declares five configuration modes, numbered zero to four in the order declared.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public enum ConfigMode
    {
        Forced,
        Normal,
        CloneView,
        AdOff,
        Source,
    }
}
