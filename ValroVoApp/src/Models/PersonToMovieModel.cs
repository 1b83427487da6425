/*
 * Bindable record for one person linked to a movie: id, photo address, name and character name.
 * Each value is stored in a field and raises a change notification through BaseModel when set.
 */
using System;

namespace ValroVo.App.Models
{
    public class PersonToMovieModel : BaseModel
    {
        /// <summary>
        /// Every field starts as String.Empty, so a new instance reads as empty text rather than
        /// null. The setters store any value, null included, and notify even when the value is
        /// unchanged.
        /// </summary>
        private String id = String.Empty;
        public String Id
        {
            get 
            { 
                return id; 
            }
            set 
            { 
                id = value; 
                RisePropertyChanged("Id");
            }
        }

        private String photoUrl = String.Empty;
        public String PhotoUrl
        {
            get 
            { 
                return photoUrl; 
            }
            set
            {
                photoUrl = value; 
                RisePropertyChanged("PhotoUrl");
            }
        }

        private String name = String.Empty;
        public String Name
        {
            get 
            { 
                return name; 
            }
            set 
            {
                name = value; 
                RisePropertyChanged("Name");
            }
        }

        private String characterName = String.Empty;
        public String CharacterName
        {
            get 
            { 
                return characterName; 
            }
            set
            {
                characterName = value; 
                RisePropertyChanged("CharacterName");
            }
        }
    }
}
