/*
 * Constructor-only code-behind for the channel information view: it loads the XAML-defined content
 * and adds no logic.
 */
using System.Windows.Controls;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for ChannelInformationControl.xaml
    /// </summary>
    public partial class ChannelInformationControl 
    {
        public ChannelInformationControl()
        {
            InitializeComponent();
        }
    }
}
