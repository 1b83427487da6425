/*
 * Lists a movie's directors and cast, each loaded from the provider on first read, and opens a
 * person page when one is picked. The page goes into the current movie through the parent, so it
 * shows within the movie instead of replacing it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class StaffViewModel : NoteViewModelBase
    {
        private readonly MovieModel movie;

        private Lazy<ObservableCollection<PersonToMovieModel>> directors;

        private Lazy<ObservableCollection<PersonToMovieModel>> cast;

        public ObservableCollection<PersonToMovieModel> Directors
        {
            get { return this.directors.Value; }
        }

        public ObservableCollection<PersonToMovieModel> Cast
        {
            get { return this.cast.Value; }
        }

        public ICommand PersonSelectionCommand { get; private set; }

        public StaffViewModel(MovieNoteViewModel parent, MovieModel movie)
            : base(parent)
        {
            this.movie = movie;
            // Each list is fetched once, on the first read of its property, and kept.
            this.directors = new Lazy<ObservableCollection<PersonToMovieModel>>(() => new ObservableCollection<PersonToMovieModel>(this.Parent.DataProvider.GetDirectors(this.movie)));
            this.cast = new Lazy<ObservableCollection<PersonToMovieModel>>(() => new ObservableCollection<PersonToMovieModel>(this.Parent.DataProvider.GetCast(this.movie)));
            this.PersonSelectionCommand = new Command(this.OnPersonSelected);
        }

        private void OnPersonSelected(object parameter)
        {
            // A null parameter, or one that is not a PersonToMovieModel, is ignored.
            var person = parameter as PersonToMovieModel;
            if (person != null)
            {
                // Each selection builds a new PersonViewModel when the movie's content is next
                // read. Nothing happens if the parent has no movie set.
                this.Parent.SetMovieContent(() => new PersonViewModel(this.Parent, this.Parent.DataProvider.GetPerson(person)));
            }
        }

        public override void Clear()
        {
        }
    }
}
