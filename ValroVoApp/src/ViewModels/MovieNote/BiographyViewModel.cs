/*
 * Exposes one person's biography fields to the view as read-only values and lets the user like
 * that person. A like is reported through the parent's data provider, after which the like
 * sentence is rebuilt.
 */
using System;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class BiographyViewModel : NoteViewModelBase
    {
        private readonly PersonModel person;

        public DateTime BirthDate
        {
            get { return this.person.BirthDate; }
        }

        public string BirthName
        {
            get { return this.person.BirthName; }
        }

        public string Nickname
        {
            get { return this.person.Nickname; }
        }

        public string Biography
        {
            get { return this.person.Biography; }
        }

        public string Likes
        {
            // Example: with Likes 12 and YouLiked true this reads "You and 12 people like this";
            // with YouLiked false it reads "12 people like this".
            get { return this.person.YouLiked ? "You and " + this.person.Likes + " people like this" : this.person.Likes + " people like this"; }
        }

        public ICommand LikeItCommand { get; private set; }

        public BiographyViewModel(MovieNoteViewModel parent, PersonModel person)
            : base(parent)
        {
            this.person = person;
            this.LikeItCommand = new Command(this.OnLikeIt);
        }

        private void OnLikeIt(object parameter)
        {
            // The provider is told first, then the local flag is set, and Likes is re-raised so
            // the view rebuilds the sentence from the new flag.
            this.Parent.DataProvider.Like(this.person);
            this.person.YouLiked = true;
            this.RisePropertyChanged("Likes");
        }

        public override void Clear()
        {
        }
    }
}
