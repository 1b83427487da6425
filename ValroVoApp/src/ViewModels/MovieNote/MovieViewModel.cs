/*
 * Presents one movie as four pages (general info, basic info, staff and photos) and tracks which
 * page is shown inside it. The page commands go through the parent's SetMovieContent, which calls
 * SetContent here and then shows the parent's current movie at top level. The page view models are
 * built in the constructor. Photos are loaded from the provider only when the photos page first
 * reads them.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class MovieViewModel : NoteViewModelBase
    {
        private readonly MovieModel movie;

        /// <summary>
        /// Set in the constructor before any command exists, so CurrentContent never reads a null
        /// field.
        /// </summary>
        private Lazy<object> currentContent;

        public object CurrentContent
        {
            get { return this.currentContent.Value; }
        }

        public GeneralInfoViewModel GeneralInfo { get; private set; }

        public BasicInfoViewModel BasicInfo { get; private set; }

        public StaffViewModel Staff { get; private set; }

        public PhotosViewModel Photos { get; private set; }

        public ICommand ShowGeneralInfoCommand { get; private set; }

        public ICommand ShowBasicInfoCommand { get; private set; }

        public ICommand ShowStaffCommand { get; private set; }

        public ICommand ShowPhotosCommand { get; private set; }

        public MovieViewModel(MovieNoteViewModel parent, MovieModel movie)
            : base(parent)
        {
            this.movie = movie;
            this.GeneralInfo = new GeneralInfoViewModel(this.Parent, this.movie);
            this.BasicInfo = new BasicInfoViewModel(this.Parent, this.movie);
            this.Staff = new StaffViewModel(this.Parent, this.movie);
            // The loader captures the constructor's parent and movie arguments and runs on the
            // first read of Photos.Photos.
            this.Photos = new PhotosViewModel(this.Parent, () => new ObservableCollection<PhotoModel>(parent.DataProvider.GetPhotos(movie)));
            this.SetContent(() => this.GeneralInfo);
            // Routing through the parent also re-raises the parent's CurrentContent, so the movie
            // comes back to the top if search was showing. The page goes into the parent's current
            // movie.
            this.ShowGeneralInfoCommand = new Command(param => this.Parent.SetMovieContent(this.GeneralInfo));
            this.ShowBasicInfoCommand = new Command(param => this.Parent.SetMovieContent(this.BasicInfo));
            this.ShowStaffCommand = new Command(param => this.Parent.SetMovieContent(this.Staff));
            this.ShowPhotosCommand = new Command(param => this.Parent.SetMovieContent(this.Photos));
        }

        /// <summary>
        /// Replacing the Lazy means the new page is resolved when CurrentContent is next read.
        /// </summary>
        public void SetContent(Func<object> contentFunc)
        {
            this.currentContent = new Lazy<object>(contentFunc);
            this.RisePropertyChanged("CurrentContent");
        }
    }
}
