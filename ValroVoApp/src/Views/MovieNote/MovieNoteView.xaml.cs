using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Views.MovieNote
{
    /// <summary>
    /// Interaction logic for MovieNoteView.xaml: the movie-notes popup. BdDeviceViewModel.OnMovieNote
    /// gives it its MovieNoteViewModel; each child view model shows through its template.
    /// </summary>
    public partial class MovieNoteView : UserControl
    {
        public MovieNoteView()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            MainViewModel.Instance.ClosePopup(this);
        }
    }
}
