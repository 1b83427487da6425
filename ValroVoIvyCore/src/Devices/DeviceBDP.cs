/*
 * Wraps a Blu-ray device and sets up its managers. The constructor classifies the device with
 * GetDeviceType, creates the disc manager whenever support is requested, and adds channel and
 * schedule managers for the recorder kind or a home-theater audio manager for the HTS kind. For
 * those two kinds it subscribes manager update methods to EventManager notifications, then pulls
 * the current state once so data exists before the first event arrives. The finalizer classifies
 * the device again and removes the same handlers.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Managers;
using System;

namespace ValroVo.IvyCore.Devices
{
    /// <summary>
    /// Provides Bluray player specific features, allow access to manager for making CIVIM transactions.
    /// </summary>
    public class DeviceBDP : BaseDevice
    {
        #region Field(s)

        /// <summary>
        /// Stays null when the constructor is called with false or null, and BdManager then returns
        /// null.
        /// </summary>
        private BdManager bdManager;
        #endregion

        #region Constructor(s)

        public DeviceBDP(bool? isSupportedIvyCore = true)
        {
            // A nullable comparison with true is false for both null and false, so either skips
            // all manager setup.
            if (isSupportedIvyCore == true)
            {
                BdType type = GetDeviceType();
                // Every player kind plays discs, so each has the disc's video id for movie notes.
                this.bdManager = new BdManager(ICIvyManager.GetIvyFactory().GetBDControl());
                // Only one type is computed, so at most one of the BD_PVR and BDP_HTS branches
                // runs; BDP and BD_NOSupport get only the disc manager.
                if (type == BdType.BD_PVR)
                {
                    this.ScheduleManager = new ScheduleManager(ICIvyManager.GetIvyFactory().GetScheduleList());
                    this.ChannelManager = new ChannelManager(ICIvyManager.GetIvyFactory().GetChannelList(), ICIvyManager.GetIvyFactory().GetProgramList());

                    // Handlers are attached before the first manual refresh, so a change raised
                    // during setup is still picked up.
                    EventManager.ChannelListUpdated += ChannelManager.UpdateChannelList;
                    EventManager.RecordChannelChanged += ChannelManager.UpdateRecordChannels;
                    EventManager.ScheduleListUpdated += ScheduleManager.UpdateScheduleList;

                    // Loads the current lists once, since the subscriptions above only react to
                    // later changes.
                    ChannelManager.UpdateChannelList();
                    ScheduleManager.UpdateScheduleList();

                    try
                    {
                        // Runs after both lists are loaded; any exception is swallowed so
                        // construction still completes.
                        ViewManager.viewControl.UpdateMainConfig();
                    }
                    catch { }

                }
                if (type == BdType.BDP_HTS)
                {
                    // The HTS manager is given this device as well as the HTS control.
                    this.HtsManager = new HtsManager(ICIvyManager.GetIvyFactory().GetHTSControl(), this);

                    EventManager.HtsAudioEffectChanged += HtsManager.UpdateAudioEffect;
                    EventManager.HtsSpeakerDistanceChanged += HtsManager.UpdateSpeakerDistance;
                    EventManager.HtsSpeakerLevelChanged += HtsManager.UpdateSpeakerLevel;
                    EventManager.HtsSpeakerLayoutChanged += HtsManager.UpdateSpeakerLayout;

                    // Each refresh has its own try block so that a failure in one does not skip
                    // the others or abort construction.
                    try
                    {
                        HtsManager.UpdateSpeakerLayout();
                    }
                    catch { }
                    try
                    {
                        HtsManager.UpdateSpeakerDistance();

                    }
                    catch { }
                    try
                    {
                        HtsManager.UpdateSpeakerLevel();
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region Destructor

        ~DeviceBDP()
        {
            // Unsubscribing matches the constructor only while DeviceInfo.Type and Features give
            // the same type they gave then.
            if (DeviceInfo.SupportedIvyCore == true)
            {
                BdType type = GetDeviceType();

                // Without a live EventManager there are no subscriptions to remove.
                if (EventManager != null)
                {
                    if (type == BdType.BD_PVR)
                    {
                        EventManager.ChannelListUpdated -= ChannelManager.UpdateChannelList;
                        EventManager.ScheduleListUpdated -= ScheduleManager.UpdateScheduleList;
                        EventManager.RecordChannelChanged -= ChannelManager.UpdateRecordChannels;
                    }

                    if (type == BdType.BDP_HTS)
                    {
                        EventManager.HtsAudioEffectChanged -= HtsManager.UpdateAudioEffect;
                        EventManager.HtsSpeakerDistanceChanged -= HtsManager.UpdateSpeakerDistance;
                        EventManager.HtsSpeakerLevelChanged -= HtsManager.UpdateSpeakerLevel;
                        EventManager.HtsSpeakerLayoutChanged -= HtsManager.UpdateSpeakerLayout;
                    }
                }
            }
        }

        #endregion

        #region Property

        /// <summary>
        /// Return class for player control.
        /// </summary>
        public BdManager BdManager
        {
            get
            {
                return bdManager;
            }
        }
        #endregion

        #region Function(s)

        /// <summary>
        /// Maps DeviceInfo.Type to a player kind using fixed code groups; codes not listed fall to
        /// the default.
        /// </summary>
        public BdType GetDeviceType()
        {
            switch (DeviceInfo.Type)
            {
                case 120:
                case 121:
                case 122:
                case 129:
                case 131:
                case 132:
                case 133:
                case 136:
                case 137:
                case 138:
                case 142:
                case 143:
                case 144:
                case 149:
                case 150:
                case 151:
                case 154:
                case 155:
                case 156:
                case 157:
                case 160:
                case 161:
                case 162:
                case 166:
                case 167:
                case 168:
                case 171:
                case 172:
                case 173:
                case 177:
                case 180:
                case 181:
                case 182:
                case 183:
                case 191:
                    // This group is split by feature: for example, code 120 with SetRecordDuration
                    // gives BD_PVR, and code 120 without it gives BDP.
                    if (Features.Contains(AvailableFeatures.SetRecordDuration))
                        return BdType.BD_PVR;
                    else
                        return BdType.BDP;

                // Codes in this group are home-theater players whatever their feature list.
                case 123:
                case 124:
                case 125:
                case 126:
                case 127:
                case 134:
                case 135:
                case 139:
                case 140:
                case 141:
                case 145:
                case 146:
                case 147:
                case 152:
                case 158:
                case 159:
                case 163:
                case 169:
                case 170:
                case 174:
                case 175:
                case 176:
                case 178:
                case 179:
                case 184:
                case 185:
                case 186:
                case 192:
                case 194:
                    return BdType.BDP_HTS;

                // Codes in this group are recorders without any feature check, unlike the first
                // group.
                case 128:
                case 130:
                case 148:
                case 164:
                case 165:
                case 193:
                case 196:
                    return BdType.BD_PVR;

                // BD_NOSupport falls into neither manager branch in the constructor, so such a
                // device gets only the disc manager.
                case 195:
                    return BdType.BD_NOSupport;

                // Any other code, such as 100, is treated as a plain player.
                default:
                    return BdType.BDP;
            }
        }

        #endregion
    }
}
