using System;
using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Managers
{
    /// <summary>
    /// The PC's touchpad for the TV's remote touchpad. Positions run from 0 to 1 across the pad. A
    /// release close to where the finger went down is a tap; a finger that moves sends one
    /// navigation key for each step it travels, in the direction it moved most.
    /// </summary>
    internal class TouchPadManager
    {
        #region Fields

        /// <summary>
        /// A release within this distance of the press, on both axes, is a tap.
        /// </summary>
        private const float TapDistance = 0.1f;
        /// <summary>
        /// The distance a finger travels for one navigation key.
        /// </summary>
        private const float MoveStep = 0.1f;
        /// <summary>
        /// A tap this soon after the last one adds to its tap count.
        /// </summary>
        private static readonly TimeSpan MultiTapTime = TimeSpan.FromMilliseconds(500);

        internal static readonly TouchPadManager Instance = new TouchPadManager();

        private readonly ILog logger = Logger.GetLogger;
        private readonly IRemoteTouchPad touchPad;
        private float downX, downY;
        private float stepX, stepY;
        private bool isMoved;
        private int tapCount;
        private DateTime lastTapTime = DateTime.MinValue;

        #endregion Fields

        private TouchPadManager()
        {
            touchPad = new IRemoteTouchPad();
        }

        #region Methods

        /// <summary>
        /// A click of the pointer at a point of the TV's screen.
        /// </summary>
        internal void MouseClick(int x, int y)
        {
            touchPad.MouseClick(x, y);
        }

        internal void TouchDown(float x, float y)
        {
            downX = stepX = x;
            downY = stepY = y;
            isMoved = false;
        }

        internal void TouchMove(float x, float y)
        {
            float dx = x - stepX;
            float dy = y - stepY;
            if (Math.Abs(dx) < MoveStep && Math.Abs(dy) < MoveStep)
                return;

            isMoved = true;
            stepX = x;
            stepY = y;
            RemoconKey key;
            if (Math.Abs(dx) >= Math.Abs(dy))
                key = dx > 0 ? RemoconKey.REMOCON_RIGHT : RemoconKey.REMOCON_LEFT;
            else
                key = dy > 0 ? RemoconKey.REMOCON_DOWN : RemoconKey.REMOCON_UP;
            logger.Debug("Touchpad swipe " + key);
            EventManager.Instance.AppCore.SendRemoteKey(key.ToNative());
        }

        /// <summary>
        /// Tells the remote touchpad that the finger left it, with the number of taps in a row,
        /// or 0 after a swipe.
        /// </summary>
        internal void TouchUp(float x, float y)
        {
            if (isMoved || Math.Abs(x - downX) >= TapDistance || Math.Abs(y - downY) >= TapDistance)
            {
                tapCount = 0;
            }
            else
            {
                DateTime now = DateTime.Now;
                tapCount = now - lastTapTime <= MultiTapTime ? tapCount + 1 : 1;
                lastTapTime = now;
            }
            touchPad.TouchUp(tapCount);
        }

        #endregion Methods
    }
}
