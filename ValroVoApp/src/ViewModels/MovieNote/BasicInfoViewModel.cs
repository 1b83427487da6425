/*
 * Presents one movie's summary, like count and credits as display strings and turns like and rate
 * actions into calls on the parent's data provider. The getters read the MovieModel on every get,
 * so a view only picks up a change when a change notification is raised, as OnLikeIt does for
 * Likes.
 */
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using System.Windows.Input;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class BasicInfoViewModel : NoteViewModelBase
    {
        private readonly MovieModel movie;

        public string BriefInfo
        {
            get { return string.Format("{0} | {1} min | {2}", movie.Countries, movie.Length, movie.Genre); }
        }

        public string Likes
        {
            get
            {
                // The count is the same in both branches; only the wording changes once YouLiked
                // is set.
                if (movie.YouLiked)
                {
                    return string.Format("You and {0} people like this", movie.Likes);
                }
                return string.Format("{0} people like this", movie.Likes);
            }
        }

        public string Director
        {
            get { return movie.Director; }
        }

        public string Cast { get { return movie.Cast; } }

        public string Description { get { return movie.Description; } }

        public ICommand LikeItCommand { get; private set; }

        public ICommand RatingsCommand { get; private set; }

        public BasicInfoViewModel(MovieNoteViewModel parent, MovieModel movie) : base(parent)
        {
            this.movie = movie;
            LikeItCommand = new Command(OnLikeIt);
            RatingsCommand = new Command(OnRatings);
        }

        #region Events

        private void OnLikeIt(object parameter)
        {
            Parent.DataProvider.Like(movie);
            // YouLiked is set and Likes is then raised, so the bound text switches to the "You and
            // N people" form without reloading the movie.
            movie.YouLiked = true;
            RisePropertyChanged("Likes");
        }

        private void OnRatings(object parameter)
        {
            // The command parameter must be a boxed float; unboxing null or a boxed double throws
            // here.
            Parent.DataProvider.Rate(movie, (float)parameter);
        }

        #endregion
    }
}
