/*
 * Lists the movies a person appears in. When one is picked, it hands the parent a loader for that
 * movie so the parent can make it the current movie.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class FilmographyViewModel : NoteViewModelBase
    {
        private readonly PersonModel person;

        private Lazy<ObservableCollection<MovieToPersonModel>> filmography;

        public ObservableCollection<MovieToPersonModel> Filmography
        {
            get { return this.filmography.Value; }
        }

        public ICommand MovieSelectionCommand { get; private set; }

        public FilmographyViewModel(MovieNoteViewModel parent, PersonModel person)
            : base(parent)
        {
            this.person = person;
            this.MovieSelectionCommand = new Command(this.OnMovieSelected);
            // The provider is queried only on the first read of Filmography, and that collection
            // is kept for every later read.
            this.filmography = new Lazy<ObservableCollection<MovieToPersonModel>>(() => new ObservableCollection<MovieToPersonModel>(this.Parent.DataProvider.GetFilmography(this.person)));
        }

        private void OnMovieSelected(object parameter)
        {
            // A null parameter, or one that is not a MovieToPersonModel, is ignored.
            var movie = parameter as MovieToPersonModel;
            if (movie != null)
            {
                // The fetch is wrapped as a loader; SetMovie puts it in its own Lazy, and that
                // value is read when search ends.
                this.Parent.SetMovie(() => this.Parent.DataProvider.GetMovie(movie));
            }
        }
    }
}
