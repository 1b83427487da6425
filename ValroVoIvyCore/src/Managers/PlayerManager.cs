using System;
using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Managers
{
    /// <summary>
    /// The PC side of a started view. The native player receives the view's stream by itself and
    /// draws each frame into IPlayer.Pixels, 720x480 in 32-bit BGRA; this manager passes the frames
    /// on while it plays, turns EventManager's player events into its own, and controls the volume
    /// of the stream.
    /// </summary>
    public class PlayerManager : IPlayerBehavior
    {
        /// <summary>
        /// What the video area shows. NULL, the default, means nothing has been set.
        /// </summary>
        public enum VideoFrameStatus
        {
            NULL,
            MESSAGE,
            FRAME,
            HighPriority,
            normal,
            Loading,
        }

        #region Fields

        /// <summary>
        /// The level IVolume reports at full volume; VolumeChanged reports levels from 0 to 1.
        /// </summary>
        private const float MaxVolumeLevel = 100f;

        private readonly ILog logger = Logger.GetLogger;
        private readonly IPlayer player;
        private readonly IVolume volume;
        private readonly EventManager eventManager;
        internal ViewManager viewManager;
        private VideoFrameStatus videoStatus;
        private string errorMessage;
        private volatile bool isPlaying;
        private bool isVolumeInitialized;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The view control picks the DRM type of each view from supportDRMType, so the player
        /// itself needs no more than the stream. IPlayer keeps its frame handlers for the life of
        /// the process, so the handler is added once here and passes frames on only while this
        /// manager plays.
        /// </summary>
        internal PlayerManager(IPlayer player, EventManager eventManager, IVolume volume, int supportDRMType)
        {
            this.player = player;
            this.eventManager = eventManager;
            this.volume = volume;
            player.AddFrameReceivedCallback(FrameReceived);
        }

        #endregion Constructor

        #region Properties

        public IntPtr FrameBuffer
        {
            get { return IPlayer.Pixels; }
        }

        public bool VolumeMuted
        {
            get { return volume.IsVolumeMuted; }
        }

        /// <summary>
        /// Setting it raises MessageChanged.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                if (MessageChanged != null)
                    MessageChanged();
            }
        }

        public ViewState ViewState { get; set; }

        /// <summary>
        /// Setting it raises VideoStatusChanged, even when the value is unchanged.
        /// </summary>
        public VideoFrameStatus VideoStatus
        {
            get { return videoStatus; }
            set
            {
                videoStatus = value;
                if (VideoStatusChanged != null)
                    VideoStatusChanged();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Frames are passed on from now; false when the native player receives no stream yet.
        /// </summary>
        public bool Play()
        {
            isPlaying = true;
            return player.IsPlaying;
        }

        public bool Stop()
        {
            isPlaying = false;
            player.ClearScreen();
            ViewState = ViewState.Stoped;
            return true;
        }

        /// <summary>
        /// Listens to EventManager's player events until Deinitialize.
        /// </summary>
        public void Initialize()
        {
            eventManager.RestartPlayer += RestartPlayer;
            eventManager.PlayerError += EventManager_PlayerError;
            eventManager.PlayerNoView += EventManager_PlayerNoView;
            eventManager.PlayerViewVideo += EventManager_PlayerViewVideo;
        }

        public void Deinitialize()
        {
            eventManager.RestartPlayer -= RestartPlayer;
            eventManager.PlayerError -= EventManager_PlayerError;
            eventManager.PlayerNoView -= EventManager_PlayerNoView;
            eventManager.PlayerViewVideo -= EventManager_PlayerViewVideo;
            Stop();
        }

        /// <summary>
        /// Stops and starts the view again; nothing happens before the view manager is set.
        /// </summary>
        public void RestartPlayer()
        {
            logger.Debug("Restart player");
            if (viewManager != null)
                viewManager.Restart();
        }

        /// <summary>
        /// Listens to the volume and reports the current one through VolumeChanged. IVolume keeps
        /// its handlers for the life of the process, so the handler is added once.
        /// </summary>
        public void VolumeInitialaze()
        {
            if (!isVolumeInitialized)
            {
                volume.AddVolumeEventCallback(Volume_VolumeChanged);
                isVolumeInitialized = true;
            }
            Volume_VolumeChanged(volume.VolumeLevel, volume.IsVolumeMuted);
        }

        /// <summary>
        /// False when the volume was already at its maximum.
        /// </summary>
        public bool VolumeUp()
        {
            return volume.VolumeUp();
        }

        /// <summary>
        /// False when the volume was already at its minimum.
        /// </summary>
        public bool VolumeDown()
        {
            return volume.VolumeDown();
        }

        /// <summary>
        /// Toggles mute and returns whether the stream is now muted.
        /// </summary>
        public bool Mute()
        {
            volume.IsVolumeMuted = !volume.IsVolumeMuted;
            return volume.IsVolumeMuted;
        }

        private void FrameReceived(int width, int height)
        {
            if (isPlaying && FrameChanged != null)
                FrameChanged();
        }

        /// <summary>
        /// The played stream follows the volume: silent while muted.
        /// </summary>
        private void Volume_VolumeChanged(float level, bool isMuted)
        {
            player.SetVolume(isMuted ? 0 : (int)level);
            if (VolumeChanged != null)
                VolumeChanged(level / MaxVolumeLevel, isMuted);
        }

        private void EventManager_PlayerError(ExceptionCategory category)
        {
            ViewState = ViewState.Faild;
            if (PlayerFailed != null)
                PlayerFailed(category);
        }

        /// <summary>
        /// The stream carries no video, only sound.
        /// </summary>
        private void EventManager_PlayerNoView()
        {
            if (PlayerAudioOnly != null)
                PlayerAudioOnly();
        }

        /// <summary>
        /// The stream carries video again, so a message shown in its place is dropped.
        /// </summary>
        private void EventManager_PlayerViewVideo()
        {
            VideoStatus = VideoFrameStatus.normal;
        }

        #endregion Methods

        #region Events

        public event DeviceEvent VideoStatusChanged;
        public event DeviceEvent MessageChanged;
        public event DeviceEvent FrameChanged;
        public event VolumeEvent VolumeChanged;
        public event DeviceEventWithParam PlayerFailed;
        public event DeviceEvent PlayerAudioOnly;

        #endregion Events
    }
}
