using System.Collections.Generic;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels.MovieNote
{
    /// <summary>
    /// Interface for movie data providers
    /// </summary>
    public interface IMovieDataProvider
    {
        /// <summary>
        /// Get movie by its id.
        /// </summary>
        /// <param name="id">
        /// ID of movie
        /// </param>
        /// <returns>
        /// The <see cref="MovieModel"/> object.
        /// </returns>
        MovieModel GetMovieById(object id);

        /// <summary>
        /// Get the movie on a disc.
        /// </summary>
        /// <param name="discId">
        /// Video id of the disc.
        /// </param>
        /// <returns>
        /// The <see cref="MovieModel"/> object.
        /// </returns>
        MovieModel GetMovieByDisc(string discId);

        /// <summary>
        /// Get standard MovieModel object.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <returns>
        /// The <see cref="MovieModel"/>.
        /// </returns>
        MovieModel GetMovie(MovieToPersonModel movie);

        /// <summary>
        /// Get standard MovieModel object.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <returns>
        /// The <see cref="MovieModel"/>.
        /// </returns>
        MovieModel GetMovie(SearchResultModel movie);

        /// <summary>
        /// Get a person by its id.
        /// </summary>
        /// <param name="id">
        /// ID of the person.
        /// </param>
        /// <returns>
        /// The <see cref="PersonModel"/> object.
        /// </returns>
        PersonModel GetPersonById(object id);

        /// <summary>
        /// Parse Person model.
        /// </summary>
        /// <param name="person">
        /// The result person.
        /// </param>
        /// <returns>
        /// The <see cref="PersonModel"/>.
        /// </returns>
        PersonModel GetPerson(PersonToMovieModel person);

        /// <summary>
        /// Parse Person model.
        /// </summary>
        /// <param name="person">
        /// The result person.
        /// </param>
        /// <returns>
        /// The <see cref="PersonModel"/>.
        /// </returns>
        PersonModel GetPerson(SearchResultModel person);

        /// <summary>
        /// Get movie's directors
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <returns>
        /// The <see cref="PersonToMovieModel"/>.
        /// </returns>
        IEnumerable<PersonToMovieModel> GetDirectors(MovieModel movie);

        /// <summary>
        /// Get cast.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <returns>
        /// The <see cref="PersonToMovieModel"/>.
        /// </returns>
        IEnumerable<PersonToMovieModel> GetCast(MovieModel movie);

        /// <summary>
        /// Get person's movies.
        /// </summary>
        /// <param name="person">
        /// The person.
        /// </param>
        /// <returns>
        /// The <see cref="MovieToPersonModel"/>.
        /// </returns>
        IEnumerable<MovieToPersonModel> GetFilmography(PersonModel person);

        /// <summary>
        /// Get movie's photos.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <returns>
        /// The <see cref="PhotoModel"/>.
        /// </returns>
        IEnumerable<PhotoModel> GetPhotos(MovieModel movie);

        /// <summary>
        /// Get person's photos.
        /// </summary>
        /// <param name="person">
        /// The person.
        /// </param>
        /// <returns>
        /// The <see cref="PhotoModel" />.
        /// </returns>
        IEnumerable<PhotoModel> GetPhotos(PersonModel person);

        /// <summary>
        /// Rate to a movie.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        /// <param name="rating">
        /// The rating.
        /// </param>
        void Rate(MovieModel movie, float rating);

        /// <summary>
        /// Like a movie.
        /// </summary>
        /// <param name="movie">
        /// The movie.
        /// </param>
        void Like(MovieModel movie);

        /// <summary>
        /// Like a person.
        /// </summary>
        /// <param name="person">
        /// The person.
        /// </param>
        void Like(PersonModel person);

        /// <summary>
        /// Search a movie.
        /// </summary>
        /// <param name="searchString">
        /// The search string.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable{T}"/>.
        /// </returns>
        IEnumerable<SearchResultModel> Search(string searchString);

        /// <summary>
        /// Get most searched list.
        /// </summary>
        /// <returns>
        /// item list.
        /// </returns>
        IEnumerable<string> GetMostSearched();

        /// <summary>
        /// Get search history.
        /// </summary>
        /// <returns>
        /// item list.
        /// </returns>
        IEnumerable<string> GetSearchHistory();
    }
}
