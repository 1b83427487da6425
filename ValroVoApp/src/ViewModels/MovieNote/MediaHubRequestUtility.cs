namespace ValroVo.App.ViewModels.MovieNote
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web;

    using ValroVo.App.Models;

    /// <summary>
    /// The request utility for Media Hub commands.
    /// </summary>
    public class MediaHubRequestUtility : IMediaHubRequestUtility
    {
        /// <summary>
        /// The main server of the service, from the settings.
        /// </summary>
        private static string ServerUrl
        {
            get { return Settings.Default.MediaHubServer; }
        }

        /// <summary>
        /// The service url for authentication commands.
        /// </summary>
        private static string AuthenticationUrl
        {
            get { return ServerUrl + "/openapi/service/allsearch/auth/seedkey"; }
        }

        /// <summary>
        /// The Media Hub main service url.
        /// </summary>
        private static string MediaHubUrl
        {
            get { return ServerUrl + "/openapi/service/mediahub/"; }
        }

        /// <summary>
        /// The Media Hub search service url.
        /// </summary>
        private static string SearchUrl
        {
            get { return ServerUrl + "/openapi/service/allsearch/"; }
        }

        /// <summary>
        /// The url format for disc browsing service.
        /// </summary>
        private const string BrowseDiscFormat = "browse/disc/{0}";

        /// <summary>
        /// The url format for filmography browsing service.
        /// </summary>
        private const string BrowseFilmographyFormat = "browse/person/{0}/filmography";

        /// <summary>
        /// The url format for content browsing service.
        /// </summary>
        private const string BrowseContentFormat = "browse/content/{0}";

        /// <summary>
        /// The url format for person browsing service.
        /// </summary>
        private const string BrowsePersonFormat = "browse/person/{0}";

        /// <summary>
        /// The url format for director browsing service.
        /// </summary>
        private const string BrowseDirectorFormat = "browse/content/{0}/directors";

        /// <summary>
        /// The url format for cast browsing service.
        /// </summary>
        private const string BrowseCastFormat = "browse/content/{0}/castings";

        /// <summary>
        /// The url of likes service.
        /// </summary>
        private const string LikesCommand = "user/like";

        /// <summary>
        /// The url of most searched method.
        /// </summary>
        private const string MostSearchedCommand = "suggest/topsearch";

        /// <summary>
        /// The url for command of getting content photos.
        /// </summary>
        private const string ContentPhotosFormat = "browse/content/{0}/photos";

        /// <summary>
        /// The url for command of getting person photos.
        /// </summary>
        private const string PersonPhotosFormat = "browse/person/{0}/photos";

        /// <summary>
        /// The url of rating service.
        /// </summary>
        private const string RatingCommand = "user/vote";

        /// <summary>
        /// The url of search service.
        /// </summary>
        private const string SearchCommand = "search";

        /// <summary>
        /// Gets or sets the authentication data.
        /// </summary>
        public MediaHubAuthenticationData AuthenticationData { get; set; }

        /// <summary>
        /// Gets the transport for sending request.
        /// </summary>
        public MediaHubTransport Transport { get; private set; }

        /// <summary>
        /// Initializes an instance of <see cref="MediaHubRequestUtility"/>.
        /// </summary>
        public MediaHubRequestUtility()
        {
            this.Transport = new MediaHubTransport();
        }

        /// <summary>
        /// Initializes an instance of <see cref="MediaHubRequestUtility"/> with transport dependency injection.
        /// </summary>
        /// <param name="transport">
        /// The transport for sending HTTP-requests.
        /// </param>
        public MediaHubRequestUtility(MediaHubTransport transport)
        {
            if (transport == null)
            {
                throw new ArgumentNullException("transport");
            }

            this.Transport = transport;
        }

        /// <summary>
        /// The pair key-value for app key.
        /// </summary>
        private static readonly KeyValuePair<string, string> AppKey = new KeyValuePair<string, string>("AppKey", "YOUR_APP_KEY");

        /// <summary>
        /// The pair key-value for country.
        /// </summary>
        private static readonly KeyValuePair<string, string> Country = new KeyValuePair<string, string>("country", "us");

        /// <summary>
        /// The pair key-value for country code.
        /// </summary>
        private static readonly KeyValuePair<string, string> CountryCode = new KeyValuePair<string, string>("CountryCode", "US");

        /// <summary>
        /// The pair key-value for source duid.
        /// </summary>
        private static readonly KeyValuePair<string, string> Duid = new KeyValuePair<string, string>("DUID", "YOUR_DEVICE_ID");

        /// <summary>
        /// The pair key-value for exact search.
        /// </summary>
        private static readonly KeyValuePair<string, string> Exact = new KeyValuePair<string, string>("exact", string.Empty);

        /// <summary>
        /// The pair key-value for image size.
        /// </summary>
        private static readonly KeyValuePair<string, string> ImageSize = new KeyValuePair<string, string>("imagesize", string.Empty);

        /// <summary>
        /// The pair key-value for language.
        /// </summary>
        private static readonly KeyValuePair<string, string> Language = new KeyValuePair<string, string>("lang", "en");

        /// <summary>
        /// The pair key-value for model id.
        /// </summary>
        private static readonly KeyValuePair<string, string> ModelId = new KeyValuePair<string, string>("ModelID", "LN40M82BDKR");

        /// <summary>
        /// The pair key-value for movie id.
        /// </summary>
        private static readonly KeyValuePair<string, string> ContentId = new KeyValuePair<string, string>("TTID", string.Empty);

        /// <summary>
        /// The pair key-value for amount of requested items.
        /// </summary>
        private static readonly KeyValuePair<string, string> Number = new KeyValuePair<string, string>("num", "10");

        /// <summary>
        /// The pair key-value for personalized results flag.
        /// </summary>
        private static readonly KeyValuePair<string, string> Personalized = new KeyValuePair<string, string>("personalized", string.Empty);

        /// <summary>
        /// The pair key-value for person id.
        /// </summary>
        private static readonly KeyValuePair<string, string> PersonId = new KeyValuePair<string, string>("NMID", string.Empty);

        /// <summary>
        /// The pair key-value for rating.
        /// </summary>
        private static readonly KeyValuePair<string, string> Rating = new KeyValuePair<string, string>("score", string.Empty);

        /// <summary>
        /// The pair key-value for session token.
        /// </summary>
        private static readonly KeyValuePair<string, string> SessionToken = new KeyValuePair<string, string>("MHToken", string.Empty);

        /// <summary>
        /// The pair key-value for start number.
        /// </summary>
        private static readonly KeyValuePair<string, string> StartNumber = new KeyValuePair<string, string>("start", string.Empty);

        /// <summary>
        /// The pair key-value for timestamp.
        /// </summary>
        private static readonly KeyValuePair<string, string> Timestamp = new KeyValuePair<string, string>("timestamp", string.Empty);

        /// <summary>
        /// The pair key-value for search type.
        /// </summary>
        private static readonly KeyValuePair<string, string> Type = new KeyValuePair<string, string>("type", string.Empty);

        /// <summary>
        /// The pair key-value for search query.
        /// </summary>
        private static readonly KeyValuePair<string, string> Query = new KeyValuePair<string, string>("q", string.Empty);

        /// <summary>
        /// The mapping of search types to searching queries.
        /// </summary>
        private static readonly Dictionary<SearchType, string> SearchTypeToString = new Dictionary<SearchType, string>()
            {
                { SearchType.Movie, "movie" },
                { SearchType.TvShow, "tv" },
                { SearchType.Person, "person" }
            };

        /// <summary>
        /// Performs HTTP-request for authentication data.
        /// </summary>
        /// <returns>
        /// The authentication data.
        /// </returns>
        public string RequestAuthentication()
        {
            // This is the only request sent without a session token, since it is the one that
            // obtains the token. The AppKey and DUID values here are placeholders.
            return this.Transport.SendGetRequest(AuthenticationUrl, new Dictionary<string, string>
                {
                    { AppKey.Key, AppKey.Value },
                    { Duid.Key, Duid.Value },
                    { ModelId.Key, ModelId.Value },
                    { CountryCode.Key, CountryCode.Value }
                });
        }

        /// <summary>
        /// Performs HTTP-request for disc data.
        /// </summary>
        /// <param name="id">
        /// Id of the disc to get.
        /// </param>
        /// <param name="imageSize">
        /// Image size.
        /// </param>
        /// <returns>
        /// The disc data.
        /// </returns>
        public string RequestDisc(string id, int imageSize = 9)
        {
            string url = EncodeMethod(MediaHubUrl, string.Format(BrowseDiscFormat, id), new Dictionary<string, string>
            {
                { Country.Key, Country.Value },
                { ImageSize.Key, imageSize.ToString() },
            });

            // RequestProtected reads AuthenticationData, so every request that goes through it
            // throws a NullReferenceException until authentication data has been assigned.
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for movie data.
        /// </summary>
        /// <param name="id">
        /// Id of the movie to get.
        /// </param>
        /// <param name="imageSize">
        /// Image size.
        /// </param>
        /// <returns>
        /// The movie data.
        /// </returns>
        public string RequestMovie(string id, int imageSize = 9)
        {
            string url = EncodeMethod(MediaHubUrl, string.Format(BrowseContentFormat, id), new Dictionary<string, string>
            {
                { Country.Key, Country.Value },
                { ImageSize.Key, imageSize.ToString() },
            });

            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for person data.
        /// </summary>
        /// <param name="id">
        /// Id of the person to get.
        /// </param>
        /// <param name="imageSize">
        /// Image size.
        /// </param>
        /// <returns>
        /// The person data.
        /// </returns>
        public string RequestPerson(string id, int imageSize = 9)
        {
            string url = EncodeMethod(MediaHubUrl, string.Format(BrowsePersonFormat, id), new Dictionary<string, string>
            {
                { Country.Key, Country.Value },
                { ImageSize.Key, imageSize.ToString() },
            });

            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for filmography data.
        /// </summary>
        /// <param name="personId">
        /// Id of the person to get.
        /// </param>
        /// <param name="imageSize">
        /// Image size.
        /// </param>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The filmography data.
        /// </returns>
        public string RequestFilmography(string personId, int imageSize = 1, int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                string.Format(BrowseFilmographyFormat, personId), 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { ImageSize.Key, imageSize.ToString() },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for directors data.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <param name="imageSize">
        /// Image size.
        /// </param>
        /// <returns>
        /// The directors data.
        /// </returns>
        public string RequestDirector(string movieId, int imageSize = 1)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                string.Format(BrowseDirectorFormat, movieId), 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { ImageSize.Key, imageSize.ToString() },
                });

            return RequestProtected(url);
        }
        
        /// <summary>
        /// Performs HTTP-request for cast data.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <param name="imageSize">
        /// Image Size.
        /// </param>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The cast data.
        /// </returns>
        public string RequestCast(string movieId, int imageSize = 1, int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                string.Format(BrowseCastFormat, movieId), 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { ImageSize.Key, imageSize.ToString() },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for movie photos data.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <param name="imageSize">
        /// Image Size.
        /// </param>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The photos data.
        /// </returns>
        public string RequestMoviePhotos(string movieId, int imageSize = 23, int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                string.Format(ContentPhotosFormat, movieId), 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { ImageSize.Key, imageSize.ToString() },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for person photos data.
        /// </summary>
        /// <param name="personId">
        /// Id of the person.
        /// </param>
        /// <param name="imageSize">
        /// Image Size.
        /// </param>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The photos data.
        /// </returns>
        public string RequestPersonPhotos(string personId, int imageSize = 23, int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                string.Format(PersonPhotosFormat, personId), 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { ImageSize.Key, imageSize.ToString() },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-requests for movie rating.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <returns>
        /// The user rating data.
        /// </returns>
        public string RequestMovieRating(string movieId)
        {
            string url = EncodeMethod(MediaHubUrl, RatingCommand, new Dictionary<string, string>
            {
                { ContentId.Key, movieId },
                { Country.Key, Country.Value }
            });

            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request to set the rating of the movie.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <param name="rating">
        /// Rating.
        /// </param>
        /// <returns>
        /// The result of put request.
        /// </returns>
        public string SetMovieRating(string movieId, int rating)
        {
            string url = MediaHubUrl + RatingCommand;
            // With an empty url and method, EncodeMethod returns only the encoded pairs, for
            // example "TTID=12&country=us&score=4&timestamp=...", which is used as the PUT body.
            string parameters = EncodeMethod(string.Empty, string.Empty, new Dictionary<string, string>
            {
                { ContentId.Key, movieId },
                { Country.Key, Country.Value },
                { Rating.Key, rating.ToString() },
                { Timestamp.Key, GetTimestamp(DateTime.UtcNow) }
            });
            return this.Transport.SendPutRequest(url, parameters, new Dictionary<string, string>
                {
                    { AppKey.Key, AppKey.Value },
                    { SessionToken.Key, AuthenticationData.SessionToken }
                });
        }

        /// <summary>
        /// Performs HTTP-requests for movie likes.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <returns>
        /// The movie likes data.
        /// </returns>
        public string RequestMovieLikes(string movieId)
        {
            // The read uses the same endpoint as SetMovieLike, through GET with TTID; the person
            // variant sends NMID instead.
            string url = EncodeMethod(MediaHubUrl, LikesCommand, new Dictionary<string, string>
            {
                { ContentId.Key, movieId },
                { Country.Key, Country.Value },
            });

            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request to set the like of the movie.
        /// </summary>
        /// <param name="movieId">
        /// Id of the movie.
        /// </param>
        /// <returns>
        /// The result of put request.
        /// </returns>
        public string SetMovieLike(string movieId)
        {
            string url = MediaHubUrl + LikesCommand;
            string parameters = EncodeMethod(string.Empty, string.Empty, new Dictionary<string, string>
            {
                { ContentId.Key, movieId },
                { Country.Key, Country.Value },
                { Timestamp.Key, GetTimestamp(DateTime.UtcNow) }
            });

            return this.Transport.SendPutRequest(url, parameters, new Dictionary<string, string>
                {
                    { AppKey.Key, AppKey.Value },
                    { SessionToken.Key, AuthenticationData.SessionToken }
                });
        }

        /// <summary>
        /// Performs HTTP-requests for person likes.
        /// </summary>
        /// <param name="personId">
        /// Id of the person.
        /// </param>
        /// <returns>
        /// The user person likes data.
        /// </returns>
        public string RequestPersonLikes(string personId)
        {
            string url = EncodeMethod(MediaHubUrl, LikesCommand, new Dictionary<string, string>
            {
                { PersonId.Key, personId },
                { Country.Key, Country.Value },
            });

            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request to set the like of the person.
        /// </summary>
        /// <param name="personId">
        /// Id of the person.
        /// </param>
        /// <returns>
        /// The result of put request.
        /// </returns>
        public string SetPersonLike(string personId)
        {
            string url = MediaHubUrl + LikesCommand;
            string parameters = EncodeMethod(string.Empty, string.Empty, new Dictionary<string, string>
            {
                { PersonId.Key, personId },
                { Country.Key, Country.Value },
                { Timestamp.Key, GetTimestamp(DateTime.UtcNow) }
            });

            return this.Transport.SendPutRequest(url, parameters, new Dictionary<string, string>
                {
                    { AppKey.Key, AppKey.Value },
                    { SessionToken.Key, AuthenticationData.SessionToken }
                });
        }

        /// <summary>
        /// Performs HTTP-request for most searhed data.
        /// </summary>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The most searched data.
        /// </returns>
        public string RequestMostSearched(int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                MostSearchedCommand, 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { Language.Key, Language.Value },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request for search data.
        /// </summary>
        /// <param name="keyword">
        /// Keyword to search by.
        /// </param>
        /// <param name="type">
        /// The type (movie, tv, person) of the result.
        /// </param>
        /// <param name="startNumber">
        /// The start number of the data we want to get.
        /// </param>
        /// <param name="number">
        /// Amount of the items we want to get.
        /// </param>
        /// <returns>
        /// The search result data.
        /// </returns>
        public string RequestSearch(string keyword, SearchType type, int startNumber = 0, int number = 10)
        {
            string url = EncodeMethod(
                MediaHubUrl, 
                SearchCommand, 
                new Dictionary<string, string>
                {
                    { Country.Key, Country.Value },
                    { Language.Key, Language.Value },
                    { Type.Key, SearchTypeToString[type] },
                    { Exact.Key, "true" },
                    { Personalized.Key, "false" },
                    { Query.Key, keyword + "*" },
                    { StartNumber.Key, startNumber.ToString() },
                    { Number.Key, number.ToString() }
                });
            return RequestProtected(url);
        }

        /// <summary>
        /// Performs HTTP-request with the app key and the session token.
        /// </summary>
        /// <param name="url">
        /// The url to send request to.
        /// </param>
        /// <returns>
        /// The response to the HTTP-request.
        /// </returns>
        private string RequestProtected(string url)
        {
            return this.Transport.SendGetRequest(url, new Dictionary<string, string>
                {
                    { AppKey.Key, AppKey.Value },
                    { SessionToken.Key, AuthenticationData.SessionToken }
                });
        }

        /// <summary>
        /// Gets timestamp of the given time.
        /// </summary>
        /// <param name="time">
        /// Time.
        /// </param>
        /// <returns>
        /// Timestamp of the <paramref name="time"/>
        /// </returns>
        public static string GetTimestamp(DateTime time)
        {
            // The timestamp is always expressed in Korea Standard Time (UTC+09:00, no daylight
            // saving), whatever the local zone and whatever zone ids the system knows.
            var timeZone = TimeZoneInfo.CreateCustomTimeZone("Korea Standard Time", TimeSpan.FromHours(9), "Korea Standard Time", "Korea Standard Time");
            // ConvertTimeFromUtc requires its input to have Kind set to Utc or Unspecified;
            // callers pass DateTime.UtcNow.
            DateTime convertedTime = TimeZoneInfo.ConvertTimeFromUtc(time, timeZone);
            // Because the converted time has Unspecified kind, the constructor accepts the offset.
            var timeWithTimeZone = new DateTimeOffset(convertedTime, timeZone.BaseUtcOffset);
            // The K specifier writes the offset, for example 12:00 UTC becomes
            // "2000-01-01T21:00:00+09:00".
            return timeWithTimeZone.ToString("yyyy-MM-dd'T'HH:mm:ssK");
        }

        /// <summary>
        /// Encodes method into url.
        /// </summary>
        /// <param name="url">
        /// The url to encode from.
        /// </param>
        /// <param name="method">
        /// The method to encode.
        /// </param>
        /// <param name="parameters">
        /// The additional parameters.
        /// </param>
        /// <returns>
        /// The encoded url.
        /// </returns>
        private static string EncodeMethod(string url, string method, IDictionary<string, string> parameters)
        {
            StringBuilder command = new StringBuilder(url);

            if (!string.IsNullOrEmpty(method))
            {
                // The "?" is added only when a method is given; with an empty method the output is
                // a bare query string, which is what the PUT bodies rely on.
                command.AppendFormat("{0}?", method);
            }

            IList<string> encodedParameters = new List<string>();

            foreach (KeyValuePair<string, string> pair in parameters)
            {
                // Both keys and values are form-encoded as UTF-8, so spaces become "+". Dictionary
                // order decides the parameter order, which in practice follows insertion order but
                // is not guaranteed.
                encodedParameters.Add(string.Format("{0}={1}", HttpUtility.UrlEncode(pair.Key, Encoding.UTF8), HttpUtility.UrlEncode(pair.Value, Encoding.UTF8)));
            }

            command.Append(string.Join("&", encodedParameters));

            return command.ToString();
        }
    }
}
