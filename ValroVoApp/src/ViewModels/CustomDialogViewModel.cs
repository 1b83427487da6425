using System;
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// DataContext of TwoButtonCustomDialog (see MessageDialog.ShowCustom): the message, the two
    /// button captions and the callback told which button was pressed.
    /// </summary>
    public class CustomDialogViewModel : BaseViewModel
    {
        #region Constructor

        public CustomDialogViewModel()
        {
            Button1Command = new Command(OnButton1);
            Button2Command = new Command(OnButton2);
        }

        #endregion Constructor

        #region Public Properties

        public string Message { get; set; }
        public string Button1Text { get; set; }
        public string Button2Text { get; set; }
        public Action<MessageDialogEventArgs> Callback { get; set; }

        #endregion Public Properties

        #region Commands

        public ICommand Button1Command { get; private set; }
        public ICommand Button2Command { get; private set; }

        #endregion Commands

        #region Commands Methods

        private void OnButton1(object obj)
        {
            OnButtonPressed(obj, MessageDialogButtons.Button1);
        }

        private void OnButton2(object obj)
        {
            OnButtonPressed(obj, MessageDialogButtons.Button2);
        }

        /// <summary>
        /// As in YesNoPopUp, the callback runs before the popup closes. The command parameter must
        /// be the dialog itself.
        /// </summary>
        private void OnButtonPressed(object obj, MessageDialogButtons button)
        {
            if (Callback != null)
            {
                Callback(new MessageDialogEventArgs()
                {
                    SenderType = MessageDialogType.TwoButtonCustomDialog,
                    ButtonPressed = button
                });
            }
            MainViewModel.Instance.ClosePopup((FrameworkElement)obj);
        }

        #endregion Commands Methods

        public override void Clear()
        {
        }
    }
}
