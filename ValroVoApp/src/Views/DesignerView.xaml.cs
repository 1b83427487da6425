using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for DesignerView.xaml: the custom remote designer popup. A button dragged
    /// onto the workspace or the toolbar is handed to the view model's command with its drop
    /// point.
    /// </summary>
    public partial class DesignerView : UserControl
    {
        public DesignerView()
        {
            InitializeComponent();
        }

        private DesignerViewModel ViewModel
        {
            get { return (DesignerViewModel)DataContext; }
        }

        /// <summary>
        /// A move with the left button down starts dragging the button under the mouse.
        /// </summary>
        private void Item_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var item = (FrameworkElement)sender;
                DragDrop.DoDragDrop(item, item.DataContext, DragDropEffects.Move);
            }
        }

        private void WorkspaceItems_Drop(object sender, DragEventArgs e)
        {
            object button = e.Data.GetData(typeof(RemoteControlButtonViewModel));
            ViewModel.AddWorkspaceItemCommand.Execute(Tuple.Create<object, Point>(button, e.GetPosition(WorkspaceItems)));
        }

        private void ToolbarItems_Drop(object sender, DragEventArgs e)
        {
            object button = e.Data.GetData(typeof(RemoteControlButtonViewModel));
            ViewModel.AddToolbarItemCommand.Execute(Tuple.Create<object, Point>(button, e.GetPosition(ToolbarItems)));
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            MainViewModel.Instance.ClosePopup(this);
        }
    }
}
