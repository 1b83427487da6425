/*
 * Declares volume up, down and mute, each taking an isHost flag.
 */
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Abstract
{
    public interface IVolumeBehavior
    {
        void VolumeUp(bool isHost);

        void VolumeDown(bool isHost);

        void Mute(bool isHost);

    }
}
