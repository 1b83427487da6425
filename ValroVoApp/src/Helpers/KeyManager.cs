/*
 * Turns remote-control key presses, arriving as bound UI commands, into key sends on one of two
 * device objects. The constructor creates each ICommand property with a private handler. Each
 * handler calls SendKey with a fixed pair of codes: one from MBRIRKey and one from RemoconKey.
 * SendKey picks its target from MbrDevice and Device at call time, so either property can be set
 * or swapped after construction and the next key press follows the change. A shared instance is
 * reachable through Instance and is created lazily.
 */
using System.Windows.Input;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// Holds one bindable ICommand per remote key. Every command property has a private setter, so
    /// each is created once in the constructor and never replaced.
    /// </summary>
    public class KeyManager : IKeyManager
    {
        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance, or until
        /// null is assigned through the setter.
        /// </summary>
        private static IKeyManager instance;

        /// <summary>
        /// Builds the shared KeyManager on first read. Later reads return that same object until
        /// the setter replaces it.
        /// </summary>
        public static IKeyManager Instance
        {
            get
            {
                // The null check runs on every read, and only a read that finds null creates a new
                // object.
                if (instance == null)
                {
                    instance = new KeyManager();
                }

                return instance;
            }

            // Assigning here replaces the shared instance for every later read. Assigning null
            // makes the next read build a fresh KeyManager.
            set { instance = value; }
        }

        /// <summary>
        /// Fallback target: SendKey uses it only when MbrDevice is null. Device is read there
        /// without a null check, so it must be set before any key command runs while MbrDevice is
        /// null.
        /// </summary>
        public BaseDevice Device { get; set; }

        /// <summary>
        /// When non-null, this takes precedence over Device for every key sent by this class.
        /// </summary>
        public BaseMBRDevice MbrDevice { get; set; }

        /// <summary>
        /// The ten digit commands, Num0 through Num9, each send one digit pair of MBRIRKey and
        /// RemoconKey values.
        /// </summary>
        public ICommand Num0Command
        {
            get;
            private set;
        }

        public ICommand Num1Command
        {
            get;
            private set;
        }

        public ICommand Num2Command
        {
            get;
            private set;
        }

        public ICommand Num3Command
        {
            get;
            private set;
        }

        public ICommand Num4Command
        {
            get;
            private set;
        }

        public ICommand Num5Command
        {
            get;
            private set;
        }

        public ICommand Num6Command
        {
            get;
            private set;
        }

        public ICommand Num7Command
        {
            get;
            private set;
        }

        public ICommand Num8Command
        {
            get;
            private set;
        }

        public ICommand Num9Command
        {
            get;
            private set;
        }

        /// <summary>
        /// Channel, volume and mute commands follow the same pattern, one key pair per command.
        /// </summary>
        public ICommand ChannelUpCommand
        {
            get;
            private set;
        }

        public ICommand ChannelDownCommand
        {
            get;
            private set;
        }

        public ICommand VolumeUpCommand
        {
            get;
            private set;
        }

        public ICommand VolumeDownCommand
        {
            get;
            private set;
        }

        public ICommand MuteCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Media transport commands: stop, play, pause, record, fast forward and rewind.
        /// </summary>
        public ICommand StopCommand
        {
            get;
            private set;
        }

        public ICommand PlayCommand
        {
            get;
            private set;
        }

        public ICommand PauseCommand
        {
            get;
            private set;
        }

        public ICommand RecordCommand
        {
            get;
            private set;
        }

        public ICommand FFCommand
        {
            get;
            private set;
        }

        public ICommand RewCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Each command is wired to its own handler here. A key property added without a matching
        /// line here keeps its default null, and bindings to it get nothing to execute.
        /// </summary>
        public KeyManager()
        {
            // The digit commands map one to one by name: Num0Command runs OnNum0Command, and so on
            // up to Num9Command.
            Num0Command = new Command(OnNum0Command);
            Num1Command = new Command(OnNum1Command);
            Num2Command = new Command(OnNum2Command);
            Num3Command = new Command(OnNum3Command);
            Num4Command = new Command(OnNum4Command);
            Num5Command = new Command(OnNum5Command);
            Num6Command = new Command(OnNum6Command);
            Num7Command = new Command(OnNum7Command);
            Num8Command = new Command(OnNum8Command);
            Num9Command = new Command(OnNum9Command);

            // Each handler takes the command parameter but ignores it, so a CommandParameter set
            // in a binding has no effect on what is sent.
            ChannelUpCommand = new Command(OnChannelUp);
            ChannelDownCommand = new Command(OnChannelDown);

            VolumeUpCommand = new Command(OnVolumeUp);
            VolumeDownCommand = new Command(OnVolumeDown);

            MuteCommand = new Command(OnMute);

            // media
            StopCommand = new Command(OnStop);
            PlayCommand = new Command(OnPlay);
            PauseCommand = new Command(OnPause);
            RecordCommand = new Command(OnRecord);

            // The rewind pair differs in spelling across the two enums (KEY_REWIND versus
            // REMOCON_REW), and OnRew keeps the two matched.
            FFCommand = new Command(OnFF);
            RewCommand = new Command(OnRew);
        }

        /// <summary>
        /// The two enum values in every handler are chosen together. Editing one side of a pair
        /// changes the key for only one of the two device paths.
        /// </summary>
        private void OnNum0Command(object param)
        {
            SendKey(MBRIRKey.KEY_0, RemoconKey.REMOCON_0);
        }

        private void OnNum1Command(object param)
        {
            SendKey(MBRIRKey.KEY_1, RemoconKey.REMOCON_1);
        }

        private void OnNum2Command(object param)
        {
            SendKey(MBRIRKey.KEY_2, RemoconKey.REMOCON_2);
        }

        private void OnNum3Command(object param)
        {
            SendKey(MBRIRKey.KEY_3, RemoconKey.REMOCON_3);
        }

        private void OnNum4Command(object param)
        {
            SendKey(MBRIRKey.KEY_4, RemoconKey.REMOCON_4);
        }

        private void OnNum5Command(object param)
        {
            SendKey(MBRIRKey.KEY_5, RemoconKey.REMOCON_5);
        }

        private void OnNum6Command(object param)
        {
            SendKey(MBRIRKey.KEY_6, RemoconKey.REMOCON_6);
        }

        private void OnNum7Command(object param)
        {
            SendKey(MBRIRKey.KEY_7, RemoconKey.REMOCON_7);
        }

        private void OnNum8Command(object param)
        {
            SendKey(MBRIRKey.KEY_8, RemoconKey.REMOCON_8);
        }

        private void OnNum9Command(object param)
        {
            SendKey(MBRIRKey.KEY_9, RemoconKey.REMOCON_9);
        }

        private void OnChannelUp(object param)
        {
            // Trace for ChannelUpCommand.Execute(anything): it calls OnChannelUp, which calls
            // SendKey(KEY_CHUP, REMOCON_CHUP). That reaches MbrDevice.SendKey(KEY_CHUP) if
            // MbrDevice is set, and Device.SendKey(REMOCON_CHUP) otherwise.
            SendKey(MBRIRKey.KEY_CHUP, RemoconKey.REMOCON_CHUP);
        }

        private void OnChannelDown(object param)
        {
            SendKey(MBRIRKey.KEY_CHDOWN, RemoconKey.REMOCON_CHDOWN);
        }

        private void OnVolumeUp(object param)
        {
            SendKey(MBRIRKey.KEY_VOLUP, RemoconKey.REMOCON_VOLUP);
        }

        private void OnVolumeDown(object param)
        {
            SendKey(MBRIRKey.KEY_VOLDOWN, RemoconKey.REMOCON_VOLDOWN);
        }

        private void OnMute(object param)
        {
            SendKey(MBRIRKey.KEY_MUTE, RemoconKey.REMOCON_MUTE);
        }

        private void OnStop(object param)
        {
            SendKey(MBRIRKey.KEY_STOP, RemoconKey.REMOCON_STOP);
        }

        private void OnPlay(object param)
        {
            SendKey(MBRIRKey.KEY_PLAY, RemoconKey.REMOCON_PLAY);
        }

        private void OnPause(object param)
        {
            SendKey(MBRIRKey.KEY_PAUSE, RemoconKey.REMOCON_PAUSE);
        }

        private void OnRecord(object param)
        {
            SendKey(MBRIRKey.KEY_REC, RemoconKey.REMOCON_REC);
        }

        private void OnFF(object param)
        {
            SendKey(MBRIRKey.KEY_FF, RemoconKey.REMOCON_FF);
        }

        private void OnRew(object param)
        {
            SendKey(MBRIRKey.KEY_REWIND, RemoconKey.REMOCON_REW);
        }

        /// <summary>
        /// Sends the key to the device behind the TV, by its infrared code, while one is set, and
        /// to the connected device otherwise.
        /// </summary>
        private void SendKey(MBRIRKey mbrKey, RemoconKey remoconKey)
        {
            // The choice is made on each call, not once at construction. For example, with both
            // MbrDevice and Device set, VolumeUp goes only to MbrDevice and Device receives
            // nothing. Setting MbrDevice to null between presses sends the next press to Device
            // instead.
            if (MbrDevice != null)
            {
                // Only the MBRIRKey half of the pair is used on this path, and the RemoconKey
                // value is dropped.
                MbrDevice.SendKey(mbrKey);
            }
            else
            {
                // Reached only when MbrDevice is null. Here only the RemoconKey half of the pair
                // is sent.
                Device.SendKey(remoconKey);
            }
        }
    }
}
