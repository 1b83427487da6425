/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no logic.
 */
namespace ValroVo.App.Controls.Simple
{
    public partial class BdPopupButtonControl
    {
        public BdPopupButtonControl()
        {
            InitializeComponent();
        }
    }
}
