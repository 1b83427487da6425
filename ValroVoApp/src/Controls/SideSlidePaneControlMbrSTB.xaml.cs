/*
 * Side pane for an STB device. After loading its layout, the control binds to a new
 * SideSlidePaneControlSTBViewModel that wraps the given device, so each pane instance gets its own
 * view model.
 */
using System.Windows.Controls;
using ValroVo.App.Views.Base;
using ValroVo.IvyCore.Abstract;
using ValroVo.App.ViewModels;
using System.Windows;

namespace ValroVo.App.Controls
{
    /// <summary>
    /// Interaction logic for SideSlidePaneControlMbrSTB.xaml
    /// </summary>
    public partial class SideSlidePaneControlMbrSTB : DisposableUserControl
    {
        public SideSlidePaneControlMbrSTB(BaseMBRDevice mbrDevice)
        {
            InitializeComponent();
            this.DataContext = new SideSlidePaneControlSTBViewModel(mbrDevice);
        } 
    }
}
