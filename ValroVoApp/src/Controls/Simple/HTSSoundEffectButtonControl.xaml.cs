/*
 * Code-behind for a sound-effect button control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    public partial class HTSSoundEffectButtonControl : UserControl
    {
        public HTSSoundEffectButtonControl()
        {
            InitializeComponent();
        }
    }
}
