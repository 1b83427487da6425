/*
 * Wraps a native HTS control object from the bridge library and keeps a cached copy of the speaker
 * and sound-effect state for the device. Each Get or Set method first checks the device's feature
 * list. An unsupported feature returns defaults without calling the bridge. A failed bridge call
 * is logged and raised as IvyCoreException. The Update methods refill the cached fields through
 * those getters and then raise the matching event, so subscribers read fresh values through the
 * properties. The cached fields keep their initial values until an Update method or ForceUpdate
 * has run.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;

namespace ValroVo.IvyCore.Managers
{
    public class HtsManager : Abstract.IHtsControlBehavior
    {

        /// <summary>
        /// Bridge object through which every read and write reaches the device; it is paired with
        /// baseDevice, whose Features list gates each call.
        /// </summary>
        ICHTSControl htsControl;
        BaseDevice baseDevice;

        private readonly log4net.ILog logger = Logger.GetLogger;

        /// <summary>
        /// Cached native-derived snapshots, filled by UpdateSpeakerDistance and UpdateSpeakerLevel
        /// and combined by SoundInfoList.
        /// </summary>
        HTSAllSpeakerDistanceInfo soundDistanceInfo;
        HTSAllSpeakerLevelInfo soundLevelInfo;

        /// <summary>
        /// Cached maxima and speaker configuration, all 0 until an Update method runs or when the
        /// feature is unsupported.
        /// </summary>
        uint maxDistance = 0;
        uint maxLevel = 0;
        uint speakerChannel = 0;
        uint speakerLFE = 0;
        /// <summary>
        /// Stays null until UpdateAudioEffect runs.
        /// </summary>
        string[] soundEffects = null;
        string currentSoundEffect;
        /// <summary>
        /// Set by UpdateSpeakerLayout; read by the sound-effect gate in GetHTSSoundEffect and
        /// SetHTSSoundEffect.
        /// </summary>
        string currentSpeakerLayout;

        public List<HTSSoundInfo> SoundInfoList
        {
            get
            {
				// Builds a new list on each read from the cached snapshots; the LFE flag is true
				// only when speakerLFE is exactly 1, so a value of 2 yields false.
				return HTSHelper.ToManaged(soundDistanceInfo, soundLevelInfo, speakerChannel, speakerLFE == 1);
            }
        }



        public int MaxDistance { get { return (int) maxDistance; } }
        /// <summary>
        /// Fixed lower bound, not read from the device.
        /// </summary>
        public int MinDistance { get { return 1; } }
        public int MaxLevel { get { return (int)maxLevel; } }
        public int MinLevel { get { return (int)(UInt64.MaxValue * maxLevel); } }

        public string[] SoundEffects { get { return soundEffects; } }
        public string CurrentSoundEffect { get { return currentSoundEffect; } }
        public string CurrentSpeakerLayout { get { return currentSpeakerLayout; } }

        internal HtsManager(ICHTSControl htsControl, BaseDevice baseDevice)
        {
            this.htsControl = htsControl;
            this.baseDevice = baseDevice;
        }

        public void GetHTSSpeakerConfig(out uint speakerChannel, out uint speakerLFE)
        {
            // Unsupported feature: outputs are zeroed and the method returns without touching the
            // bridge or throwing.
            if (!baseDevice.Features.Contains(AvailableFeatures.GetHTSSpeakerConfig))
            {
                logger.Debug("GetHTSSpeakerConfig not supported!");
                speakerChannel = 0;
                speakerLFE = 0;
                return;
            }
            logger.Debug("Start GetHTSSpeakerConfig");
            if (!htsControl.GetHTSSpeakerConfig(out speakerChannel, out speakerLFE))
            {
                // The last error is read twice, once for the text and once for the code, which is
                // cast to IVY_ERROR_CODES for the exception.
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't get HTS speaker config " + error;
                logger.Error(msg);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), msg);
            }
            logger.Debug("End GetHTSSpeakerConfig");

        }

        internal void GetHTSAllSpeakerDistance(out uint maxDistance, out ICHTSControl.HTSAllSpeakerDistance speakerDiatance)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.GetHTSAllSpeakerDistance))
            {
                logger.Debug("GetHTSAllSpeakerDistance not supported!");
                // A default-constructed struct stands in for the distances when the feature is
                // missing.
                speakerDiatance = new ICHTSControl.HTSAllSpeakerDistance();
                maxDistance = 0;
                return;
            }
            logger.Debug("Start GetHTSAllSpeakerDistance");
            if (!htsControl.GetHTSAllSpeakerDistance(out maxDistance, out speakerDiatance))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't get HTS all speaker distance " + error;
                logger.Error(msg);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), msg);
            }
            logger.Debug("End GetHTSAllSpeakerDistance");


        }

        internal void GetHTSAllSpeakerLevel(out uint maxLevel, out ICHTSControl.HTSAllSpeakerLevel speakerLevel)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.GetHTSAllSpeakerLevel))
            {
                logger.Debug("GetHTSAllSpeakerLevel not supported!");
                speakerLevel = new ICHTSControl.HTSAllSpeakerLevel();
                maxLevel = 0;
                return;
            }
            logger.Debug("Start GetHTSAllSpeakerLevel");
            if (!htsControl.GetHTSAllSpeakerLevel(out maxLevel, out speakerLevel))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't get HTS all speaker level " + error;
                logger.Error(msg);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), msg);
            }
            logger.Debug("End GetHTSAllSpeakerLevel");

        }

        public void GetHTSSoundEffect(out string soundEffect, out string[] vSoundEffect)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.GetHTSSoundEffect))
            {
                logger.Debug("GetHTSSoundEffect not supported!");
                vSoundEffect = new string[] { "Off" };
                soundEffect = "Off";
                return;
            }
            // When no layout is cached on a device with ModelYear 3 or higher, or when the cached
            // layout equals the Simple layout name, only "Off" is reported and the bridge is not
            // called. Example: ModelYear 3 before UpdateSpeakerLayout has run leaves
            // currentSpeakerLayout null, so the result is "Off".
            var bleedingEdge = baseDevice.DeviceInfo.ModelYear >= 3;
            if ((string.IsNullOrEmpty(currentSpeakerLayout) && bleedingEdge) || currentSpeakerLayout == HtsLayout.Simple.ToString())
            {
                soundEffect = "Off";
                vSoundEffect = new string[] { "Off" };
                return;
            }



            logger.Debug("Start GetHTSSoundEffect");
            if (!htsControl.GetHTSSoundEffect(out soundEffect, out vSoundEffect))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't get HTS sound effect " + error;
                logger.Error(msg);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), msg);
            }
            logger.Debug("End GetHTSSoundEffect");

        }

       internal void SetHTSAllSpeakerDistance(ICHTSControl.HTSAllSpeakerDistance speakerDistance)
        {

            if (!baseDevice.Features.Contains(AvailableFeatures.SetHTSAllSpeakerDistance))
            {
                logger.Debug("SetHTSAllSpeakerDistance not supported!");
                speakerDistance = new ICHTSControl.HTSAllSpeakerDistance();
                return;
            }
            logger.Debug("Start SetHTSAllSpeakerDistance");
            if (!htsControl.SetHTSAllSpeakerDistance(speakerDistance))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't set HTS all speaker distance " + error;
                logger.Error(msg);
                // Unlike the getters, set failures use a fixed ExceptionCategory rather than the
                // bridge's last error code.
                throw new IvyCoreException(ExceptionCategory.HtsCanNotSetSpeakerDistance, msg);
            }
            logger.Debug("End SetHTSAllSpeakerDistance");


        }

        internal void SetHTSAllSpeakerLevel(ICHTSControl.HTSAllSpeakerLevel speakerLevel)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.SetHTSAllSpeakerLevel))
            {
                logger.Debug("SetHTSAllSpeakerLevel not supported!");
                speakerLevel = new ICHTSControl.HTSAllSpeakerLevel();
                return;
            }
            logger.Debug("Start SetHTSAllSpeakerLevel");
            if (!htsControl.SetHTSAllSpeakerLevel(speakerLevel))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't set HTS all speaker level " + error;
                logger.Error(msg);
                throw new IvyCoreException(ExceptionCategory.HtsCanNotSetSpeakerLevel, msg);
            }
            logger.Debug("End SetHTSAllSpeakerLevel");


        }

        public void SetHTSSoundEffect(string soundEffect)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.SetHTSSoundEffect))
            {
                logger.Debug("SetHTSSoundEffect not supported!");
                soundEffect = "";
                return;
            }
            var bleedingEdge = baseDevice.DeviceInfo.ModelYear >= 3;
            // Same layout gate as GetHTSSoundEffect; here the request is dropped silently with no
            // log entry.
            if ((string.IsNullOrEmpty(currentSpeakerLayout) && bleedingEdge) || currentSpeakerLayout == HtsLayout.Simple.ToString())
            {
                return;
            }

            logger.Debug("Start SetHTSSoundEffect");
            if (!htsControl.SetHTSSoundEffect(soundEffect))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var msg = "Can't set HTS sound effect " + error;
                logger.Error(msg);
                throw new IvyCoreException(ExceptionCategory.HtsCanNotSetSoundEffect, msg);
            }
            logger.Debug("End SetHTSSoundEffect");

        }


        public void GetCurrentHTSSpeakerLayout(out string speakerLayout)
        {
            if (!baseDevice.Features.Contains(AvailableFeatures.GetCurrentHTSSpeakerLayout))
            {
                logger.Debug("GetCurrentHTSSpeakerLayout not supported!");
                speakerLayout = "";
                return;
            }
            logger.Debug("Start GetCurrentHTSSpeakerLayout");
            // On failure the error is only logged and no exception is thrown, so callers still
            // receive whatever the bridge wrote to speakerLayout.
            if (!htsControl.GetCurrentHTSSpeakerLayout(out speakerLayout))
            {
                var error = ICIvyManager.GetLastErrorMessage();
                var msg = "Can't get HTS speaker layout " + error.GetDescription();
                logger.Error(msg);
            }
            logger.Debug("End GetCurrentHTSSpeakerLayout");

        }

        public void ForceUpdate()
        {
            // Layout runs first because its refresh also reloads the sound effect, whose gate
            // depends on the new layout.
            UpdateSpeakerLayout();
            UpdateSpeakerDistance();

            UpdateSpeakerLevel();
        }

        internal void UpdateAudioEffect()
        {
            // The cache is written before the event fires, so handlers see the new
            // CurrentSoundEffect and SoundEffects.
            GetHTSSoundEffect(out currentSoundEffect, out soundEffects);
            // The event is skipped when no handler is subscribed.
            if (HtsAudioEffectChanged != null)
            {
                HtsAudioEffectChanged();
            }
        }

        internal void UpdateSpeakerDistance()
        {
            // The speaker config is re-read with the distances so that SoundInfoList pairs them
            // with a matching channel count and LFE flag.
            GetHTSSpeakerConfig(out speakerChannel, out speakerLFE);
            GetHTSAllSpeakerDistance(out maxDistance, out soundDistanceInfo);
            if (HtsSpeakerDistanceChanged != null)
            {
                HtsSpeakerDistanceChanged();
            }
        }

        internal void UpdateSpeakerLevel()
        {
            GetHTSSpeakerConfig(out speakerChannel, out speakerLFE);
            GetHTSAllSpeakerLevel(out maxLevel, out soundLevelInfo);
            if (HtsSpeakerLevelChanged != null)
            {
                HtsSpeakerLevelChanged();
            }
        }

        internal void UpdateSpeakerLayout()
        {
            // The layout must be stored before UpdateAudioEffect, which reads
            // currentSpeakerLayout.
            GetCurrentHTSSpeakerLayout(out currentSpeakerLayout);
            UpdateAudioEffect();
            if (HtsSpeakerLayoutChanged != null)
            {
                HtsSpeakerLayoutChanged();
            }
        }


        /// <summary>
        /// Public overload that converts the native struct with ToManaged; for an unsupported
        /// feature the converted value comes from the default struct.
        /// </summary>
        public void GetHTSAllSpeakerDistance(out uint maxDistance, out HTSAllSpeakerDistanceInfo speakerDiatance)
        {
            ICHTSControl.HTSAllSpeakerDistance icDistance;
            GetHTSAllSpeakerDistance(out maxDistance, out icDistance);
            speakerDiatance = icDistance.ToManaged();
        }

        public void GetHTSAllSpeakerLevel(out uint maxLevel, out HTSAllSpeakerLevelInfo speakerLevel)
        {
            ICHTSControl.HTSAllSpeakerLevel icLevel;
            GetHTSAllSpeakerLevel(out maxLevel, out icLevel);
            speakerLevel = icLevel.ToManaged();
        }


        /// <summary>
        /// Converts to the native struct and defers to the internal overload, which does the
        /// feature check and error handling.
        /// </summary>
        public void SetHTSAllSpeakerDistance(HTSAllSpeakerDistanceInfo speakerDistance)
        {
            SetHTSAllSpeakerDistance(speakerDistance.ToNative());
        }

        public void SetHTSAllSpeakerLevel(HTSAllSpeakerLevelInfo speakerLevel)
        {
            SetHTSAllSpeakerLevel(speakerLevel.ToNative());
        }

        
        /// <summary>
        /// Raised by the Update methods after the related cache has been refreshed.
        /// </summary>
        public event DeviceEvent HtsAudioEffectChanged;
        public event DeviceEvent HtsSpeakerDistanceChanged;
        public event DeviceEvent HtsSpeakerLevelChanged;
        public event DeviceEvent HtsSpeakerLayoutChanged;
    }
}
