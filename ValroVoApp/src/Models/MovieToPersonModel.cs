/*
 * Holds one movie as it relates to a person, with the role played plus the movie's id, title,
 * poster, director and cast, as a bindable record. Each setter stores the value as given and
 * raises a notification under its own name.
 */
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class MovieToPersonModel : BaseModel
    {
        private string id = string.Empty;
        /// <summary>
        /// Only posterUrl starts null; the other strings start empty.
        /// </summary>
        private string posterUrl;
        private string title = string.Empty;
        private string characterName = string.Empty;
        private string director = string.Empty;
        private string cast = string.Empty;

        public MovieToPersonModel()
        {

        }

        public string Id {
            get { return id; }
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

        /// <summary>
        /// CharacterName is the one field here that MovieModel does not also have.
        /// </summary>
        public string CharacterName
        {
            get { return characterName; }
            set
            {
                characterName = value;
                this.RisePropertyChanged("CharacterName");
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
    }
}
