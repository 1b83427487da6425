/*
 * Length units; Meter is 0, so an unset field reads as Meter.
 */
namespace ValroVo.App.Helpers
{
    public enum Units
    {
        Meter,
        Foot
    }
}
