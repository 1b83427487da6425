/*
 * Contract for a key handler tied to a BaseDevice and a BaseMBRDevice, exposing one ICommand per
 * remote key: ten digits plus eleven channel, volume and playback keys.
 */
using ValroVo.IvyCore.Abstract;
using System.Windows.Input;

namespace ValroVo.App.Helpers
{
    public interface IKeyManager
    {
        /// <summary>
        /// Callers can set both device properties, whereas every command is get-only and has to be
        /// supplied by the implementation.
        /// </summary>
        BaseDevice Device { get; set; }
        BaseMBRDevice MbrDevice { set; get; }
        ICommand Num0Command { get; }
        ICommand Num1Command { get; }
        ICommand Num2Command { get; }
        ICommand Num3Command { get; }
        ICommand Num4Command { get; }
        ICommand Num5Command { get; }
        ICommand Num6Command { get; }
        ICommand Num7Command { get; }
        ICommand Num8Command { get; }
        ICommand Num9Command { get; }
        ICommand ChannelUpCommand { get; }
        ICommand ChannelDownCommand { get; }
        ICommand VolumeUpCommand { get; }
        ICommand VolumeDownCommand { get; }
        ICommand MuteCommand { get; }
        ICommand StopCommand { get; }
        ICommand PlayCommand { get; }
        ICommand PauseCommand { get; }
        ICommand RecordCommand { get; }
        ICommand FFCommand { get; }
        ICommand RewCommand { get; }
    }
}
