using System;
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Managers;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for TextInputControl.xaml
    /// </summary>
    public partial class TextInputControl : UserControl
    {
        private IKeyboardInputBehavior keyboardService;
        private System.Windows.Threading.Dispatcher MainDispatcher;


        public TextInputControl(IKeyboardInputBehavior _keyboardService)
        {
            MainDispatcher = this.Dispatcher;

            this.keyboardService = _keyboardService;


            this.InitializeComponent();
            // The box starts with the service's current message, so text typed before the popup
            // opened is kept.
            this.text.Text = keyboardService.Message;
            keyboardService.KeyboardTextChanged += new ValroVo.IvyCore.Helpers.DeviceEvent(keyboardService_KeyboardTextChanged);
            keyboardService.KeyboardTypeChanged += new ValroVo.IvyCore.Helpers.DeviceEvent(keyboardService_KeyboardTypeChanged);
            keyboardService.KeyboardStyleChanged += new ValroVo.IvyCore.Helpers.DeviceEvent(keyboardService_KeyboardStyleChanged);
            keyboardService.KeyboardInputEnded += new ValroVo.IvyCore.Helpers.DeviceEvent(keyboardService_KeyboardInputEnded);
            keyboardService.KeyboardHidden += new ValroVo.IvyCore.Helpers.DeviceEvent(keyboardService_KeyboardInputEnded);

        }

        /// <summary>
        /// The TV ended the input or hid its keyboard: the popup closes on this control's
        /// dispatcher.
        /// </summary>
        private void keyboardService_KeyboardInputEnded()
        {
            this.Dispatcher.BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Detaches from the service before the popup goes, so a closed box no longer follows the
        /// TV's text nor sends it back.
        /// </summary>
        private void Close()
        {
            keyboardService.KeyboardTextChanged -= keyboardService_KeyboardTextChanged;
            keyboardService.KeyboardTypeChanged -= keyboardService_KeyboardTypeChanged;
            keyboardService.KeyboardStyleChanged -= keyboardService_KeyboardStyleChanged;
            keyboardService.KeyboardInputEnded -= keyboardService_KeyboardInputEnded;
            keyboardService.KeyboardHidden -= keyboardService_KeyboardInputEnded;
            MainViewModel.Instance.ClosePopup(this);
        }

        private void keyboardService_KeyboardStyleChanged()
        {

        }

        private void keyboardService_KeyboardTypeChanged()
        {

        }

        private void keyboardService_KeyboardTextChanged()
        {
            // Invoke runs the update on this control's dispatcher and blocks the raising thread
            // until it finishes, so device events may come from any thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                bool previousLenghtGraterstanCurrent = false;

                
                // The caret moves to the end only when the message did not grow, e.g. box "abc",
                // message "ab" gives caret index 2.
                previousLenghtGraterstanCurrent = keyboardService.Message.Length <= text.Text.Length;
                text.Text = keyboardService.Message;

                if (previousLenghtGraterstanCurrent)
                {
                    text.CaretIndex = text.Text.Length; 
                }
            }
            ));
        }

        /// <summary>
        /// Every change of the box text goes back to the service, so the remote keyboard sees local
        /// edits.
        /// </summary>
        private void TextBox_TextChanged_1(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            keyboardService.KeyboardStringSend(text.Text);
        }

        /// <summary>
        /// Closing the box ends the input on the TV too, which then hides its keyboard.
        /// </summary>
        private void OnClose(object sender, RoutedEventArgs e)
        {
            keyboardService.KeyboardInputEnd();
            Close();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            text.Focus();
        }

        /// <summary>
        /// A popup taken away by other means, such as the list cleared on a core disconnect, lets
        /// go of the service too; after Close this only repeats the removals.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
