/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    public partial class RecTimeControl
    {
        public RecTimeControl()
        {
            InitializeComponent();
        }
    }
}
