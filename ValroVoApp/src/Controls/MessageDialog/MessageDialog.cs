/*
 * Shows popups through the main view model, and always runs on the main dispatcher so it can be
 * called from any thread. The static constructor reads the dispatcher once, so
 * MainViewModel.Instance must already exist when this class is first used. Each overload builds a
 * popup control and passes it to ShowPopup: an OK dialog, a yes/no dialog, or a two-button custom
 * dialog. The popup reports the user's choice through the MessageDialogEventArgs callback.
 */
using System;
using System.Windows.Threading;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.MessageDialog
{
    public static class MessageDialog
    {
        /// <summary>
        /// Read once from the main view model. Every Show call runs its work synchronously here
        /// through Invoke, which blocks the caller until the delegate returns.
        /// </summary>
        private static Dispatcher MainDispatcher;

        static MessageDialog()
        {
            MainDispatcher = MainViewModel.Instance.MainDispatcher;
        }

        public static void Show(string str)
        {
            MainDispatcher.Invoke(() => MainViewModel.Instance.ShowPopup(new OkPopUp(str, false, null)));
        }

        public static void Show(string str, bool isChackVisible, Action<MessageDialogEventArgs> callback)
        {
            MainDispatcher.Invoke(() => MainViewModel.Instance.ShowPopup(new OkPopUp(str, isChackVisible, callback)));
        }

        public static void Show(string str, bool isChackVisible, MessageDialogType dialogType, Action<MessageDialogEventArgs> callback)
        {
            MainDispatcher.Invoke(() =>
            {
                // A dialogType other than Ok or YesNo matches no case, so no popup appears and the
                // callback is never called.
                switch (dialogType)
                {
                    case MessageDialogType.Ok:
                        MainViewModel.Instance.ShowPopup(new OkPopUp(str, isChackVisible, callback));
                        break;
                    case MessageDialogType.YesNo:
                        MainViewModel.Instance.ShowPopup(new YesNoPopUp(str, isChackVisible, callback));
                        break;
                }
            });
        }

        /// <summary>
        /// The caller's texts and callback are carried on a view model set as DataContext, not
        /// passed as constructor arguments.
        /// </summary>
        public static void ShowCustom(string message, string button1, string button2, Action<MessageDialogEventArgs> callback)
        {
            MainDispatcher.Invoke(() =>
            {
                var vm = new CustomDialogViewModel()
                {
                    Message = message,
                    Button1Text = button1,
                    Button2Text = button2,
                    Callback = callback
                };
                MainViewModel.Instance.ShowPopup(new TwoButtonCustomDialog { DataContext = vm });
            });
        }

    }

    /// <summary>
    /// Payload given to dialog callbacks: which kind of dialog sent it, which button was pressed,
    /// and whether the do-not-show-again box was checked.
    /// </summary>
    public class MessageDialogEventArgs
    {
        public MessageDialogType SenderType { get; set; }

        public MessageDialogButtons ButtonPressed { get; set; }

        public bool NotShowAgain { get; set; }
    }
}
