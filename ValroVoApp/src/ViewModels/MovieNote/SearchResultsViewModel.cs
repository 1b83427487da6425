/*
 * Holds the result list of one search and splits it by category for the view. Picking a result
 * either opens a movie or TV show as the current movie, or opens a person page inside the current
 * movie. SearchResults is assigned after construction, as SearchViewModel does, and each category
 * view is recomputed on every read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class SearchResultsViewModel : NoteViewModelBase
    {
        /// <summary>
        /// Null until SearchResults is assigned; the category properties read it directly.
        /// </summary>
        private ObservableCollection<SearchResultModel> searchResults;

        public ObservableCollection<SearchResultModel> SearchResults
        {
            get
            {
                return this.searchResults;
            }

            set
            {
                this.searchResults = value;
                // Only SearchResults is raised; the category lists are not, so the view sees new
                // categories when it re-reads them.
                this.RisePropertyChanged("SearchResults");
            }
        }

        public IEnumerable<SearchResultModel> Movies
        {
            // The filter is deferred, so each enumeration walks the current list again.
            get { return this.searchResults.Where(arg => arg.Category == SearchType.Movie); }
        }

        public IEnumerable<SearchResultModel> TvShows
        {
            get { return this.searchResults.Where(arg => arg.Category == SearchType.TvShow); }
        }

        public IEnumerable<SearchResultModel> Persons
        {
            get { return this.searchResults.Where(arg => arg.Category == SearchType.Person); }
        }

        public ICommand SelectMovieCommand { get; private set; }

        public SearchResultsViewModel(MovieNoteViewModel parent)
            : base(parent)
        {
            this.SelectMovieCommand = new Command(this.OnSelectMovie);
        }

        private void OnSelectMovie(object parameter)
        {
            var result = parameter as SearchResultModel;
            if (result != null)
            {
                // Movies and TV shows take the same GetMovie path, so either becomes the parent's
                // current movie and ends search.
                if (result.Category == SearchType.Movie || result.Category == SearchType.TvShow)
                {
                    this.Parent.SetMovie(() => this.Parent.DataProvider.GetMovie(result));
                }
                else if (result.Category == SearchType.Person)
                {
                    // A person page is placed inside the current movie. If no movie has been set,
                    // SetMovieContent returns and GetPerson is never called. Other categories are
                    // ignored.
                    this.Parent.SetMovieContent(() => new PersonViewModel(this.Parent, this.Parent.DataProvider.GetPerson(result)));
                }
            }
        }

        public override void Clear()
        {
        }
    }
}
