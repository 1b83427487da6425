using System.Windows.Controls;

namespace ValroVo.App.Controls.MessageDialog
{
    /// <summary>
    /// Interaction logic for TwoButtonCustomDialog.xaml; everything comes from its
    /// CustomDialogViewModel DataContext.
    /// </summary>
    public partial class TwoButtonCustomDialog : UserControl
    {
        public TwoButtonCustomDialog()
        {
            InitializeComponent();
        }
    }
}
