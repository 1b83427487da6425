/*
 * Turns pointer gestures on a touchpad Grid into remote-control input for the connected device:
 * pointer positions are divided by the pad's size and forwarded, and taps and short swipes become
 * key presses. OnTouchPadMouseDown must run first, because it caches the pad size and start point
 * and sets the down flag that the move, up and leave handlers check before doing anything.
 * Thresholds derived from the touchpad sensitivity setting decide when a drag counts as movement.
 * A sensitivity of exactly 0.3 switches to a single-step mode that sends direction keys instead of
 * streaming moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ValroVo.App.Controls;
using ValroVo.App.Helpers;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.ViewModels
{
    public class SideSlidePaneControlDeviceViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Movement thresholds as fractions of the pad width and height, recomputed whenever the
        /// sensitivity setting changes.
        /// </summary>
        double sensitivityRelativeX;
        double sensitivityRelativeY;
        bool isSingleStepSensitivity;
        /// <summary>
        /// down is true between a press and its release or leave; isMoving records that some move
        /// during this press exceeded a threshold.
        /// </summary>
        bool down;
        bool isMoving;
        /// <summary>
        /// downPos is where the press started; lastPos is where the last streamed move ended, in
        /// pad pixels.
        /// </summary>
        Point downPos;
        Point lastPos;
        double width, height;
        protected BaseDevice currentDevice;

        #endregion //Fields

        #region Properties

        public ICommand TouchPadMouseDown { get; set; }
        public ICommand TouchPadMouseMove { get; set; }
        public ICommand TouchPadMouseUp { get; set; }
        public ICommand TouchPadMouseLeave { get; set; }
        public ICommand ChannelListCommand { get; set; }

        #endregion //Properties

        #region Constructor

        public SideSlidePaneControlDeviceViewModel()
        {
            // The device is read once here, so a device connected later is not picked up by this
            // instance.
            currentDevice = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice;
            Settings.SensitivityChanged += SensitivityChanged;
      
            TouchPadMouseDown = new Command(OnTouchPadMouseDown);
            TouchPadMouseMove = new Command(OnTouchPadMouseMove);
            TouchPadMouseUp = new Command(OnTouchPadMouseUp);
            TouchPadMouseLeave = new Command(OnTouchPadMouseLeave);
            ChannelListCommand = new Command(OnChannelListShow);

            // Runs once so the thresholds are set before the first gesture.
            SensitivityChanged();

        }

        #endregion //Constructor

        #region Methods
        
        private void SensitivityChanged()
        {
            // For example, a sensitivity of 0.6 gives a Y threshold of 0.3 and an X threshold of
            // 0.375; 0.3 gives 0.6 and 0.75 and turns on single-step mode.
            sensitivityRelativeX = (0.6 - Settings.Default.TouchpadSensitivity + 0.3) * 1.25;
            sensitivityRelativeY = 0.6 - Settings.Default.TouchpadSensitivity + 0.3;
            isSingleStepSensitivity = Settings.Default.TouchpadSensitivity == 0.3;
        }

        private void OnTouchPadMouseDown(object obj)
        {
            downPos = Mouse.GetPosition((IInputElement)obj);
            lastPos = downPos;
            // The parameter must be a Grid; its size is cached here and used by every later
            // handler to scale positions.
            width = ((Grid)obj).ActualWidth;
            height = ((Grid)obj).ActualHeight;
            float X = (float)(downPos.X / width);
            float Y = (float)(downPos.Y / height);
            currentDevice.MouseDown(X, Y);

            down = true;
        }

        private void OnTouchPadMouseMove(object obj)
        {
            if (!down)
                return;

            Point pos = Mouse.GetPosition((IInputElement)obj);
            double dx = Math.Abs(pos.X - lastPos.X);
            double dy = Math.Abs(pos.Y - lastPos.Y);
            float relativeX = (float)(dx / width);
            float relativeY = (float)(dy / height);

            // In single-step mode, crossing a threshold only marks the gesture as moving and
            // leaves lastPos unchanged.
            if (relativeX > sensitivityRelativeX || relativeY > sensitivityRelativeY)
            {
                isMoving = true;

                if (isSingleStepSensitivity)
                    return;

                float X, Y;
                int deltaX = 0, deltaY = 0;

                // Only the dominant axis is stepped, one pixel per move, so the other coordinate
                // stays at its lastPos value.
                if (dx >= dy)
                    deltaX = pos.X > lastPos.X ? 1 : -1;
                else
                    deltaY = pos.Y > lastPos.Y ? 1 : -1;

                Point to = pos;
                pos = lastPos;

                bool beforeTarget = true;

                // Example with width 100: lastPos (10,20) and pos (50,25) give dx 40, so relative
                // X 0.4 exceeds 0.375; moves are sent for X 0.10 through 0.50, and the loop stops
                // with pos.X at 51.
                while (beforeTarget)
                {
                    X = (float)(pos.X / width);
                    Y = (float)(pos.Y / height);
                    
                    currentDevice.MouseMove(X, Y);

                    pos.X += deltaX;
                    pos.Y += deltaY;

                    if ((deltaX > 0 && pos.X > to.X) || (deltaX < 0 && pos.X < to.X)
                        || (deltaY > 0 && pos.Y > to.Y) || (deltaY < 0 && pos.Y < to.Y))
                        beforeTarget = false;
                }

                // lastPos ends one pixel past the target on the stepped axis.
                lastPos = pos;
            }
        }

        private void OnTouchPadMouseUp(object obj)
        {
            if (!down)
                return;

            down = false;
            Point pos = Mouse.GetPosition((IInputElement)obj);
            // Distances here are measured from the press start, covering the whole gesture rather
            // than the last move.
            double dx = Math.Abs(pos.X - downPos.X);
            double dy = Math.Abs(pos.Y - downPos.Y);
            float relativeX = (float)(dx / width);
            float relativeY = (float)(dy / height);

            float X = (float)(pos.X / width);
            float Y = (float)(pos.Y / height);

            currentDevice.MouseUp(X, Y);
            down = false;
            
            // A key is sent only when no move crossed a threshold during this press.
            if (!isMoving)
            {
                // A movement under 10% of the pad on both axes counts as a tap and sends Enter.
                if (relativeX < 0.1 && relativeY < 0.1)
                {
                    currentDevice.SendKey(RemoconKey.REMOCON_ENTER);
                }
                else if (isSingleStepSensitivity)
                {
                    // The larger of the two distances picks the axis, and its sign picks the
                    // direction key.
                    if (dx >= dy)
                    {
                        if (pos.X > downPos.X)
                            currentDevice.SendKey(RemoconKey.REMOCON_RIGHT);
                        else
                            currentDevice.SendKey(RemoconKey.REMOCON_LEFT);
                    }
                    else
                    {
                        if (pos.Y > downPos.Y)
                            currentDevice.SendKey(RemoconKey.REMOCON_DOWN);
                        else
                            currentDevice.SendKey(RemoconKey.REMOCON_UP);
                    }
                }
            }


            isMoving = false;
        }

        private void OnTouchPadMouseLeave(object obj)
        {
            // Leaving the pad ends the gesture: in single-step mode a direction key is sent,
            // otherwise a drag is replayed from the press point.
            if (down)
            {
                down = false;
                isMoving = false;

                Point pos = Mouse.GetPosition((IInputElement)obj);
                double dx = Math.Abs(pos.X - downPos.X);
                double dy = Math.Abs(pos.Y - downPos.Y);
                int deltaX = 0, deltaY = 0;

                if (isSingleStepSensitivity)
                {
                    if (dx >= dy)
                    {
                        if (pos.X > downPos.X)
                            currentDevice.SendKey(RemoconKey.REMOCON_RIGHT);
                        else
                            currentDevice.SendKey(RemoconKey.REMOCON_LEFT);
                    }
                    else
                    {
                        if (pos.Y > downPos.Y)
                            currentDevice.SendKey(RemoconKey.REMOCON_DOWN);
                        else
                            currentDevice.SendKey(RemoconKey.REMOCON_UP);
                    }
                }
                else
                {
                    // The loop runs 51 times, from 0 to 50 inclusive, so the replayed drag travels
                    // 51 pixels along the dominant axis; MouseUp is then sent at that end point.
                    int steps = 50;
                    if (dx >= dy)
                        deltaX = pos.X > downPos.X ? 1 : -1;
                    else
                        deltaY = pos.Y > downPos.Y ? 1 : -1;

                    float X, Y;
                    pos = downPos;

                    for (int i = 0; i <= steps; ++i)
                    {
                        X = (float)(pos.X / width);
                        Y = (float)(pos.Y / height);
                        currentDevice.MouseMove(X, Y);

                        pos.X += deltaX;
                        pos.Y += deltaY;
                    }

                    X = (float)(pos.X / width);
                    Y = (float)(pos.Y / height);
                    currentDevice.MouseUp(X, Y);
                }

            }
        }

        private void OnChannelListShow(object obj)
        {
            ChannelListControl pop = new ChannelListControl();
            // The control's DataContext must already be a ChannelListViewModel or this cast
            // throws.
            ChannelListViewModel vm = (ChannelListViewModel)pop.DataContext;
      
            // The callback captures this popup so the view model can close the same instance it
            // belongs to.
            vm.PopUpCloseCallBack = (o) =>
            {
                MainViewModel.Instance.ClosePopup(pop);
            };

            MainViewModel.Instance.ShowPopup(pop);
        }
        public override void Clear()
        {
            // Settings.SensitivityChanged is reached through the type, so it is a static event and
            // would keep this view model reachable until the handler is removed here.
            Settings.SensitivityChanged -= SensitivityChanged;
        }

        #endregion //Methods
    }
}
