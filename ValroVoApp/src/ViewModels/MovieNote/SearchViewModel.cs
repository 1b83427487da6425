/*
 * Backs the search screen. It holds the query text and lazily loads the most-searched and history
 * lists from the provider. On search it replaces the parent's content with a results view for the
 * query, and those results are fetched when the parent's content is first read, not when the
 * command runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class SearchViewModel : NoteViewModelBase
    {
        private string searchString = string.Empty;
        private Lazy<ObservableCollection<string>> mostSearched;
        private Lazy<ObservableCollection<string>> searchHistory;

        public string SearchString
        {
            get
            {
                return this.searchString;
            }
            set
            {
                this.searchString = value;
                this.RisePropertyChanged("SearchString");
            }
        }

        public ObservableCollection<string> MostSearched
        {
            get { return this.mostSearched.Value; }
        }

        public ObservableCollection<string> SearchHistory
        {
            get { return this.searchHistory.Value; }
        }

        public ICommand SearchCommand { get; private set; }

        public SearchViewModel(MovieNoteViewModel parent)
            : base(parent) 
        {
            // Each list is fetched on the first read of its property and then kept, so later
            // searches do not reload it here.
            this.mostSearched = new Lazy<ObservableCollection<string>>(() => new ObservableCollection<string>(Parent.DataProvider.GetMostSearched()));
            this.searchHistory = new Lazy<ObservableCollection<string>>(() => new ObservableCollection<string>(Parent.DataProvider.GetSearchHistory()));
            this.SearchCommand = new Command(this.OnSearch);
        }

        private void OnSearch(object parameter)
        {
            // The parameter must be non-null; its ToString text becomes the query.
            this.SearchString = parameter.ToString();
            // The loader reads SearchString when it runs, so a change to SearchString made before
            // CurrentContent is read changes the query. IsSearchActive is left as it was.
            this.Parent.SetContent(() => new SearchResultsViewModel(this.Parent)
                {
                    SearchResults = new ObservableCollection<SearchResultModel>(Parent.DataProvider.Search(this.SearchString))
                });
        }

        public override void Clear()
        {
        }
    }
}
