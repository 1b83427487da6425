/*
 * Holds one person's profile for display as a bindable record. Names, birth details, biography,
 * photo link and like state are each stored as given and announced under the property's own name,
 * and nothing is derived or checked.
 */
using System;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class PersonModel : BaseModel
    {
        private string id = string.Empty;
        /// <summary>
        /// Starts null, unlike the other strings, which start empty.
        /// </summary>
        private string photoUrl;
        private string name = string.Empty;
        private string nickname = string.Empty;
        private string birthName = string.Empty;
        /// <summary>
        /// Holds default(DateTime), which is DateTime.MinValue, until assigned, so a view shows
        /// that value for a person whose birth date has not been set.
        /// </summary>
        private DateTime birthDate;
        private string birthCountry = string.Empty;
        private string biography = string.Empty;
        private int likes;
        private bool youLiked;
        public PersonModel()
        {
            
        }

        /// <summary>
        /// The setter notifies even when the value is unchanged, as every setter in this class
        /// does.
        /// </summary>
        public string Id {
            get { return id; }
            set
            {
                id = value;
                this.RisePropertyChanged("Id");
            }
        }
        public string PhotoUrl {
            get { return photoUrl; }
            set
            {
                photoUrl = value;
                this.RisePropertyChanged("PhotoUrl");
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                this.RisePropertyChanged("Name");
            }
        }
        public string Nickname {
            get { return nickname; }
            set
            {
                nickname = value;
                this.RisePropertyChanged("Nickname");
            }
        }
        public string BirthName
        {
            get { return birthName; }
            set
            {
                birthName = value;
                this.RisePropertyChanged("BirthName");
            }
        }
        public DateTime BirthDate
        {
            get { return birthDate; }
            set
            {
                birthDate = value;
                this.RisePropertyChanged("BirthDate");
            }
        }
        public string BirthCountry { 
            get { return birthCountry; }
            set
            {
                birthCountry = value;
                this.RisePropertyChanged("BirthCountry");
            }
        }
        public string Biography {
            get { return biography; }
            set
            {
                biography = value;
                this.RisePropertyChanged("Biography");
            }
        }
        /// <summary>
        /// Likes and YouLiked are independent, so setting one does not change the other.
        /// </summary>
        public int Likes
        {
            get { return likes; }
            set
            {
                likes = value;
                this.RisePropertyChanged("Likes");
            }
        }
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
