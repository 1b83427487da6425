using System.Windows.Input;
using ValroVo.IvyCore.Abstract;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// Holds one bindable ICommand per remote key. Every command property has a private setter, so
    /// each is created once in the constructor and never replaced.
    /// </summary>
    public class KeyManager : IKeyManager
    {
        private static IKeyManager instance;

        /// <summary>
        /// Builds the shared KeyManager on first read. Later reads return that same object until
        /// the setter replaces it.
        /// </summary>
        public static IKeyManager Instance
        {
            get
            {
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

        public BaseDevice Device { get; set; }

        public BaseMBRDevice MbrDevice { get; set; }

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

            FFCommand = new Command(OnFF);
            RewCommand = new Command(OnRew);
        }

        private void OnNum0Command(object param)
        {
        }

        private void OnNum1Command(object param)
        {
        }

        private void OnNum2Command(object param)
        {
        }

        private void OnNum3Command(object param)
        {
        }

        private void OnNum4Command(object param)
        {
        }

        private void OnNum5Command(object param)
        {
        }

        private void OnNum6Command(object param)
        {
        }

        private void OnNum7Command(object param)
        {
        }

        private void OnNum8Command(object param)
        {
        }

        private void OnNum9Command(object param)
        {
        }

        private void OnChannelUp(object param)
        {
        }

        private void OnChannelDown(object param)
        {
        }

        private void OnVolumeUp(object param)
        {
        }

        private void OnVolumeDown(object param)
        {
        }

        private void OnMute(object param)
        {
        }

        private void OnStop(object param)
        {
        }

        private void OnPlay(object param)
        {
        }

        private void OnPause(object param)
        {
        }

        private void OnRecord(object param)
        {
        }

        private void OnFF(object param)
        {
        }

        private void OnRew(object param)
        {
        }
    }
}
