/*
 * Code-behind for a list control built on DisposableUserControl; the constructor only loads its
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.Views.Base;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for ProgramListControl.xaml
    /// </summary>
    public partial class ProgramListControl : DisposableUserControl
    {
        public ProgramListControl()
        {
            InitializeComponent();
        }
    }
}
