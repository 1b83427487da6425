/*
 * Serves as the base view model for a remote-control side panel, exposing commands for digits,
 * colour keys, arrows, back, exit, enter and tools. It also provides a touch pad that turns a
 * press and release on a Grid into Enter or an arrow key. Most keys go through MBRCommand, which
 * sends the remote key on model year 3 devices and the MBR key otherwise. The constructor captures
 * the connected device and subscribes to sensitivity changes. Derived classes must assign
 * mbrDevice, and Clear must be called to drop the subscription.
 */
using log4net;
using ValroVo.App.Helpers;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class SideSlidePanelMBR : BaseViewModel
    {
        /// <summary>
        /// Assigned only by derived constructors and null within this class alone; every non-2013
        /// key and each colour key goes through it.
        /// </summary>
        protected BaseMBRDevice mbrDevice;
        /// <summary>
        /// The device connected when the panel was built; it receives RemoconKey values when
        /// isSupport2013 is true.
        /// </summary>
        protected BaseDevice baseDevice;
        /// <summary>
        /// True between a touch-pad press and the matching release or leave; a release without it
        /// is ignored.
        /// </summary>
        private bool down;
        private Point downPos;
        /// <summary>
        /// Fixed at construction, so routing for this panel does not follow later device changes.
        /// </summary>
        private bool isSupport2013;

        /// <summary>
        /// Pad size captured at press time, used to turn a pixel movement into a fraction of the
        /// pad.
        /// </summary>
        private double width;
        private double height;
        /// <summary>
        /// Minimum fraction of the pad width or height a drag must cover to count as a swipe;
        /// recomputed by SensitivityChanged.
        /// </summary>
        private double sensitivityRelativeX;
        private double sensitivityRelativeY;

        private int selectedTabIndex;
        private ICommand touchPadMouseDown;
        private ICommand touchPadMouseUp;
        private ICommand touchPadMouseLeave;
        private ICommand num0;
        private ICommand num1;
        private ICommand num2;
        private ICommand num3;
        private ICommand num4;
        private ICommand num5;
        private ICommand num6;
        private ICommand num7;
        private ICommand num8;
        private ICommand num9;
        private ICommand commandA;
        private ICommand commandB;
        private ICommand commandC;
        private ICommand commandD;
        private ICommand left;
        private ICommand right;
        private ICommand mUp;
        private ICommand mDown;
        private ICommand back;
        private ICommand exit;
        private ICommand enter;
        private ICommand tools;
        private ICommand navigationTools;

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                // The notification is raised on every set, even when the index does not change.
                selectedTabIndex = value;
                RisePropertyChanged("SelectedTabIndex");
            }
        }

        public ICommand TouchPadMouseDown
        {
            get { return touchPadMouseDown; }
            set { touchPadMouseDown = value; }
        }

        public ICommand TouchPadMouseUp
        {
            get { return touchPadMouseUp; }
            set { touchPadMouseUp = value; }
        }

        public ICommand TouchPadMouseLeave
        {
            get { return touchPadMouseLeave; }
            set { touchPadMouseLeave = value; }
        }

        public ICommand Num0
        {
            get { return num0; }
            set { num0 = value; }
        }

        public ICommand Num1
        {
            get { return num1; }
            set { num1 = value; }
        }

        public ICommand Num2
        {
            get { return num2; }
            set { num2 = value; }
        }

        public ICommand Num3
        {
            get { return num3; }
            set { num3 = value; }
        }

        public ICommand Num4
        {
            get { return num4; }
            set { num4 = value; }
        }

        public ICommand Num5
        {
            get { return num5; }
            set { num5 = value; }
        }

        public ICommand Num6
        {
            get { return num6; }
            set { num6 = value; }
        }

        public ICommand Num7
        {
            get { return num7; }
            set { num7 = value; }
        }

        public ICommand Num8
        {
            get { return num8; }
            set { num8 = value; }
        }

        public ICommand Num9
        {
            get { return num9; }
            set { num9 = value; }
        }

        public ICommand CommandA
        {
            get { return commandA; }
            set { commandA = value; }
        }

        public ICommand CommandB
        {
            get { return commandB; }
            set { commandB = value; }
        }

        public ICommand CommandC
        {
            get { return commandC; }
            set { commandC = value; }
        }

        public ICommand CommandD
        {
            get { return commandD; }
            set { commandD = value; }
        }

        public ICommand Left
        {
            get { return left; }
            set { left = value; }
        }

        public ICommand Right
        {
            get { return right; }
            set { right = value; }
        }

        public ICommand MUp
        {
            get { return mUp; }
            set { mUp = value; }
        }

        public ICommand MDown
        {
            get { return mDown; }
            set { mDown = value; }
        }

        public ICommand Back
        {
            get { return back; }
            set { back = value; }
        }

        public ICommand Exit
        {
            get { return exit; }
            set { exit = value; }
        }

        public ICommand Enter
        {
            get { return enter; }
            set { enter = value; }
        }

        public ICommand Tools
        {
            get { return tools; }
            set { tools = value; }
        }

        public ICommand NavigationTools
        {
            get { return navigationTools; }
            set { navigationTools = value; }
        }

        public SideSlidePanelMBR()
        {
            // This runs before any derived constructor, so mbrDevice is still null here. The
            // connection manager must already hold a connected device, or reading DeviceInfo
            // fails.
            this.baseDevice = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice;
            this.isSupport2013 = this.baseDevice.DeviceInfo.ModelYear == 3; // 2013

            touchPadMouseDown = new Command(OnTouchPadMouseDown);
            touchPadMouseUp = new Command(OnTouchPadMouseUp);
            touchPadMouseLeave = new Command(OnTouchPadMouseLeave);
            num0 = new Command(OnNum0);
            num1 = new Command(OnNum1);
            num2 = new Command(OnNum2);
            num3 = new Command(OnNum3);
            num4 = new Command(OnNum4);
            num5 = new Command(OnNum5);
            num6 = new Command(OnNum6);
            num7 = new Command(OnNum7);
            num8 = new Command(OnNum8);
            num9 = new Command(OnNum9);
            commandA = new Command(OnCommandA);
            commandB = new Command(OnCommandB);
            commandC = new Command(OnCommandC);
            commandD = new Command(OnCommandD);
            left = new Command(OnLeft);
            right = new Command(OnRight);
            mUp = new Command(OnUp);
            mDown = new Command(OnDown);
            exit = new Command(OnExit);
            back = new Command(OnBack);
            enter = new Command(OnEnter);
            // Only Tools and NavigationTools get RemoconKeyVisibility as a second delegate, so
            // their state follows the model-year flag; every other command is built with the
            // handler alone.
            tools = new Command( OnTools, RemoconKeyVisibility);
            navigationTools = new Command(OnNavigationTools, RemoconKeyVisibility);

            // The subscription keeps a reference to this panel until Clear removes it.
            Settings.SensitivityChanged += SensitivityChanged;

            // Called once right away so the thresholds are set before the first touch.
            SensitivityChanged();
        }

        private void SensitivityChanged()
        {
            // With sensitivity s, the vertical threshold is 0.9 − s and the horizontal one is 1.25
            // times that. For s = 0.5 that gives 0.4 of the height and 0.5 of the width, so a
            // higher setting needs a shorter drag.
            sensitivityRelativeX = (0.6 - Settings.Default.TouchpadSensitivity + 0.3) * 1.25;
            sensitivityRelativeY = 0.6 - Settings.Default.TouchpadSensitivity + 0.3;
        }
        /// <summary>
        /// Returns the flag fixed at construction; the argument is ignored.
        /// </summary>
        protected bool RemoconKeyVisibility(object arg)
        {
            return isSupport2013;
        }

        /// <summary>
        /// Digit, arrow, back, exit, enter, tools and touch-pad keys are routed here. Model year 3
        /// devices get the RemoconKey through baseDevice; all others get the MBR key through
        /// mbrDevice.
        /// </summary>
        protected void MBRCommand(MBRIRKey mbrKey, RemoconKey remoconKey)
        {
            if( isSupport2013 == true )
            {
                baseDevice.SendKey(remoconKey);
            }
            else
            {
                mbrDevice.SendKey(mbrKey);
            }
        }

        /// <summary>
        /// The command parameter must be the touch-pad Grid; its current size and the pointer
        /// position relative to it are stored for the release.
        /// </summary>
        private void OnTouchPadMouseDown(object obj)
        {
            width = ((Grid)obj).ActualWidth;
            height = ((Grid)obj).ActualHeight;
            downPos = Mouse.GetPosition((Grid)obj);
            down = true;
        }

        private void OnTouchPadMouseUp(object obj)
        {
            if( !down )
            {
                return;
            }
            // Cleared first so a second release without a new press sends nothing.
            down = false; 

            Point pos = Mouse.GetPosition((Grid)obj);
            // Movement is measured as a fraction of the pad, so the thresholds hold for any pad
            // size: a 120-pixel drag on a 300-pixel-wide pad gives 0.4.
            float relativeX = (float)(Math.Abs(pos.X - downPos.X) / width);
            float relativeY = (float)(Math.Abs(pos.Y - downPos.Y) / height);

            // A release within both thresholds counts as a tap. Both ratios are at most 1 for
            // positions on the pad, so their sum of squares stays far below 225 and the tap is
            // sent as Enter.
            if (relativeX < sensitivityRelativeX && relativeY < sensitivityRelativeY)
            {
                float distance = (relativeX * relativeX) + (relativeY * relativeY);
                if (distance <= 15f * 15f) MBRCommand( MBRIRKey.KEY_ENTER, RemoconKey.REMOCON_ENTER );
                return;
            }
            
            // Otherwise the larger ratio picks the axis, with ties going to vertical, and a key is
            // sent only if that axis passed its own threshold. With thresholds 0.5 and 0.4, a move
            // of 0.45 across and 0.42 down is no tap, picks horizontal, misses 0.5 and sends
            // nothing.
            if (relativeX > relativeY)
            {
                if (relativeX >= sensitivityRelativeX)
                {
                    // Direction comes from the sign of the raw pixel move, since the ratios are
                    // absolute values.
                    if (pos.X > downPos.X) MBRCommand(MBRIRKey.KEY_JOYSTICK_RIGHT, RemoconKey.REMOCON_RIGHT);
                    else MBRCommand(MBRIRKey.KEY_JOYSTICK_LEFT, RemoconKey.REMOCON_LEFT);
                }
            }
            else
            {
                if (relativeY >= sensitivityRelativeY)
                {
                    if (pos.Y > downPos.Y) MBRCommand(MBRIRKey.KEY_JOYSTICK_DOWN, RemoconKey.REMOCON_DOWN);
                    else MBRCommand(MBRIRKey.KEY_JOYSTICK_UP, RemoconKey.REMOCON_UP);
                }
            }
        }

        /// <summary>
        /// Leaving the pad cancels the pending press, so no key is sent until a new press starts a
        /// gesture.
        /// </summary>
        private void OnTouchPadMouseLeave(object obj)
        {
            if( down == true )
            {
                down = false;
                return;
            }
        }
        
        private void OnNum0(object obj)
        {
            MBRCommand(MBRIRKey.KEY_0, RemoconKey.REMOCON_0);
        }

        private void OnNum1(object obj)
        {
            MBRCommand(MBRIRKey.KEY_1, RemoconKey.REMOCON_1);
        }

        private void OnNum2(object obj)
        {
            MBRCommand(MBRIRKey.KEY_2, RemoconKey.REMOCON_2);
        }

        private void OnNum3(object obj)
        {
            MBRCommand(MBRIRKey.KEY_3, RemoconKey.REMOCON_3);
        }

        private void OnNum4(object obj)
        {
            MBRCommand(MBRIRKey.KEY_4, RemoconKey.REMOCON_4);
        }

        private void OnNum5(object obj)
        {
            MBRCommand(MBRIRKey.KEY_5, RemoconKey.REMOCON_5);
        }

        private void OnNum6(object obj)
        {
            MBRCommand(MBRIRKey.KEY_6, RemoconKey.REMOCON_6);
        }

        private void OnNum7(object obj)
        {
            MBRCommand(MBRIRKey.KEY_7, RemoconKey.REMOCON_7);
        }

        private void OnNum8(object obj)
        {
            MBRCommand(MBRIRKey.KEY_8, RemoconKey.REMOCON_8);
        }

        private void OnNum9(object obj)
        {
            MBRCommand(MBRIRKey.KEY_9, RemoconKey.REMOCON_9);
        }

        /// <summary>
        /// The four colour keys call mbrDevice directly and skip MBRCommand, so they use the MBR
        /// path on every model year.
        /// </summary>
        private void OnCommandA(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_CYAN ); // Function A
        }

        private void OnCommandB(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_RED ); // Function B
        }

        private void OnCommandC(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_GREEN ); // Function C
        }

        private void OnCommandD(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_YELLOW ); // Function D
        }

        private void OnLeft( object obj)
        {
            MBRCommand( MBRIRKey.KEY_JOYSTICK_LEFT, RemoconKey.REMOCON_LEFT );
        }

        private void OnRight(object obj)
        {
            MBRCommand(MBRIRKey.KEY_JOYSTICK_RIGHT, RemoconKey.REMOCON_RIGHT);
        }

        private void OnUp(object obj)
        {
            MBRCommand(MBRIRKey.KEY_JOYSTICK_UP, RemoconKey.REMOCON_UP);
        }

        private void OnDown(object obj)
        {
            MBRCommand(MBRIRKey.KEY_JOYSTICK_DOWN, RemoconKey.REMOCON_DOWN);
        }

        private void OnBack(object obj)
        {
            MBRCommand( MBRIRKey.KEY_RETURN, RemoconKey.REMOCON_RETURN);
        }

        private void OnExit(object obj)
        {
            MBRCommand(MBRIRKey.KEY_EXIT, RemoconKey.REMOCON_EXIT);
        }

        private void OnEnter(object obj)
        {
            MBRCommand(MBRIRKey.KEY_ENTER, RemoconKey.REMOCON_ENTER);
        }   

        private void OnTools(object obj)
        {
            // Sends the same key as OnNavigationTools, but also switches the panel to tab 1 first.
            SelectedTabIndex = 1;
            MBRCommand(MBRIRKey.KEY_TOOLS, RemoconKey.REMOCON_TOOLS);
        }

        private void OnNavigationTools(object obj)
        {
            MBRCommand(MBRIRKey.KEY_TOOLS, RemoconKey.REMOCON_TOOLS);
        }

        /// <summary>
        /// Removes the constructor's sensitivity subscription. Without this call the panel keeps
        /// receiving setting changes and stays reachable from the event's source.
        /// </summary>
        public override void Clear()
        {
            Settings.SensitivityChanged -= SensitivityChanged;
        }
    }
}
