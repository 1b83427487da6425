using ValroVo.App.ViewModels;
using ValroVo.App.Views.Base;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the main content, the full-screen element, the popups
    /// and the loading overlay, all from MainViewModel.
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        /// <summary>
        /// The first use of MainViewModel.Instance, on the UI thread, creates it and brings up the
        /// core.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            DataContext = MainViewModel.Instance;
        }
    }
}
