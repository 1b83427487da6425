/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no logic.
 */
namespace ValroVo.App.Controls
{
    public partial class LoadingControl
    {
        public LoadingControl()
        {
            this.InitializeComponent();
        }
    }
}
