/*
 * Holds the one content object the view displays and switches it between the search screen, the
 * chosen movie and pages nested inside that movie. Content is kept as a Lazy built from a loader,
 * so a loader runs only when CurrentContent is read, and each switch raises CurrentContent. Child
 * view models take this instance as their parent and reach the data provider through it.
 * SetMovieContent does nothing until SetMovie has been called once.
 */
using System;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class MovieNoteViewModel : BaseViewModel
    {
        private readonly IMovieDataProvider dataProvider;
        /// <summary>
        /// Stays null until SetMovie runs; SetMovieContent and OnEndSearch both check for that.
        /// </summary>
        private Lazy<MovieViewModel> movieDetails;
        private Lazy<object> currentContent;
        private SearchViewModel search;
        private bool isSearchActive;

        public object CurrentContent
        {
            // Returns null before any content has been set.
            get { return this.currentContent == null ? null : this.currentContent.Value; }
        }

        public SearchViewModel Search
        {
            get
            {
                return this.search;
            }
            set
            {
                this.search = value;
                this.RisePropertyChanged("Search");
            }
        }

        public bool IsSearchActive
        {
            get
            {
                return this.isSearchActive;
            }
            set
            {
                this.isSearchActive = value;
                this.RisePropertyChanged("IsSearchActive");
            }
        }

        public IMovieDataProvider DataProvider
        {
            get { return this.dataProvider; }
        }

        public ICommand StartSearchCommand { get; private set; }

        public ICommand EndSearchCommand { get; private set; }

        public MovieNoteViewModel(IMovieDataProvider dataProvider)
        {
            this.dataProvider = dataProvider;
            this.search = new SearchViewModel(this);
            this.StartSearchCommand = new Command(this.OnStartSearch);
            this.EndSearchCommand = new Command(this.OnEndSearch);
        }

        public void SetMovie(Func<MovieModel> movieFunc)
        {
            // Each call replaces the wrapper, so a new MovieViewModel is built and the earlier one
            // is dropped.
            this.movieDetails = new Lazy<MovieViewModel>(() => new MovieViewModel(this, movieFunc()));
            this.SetContent(() => this.movieDetails.Value);
            // Ending search reads movieDetails.Value in OnEndSearch, so the movie is fetched and
            // its view model built here, not later. It also clears IsSearchActive.
            this.EndSearchCommand.Execute(null);
        }

        public void SetContent(Func<object> contentFunc)
        {
            this.currentContent = new Lazy<object>(contentFunc);
            this.RisePropertyChanged("CurrentContent");
        }

        /// <summary>
        /// Wraps an existing object as a loader so both overloads share one path.
        /// </summary>
        public void SetContent(object content)
        {
            this.SetContent(() => content);
        }

        public void SetMovieContent(Func<object> contentFunc)
        {
            if (this.movieDetails == null)
            {
                return;
            }

            // Builds the movie view model if needed and puts the page inside it. It then makes the
            // movie the top-level content again, which also replaces the search screen.
            this.movieDetails.Value.SetContent(contentFunc);
            this.SetContent(() => this.movieDetails.Value);
        }

        public void SetMovieContent(object content)
        {
            this.SetMovieContent(() => content);
        }

        private void OnStartSearch(object parameter)
        {
            this.SetContent(this.search);
            this.IsSearchActive = true;
        }

        private void OnEndSearch(object parameter)
        {
            // If no movie has been chosen yet, ending a search sets the content to null.
            this.SetContent(this.movieDetails == null ? null : (object)this.movieDetails.Value);
            this.IsSearchActive = false;
        }

        public override void Clear()
        {
        }
    }
}
