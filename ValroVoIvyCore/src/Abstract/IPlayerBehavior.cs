/*
 * Declares a video player that exposes a native frame buffer pointer, mute state, an error
 * message, view state and video status. It has play, stop, lifecycle and volume methods that
 * report success as bool, and events for status, message, frame, volume, failure and audio-only
 * playback.
 */
using ValroVo.IvyCore.Helpers;
using System;
using static ValroVo.IvyCore.Managers.PlayerManager;
using ValroVo.IvyCore.Managers;

namespace ValroVo.IvyCore.Abstract
{
    public interface IPlayerBehavior
    {
        // Status (Properties)
        IntPtr FrameBuffer { get; }

        bool VolumeMuted { get; }
        string ErrorMessage { get; set; }

        ViewState ViewState { get; set; }


        VideoFrameStatus VideoStatus { get; set; }

        bool Play();

        bool Stop();

        void Initialize();

        void Deinitialize();

        void RestartPlayer();

        bool VolumeUp();

        bool VolumeDown();

        bool Mute();

        event DeviceEvent VideoStatusChanged;

        event DeviceEvent MessageChanged;

        event DeviceEvent FrameChanged;

        event VolumeEvent VolumeChanged;

        /// <summary>
        /// Unlike the other events here, handlers of this one receive an ExceptionCategory for the
        /// failure.
        /// </summary>
        event DeviceEventWithParam PlayerFailed;

        event DeviceEvent PlayerAudioOnly;
    }
}
