/*
 * Holds one movie's details for display as a bindable record. Each setter stores the value as
 * given and raises a notification under the property's own name, and nothing is derived or
 * validated.
 */
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class MovieModel : BaseModel
    {
        /// <summary>
        /// Most strings start empty, but posterUrl, director and cast start null, so bindings and
        /// callers must handle null there until those values are assigned.
        /// </summary>
        private string id = string.Empty;
        private string posterUrl;
        private string title = string.Empty;
        private string description = string.Empty;
        private string countries = string.Empty;
        /// <summary>
        /// Length, rating and likes start at zero until set.
        /// </summary>
        private int length;
        private string genre = string.Empty;
        /// <summary>
        /// Year is kept as text, so any string is accepted, including an empty one.
        /// </summary>
        private string year = string.Empty;
        private float rating;
        private string director;
        private string cast;
        private int likes;
        private bool youLiked;

        public MovieModel()
        {

        }

        public string Id {
            get { return id; }
            // Like every setter in this class, it raises the notification even when the new value
            // equals the old one.
            set
            {
                id = value;
                this.RisePropertyChanged("Id");
            }
        }
        public string PosterUrl {
            get { return posterUrl; }
            set
            {
                posterUrl = value;
                this.RisePropertyChanged("PosterUrl");
            }
        }
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                this.RisePropertyChanged("Title");
            }
        }
        public string Description { 
            get { return description; }
            set
            {
                description = value;
                this.RisePropertyChanged("Description");
            }
        }
        public string Countries {
            get { return countries; }
            set
            {
                countries = value;
                this.RisePropertyChanged("Countries");
            }
        }
        public int Length
        {
            get { return length; }
            set
            {
                length = value;
                this.RisePropertyChanged("Length");
            }
        }
        public string Genre
        {
            get { return genre; }
            set
            {
                genre = value;
                this.RisePropertyChanged("Genre");
            }
        }
        public string Year
        {
            get { return year; }
            set
            {
                year = value;
                this.RisePropertyChanged("Year");
            }
        }
        /// <summary>
        /// The value is stored as given, and no range is enforced.
        /// </summary>
        public float Rating
        {
            get { return rating; }
            set
            {
                rating = value;
                this.RisePropertyChanged("Rating");
            }
        }
        public string Director
        {
            get { return director; }
            set
            {
                director = value;
                this.RisePropertyChanged("Director");
            }
        }
        public string Cast
        {
            get { return cast; }
            set
            {
                cast = value;
                this.RisePropertyChanged("Cast");
            }
        }
        public int Likes {
            get { return likes; }
            set
            {
                likes = value;
                this.RisePropertyChanged("Likes");
            }
        }
        /// <summary>
        /// YouLiked and Likes are independent, so setting one leaves the other as it was.
        /// </summary>
        public bool YouLiked
        {
            get { return youLiked; }
            set
            {
                youLiked = value;
                this.RisePropertyChanged("YouLiked");
            }
        }
    }
}
