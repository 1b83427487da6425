using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using System;

namespace ValroVo.IvyCore.Managers
{
    /// <summary>
    /// Processes and manages keyboard input for the TV and Blu-ray Player.  Allows display and input of keystrokes from different type(Normal, Numeric, Password) and style(Single and Multi-line).
    /// </summary>
    public class KeyboardManager : IKeyboardInputBehavior
    {
        #region Field(s)

        private IAppCore appCore;
        private bool isKeyboardShow;
        private String message;
        private KeyboardType keyboardType;
        private KeyboardStyle keyboardStyle;
        #endregion

        #region Event(s)
        /// <summary>
        /// Event that is fired when keyboard is shown.
        /// </summary>
        public event DeviceEvent KeyboardShown;
        /// <summary>
        /// Event that is fired when keyboard is hid.
        /// </summary>
        public event DeviceEvent KeyboardHidden;
        /// <summary>
        /// Event that is fired when keyboard input text is changed.
        /// </summary>
        public event DeviceEvent KeyboardTextChanged;
        /// <summary>
        /// Event that is fired when keyboard input is end.
        /// </summary>
        public event DeviceEvent KeyboardInputEnded;
        /// <summary>
        /// Event that is fired when keyboard type is changed.
        /// </summary>
        public event DeviceEvent KeyboardTypeChanged;
        /// <summary>
        ///   Event that is fired when keyboard style is changed.
        /// </summary>
        public event DeviceEvent KeyboardStyleChanged;
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Subscribes to the app core for the lifetime of this object; the finalizer undoes it.
        /// </summary>
        internal KeyboardManager(IAppCore _appCore)
        {
            this.appCore = _appCore;
            this.appCore.KeyboardEvent += AppCore_KeyboardEvent;
        }
        #endregion

        #region Destructor

        /// <summary>
        /// Detaches from the app core when finalized; until then the app core's handler keeps this
        /// manager reachable.
        /// </summary>
        ~KeyboardManager()
        {
            this.appCore.KeyboardEvent -= AppCore_KeyboardEvent;
        }
        #endregion

        #region Property

        /// <summary>
        /// Retrieve whether on-screen keyboard is shown or not.
        /// </summary>
        public bool IsKeyboardShow
        {
            get { return isKeyboardShow; }
        }
        /// <summary>
        /// Retrieve text currently input in on-screen keyboard.
        /// </summary>
        public string Message
        {
            get { return message; }
        }
        /// <summary>
        /// Retrieve input type of on-screen keyboard currently displayed.
        /// </summary>
        public KeyboardType KeyboardType
        {
            get { return keyboardType; }
        }
        /// <summary>
        /// Retrieve(Single and Multi-Line) style of on-screen keyboard.
        /// </summary>
        public KeyboardStyle KeyboardStyle
        {
            get { return keyboardStyle; }
        }
        #endregion

        #region Function(s)

        /// <summary>
        /// Translates app-core keyboard events into the public events, updating cached state before
        /// raising each one so handlers read the new value.
        /// </summary>
        private void AppCore_KeyboardEvent(IAppCore sender, KeyboardEventArgs args)
        {
            switch (args.EventType)
            {
                // SHOW is ignored while the keyboard is already shown, so repeated notifications
                // raise KeyboardShown only once.
                case KeyboardEventType.SHOW:
                    if (!isKeyboardShow)
                    {
                        isKeyboardShow = true;
                        if (KeyboardShown != null)
                        {
                            KeyboardShown();
                        }
                    }
                    break;

                // HIDE always raises KeyboardHidden, even if the keyboard was already hidden.
                case KeyboardEventType.HIDE:
                    isKeyboardShow = false;
                    if (KeyboardHidden != null)
                    {
                        KeyboardHidden();
                    }
                    break;

                // The cached message is replaced by the full text from the event, not appended to.
                case KeyboardEventType.TEXT:
                    message = args.Message;
                    if (KeyboardTextChanged != null)
                    {
                        KeyboardTextChanged();
                    }
                    break;

                // Input end leaves the cached message and visibility unchanged.
                case KeyboardEventType.INPUT_END:
                    if (KeyboardInputEnded != null)
                    {
                        KeyboardInputEnded();
                    }
                    break;

                case KeyboardEventType.SET_NORMAL:
                    keyboardType = KeyboardType.Normal;
                    if (KeyboardTypeChanged != null)
                    {
                        KeyboardTypeChanged();
                    }
                    break;

                case KeyboardEventType.SET_NUMERIC:
                    keyboardType = KeyboardType.Numeric;
                    if (KeyboardTypeChanged != null)
                    {
                        KeyboardTypeChanged();
                    }
                    break;

                case KeyboardEventType.SET_PASSWORD:
                    keyboardType = KeyboardType.Password;
                    if (KeyboardTypeChanged != null)
                    {
                        KeyboardTypeChanged();
                    }
                    break;

                case KeyboardEventType.SET_SINGLELINE:
                    keyboardStyle = KeyboardStyle.SingleLine;
                    if (KeyboardStyleChanged != null)
                    {
                        KeyboardStyleChanged();
                    }
                    break;

                case KeyboardEventType.SET_MULTILINE:
                    keyboardStyle = KeyboardStyle.MultiLine;
                    if (KeyboardStyleChanged != null)
                    {
                        KeyboardStyleChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// The char is narrowed to sbyte, so only the low 8 bits are sent; for example 'é' (233)
        /// becomes -23.
        /// </summary>
        public void KeyboardCharSend(Char key)
        {
            this.appCore.SendChar((sbyte)key);
        }

        public void KeyboardStringSend(String s)
        {
            this.appCore.SendString(s);
        }

        public void KeyboardInputEnd()
        {
            this.appCore.SendKeyInputEnd();
        }
        #endregion
    }
}
