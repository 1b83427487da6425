using System.Windows.Controls;

namespace ValroVo.App.Views
{
    /// <summary>
    /// Interaction logic for StartUpView.xaml; its DataContext is the StartUpViewModel that
    /// MainWindow's template shows it for.
    /// </summary>
    public partial class StartUpView : UserControl
    {
        public StartUpView()
        {
            InitializeComponent();
        }
    }
}
