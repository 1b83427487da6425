/*
 * Shows a yes/no question with an optional check box and reports the answer through one shared
 * callback delegate. Either button builds a MessageDialogEventArgs tagged YesNo, carrying the
 * pressed button and the check box state. It passes these to the delegate if one is attached, then
 * asks MainViewModel to close this popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.MessageDialog
{
    /// <summary>
    /// Interaction logic for YesNoPopUp.xaml
    /// </summary>
    public partial class YesNoPopUp : UserControl
    {
        /// <summary>
        /// Null until a constructor callback or a handler is attached; while it is null, the
        /// buttons only close the popup without reporting.
        /// </summary>
        private Action<MessageDialogEventArgs> callbacks;

        public YesNoPopUp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text and IsCheckBoxVisible are set before InitializeComponent, so the markup loads with
        /// these values already in place; a null callback leaves the delegate unset.
        /// </summary>
        public YesNoPopUp(string text, bool isCheckVisible, Action<MessageDialogEventArgs> callback)	
        {
            Text = text;
            IsCheckBoxVisible = isCheckVisible;
            callbacks = callback;
            InitializeComponent();
        }

        /// <summary>
        /// callBack wraps callbacks, so the constructor callback and added handlers share one
        /// delegate and run in the order they were added.
        /// </summary>
        public event Action<MessageDialogEventArgs> callBack
        {
            add { callbacks += value; }
            remove { callbacks -= value; }
        }
        /// <summary>
        /// Text
        /// </summary>
        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text", typeof(String), typeof(YesNoPopUp),
           new PropertyMetadata(string.Empty));

	  
       public String Text
        {
            get{ return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// IsCheckBoxVisible
        /// </summary>
       public static readonly DependencyProperty IsCheckBoxVisibleProperty =
          DependencyProperty.Register("IsCheckBoxVisible", typeof(bool), typeof(YesNoPopUp),
          new PropertyMetadata(true));

       public bool IsCheckBoxVisible
	   {
	       get{ return (bool)GetValue(IsCheckBoxVisibleProperty); } 
		    set{ SetValue(IsCheckBoxVisibleProperty, value);} 
	   }

        /// <summary>
        /// Yes button: an unticked or indeterminate check box (IsChecked false or null) reports
        /// NotShowAgain as false.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if(callbacks!=null)
            {
                callbacks(new MessageDialogEventArgs(){SenderType =  MessageDialogType.YesNo,
                    ButtonPressed =  MessageDialogButtons.Yes,NotShowAgain =  check.IsChecked ?? false});
            }


            MainViewModel.Instance.ClosePopup(this);
        }

        /// <summary>
        /// No button: the same report as the Yes handler but with MessageDialogButtons.No; the
        /// popup closes whether or not a callback ran.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            if (callbacks != null)
            {
                callbacks(new MessageDialogEventArgs()
                {
                    SenderType = MessageDialogType.YesNo,
                    ButtonPressed = MessageDialogButtons.No,
                    NotShowAgain = check.IsChecked ?? false
                });
            }

            MainViewModel.Instance.ClosePopup(this);
        }

       
    }
}
