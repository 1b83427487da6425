/*
 * A popup with a message, an optional check box and a single OK button. Clicking OK reports Ok and
 * the check box state to the callback, if one was given. It then asks the main view model to close
 * the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.MessageDialog
{
    /// <summary>
    /// Interaction logic for OkPopUp.xaml
    /// </summary>
    public partial class OkPopUp : UserControl
    {

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(OkPopUp),
                new PropertyMetadata(String.Empty));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The default is true, but the parameterised constructor always overwrites it with the
        /// caller's value.
        /// </summary>
        public static readonly DependencyProperty IsCheckBoxVisibleProperty =
            DependencyProperty.Register(nameof(IsCheckBoxVisible), typeof(bool), typeof(OkPopUp),
                new PropertyMetadata(true));

        public bool IsCheckBoxVisible
        {
            get { return (bool)GetValue(IsCheckBoxVisibleProperty); }
            set { SetValue(IsCheckBoxVisibleProperty, value); }
        }

        public event Action<MessageDialogEventArgs> callBack;

        public OkPopUp()
        {
            InitializeComponent();
        }

        public OkPopUp(string text, bool isCheckVisible, Action<MessageDialogEventArgs> callback)
        {
            Text = text;
            IsCheckBoxVisible = isCheckVisible;
            // A null callback leaves the event empty, so clicking OK only closes the popup.
            if (callback != null) callBack = callback;
            InitializeComponent();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (callBack != null)
            {
                // A check box that is unchecked or indeterminate (IsChecked is null) counts as
                // false for NotShowAgain.
                callBack(new MessageDialogEventArgs()
                {
                    SenderType = MessageDialogType.Ok,
                    ButtonPressed = MessageDialogButtons.Ok,
                    NotShowAgain = check.IsChecked ?? false
                });
            }
            // Runs whether or not a callback exists, and only after the callback has returned.
            MainViewModel.Instance.ClosePopup(this);
        }
    }
}
