/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no logic.
 */
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    public partial class ProgramManagerControl
    {
        public ProgramManagerControl()
        {
            InitializeComponent();
        }
    }
}
