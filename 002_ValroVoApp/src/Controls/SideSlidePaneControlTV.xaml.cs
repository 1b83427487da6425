using System.Windows;
using ValroVo.App.Views.Base;

namespace ValroVo.App.Controls
{
    public partial class SideSlidePaneControlTV
    {
        #region ControlMode

        /// <summary>
        /// Defaults to View, so the pane is in view mode until a binding or setter changes it.
        /// </summary>
        public static readonly DependencyProperty ControlModeProperty = DependencyProperty.Register("ControlMode", typeof(ControlModes), typeof(SideSlidePaneControlTV), new PropertyMetadata(ControlModes.View));

        public ControlModes ControlMode
        {
            get { return (ControlModes)GetValue(ControlModeProperty); }
            set { SetValue(ControlModeProperty, value); }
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
