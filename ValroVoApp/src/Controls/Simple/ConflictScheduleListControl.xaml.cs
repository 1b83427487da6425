using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for ConflictScheduleListControl.xaml: the schedules that clash with a new
    /// recording. The ProgramListViewModel that shows it is its DataContext.
    /// </summary>
    public partial class ConflictScheduleListControl : UserControl
    {
        public ConflictScheduleListControl()
        {
            InitializeComponent();
        }
    }
}
