using System.Windows.Controls;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for AddEditScheduleControl.xaml: the form that adds or edits a schedule.
    /// Its caller sets an AddEditScheduleViewModel as DataContext.
    /// </summary>
    public partial class AddEditScheduleControl : UserControl
    {
        public AddEditScheduleControl()
        {
            InitializeComponent();
        }
    }
}
