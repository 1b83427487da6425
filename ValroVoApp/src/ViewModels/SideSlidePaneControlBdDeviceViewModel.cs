/*
 * Binds each on-screen disc-player remote button to a command that sends one fixed key code to the
 * device the base class captured at construction. The base constructor runs first, so
 * currentDevice and the touchpad commands exist before these button commands are built. The
 * handlers ignore their command parameter and keep no state of their own beyond the selected tab.
 * The menu-style buttons set SelectedTabIndex before sending their key, which raises a property
 * change for the view.
 */
using ValroVo.App.Helpers;
using ValroVo.IvyCore.Helpers;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Adds disc-player remote buttons on top of the touchpad handling in the base class.
    /// </summary>
    public class SideSlidePaneControlBdDeviceViewModel : SideSlidePaneControlDeviceViewModel
    {
        #region Fields

        /// <summary>
        /// Backs SelectedTabIndex; it starts at 0, so the first tab stays selected until a menu
        /// button or the bound view sets it.
        /// </summary>
        int selectedTabIndex;

        /// <summary>
        /// Not read by any code in this class.
        /// </summary>
        static readonly int QUANTITY = 6;
        static readonly int TIMEOUT = 250;

        #endregion //Fields

        #region Properties
        
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }
            set
            {
                // The setter does not compare old and new values, so setting 1 while already on
                // tab 1 still raises the change notification.
                selectedTabIndex = value;
                // Raised so the bound tab control switches when the index is set from code.
                RisePropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// These are plain auto-properties with no change notification, so replacing one after the
        /// view has bound to it is not seen by the view.
        /// </summary>
        public ICommand Home { get; set; }
        public ICommand TitleMenu { get; set; }
        public ICommand Tools { get; set; }
        public ICommand Num0 { get; set; }
        public ICommand Num1 { get; set; }
        public ICommand Num2 { get; set; }
        public ICommand Num3 { get; set; }
        public ICommand Num4 { get; set; }
        public ICommand Num5 { get; set; }
        public ICommand Num6 { get; set; }
        public ICommand Num7 { get; set; }
        public ICommand Num8 { get; set; }
        public ICommand Num9 { get; set; }
        public ICommand Back { get; set; }
        public ICommand Exit { get; set; }
        public ICommand CommandA { get; set; }
        public ICommand CommandB { get; set; }
        public ICommand CommandC { get; set; }
        public ICommand CommandD { get; set; }
        public ICommand Recommend { get; set; }
        public ICommand Notification { get; set; }
        public ICommand Record { get; set; }
        public ICommand Stop { get; set; }
        public ICommand Enter { get; set; }
        public ICommand Left { get; set; }
        public ICommand Right { get; set; }
        public ICommand SubTitle { get; set; }
        public ICommand Audio { get; set; }
        public ICommand MUp { get; set; }
        public ICommand MDown { get; set; }
      
        #endregion //Properties

        #region Constructor

        /// <summary>
        /// base() sets currentDevice and subscribes to sensitivity changes first; each command
        /// below wraps one handler and is created once per view model.
        /// </summary>
        public SideSlidePaneControlBdDeviceViewModel() : base() 
        {
            Home = new Command(OnHome);
            TitleMenu = new Command(OnTitleMenu);
            Tools = new Command(OnTools);
            Num0 = new Command(OnNum0);
            Num1 = new Command(OnNum1);
            Num2 = new Command(OnNum2);
            Num3 = new Command(OnNum3);
            Num4 = new Command(OnNum4);
            Num5 = new Command(OnNum5);
            Num6 = new Command(OnNum6);
            Num7 = new Command(OnNum7);
            Num8 = new Command(OnNum8);
            Num9 = new Command(OnNum9);
            Exit = new Command(OnExit);
            Back = new Command(OnBack);
            CommandA = new Command(OnCommandA);
            CommandB = new Command(OnCommandB);
            CommandC = new Command(OnCommandC);
            CommandD = new Command(OnCommandD);
            SubTitle = new Command(OnSubTitle);
            Audio = new Command(OnAudio);
            Left = new Command(OnLeft);
            Right = new Command(OnRight);
            Enter = new Command(OnEnter);
            MUp = new Command(OnMUp);
            MDown = new Command(OnMDown);
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// The Audio button sends the INFO key, not an audio key.
        /// </summary>
        private void OnAudio(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_INFO);
        }
        private void OnSubTitle(object obj)
        {
            // Like every handler here, this sends one key per press through currentDevice, which
            // is null if no device was connected when the base constructor ran; the call then
            // throws NullReferenceException.
            currentDevice.SendKey(RemoconKey.REMOCON_BD_SUBTITLE);
        }
        private void OnLeft(object obj)
        {
            // Left and Right send the disc-player arrow keys, separate from the REMOCON_LEFT and
            // REMOCON_RIGHT keys the base class sends for arrow-mode swipes.
            currentDevice.SendKey(RemoconKey.REMOCON_BD_LEFT);
        }
        private void OnRight(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_RIGHT);
        }
        private void OnEnter(object obj)
        {
            // This is the disc-player enter key, distinct from the REMOCON_ENTER key the base
            // class sends on a touchpad tap.
            currentDevice.SendKey(RemoconKey.REMOCON_BD_ENTER);
        }


        /// <summary>
        /// The lettered buttons A to D send the player's A to D keys.
        /// </summary>
        private void OnCommandD(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_D);
        }

        private void OnCommandC(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_C);
        }

        private void OnCommandB(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_B);
        }

        private void OnCommandA(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_A);
        }

        private void OnBack(object obj)
        {
            // Back sends the player's RETURN key; Exit sends a separate EXIT key.
            currentDevice.SendKey(RemoconKey.REMOCON_BD_RETURN);
        }

        private void OnExit(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_EXIT);
        }

        /// <summary>
        /// Each NumN handler sends the digit key with the same number, for example Num7 sends
        /// REMOCON_BD_7; digits go out one press at a time with no buffering of multi-digit input.
        /// </summary>
        private void OnNum9(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_9);
        }

        private void OnNum8(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_8);
        }

        private void OnNum7(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_7);
        }

        private void OnNum6(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_6);
        }

        private void OnNum5(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_5);
        }

        private void OnNum4(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_4);
        }

        private void OnNum3(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_3);
        }

        private void OnNum2(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_2);
        }

        private void OnNum1(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_1);
        }

        private void OnNum0(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_0);
        }

        /// <summary>
        /// Tools, TitleMenu and Home switch to tab 1 before sending the key, so the view follows
        /// the menu the device is about to show.
        /// </summary>
        private void OnTools(object obj)
        {
            // The tab changes before the key is sent, so it has already switched even if SendKey
            // throws.
            SelectedTabIndex = 1;
            currentDevice.SendKey(RemoconKey.REMOCON_BD_TOOLS);
        }

        private void OnTitleMenu(object obj)
        {
            SelectedTabIndex = 1;
            // Title Menu sends the disc menu key, while Home below sends the general menu key.
            currentDevice.SendKey(RemoconKey.REMOCON_BD_DISCMENU);
        }

        private void OnHome(object obj)
        {
            SelectedTabIndex = 1;
            currentDevice.SendKey(RemoconKey.REMOCON_BD_MENU);
        }

        /// <summary>
        /// MUp and MDown send channel up and down keys.
        /// </summary>
        private void OnMUp(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_CHUP);
        }

        private void OnMDown(object obj)
        {
            currentDevice.SendKey(RemoconKey.REMOCON_BD_CHDOWN);
        }

        #endregion //Methods
    }
}
