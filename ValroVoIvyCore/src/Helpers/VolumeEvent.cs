/*
 * Declares a delegate for volume updates that carries a float level and a mute flag.
 */
namespace ValroVo.IvyCore.Helpers
{    
       public delegate void VolumeEvent(float level, bool isMuted);
   
}
