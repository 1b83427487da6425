using System.Windows;
using ValroVo.App.Views.Base;

namespace ValroVo.App.Controls
{
    public partial class SideSlidePaneControlTV
    {
        #region ControlMode

        /// <summary>
        /// Defaults to View, so the pane is in view mode until a binding or setter changes it. In
        /// RemoteControl mode the pane offers no channel list: the remote has its CH LIST key, and
        /// a TV without the full core, which shows only the remote, has no channel list.
        /// </summary>
        public static readonly DependencyProperty ControlModeProperty = DependencyProperty.Register("ControlMode", typeof(ControlModes), typeof(SideSlidePaneControlTV), new PropertyMetadata(ControlModes.View, OnControlModeChanged));

        public ControlModes ControlMode
        {
            get { return (ControlModes)GetValue(ControlModeProperty); }
            set { SetValue(ControlModeProperty, value); }
        }

        private static void OnControlModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SideSlidePaneControlTV pane = (SideSlidePaneControlTV)d;
            pane.ChannelListButton.Visibility = pane.ControlMode == ControlModes.View ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The pane has only these two modes; View is the registered default.
        /// </summary>
        public enum ControlModes
        {
            RemoteControl,
            View
        }

        #endregion

        public SideSlidePaneControlTV()
        {
            InitializeComponent();
        }
    }
}
