/*
 * Exercises a connected Blu-ray player or home theatre through Core, whose log gathers lines
 * describing what the devices received. Each test connects by IP and acts on the connected device
 * or its HtsManager. It then compares values, or the log lines added since a saved Core.LogLength,
 * and disconnects in a finally block. Tests that change DeviceInfo, Features or the home theatre's
 * audio write the old values back before disconnecting. Restore waits for the level event its
 * changes cause, so no late event arrives after the disconnect.
 */
using System;
using System.Linq;
using System.Threading;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The Blu-ray player's screen (BdDeviceViewModel) and the home theatre's audio settings
    /// (AudioSettingsViewModel over HtsManager), through the core as they drive it.
    /// </summary>
    [Collection("Device")]
    public class BdTests
    {
        /// <summary>
        /// Each address maps to one BdType. Only BD_PVR gets the channel, schedule and BD managers,
        /// and only BDP_HTS gets an HtsManager, so the other kinds must leave these null.
        /// </summary>
        [Theory]
        [InlineData(Core.PlayerIP, BdType.BD_PVR)]
        [InlineData(Core.HomeCinemaIP, BdType.BDP_HTS)]
        [InlineData(Core.NotSupportedPlayerIP, BdType.BD_NOSupport)]
        public void ThePlayersKindGivesItsScreenAndTheManagersItsPopupsUse(string ip, BdType type)
        {
            Core.Connect(Core.Device(ip));
            try
            {
                var player = Assert.IsType<DeviceBDP>(Core.Connections.connectedDevice);
                Assert.Equal(type, player.GetDeviceType());
                // The comparison is on a bool. For BD_PVR all three managers must exist; for the
                // other two kinds at least one of them must be null.
                Assert.Equal(type == BdType.BD_PVR, player.ChannelManager != null && player.ScheduleManager != null && player.BdManager != null);
                Assert.Equal(type == BdType.BDP_HTS, player.HtsManager != null);
            }
            finally
            {
                Core.Disconnect();
            }
        }

        /// <summary>
        /// GetDeviceType is checked against DeviceInfo.Type together with the SetRecordDuration
        /// feature. Code 120 gives BD_PVR with that feature and BDP without it, while code 197
        /// gives BDP even with it.
        /// </summary>
        [Theory]
        [InlineData(120, true, BdType.BD_PVR)]
        [InlineData(120, false, BdType.BDP)]
        [InlineData(197, true, BdType.BDP)]
        public void TheKindFollowsTheCodeAndForSomeCodesTheRecordFeature(int code, bool records, BdType type)
        {
            Core.Connect(Core.Device(Core.PlayerIP));
            var player = (DeviceBDP)Core.Connections.connectedDevice;
            // The original info and features are kept here and written back in finally, so later
            // tests connecting to this player see it unchanged.
            var info = player.DeviceInfo;
            var features = player.Features;
            try
            {
                var changed = info;
                changed.Type = code;
                // The changed copy only takes effect once it is assigned through the DeviceInfo
                // setter; the restore in finally assigns the saved info the same way.
                player.DeviceInfo = changed;
                // When records is false the filter drops SetRecordDuration alone; when it is true
                // every feature is kept.
                player.Features = features.Where(f => records || f != AvailableFeatures.SetRecordDuration).ToList();

                Assert.Equal(type, player.GetDeviceType());
            }
            finally
            {
                player.DeviceInfo = info;
                player.Features = features;
                Core.Disconnect();
            }
        }

        [Fact]
        public void ThePlayersKeysAndTouchpadReachThePlayer()
        {
            Core.Connect(Core.Device(Core.HomeCinemaIP));
            try
            {
                var player = Core.Connections.connectedDevice;
                int from = Core.LogLength;
                player.SendKey(RemoconKey.REMOCON_BD_PLAY);
                player.MouseDown(0.5f, 0.5f);
                player.MouseUp(0.52f, 0.5f);

                // Exactly two lines are expected: the key press and a single touch up. The drag
                // from (0.5, 0.5) to (0.52, 0.5) therefore adds nothing to the log at MouseDown.
                Assert.Equal(new[] { "Home Cinema key REMOCON_BD_PLAY press", "Home Cinema touch up 1" }, Core.Log(from));
            }
            finally
            {
                Core.Disconnect();
            }
        }

        [Fact]
        public void AudioSettingsReadTheSpeakersAndChangeTheEffectDistancesAndLevels()
        {
            Core.Connect(Core.Device(Core.HomeCinemaIP));
            var hts = Core.Connections.connectedDevice.HtsManager;
            // The effect change is reported through an event rather than being visible at once, so
            // the test waits on this signal before reading CurrentSoundEffect.
            var effectChanged = new ManualResetEventSlim();
            DeviceEvent handler = () => effectChanged.Set();
            try
            {
                // ForceUpdate reloads speakers and effects, so the assertions below read values
                // fetched from the home theatre.
                hts.ForceUpdate();
                Assert.Equal(new[] { SoundSpeakerType.frontLeft, SoundSpeakerType.frontRight, SoundSpeakerType.center, SoundSpeakerType.surroundLeft,
                    SoundSpeakerType.surroundRight, SoundSpeakerType.LFE }, hts.SoundInfoList.Select(s => s.SpeakerType).ToArray());
                // Distances follow the speaker order asserted just above: both fronts 250, center
                // 200, and the surrounds and LFE 150.
                Assert.Equal(new[] { 250, 250, 200, 150, 150, 150 }, hts.SoundInfoList.Select(s => s.CurrentDistance));
                Assert.Equal(new[] { "Standard", "Music", "Movie" }, hts.SoundEffects);
                Assert.Equal("Movie", hts.CurrentSoundEffect);

                hts.HtsAudioEffectChanged += handler;
                int from = Core.LogLength;
                hts.SetHTSSoundEffect("Music");
                // The wait is bounded to five seconds, and Assert.True fails the test if the event
                // never comes.
                Assert.True(effectChanged.Wait(5000));
                Assert.Equal("Music", hts.CurrentSoundEffect);
                // Only center changes, from 200 to 220. The log shows eight distances, the two
                // after LFE sent as 0.
                hts.SetHTSAllSpeakerDistance(new HTSAllSpeakerDistanceInfo { frontLeft = 250, frontRight = 250, center = 220, surroundLeft = 150, surroundRight = 150, LFE = 150 });
                // Only center is set, so every other level goes out as 0, as the logged line "hts
                // levels 0 0 6 0 0 0 0 0" shows.
                hts.SetHTSAllSpeakerLevel(new HTSAllSpeakerLevelInfo { center = 6 });
                // A second ForceUpdate is needed before the speaker list reflects the new distance
                // and level.
                hts.ForceUpdate();

                var center = hts.SoundInfoList.Single(s => s.SpeakerType == SoundSpeakerType.center);
                Assert.Equal(new[] { 220, 6 }, new[] { center.CurrentDistance, center.CurrentLevel });
                Assert.Equal(new[] { "hts effect Music", "hts distances 250 250 220 150 150 150 0 0", "hts levels 0 0 6 0 0 0 0 0" }, Core.Log(from));
            }
            finally
            {
                hts.HtsAudioEffectChanged -= handler;
                Restore(hts);
                Core.Disconnect();
            }
        }

        /// <summary>
        /// The sub-settings' sliders end at MaxLevel and MaxDistance: the home theatre refuses a
        /// step beyond.
        /// </summary>
        [Theory]
        [InlineData("MaxLevel", ExceptionCategory.HtsCanNotSetSpeakerLevel)]
        [InlineData("MaxDistance", ExceptionCategory.HtsCanNotSetSpeakerDistance)]
        public void TheSpeakerBoundsAreTheHomeTheatres(string bound, ExceptionCategory refused)
        {
            Core.Connect(Core.Device(Core.HomeCinemaIP));
            var hts = Core.Connections.connectedDevice.HtsManager;
            try
            {
                // The update comes first so that MaxLevel and MaxDistance are read after the
                // manager has loaded the speakers.
                hts.ForceUpdate();
                // The request goes one step past the bound on frontLeft only. The cast on the
                // first branch gives the conditional a delegate type that both lambdas convert to.
                Action set = bound == "MaxLevel"
                    ? (Action)(() => hts.SetHTSAllSpeakerLevel(new HTSAllSpeakerLevelInfo { frontLeft = hts.MaxLevel + 1 }))
                    : () => hts.SetHTSAllSpeakerDistance(new HTSAllSpeakerDistanceInfo { frontLeft = hts.MaxDistance + 1 });

                // The refusal surfaces synchronously as an IvyCoreException, whose Category tells
                // which setter was refused.
                Assert.Equal(refused, Assert.Throws<IvyCoreException>(set).Category);
            }
            finally
            {
                Restore(hts);
                Core.Disconnect();
            }
        }

        /// <summary>
        /// Without a feature HtsManager gives its defaults (no speakers, the effect "Off") and a
        /// setter asks nothing; an unknown layout on a 2013 model also turns the effects off.
        /// </summary>
        [Theory]
        [InlineData(AvailableFeatures.GetHTSSpeakerConfig, 0, "Standard,Music,Movie", "Music", true)]
        [InlineData(AvailableFeatures.GetHTSSoundEffect, 6, "Off", "Off", true)]
        [InlineData(AvailableFeatures.GetCurrentHTSSpeakerLayout, 6, "Off", "Off", false)]
        [InlineData(AvailableFeatures.SetHTSSoundEffect, 6, "Standard,Music,Movie", "Movie", false)]
        public void AMissingFeatureGivesTheDefaultsAndAsksNothing(AvailableFeatures missing, int speakers, string effects, string effect, bool sent)
        {
            Core.Connect(Core.Device(Core.HomeCinemaIP));
            var device = Core.Connections.connectedDevice;
            var hts = device.HtsManager;
            var features = device.Features;
            try
            {
                // One feature is removed before the update. For example, without GetHTSSoundEffect
                // the manager reports the single effect Off; the Music request is still sent, but
                // CurrentSoundEffect stays Off.
                device.Features = features.Where(f => f != missing).ToList();
                hts.ForceUpdate();
                // The start index is taken after the first update, so only the setter and the
                // second update can add the lines checked.
                int from = Core.LogLength;
                hts.SetHTSSoundEffect("Music");
                hts.ForceUpdate();

                Assert.Equal(speakers, hts.SoundInfoList.Count);
                Assert.Equal(effects, String.Join(",", hts.SoundEffects));
                Assert.Equal(effect, hts.CurrentSoundEffect);
                // This is LINQ Contains over the returned lines, so it matches only a whole line.
                Assert.Equal(sent, Core.Log(from).Contains("hts effect Music"));
            }
            finally
            {
                device.Features = features;
                Restore(hts);
                Core.Disconnect();
            }
        }

        /// <summary>
        /// Puts back the Home Cinema's effect, distances and levels of devices.xml and waits for the
        /// home theatre's events of the change, so that none reaches the core after the disconnect.
        /// </summary>
        private static void Restore(HtsManager hts)
        {
            // Only the level event is awaited, since the level change is the last of the three
            // changes sent below.
            var levelChanged = new ManualResetEventSlim();
            DeviceEvent handler = () => levelChanged.Set();
            hts.HtsSpeakerLevelChanged += handler;
            hts.SetHTSSoundEffect("Movie");
            hts.SetHTSAllSpeakerDistance(new HTSAllSpeakerDistanceInfo { frontLeft = 250, frontRight = 250, center = 200, surroundLeft = 150, surroundRight = 150, LFE = 150 });
            // A default HTSAllSpeakerLevelInfo sends every level as 0.
            hts.SetHTSAllSpeakerLevel(new HTSAllSpeakerLevelInfo());
            // The wait's result is ignored, so a missing event delays teardown by up to five
            // seconds instead of failing it.
            levelChanged.Wait(5000);
            hts.HtsSpeakerLevelChanged -= handler;
        }

    }
}
