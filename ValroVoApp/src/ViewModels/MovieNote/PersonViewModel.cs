/*
 * Shows one person, with biography, filmography and photos pages built up front that all share the
 * same parent. The page commands hand a page to the parent's SetMovieContent, which places it
 * inside the current movie view instead of replacing that movie. Photos are fetched from the
 * provider only when the photos page first reads them.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class PersonViewModel : NoteViewModelBase
    {
        private readonly PersonModel person;

        public string Name
        {
            get { return this.person.Name; }
        }

        public string PhotoUrl
        {
            get { return this.person.PhotoUrl; }
        }

        public string Likes
        {
            // Example: Likes 12 gives "Like it 12".
            get { return "Like it " + this.person.Likes; }
        }

        public BiographyViewModel Biography { get; private set; }

        public FilmographyViewModel Filmography { get; private set; }

        public PhotosViewModel Photos { get; private set; }

        public ICommand ShowBiographyCommand { get; private set; }

        public ICommand ShowFilmographyCommand { get; private set; }

        public ICommand ShowPhotosCommand { get; private set; }

        public PersonViewModel(MovieNoteViewModel parent, PersonModel person)
            : base(parent)
        {
            this.person = person;
            this.Biography = new BiographyViewModel(this.Parent, this.person);
            this.Filmography = new FilmographyViewModel(this.Parent, this.person);
            this.Photos = new PhotosViewModel(this.Parent, () => new ObservableCollection<PhotoModel>(this.Parent.DataProvider.GetPhotos(this.person)));
            // If the parent has no movie set, SetMovieContent returns early and these commands
            // change nothing on screen.
            this.ShowBiographyCommand = new Command(param => this.Parent.SetMovieContent(this.Biography));
            this.ShowFilmographyCommand = new Command(param => this.Parent.SetMovieContent(this.Filmography));
            this.ShowPhotosCommand = new Command(param => this.Parent.SetMovieContent(this.Photos));
        }
    }
}
