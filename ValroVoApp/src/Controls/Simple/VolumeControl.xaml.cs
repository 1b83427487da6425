/*
 * Loads the control's layout from its markup on construction and adds no code behaviour of its
 * own.
 */
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for VolumeControl.xaml
    /// </summary>
    public partial class VolumeControl : UserControl
    {
        public VolumeControl()
        {
            InitializeComponent();
        }
    }
}
