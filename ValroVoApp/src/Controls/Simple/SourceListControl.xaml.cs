/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no further logic.
 */
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.Simple
{
    public partial class SourceListControl
    {
        public SourceListControl()
        {
            InitializeComponent();
        }
    }
}
