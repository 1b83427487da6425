using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Managers;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The TV's screen as TvDeviceViewModel and its inner views drive the core: the view and its
    /// frames, sources, the stream volume, the TV remote panel and the touchpad.
    /// </summary>
    [Collection("Device")]
    public class TvScreenTests
    {
        /// <summary>
        /// Frames the player passes on in the given time, and the colour of the last one.
        /// </summary>
        private static int Frames(IPlayerBehavior player, int milliseconds, out int colour)
        {
            int count = 0, last = 0;
            DeviceEvent counter = () => { count++; last = Marshal.ReadInt32(player.FrameBuffer); };
            player.FrameChanged += counter;
            Thread.Sleep(milliseconds);
            player.FrameChanged -= counter;
            colour = last;
            return count;
        }

        /// <summary>
        /// Connects the TV and brings up its player as TvDeviceViewModel.Initialize does; the test
        /// runs, then the view is stopped and the player let go as TvDeviceViewModel.Clear does.
        /// </summary>
        private static void OnTheTv(Action<DeviceTV, IViewControl, IPlayerBehavior> test)
        {
            Core.Connect(Core.Device(Core.TvIP));
            var tv = (DeviceTV)Core.Connections.connectedDevice;
            IViewControl view = tv.GetViewControl();
            IPlayerBehavior player = tv.PlayerManager;
            tv.PlayerManager.VolumeInitialaze();
            player.Initialize();
            try
            {
                test(tv, view, player);
            }
            finally
            {
                view.StopView();
                player.Deinitialize();
                view.SetMainSource(tv.SourceManager.SourceList.First(s => s.Type == SourceType.TV));
                tv.ChannelManager.SetAntennaMode(AntennaMode.AIR);
                // The TV's events of these changes are handled before it goes.
                Thread.Sleep(500);
                Core.Disconnect();
            }
        }

        [Fact]
        public void TheViewTabStartsTheViewWhosePictureComesThroughThePlayerAndTheRemoteTabStopsIt()
        {
            OnTheTv((tv, view, player) =>
            {
                int colour;
                StartViewState status = view.StartView();
                Assert.True(status == StartViewState.StartCloneViewSucces || status == StartViewState.StartDualViewSucces);
                Assert.True(player.Play());
                Assert.InRange(Frames(player, 600, out colour), 3, 10);
                Assert.NotEqual(0, colour);

                view.Restart();
                Assert.Equal(ViewState.Started, player.ViewState);
                Assert.InRange(Frames(player, 600, out colour), 3, 10);

                Assert.True(view.StopView());
                Assert.Equal(ViewState.Stoped, player.ViewState);
                Assert.Equal(0, Frames(player, 400, out colour));
            });
        }

        [Fact]
        public void ASourceIsSetOnTheTvOnTheRemoteTabAndViewedBesideItsPictureOnTheViewTab()
        {
            OnTheTv((tv, view, player) =>
            {
                var sources = tv.SourceManager.SourceList;
                int from = Core.LogLength, channelColour, sourceColour;
                view.SetMainSource(sources.First(s => s.Type == SourceType.HDMI1));
                Assert.Equal(SourceType.HDMI1, view.GetMainSource().Type);
                Assert.Contains("Living Room TV source HDMI1", Core.Log(from));
                view.SetMainSource(sources.First(s => s.Type == SourceType.TV));

                Assert.Equal(StartViewState.StartDualViewSucces, view.SetSecondChannel(view.CurrentMainChannel));
                player.Play();
                Assert.NotEqual(0, Frames(player, 400, out channelColour));
                Assert.Equal(StartViewState.StartDualViewSucces, view.SetSecondSource(sources.First(s => s.Type == SourceType.AV1)));
                player.Play();
                Assert.NotEqual(0, Frames(player, 400, out sourceColour));

                Assert.Equal(SourceType.AV1, view.CurrentSecondSource.Type);
                Assert.NotEqual(channelColour, sourceColour);
            });
        }

        /// <summary>
        /// The view tab asks for a source while the TV itself shows another external one: the TV
        /// answers SourceConflict, which TvDeviceViewModel.OnChangedSource takes to go back to the
        /// last source.
        /// </summary>
        [Fact]
        public void AnExternalSourceWhileTheTvShowsAnotherConflicts()
        {
            OnTheTv((tv, view, player) =>
            {
                var sources = tv.SourceManager.SourceList;
                view.SetMainSource(sources.First(s => s.Type == SourceType.HDMI1));
                view.SetSecondChannel(view.CurrentMainChannel);

                Assert.Equal(StartViewState.SourceConflict, view.SetSecondSource(sources.First(s => s.Type == SourceType.AV1)));
            });
        }

        /// <summary>
        /// What the player reports of the viewed channel: a picture (frames, status normal), or a
        /// failure in the category VideoDeviceInnerViewModel shows the message of, and no frames.
        /// </summary>
        [Theory]
        [InlineData(AntennaMode.AIR, 2, null)]
        [InlineData(AntennaMode.CABLE, 13, ExceptionCategory.Player_Scrambled_Channel)]
        public void ThePlayerPassesOnThePictureOfTheViewedChannelOrFailsInTheCategoryOfItsError(AntennaMode antenna, int number, ExceptionCategory? failure)
        {
            OnTheTv((tv, view, player) =>
            {
                ExceptionCategory? failed = null;
                player.PlayerFailed += c => failed = c;
                tv.ChannelManager.SetAntennaMode(antenna);
                Assert.True(SpinWait.SpinUntil(() => tv.ChannelManager.ChannelList.Any(c => c.DisplayNumber == number), 3000));

                view.SetSecondChannel(tv.ChannelManager.ChannelList.First(c => c.DisplayNumber == number));
                player.Play();
                int colour, frames = Frames(player, 600, out colour);

                Assert.Equal(failure, failed);
                Assert.Equal(failure == null ? PlayerManager.VideoFrameStatus.normal : PlayerManager.VideoFrameStatus.Loading, player.VideoStatus);
                Assert.Equal(failure != null, player.ViewState == ViewState.Faild);
                Assert.Equal(failure == null, frames > 0);
            });
        }

        [Fact]
        public void TheStreamVolumeStepsAndMutesThroughThePlayer()
        {
            OnTheTv((tv, view, player) =>
            {
                float level = -1;
                bool muted = true;
                player.VolumeChanged += (l, m) => { level = l; muted = m; };
                tv.PlayerManager.VolumeInitialaze();
                float start = level;
                Assert.False(muted);

                Assert.True(player.VolumeDown());
                Assert.Equal(start - 0.05f, level, 3);
                Assert.True(player.VolumeUp());
                Assert.Equal(start, level, 3);
                Assert.True(player.Mute());
                Assert.True(muted && player.VolumeMuted);
                Assert.False(player.Mute());
                Assert.False(muted || player.VolumeMuted);
            });
        }

        [Fact]
        public void TheTvRemotePanelSendsTheChannelListKey()
        {
            Core.Connect(Core.Device(Core.TvIP));
            var tv = Core.Connections.connectedDevice;
            int from = Core.LogLength;
            try
            {
                tv.SendKey(RemoconKey.REMOCON_CHLIST);

                Assert.Equal(new[] { "Living Room TV key REMOCON_CHLIST press" }, Core.Log(from));
            }
            finally
            {
                Core.Disconnect();
            }
        }

        /// <summary>
        /// A release within 0.1 of the press is a tap; a finger that moves sends a key for each 0.1
        /// it travels, in the direction it moved most. Points are "x,y": the press, the moves, the
        /// release; what the TV receives is separated by "|".
        /// </summary>
        [Theory]
        [InlineData("0.5,0.5 0.59,0.42", "touch up 1")]
        [InlineData("0.5,0.5 0.5,0.61", "touch up 0")]
        [InlineData("0.6,0.5 0.53,0.48 0.6,0.5", "touch up 1")]
        [InlineData("0.3,0.5 0.34,0.5 0.42,0.52 0.47,0.5 0.55,0.5 0.55,0.5", "key REMOCON_RIGHT press|key REMOCON_RIGHT press|touch up 0")]
        [InlineData("0.5,0.8 0.45,0.68 0.48,0.62 0.48,0.62", "key REMOCON_UP press|touch up 0")]
        public void TouchpadTapsAndSwipesFollowTheirThresholds(string points, string received)
        {
            Core.Connect(Core.Device(Core.TvIP));
            var tv = Core.Connections.connectedDevice;
            try
            {
                var p = points.Split(' ').Select(s => s.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                Thread.Sleep(600);
                int from = Core.LogLength;
                tv.MouseDown(p[0][0], p[0][1]);
                for (int i = 1; i < p.Length - 1; i++)
                    tv.MouseMove(p[i][0], p[i][1]);
                tv.MouseUp(p[p.Length - 1][0], p[p.Length - 1][1]);

                Assert.Equal(received.Split('|'), Core.Log(from).Select(l => l.Substring("Living Room TV ".Length)));
            }
            finally
            {
                Core.Disconnect();
            }
        }
    }
}
