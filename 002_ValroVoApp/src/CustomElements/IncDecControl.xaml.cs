using System.Windows.Controls;

namespace ValroVo.App.CustomElements
{
    /// <summary>
    /// Interaction logic for IncDecControl.xaml. No code uses this control yet.
    /// </summary>
    public partial class IncDecControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; this class adds no state or handlers.
        /// </summary>
        public IncDecControl()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Whether the inc/dec control edits a date or a time; Undefined is the default value.
    /// </summary>
    public enum ControlState
    {
        Undefined,
        DateViewer,
        TimeViewer
    }
}
