using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for UserRecTimeControl.xaml
    /// </summary>
    public partial class UserRecTimeControl : UserControl
    {
        /// <summary>
        /// All behaviour lives in the markup; the constructor only loads it.
        /// </summary>
        public UserRecTimeControl()
        {
            InitializeComponent();
        }
    }
}
