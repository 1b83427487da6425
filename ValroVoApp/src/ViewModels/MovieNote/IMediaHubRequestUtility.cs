namespace ValroVo.App.ViewModels.MovieNote
{
    using Models;

    /// <summary>
    /// The MediaHub request utility.
    /// </summary>
    public interface IMediaHubRequestUtility
    {
        #region Properties

        /// <summary>
        /// Gets or sets the authentication data.
        /// </summary>
        MediaHubAuthenticationData AuthenticationData { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The request authentication number.
        /// </summary>
        /// <returns>
        /// The string.
        /// </returns>
        string RequestAuthentication();

        /// <summary>
        /// The request disc.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <returns>
        /// The request disc.
        /// </returns>
        string RequestDisc(string id, int imageSize = 9);

        /// <summary>
        /// The request movie.
        /// </summary>
        /// <param name="id">
        /// The movie id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <returns>
        /// The request movie.
        /// </returns>
        string RequestMovie(string id, int imageSize = 9);

        /// <summary>
        /// Request person xml data.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <returns>
        /// The requested data.
        /// </returns>
        string RequestPerson(string id, int imageSize = 9);

        /// <summary>
        /// Request filmography.
        /// </summary>
        /// <param name="personId">
        /// The person id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        string RequestFilmography(string personId, int imageSize = 1, int startNumber = 0, int number = 10);

        /// <summary>
        /// The request director.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <returns>
        /// The request director.
        /// </returns>
        string RequestDirector(string movieId, int imageSize = 1);

        /// <summary>
        /// The request cast.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The request cast.
        /// </returns>
        string RequestCast(string movieId, int imageSize = 1, int startNumber = 0, int number = 10);

        /// <summary>
        /// The request movie photos.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The request movie photos.
        /// </returns>
        string RequestMoviePhotos(string movieId, int imageSize = 23, int startNumber = 0, int number = 10);

        /// <summary>
        /// Request person photos.
        /// </summary>
        /// <param name="personId">
        /// The person id.
        /// </param>
        /// <param name="imageSize">
        /// The image size.
        /// </param>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        string RequestPersonPhotos(string personId, int imageSize = 23, int startNumber = 0, int number = 10);

        /// <summary>
        /// The request movie rating.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <returns>
        /// The request movie rating.
        /// </returns>
        string RequestMovieRating(string movieId);

        /// <summary>
        /// The set movie rating.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <param name="rating">
        /// The rating.
        /// </param>
        /// <returns>
        /// The set movie rating.
        /// </returns>
        string SetMovieRating(string movieId, int rating);

        /// <summary>
        /// The request movie likes.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <returns>
        /// The request movie likes.
        /// </returns>
        string RequestMovieLikes(string movieId);

        /// <summary>
        /// The set movie like.
        /// </summary>
        /// <param name="movieId">
        /// The movie id.
        /// </param>
        /// <returns>
        /// The set movie like.
        /// </returns>
        string SetMovieLike(string movieId);

        /// <summary>
        /// Request person's likes.
        /// </summary>
        /// <param name="personId">
        /// The person id.
        /// </param>
        /// <returns>
        /// The requested likes xml data.
        /// </returns>
        string RequestPersonLikes(string personId);

        /// <summary>
        /// Increase a person's like.
        /// </summary>
        /// <param name="personId">
        /// The person id.
        /// </param>
        /// <returns>
        /// The Xml data as response.
        /// </returns>
        string SetPersonLike(string personId);

        /// <summary>
        /// Request most searched.
        /// </summary>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The requested data.
        /// </returns>
        string RequestMostSearched(int startNumber = 0, int number = 10);

        /// <summary>
        /// Request search.
        /// </summary>
        /// <param name="keyword">
        /// The keyword.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="startNumber">
        /// The start number.
        /// </param>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The requested data.
        /// </returns>
        string RequestSearch(string keyword, SearchType type, int startNumber = 0, int number = 10);

        #endregion
    }
}
