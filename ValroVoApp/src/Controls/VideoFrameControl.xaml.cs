/*
 * Frames a video image with a message, a status, a foreground overlay and a volume readout, and
 * can move its hosted content to full screen. Mouse activity over the content sets
 * IsForegroungContentTimeOut and starts a five-second timer; the tick or another left click clears
 * it through HideForegroundContent. Each VolumeLevel change sets IsVolumeLevelVisible and restarts
 * a three-second timer that clears it. ToggleFullScreen hands the content to MainViewModel and
 * gets it back through the callback it passes along.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using ValroVo.App.ViewModels;
using ValroVo.IvyCore.Managers;
using VideoFrameStatus = ValroVo.IvyCore.Managers.PlayerManager.VideoFrameStatus;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for VideoFrameControl.xaml
    /// </summary>
    [ContentProperty("ForegroundContent")]
    public partial class VideoFrameControl : UserControl
    {
        public static DependencyProperty SourceProperty =
                DependencyProperty.Register("Source", typeof(ImageSource), typeof(VideoFrameControl));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty =
               DependencyProperty.Register("Message", typeof(string), typeof(VideoFrameControl),
               new PropertyMetadata(""));

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }


        public static readonly DependencyProperty StatusProperty =
               DependencyProperty.Register("Status", typeof(VideoFrameStatus), typeof(VideoFrameControl),
               new PropertyMetadata(VideoFrameStatus.normal));

        public VideoFrameStatus Status
        {
            get { return (VideoFrameStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// A plain property, not bindable; the constructor sets it to true, and ToggleFullScreen
        /// does nothing while it is false.
        /// </summary>
        public bool CanFullScreen { get; set; }

        public static DependencyProperty IsControlContentVisibleProperty =
                DependencyProperty.Register("IsControlContentVisible", typeof(bool), typeof(VideoFrameControl));

        public bool IsControlContentVisible
        {
            get { return (bool)GetValue(IsControlContentVisibleProperty); }
            set { SetValue(IsControlContentVisibleProperty, value); }
        }

        /// <summary>
        /// The class's ContentProperty attribute names this property, so child elements written
        /// inside the control in XAML land here rather than in Content.
        /// </summary>
        public static readonly DependencyProperty ForegroundContentProperty =
               DependencyProperty.Register("ForegroundContent", typeof(FrameworkElement), typeof(VideoFrameControl),
               new PropertyMetadata(null));

        public FrameworkElement ForegroundContent
        {
            get { return (FrameworkElement)GetValue(ForegroundContentProperty); }
            set { SetValue(ForegroundContentProperty, value); }
        }

        public static readonly DependencyProperty IsFullScreenProperty =
              DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(VideoFrameControl),
              new PropertyMetadata(false));


        private bool IsPreviousStateNormal = false;


        /// <summary>
        /// Holds the element moved out of ContentHost during full screen, so the restore callback
        /// can put the same element back.
        /// </summary>
        private object actualContent;


        public bool IsFullScreen
        {
            get { return (bool)GetValue(IsFullScreenProperty); }
            set { SetValue(IsFullScreenProperty, value); }
        }

        public static readonly DependencyProperty IsForegroungContentTimeOutProperty =
             DependencyProperty.Register("IsForegroungContentTimeOut", typeof(bool), typeof(VideoFrameControl),
             new PropertyMetadata(false));

        public bool IsForegroungContentTimeOut
        {
            get { return (bool)GetValue(IsForegroungContentTimeOutProperty); }
            set { SetValue(IsForegroungContentTimeOutProperty, value); }
        }

        /// <summary>
        /// Five-second timer that ends the overlay after the last mouse activity.
        /// </summary>
        private DispatcherTimer ContentControlTimer;

        public static readonly DependencyProperty VolumeLevelProperty =
              DependencyProperty.Register("VolumeLevel", typeof(double), typeof(VideoFrameControl),
              new PropertyMetadata(0.0d, OnVolumeLevelChanged));



        private DispatcherTimer VolumeLevelVisibilityTimer;

        public double VolumeLevel
        {
            get { return (double)GetValue(VolumeLevelProperty); }
            set { SetValue(VolumeLevelProperty, value); }

        }


        public static readonly DependencyProperty IsVolumeLevelVisibleProperty =
            DependencyProperty.Register("IsVolumeLevelVisible", typeof(bool), typeof(VideoFrameControl),
            new PropertyMetadata(false));

        public bool IsVolumeLevelVisible
        {
            get { return (bool)GetValue(IsVolumeLevelVisibleProperty); }
            set { SetValue(IsVolumeLevelVisibleProperty, value); }
        }

        public VideoFrameControl()
        {
            CanFullScreen = true;
            // Created before the XAML is loaded: the full-screen button's binding reads it once.
            ToggleFullScreenCommand = new Helpers.Command(ToggleFullScreen, null);
            this.InitializeComponent();

            // Both timers are created here, after the XAML has loaded, on the thread constructing
            // the control, so their ticks run on its dispatcher.
            ContentControlTimer = new DispatcherTimer();
            ContentControlTimer.Interval = TimeSpan.FromSeconds(5);

            ContentControlTimer.Tick += new EventHandler(ContentControlTimer_Tick);


            VolumeLevelVisibilityTimer = new DispatcherTimer();
            VolumeLevelVisibilityTimer.Interval = TimeSpan.FromSeconds(3);

            VolumeLevelVisibilityTimer.Tick += new EventHandler(VolumeLevelVisibilityTimer_Tick);
        }


        private void OnContentConteinerClick(object obj)
        {

        }


        /// <summary>
        /// Runs three seconds after the last restart and clears the readout flag; Start is called
        /// again, so the timer keeps ticking and each tick clears the flag once more.
        /// </summary>
        void VolumeLevelVisibilityTimer_Tick(object sender, EventArgs e)
        {
            IsVolumeLevelVisible = false;
            VolumeLevelVisibilityTimer.Start();
        }

        /// <summary>
        /// A property-changed callback, so it runs only when the value really changes. Stop then
        /// Start restarts the interval from zero: changes at 0 s and 2 s leave the readout flag set
        /// until 5 s.
        /// </summary>
        private static void OnVolumeLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as VideoFrameControl;
            if (control != null)
            {
                control.IsVolumeLevelVisible = true;
                control.VolumeLevelVisibilityTimer.Stop();
                control.VolumeLevelVisibilityTimer.Start();
            }
        }

        private bool isLeftMoudePressed = false;
        /// <summary>
        /// Records that the left button went down; ContentConteiner_MouseMove reads this flag
        /// before it restarts the overlay timer.
        /// </summary>
        private void ContentConteiner_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                isLeftMoudePressed = true;
            }
        }
        /// <summary>
        /// A left release toggles the overlay: with the flag set, it ends at once; otherwise the
        /// flag is set and the timer starts afresh. A release at 0 s ends it at 5 s, or at 2 s if a
        /// second release comes then.
        /// </summary>
        void ContentConteiner_MouseUp(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Left)
            {
                if (IsForegroungContentTimeOut)
                {

                    HideForegroundContent();
                }
                else
                {
                    ContentControlTimer.Stop();
                    ContentControlTimer.Start();
                    IsForegroungContentTimeOut = true;
                }
            }
        }

        private bool isFirstMouseMove = false;
        /// <summary>
        /// The first move after construction or after HideForegroundContent only sets
        /// isFirstMouseMove. From the next move on, each move with no left press recorded sets the
        /// flag and restarts the five-second timer.
        /// </summary>
        private void ContentConteiner_MouseMove(object sender, MouseEventArgs e)
        {
            if (isFirstMouseMove)
            {
                if (!isLeftMoudePressed)
                {
                    ContentControlTimer.Stop();
                    ContentControlTimer.Start();
                    IsForegroungContentTimeOut = true;
                }
            }
            else
            {
                isFirstMouseMove = true;
            }
        }

        void ContentControlTimer_Tick(object sender, EventArgs e)
        {
            HideForegroundContent();
        }


        /// <summary>
        /// Entering full screen detaches the content from ContentHost before ShowFullScreen,
        /// because a WPF element can have only one parent; the callback reattaches it and clears
        /// IsFullScreen. Content that is not a FrameworkElement fails the cast. Leaving calls
        /// CloseFullScreen and does not change IsFullScreen itself.
        /// </summary>
        private void ToggleFullScreen(object param)
        {

            if (!CanFullScreen)
            {
                return;
            }

            if (!IsFullScreen)
            {
                actualContent = ContentHost.Content;

                ContentHost.Content = null;

                MainViewModel.Instance.ShowFullScreen(((FrameworkElement)actualContent), new Action(() =>
                {
                    ContentHost.Content = actualContent;
                    IsFullScreen = false;
                })
                 );
                IsFullScreen = true;


            }

            else
            {
                MainViewModel.Instance.CloseFullScreen();

            }
        }

        public ICommand ToggleFullScreenCommand { get; private set; }

        /// <summary>
        /// Ends the overlay and resets isFirstMouseMove, so one more mouse move is ignored before
        /// moves can start the overlay again.
        /// </summary>
        private void HideForegroundContent()
        {
            IsForegroungContentTimeOut = false;
            ContentControlTimer.Stop();
            isFirstMouseMove = false;
        }

        /// <summary>
        /// Marked handled in the preview phase, so touch-down does not travel on to the hosted
        /// content.
        /// </summary>
        private void cc_PreviewTouchDown_1(object sender, TouchEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The same for stylus-down.
        /// </summary>
        private void cc_PreviewStylusDown(object sender, StylusDownEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Swallows double clicks so they do not reach the content beneath.
        /// </summary>
        private void ContentControl_PreviewMouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
