/*
 * Pages through a lazily loaded photo list by keeping an index into it and exposing the photo at
 * that index. Every index change raises CurrentPhoto so the view updates. Selecting a photo also
 * makes this view the parent's top-level content, replacing the movie.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class PhotosViewModel : NoteViewModelBase
    {
        private Lazy<ObservableCollection<PhotoModel>> photos;
        /// <summary>
        /// Starts at the first photo; the list itself is loaded on the first read of CurrentPhoto
        /// or Photos.
        /// </summary>
        private int? currentPhotoIndex = 0;

        public ObservableCollection<PhotoModel> Photos
        {
            get { return this.photos.Value; }
        }

        public PhotoModel CurrentPhoto
        {
            // A null index yields no photo.
            get { return this.CurrentPhotoIndex.HasValue ? this.Photos[this.CurrentPhotoIndex.Value] : null; }
        }

        private int? CurrentPhotoIndex
        {
            get
            {
                return this.currentPhotoIndex;
            }
            set
            {
                this.currentPhotoIndex = value;
                this.RisePropertyChanged("CurrentPhoto");
            }
        }

        public ICommand ToPreviousPhotoCommand { get; private set; }

        public ICommand ToNextPhotoCommand { get; private set; }

        public ICommand SelectPhotoCommand { get; private set; }

        public PhotosViewModel(MovieNoteViewModel parent, Func<ObservableCollection<PhotoModel>> photoLoader)
            : base(parent)
        {
            this.photos = new Lazy<ObservableCollection<PhotoModel>>(photoLoader);
            // Example: with 5 photos, Previous is enabled for index 1 to 4 and Next for index 0 to
            // 3. A null index disables both, because lifted comparisons with null are false.
            this.ToPreviousPhotoCommand = new Command(param => this.CurrentPhotoIndex = this.CurrentPhotoIndex - 1, param => this.CurrentPhotoIndex > 0);
            this.ToNextPhotoCommand = new Command(param => this.CurrentPhotoIndex = this.CurrentPhotoIndex + 1, param => this.CurrentPhotoIndex < this.Photos.Count - 1);
            this.SelectPhotoCommand = new Command(this.OnSelectPhoto);
        }

        private void OnSelectPhoto(object parameter)
        {
            this.CurrentPhotoIndex = this.Photos.IndexOf(parameter as PhotoModel);
            // Passes this view to the parent's SetContent, not SetMovieContent, so the viewer
            // replaces the whole content.
            this.Parent.SetContent(this);
        }
    }
}
