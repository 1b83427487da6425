/*
 * Constructor-only code-behind for the schedule detail view: it loads the XAML-defined content and
 * adds no logic.
 */
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for ScheduleDetailInfoControl.xaml.
    /// </summary>
    public partial class ScheduleDetailInfoControl
    {
        public ScheduleDetailInfoControl()
        {
            InitializeComponent();
        }
    }
}
