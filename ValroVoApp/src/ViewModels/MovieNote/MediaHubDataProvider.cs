namespace ValroVo.App.ViewModels.MovieNote
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    using ValroVo.App.Models;

    /// <summary>
    /// The media hub data provider.
    /// </summary>
    public class MediaHubDataProvider : IMovieDataProvider
    {
        /// <summary>
        /// Gets the request utility.
        /// </summary>
        public IMediaHubRequestUtility RequestUtility { get; private set; }

        /// <summary>
        /// Initializes new instance of <see cref="MediaHubDataProvider"/>.
        /// </summary>
        /// <param name="transport">
        /// The transport.
        /// </param>
        public MediaHubDataProvider(IMediaHubRequestUtility transport)
        {
            if (transport == null)
            {
                throw new ArgumentNullException();
            }

            this.RequestUtility = transport;
            // Authentication runs eagerly here, so a failed sign-in or an unexpected reply makes
            // the constructor throw, and no provider is ever built without session data on the
            // request utility.
            Authenticate();
        }

        /// <summary>
        /// Perform http-request for authentication.
        /// </summary>
        private void Authenticate()
        {
            string response = this.RequestUtility.RequestAuthentication();
            var xml = new XmlDocument();
            xml.LoadXml(response);
            // The indexers return null for a missing child, so a reply without an rsp or session
            // element fails with a NullReferenceException further down, not with a clear message.
            XmlNode session = xml["rsp"]["session"];
            XmlNode user = session["user"];
            XmlNode seedkey = session["seedkey"];
            XmlNode expired = session["expired"];

            // DateTime.Parse uses the current culture, so the format of the expiry text it accepts
            // depends on the machine's regional settings. The result replaces any earlier
            // authentication data on the shared request utility.
            this.RequestUtility.AuthenticationData = new MediaHubAuthenticationData(session.Attributes["id"].Value, user.Attributes["id"].Value, seedkey.InnerText, DateTime.Parse(expired.InnerText));
        }

        /// <summary>
        /// Gets movie by its id.
        /// </summary>
        /// <param name="id">
        /// Id of the movie.
        /// </param>
        /// <returns>
        /// Movie with specified id.
        /// </returns>
        public MovieModel GetMovieById(object id)
        {
            string response = this.RequestUtility.RequestMovie(id.ToString());
            var xml = new XmlDocument();
            xml.LoadXml(response);
            XmlNode content = xml["rsp"]["content"];

            // Only a missing content element counts as "not found"; a missing child such as title,
            // year or origin still ends in a NullReferenceException while the model is being
            // built.
            if (content == null)
            {
                throw new ArgumentException("Specified Movie not found.");
            }

            var movie = new MovieModel
            {
                Id = content.Attributes["id"].Value,
                Title = content["title"].InnerText,
                Year = content["year"].InnerText,
                Description = content["summary"].InnerText,
                Countries = content["origin"].InnerText
            };

            // The poster element must be present even when it has no image child, because only the
            // inner lookup is checked for null.
            if (content["poster"]["image"] != null)
            {
                movie.PosterUrl = content["poster"]["image"].GetAttribute("url");
            }

            int movieLength;

            // Runtime and like count are parsed with the current culture, while rating below uses
            // the invariant culture so that "7.5" never reads as 75 on machines that use a comma
            // for decimals. A failed parse leaves the model's default value.
            if (int.TryParse(content["runtime"].InnerText, out movieLength))
            {
                movie.Length = movieLength;
            }

            float movieRating;

            if (float.TryParse(content["rating"].InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out movieRating))
            {
                movie.Rating = movieRating;
            }

            int likes;

            if (int.TryParse(content["likecount"].InnerText, out likes))
            {
                movie.Likes = likes;
            }

            IList<string> genres = new List<string>();

            // ChildNodes includes every node type, so whitespace or comment nodes, when the parser
            // keeps them, are joined in as empty or stray entries.
            foreach (XmlNode genre in content["genres"].ChildNodes)
            {
                genres.Add(genre.InnerText);
            }

            // Genres are flattened into one display string, for example "Drama, Crime"; an empty
            // genres element gives an empty string.
            movie.Genre = string.Join(", ", genres);

            IList<string> directors = new List<string>();

            foreach (XmlNode director in content["directors"].ChildNodes)
            {
                // Each director child needs a name element, otherwise this throws a
                // NullReferenceException.
                directors.Add(director["name"].InnerText);
            }

            movie.Director = string.Join(", ", directors);

            IList<string> cast = new List<string>();

            foreach (XmlNode castMember in content["castings"].ChildNodes)
            {
                cast.Add(castMember["name"].InnerText);
            }

            // This appends to whatever Cast already holds; on a freshly created model that is its
            // initial value.
            movie.Cast += string.Join(", ", cast);

            // This makes a second request for the user's own like state, so each call to
            // GetMovieById does two round trips, and a failure in either one makes the whole call
            // throw.
            this.GetLikes(movie);

            return movie;
        }

        /// <summary>
        /// Gets the movie on a disc.
        /// </summary>
        /// <param name="discId">
        /// Video id of the disc.
        /// </param>
        /// <returns>
        /// The movie on the disc.
        /// </returns>
        public MovieModel GetMovieByDisc(string discId)
        {
            string response = this.RequestUtility.RequestDisc(discId);
            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");
            XmlNode content = xml.SelectSingleNode("//ns:content", nsmgr);

            if (content == null)
            {
                throw new ArgumentException("Specified Disc not found.");
            }

            return GetMovieById(content.Attributes["id"].Value);
        }

        /// <summary>
        /// Gets detailed description of the movie.
        /// </summary>
        /// <param name="movie">
        /// Instance of shorten MovieModel.
        /// </param>
        /// <returns>
        /// Instance of detailed MovieModel.
        /// </returns>
        public MovieModel GetMovie(MovieToPersonModel movie)
        {
            return GetMovieById(movie.Id);
        }

        /// <summary>
        /// Gets detailed description of the movie.
        /// </summary>
        /// <param name="result">
        /// Instance of shorten MovieModel.
        /// </param>
        /// <returns>
        /// Instance of detailed MovieModel.
        /// </returns>
        public MovieModel GetMovie(SearchResultModel result)
        {
            return GetMovieById(result.Id);
        }

        /// <summary>
        /// Gets person by its id.
        /// </summary>
        /// <param name="id">
        /// Person id to search for.
        /// </param>
        /// <returns>
        /// Person with specified id.
        /// </returns>
        public PersonModel GetPersonById(object id)
        {
            string response = this.RequestUtility.RequestPerson(id.ToString());
            var xml = new XmlDocument();
            xml.LoadXml(response);
            XmlNode person = xml["rsp"]["person"];

            // As with movies, only the missing root element becomes an ArgumentException; missing
            // child elements throw NullReferenceException.
            if (person == null)
            {
                throw new ArgumentException("Specified Person not found.");
            }

            var result = new PersonModel
            {
                Id = person.Attributes["id"].Value,
                Name = person["name"].InnerText,
                Biography = person["biography"].InnerText,
                BirthName = person["name"].InnerText
            };

            if (person["face"]["image"] != null)
            {
                // Unlike the other image lookups, which use GetAttribute, this indexer throws when
                // the url attribute is absent, because Attributes["url"] is then null.
                result.PhotoUrl = person["face"]["image"].Attributes["url"].Value;
            }

            DateTime birthDate = DateTime.MinValue;

            // The invariant culture keeps the accepted date format the same on every machine; if
            // parsing fails, BirthDate keeps its default value.
            if (DateTime.TryParse(person["birthdate"].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate))
            {
                result.BirthDate = birthDate;
            }

            int likes;

            if (int.TryParse(person["likecount"].InnerText, out likes))
            {
                result.Likes = likes;
            }

            this.GetLikes(result);

            return result;
        }

        /// <summary>
        /// Gets detailed description of the person.
        /// </summary>
        /// <param name="person">
        /// Instance of shorten PersonModel.
        /// </param>
        /// <returns>
        /// Instance of detailed PersonModel.
        /// </returns>
        public PersonModel GetPerson(PersonToMovieModel person)
        {
            return GetPersonById(person.Id);
        }

        /// <summary>
        /// Gets detailed description of the person.
        /// </summary>
        /// <param name="person">
        /// Instance of shorten PersonModel.
        /// </param>
        /// <returns>
        /// Instance of detailed PersonModel.
        /// </returns>
        public PersonModel GetPerson(SearchResultModel person)
        {
            return GetPersonById(person.Id);
        }

        /// <summary>
        /// Returns the list of directors.
        /// </summary>
        /// <param name="movie">
        /// Movie of ineterst.
        /// </param>
        /// <returns>
        /// The list of directors.
        /// </returns>
        public IEnumerable<PersonToMovieModel> GetDirectors(MovieModel movie)
        {
            // The image size is passed as a number the service understands; the mapping from
            // number to pixel size is left to the service.
            string response = this.RequestUtility.RequestDirector(movie.Id, 1);

            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            // The replies use a default namespace, so an XPath query without this prefix binding
            // would match nothing and give an empty list without any error.
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<PersonToMovieModel> result = new List<PersonToMovieModel>();
            foreach (XmlNode person in xml.SelectNodes("//ns:person", nsmgr))
            {
                var credit = new PersonToMovieModel()
                {
                    Id = person.Attributes["id"].Value,
                    Name = person["name"].InnerText
                };

                if (person["face"]["image"] != null)
                {
                    credit.PhotoUrl = person["face"]["image"].GetAttribute("url");
                }

                result.Add(credit);
            }

            return result;
        }

        /// <summary>
        /// Returns the list of cast members.
        /// </summary>
        /// <param name="movie">
        /// Movie of ineterst.
        /// </param>
        /// <returns>
        /// The list of cast members.
        /// </returns>
        public IEnumerable<PersonToMovieModel> GetCast(MovieModel movie)
        {
            // Only the first 10 cast entries, starting at index 0, are requested, so a longer cast
            // is cut short.
            string response = this.RequestUtility.RequestCast(movie.Id, 1, 0, 10);

            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<PersonToMovieModel> result = new List<PersonToMovieModel>();
            foreach (XmlNode person in xml.SelectNodes("//ns:person", nsmgr))
            {
                var credit = new PersonToMovieModel
                {
                    Id = person.Attributes["id"].Value,
                    Name = person["name"].InnerText,
                    CharacterName = person["role"].InnerText
                };

                if (person["face"]["image"] != null)
                {
                    credit.PhotoUrl = person["face"]["image"].GetAttribute("url");
                }

                result.Add(credit);
            }

            return result;
        }

        /// <summary>
        /// Returns the filmography of the person.
        /// </summary>
        /// <param name="person">
        /// Person of ineterst.
        /// </param>
        /// <returns>
        /// The list of movies of the person.
        /// </returns>
        public IEnumerable<MovieToPersonModel> GetFilmography(PersonModel person)
        {
            // Filmography is limited to the first 10 titles.
            string response = this.RequestUtility.RequestFilmography(person.Id, 1, 0, 10);

            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<MovieToPersonModel> result = new List<MovieToPersonModel>();
            foreach (XmlNode content in xml.SelectNodes("//ns:content", nsmgr))
            {
                var credit = new MovieToPersonModel()
                {
                    Id = content.Attributes["id"].Value,
                    Title = content["title"].InnerText
                };

                if (content["poster"]["image"] != null)
                {
                    credit.PosterUrl = content["poster"]["image"].GetAttribute("url");
                }

                // The credit is added before its fields are filled; this is harmless because the
                // list holds the same reference.
                result.Add(credit);

                IList<string> directors = new List<string>();

                foreach (XmlNode director in content["directors"].ChildNodes)
                {
                    directors.Add(director["name"].InnerText);
                }

                credit.Director = string.Join(", ", directors);

                IList<string> cast = new List<string>();

                foreach (XmlNode castMember in content["castings"].ChildNodes)
                {
                    cast.Add(castMember["name"].InnerText);
                }

                credit.Cast = string.Join(", ", cast);

                IList<string> credits = new List<string>();

                foreach (XmlNode creditNode in content["credits"].ChildNodes)
                {
                    // Acting credits show the character name, while any other credit shows its
                    // type label instead. For example, an Actor credit "Rick" plus a Director
                    // credit gives "Rick, Director".
                    if (creditNode.Attributes["type"].Value == "Actor")
                    {
                        credits.Add(creditNode.InnerText);
                    }
                    else
                    {
                        credits.Add(creditNode.Attributes["type"].Value);
                    }
                }

                credit.CharacterName = string.Join(", ", credits);
            }

            return result;
        }

        public IEnumerable<PhotoModel> GetPhotos(MovieModel movie)
        {
            // Two separate requests fetch the same photo list at size 9 for the previews and size
            // 23 for the full images. The pairs are matched by position, which assumes both
            // replies return the same photos in the same order.
            IList<string> preview = this.ParsePhotos(this.RequestUtility.RequestMoviePhotos(movie.Id, 9));
            IList<string> large = this.ParsePhotos(this.RequestUtility.RequestMoviePhotos(movie.Id, 23));
            IList<PhotoModel> result = new List<PhotoModel>();

            // If the large list is shorter than the preview list, large[i] throws
            // ArgumentOutOfRangeException; extra large entries are silently ignored.
            for (int i = 0; i < preview.Count; i++)
            {
                result.Add(new PhotoModel
                {
                    Preview = preview[i],
                    LargeImage = large[i]
                });
            }

            return result;
        }

        public IEnumerable<PhotoModel> GetPhotos(PersonModel person)
        {
            IList<string> preview = this.ParsePhotos(this.RequestUtility.RequestPersonPhotos(person.Id, 9));
            IList<string> large = this.ParsePhotos(this.RequestUtility.RequestPersonPhotos(person.Id, 23));
            IList<PhotoModel> result = new List<PhotoModel>();

            for (int i = 0; i < preview.Count; i++)
            {
                result.Add(new PhotoModel
                {
                    Preview = preview[i],
                    LargeImage = large[i]
                });
            }

            return result;
        }

        private IList<string> ParsePhotos(string xmlResponse)
        {
            var xml = new XmlDocument();
            xml.LoadXml(xmlResponse);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<string> result = new List<string>();

            // Each photo element needs an image child; GetAttribute returns an empty string when
            // url is missing.
            foreach (XmlNode node in xml.SelectNodes("//ns:photo", nsmgr))
            {
                result.Add(node["image"].GetAttribute("url"));
            }

            return result;
        }

        /// <summary>
        /// Rates the movie.
        /// </summary>
        /// <param name="movie">
        /// The movie to rate.
        /// </param>
        /// <param name="rating">
        /// The rating.
        /// </param>
        public void Rate(MovieModel movie, float rating)
        {
            // The cast truncates toward zero, so 3.9 is sent as 3, and a fractional rating never
            // reaches the server.
            this.RequestUtility.SetMovieRating(movie.Id, (int)rating);
        }

        /// <summary>
        /// Makes like to the movie.
        /// </summary>
        /// <param name="movie">
        /// The movie to make to.
        /// </param>
        public void Like(MovieModel movie)
        {
            this.RequestUtility.SetMovieLike(movie.Id);
        }

        /// <summary>
        /// Makes like to the person.
        /// </summary>
        /// <param name="person">
        /// The person to make to.
        /// </param>
        public void Like(PersonModel person)
        {
            this.RequestUtility.SetPersonLike(person.Id);
        }

        /// <summary>
        /// Gets the like status.
        /// </summary>
        /// <param name="movie">
        /// The media to get the like status.
        /// </param>
        private void GetLikes(MovieModel movie)
        {
            string response = this.RequestUtility.RequestMovieLikes(movie.Id);
            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");
            // The like state is read only from whether a timestamp element is present; its value
            // is ignored.
            movie.YouLiked = xml.SelectSingleNode("//ns:timestamp", nsmgr) != null;
        }

        /// <summary>
        /// Gets the like status.
        /// </summary>
        /// <param name="person">
        /// The person to get like status.
        /// </param>
        private void GetLikes(PersonModel person)
        {
            string response = this.RequestUtility.RequestPersonLikes(person.Id);
            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");
            person.YouLiked = xml.SelectSingleNode("//ns:timestamp", nsmgr) != null;
        }

        /// <summary>
        /// Returns the result of searching by the given string.
        /// </summary>
        /// <param name="searchString">
        /// The string to search by.
        /// </param>
        /// <returns>
        /// The result of the search.
        /// </returns>
        public IEnumerable<SearchResultModel> Search(string searchString)
        {
            var result = new List<SearchResultModel>();

            // Three sequential requests are made, and results are ordered as movies, then TV
            // shows, then people, with up to 10 of each, so 30 at most. If any single request
            // fails, the whole search fails.
            result.AddRange(this.ParseSearchedMovies(this.RequestUtility.RequestSearch(searchString, SearchType.Movie, 0, 10)));
            result.AddRange(this.ParseSeachedTvShows(this.RequestUtility.RequestSearch(searchString, SearchType.TvShow, 0, 10)));
            result.AddRange(this.ParseSearchedPersons(this.RequestUtility.RequestSearch(searchString, SearchType.Person, 0, 10)));

            return result;
        }

        /// <summary>
        /// Parses the response of movie search request.
        /// </summary>
        /// <param name="xmlResponse">
        /// The xml response of movie search query.
        /// </param>
        /// <returns>
        /// The result sequence of searched movies.
        /// </returns>
        private IEnumerable<SearchResultModel> ParseSearchedMovies(string xmlResponse)
        {
            var xml = new XmlDocument();
            xml.LoadXml(xmlResponse);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<SearchResultModel> results = new List<SearchResultModel>();

            foreach (XmlNode content in xml.SelectNodes("//ns:content", nsmgr))
            {
                var result = new SearchResultModel()
                {
                    Id = content.Attributes["id"].Value,
                    OfficialTitle = content["title"].InnerText,
                    Year = content["year"].InnerText,
                    Category = SearchType.Movie
                };

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Parses the response of TV Show search request.
        /// </summary>
        /// <param name="xmlResponse">
        /// The xml response of TV Show search query.
        /// </param>
        /// <returns>
        /// The result sequence of searched TV Shows.
        /// </returns>
        private IEnumerable<SearchResultModel> ParseSeachedTvShows(string xmlResponse)
        {
            var xml = new XmlDocument();
            xml.LoadXml(xmlResponse);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<SearchResultModel> results = new List<SearchResultModel>();

            foreach (XmlNode content in xml.SelectNodes("//ns:content", nsmgr))
            {
                var result = new SearchResultModel()
                {
                    Id = content.Attributes["id"].Value,
                    OfficialTitle = content["title"].InnerText,
                    Year = content["year"].InnerText,
                    Category = SearchType.TvShow
                };

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Parses the response of person search request.
        /// </summary>
        /// <param name="xmlResponse">
        /// The xml response of person search query.
        /// </param>
        /// <returns>
        /// The result sequence of searched persons.
        /// </returns>
        private IEnumerable<SearchResultModel> ParseSearchedPersons(string xmlResponse)
        {
            var xml = new XmlDocument();
            xml.LoadXml(xmlResponse);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<SearchResultModel> results = new List<SearchResultModel>();

            foreach (XmlNode person in xml.SelectNodes("//ns:person", nsmgr))
            {
                var result = new SearchResultModel()
                             {
                                 Id = person.Attributes["id"].Value,
                                 OfficialTitle = person["name"].InnerText,
                                 Category = SearchType.Person
                             };

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Returns the list of most searched requests.
        /// </summary>
        /// <returns>
        /// The list of most searched requests.
        /// </returns>
        public IEnumerable<string> GetMostSearched()
        {
            string response = this.RequestUtility.RequestMostSearched(0, 10);
            var xml = new XmlDocument();
            xml.LoadXml(response);
            var nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://openapi.quavilor.com/api/1.0");

            IList<string> result = new List<string>();
            foreach (XmlNode content in xml.SelectNodes("//ns:keyword", nsmgr))
            {
                result.Add(content.InnerText);
            }

            return result;
        }

        /// <summary>
        /// Gets the search history.
        /// </summary>
        /// <returns>
        /// The search history.
        /// </returns>
        public IEnumerable<string> GetSearchHistory()
        {
            // This always returns an empty sequence and makes no request.
            return new string[] { };
        }
    }
}
