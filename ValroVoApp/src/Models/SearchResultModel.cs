/*
 * Holds one search hit for display: id, official and English titles, category, year and whether it
 * can be watched. Each value is stored as given and announced under the property's own name.
 */
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class SearchResultModel : BaseModel
    {
        /// <summary>
        /// The strings start empty, Category holds the enum's zero value and WatchingAvailable is
        /// false until they are set.
        /// </summary>
        private string id = string.Empty;
        private string officialTitle = string.Empty;
        private string englishTitle = string.Empty;
        private SearchType category;
        /// <summary>
        /// Year is text, so any string is accepted, including an empty one.
        /// </summary>
        private string year = string.Empty;
        private bool watchingAvailable;

        public SearchResultModel()
        {
            
        }

        public string Id {
            get { return id; }
            set
            {
                // Like every setter here, it notifies even when the value does not change.
                id = value;
                this.RisePropertyChanged("Id");
            }
        }
        public string OfficialTitle {
            get { return officialTitle; }
            set
            {
                officialTitle = value;
                this.RisePropertyChanged("OfficialTitle");
            }
        }
        public string EnglishTitle {
            get { return englishTitle; }
            set
            {
                englishTitle = value;
                this.RisePropertyChanged("EnglishTitle");
            }
        }
        public SearchType Category {
            get { return category; }
            set
            {
                category = value;
                this.RisePropertyChanged("Category");
            }
        }
        public string Year {
            get { return year; }
            set
            {
                year = value;
                this.RisePropertyChanged("Year");
            }
        }
        public bool WatchingAvailable {
            get { return watchingAvailable; }
            set
            {
                watchingAvailable = value;
                this.RisePropertyChanged("WatchingAvailable");
            }
        }
    }
}
