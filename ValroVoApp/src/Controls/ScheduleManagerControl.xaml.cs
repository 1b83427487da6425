/*
 * Loads the control's layout and stops touch boundary feedback on its list.
 */
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Managers;

namespace ValroVo.App.Controls
{
    public partial class ScheduleManagerControl : DisposableUserControl
    {
        public ScheduleManagerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handling the event keeps WPF from moving the whole window when a touch pan reaches the
        /// list's edge.
        /// </summary>
        private void CommandListBox_ManipulationBoundaryFeedback_1(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }
    }
}
