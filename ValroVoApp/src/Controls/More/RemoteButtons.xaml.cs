/*
 * Constructor-only code-behind: it loads the XAML-defined content and adds no logic.
 */
namespace ValroVo.App.Controls.More
{
    public partial class RemoteButtons
    {
        public RemoteButtons()
        {
            this.InitializeComponent();
        }
    }
}
