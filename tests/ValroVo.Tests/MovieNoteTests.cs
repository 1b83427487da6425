/*
 * Exercises MediaHubDataProvider against a MediaHub service process. A class fixture starts that
 * process once for the class and writes its address into the app's settings. The disc tests
 * connect a player, read the disc's video id from its BdManager and look the movie up by that id.
 * The other tests search and open movies and people, and like and rate them, each through a new
 * provider. Like and rate change the service's data, so the counts checked after them depend on
 * these tests running once against a newly started process.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ValroVo.App;
using ValroVo.App.Models;
using ValroVo.App.ViewModels.MovieNote;
using ValroVo.IvyCore.Devices;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The movie notes (MovieNoteViewModel and its children) through MediaHubDataProvider as they
    /// drive it, against the MediaHub stand-in; the view models themselves are WPF classes.
    /// </summary>
    [Collection("Device")]
    public class MovieNoteTests : IClassFixture<MovieNoteTests.MediaHubService>
    {
        [Theory]
        [InlineData(Core.PlayerIP, "The Glass Harbour")]
        [InlineData(Core.HomeCinemaIP, "Night Train to Orléans")]
        public void TheMovieNotesOpenOnTheMovieOfTheDiscInThePlayer(string ip, string title)
        {
            Core.Connect(Core.Device(ip));
            try
            {
                // The player and the home-cinema device are both cast to DeviceBDP, so the disc id
                // is read the same way for each.
                string videoId = ((DeviceBDP)Core.Connections.connectedDevice).BdManager.GetBDVideoID();
                Assert.Equal(title, Provider().GetMovieByDisc(videoId).Title);
            }
            finally
            {
                Core.Disconnect();
            }
        }

        [Fact]
        public void SearchGivesTheMostSearchedAndResultsThatOpenAMovieOrAPerson()
        {
            var provider = Provider();
            Assert.Equal(new[] { "glass", "orléans", "salt", "hart" }, provider.GetMostSearched());
            var results = provider.Search("ha").ToList();
            // "ha" matches one title and one name. Each result opens through GetMovie or
            // GetPerson, according to its category.
            Assert.Equal(new[] { "tt0001 Movie", "nm0005 Person" }, results.Select(r => r.Id + " " + r.Category));
            Assert.Equal("The Glass Harbour", provider.GetMovie(results[0]).Title);
            Assert.Equal("Lena Hart", provider.GetPerson(results[1]).Name);
        }

        /// <summary>
        /// Each part of the keyword reaches the service as typed: UTF-8 and "&amp;" inside it.
        /// </summary>
        [Theory]
        [InlineData("Orlé", "tt0002", SearchType.Movie)]
        [InlineData("Salt & C", "tt0003", SearchType.TvShow)]
        public void TheKeywordIsAPrefixSentWhole(string keyword, string id, SearchType category)
        {
            // Exactly one result is expected, so the keyword must reach the service whole, with
            // its accented letter or its ampersand and the text after it.
            var found = Assert.Single(Provider().Search(keyword));
            Assert.Equal(id + " " + category, found.Id + " " + found.Category);
        }

        /// <summary>
        /// Read where a comma is the decimal mark: the rating is "3.0" in the reply.
        /// </summary>
        [Fact]
        public void AMovieGivesItsInformationStaffAndPhotosAndTakesALikeAndARating()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the provider parses the reply's rating with a comma as the decimal mark.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var provider = Provider();
                MovieModel movie = provider.GetMovieById("tt0004");
                // This is formatted invariantly, so the expected text does not depend on the
                // culture set above.
                Assert.Equal("Two + Two (2010) United Kingdom 96 3 Comedy, Romance | Maren Solberg | Lena Hart, Ada Okafor | 3 False",
                    string.Format(CultureInfo.InvariantCulture, "{0} ({1}) {2} {3} {4} {5} | {6} | {7} | {8} {9}", movie.Title, movie.Year,
                        movie.Countries, movie.Length, movie.Rating, movie.Genre, movie.Director, movie.Cast, movie.Likes, movie.YouLiked));
                Assert.Equal("nm0001 Maren Solberg", string.Join(", ", provider.GetDirectors(movie).Select(p => p.Id + " " + p.Name)));
                Assert.Equal("nm0005 Lena Hart Maggie, nm0003 Ada Okafor Ruth", string.Join(", ", provider.GetCast(movie).Select(p => p.Id + " " + p.Name + " " + p.CharacterName)));
                Assert.Equal(new[] { "tt0004-1-9 tt0004-1-23", "tt0004-2-9 tt0004-2-23" },
                    provider.GetPhotos(movie).Select(p => Path.GetFileNameWithoutExtension(p.Preview) + " " + Path.GetFileNameWithoutExtension(p.LargeImage)));

                provider.Like(movie);
                provider.Rate(movie, 5f);
                movie = provider.GetMovieById("tt0004");
                // Read back after the like and the rating of 5, the likes go from 3 to 4, YouLiked
                // becomes true and the rating goes from 3 to 4.
                Assert.Equal("4 True 4", string.Format("{0} {1} {2}", movie.Likes, movie.YouLiked, movie.Rating));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void APersonFromTheStaffGivesABiographyToLikeAFilmographyToOpenAndPhotos()
        {
            var provider = Provider();
            // The person is reached through a movie's cast, as the staff list opens it, rather
            // than by id.
            PersonModel person = provider.GetPerson(provider.GetCast(provider.GetMovieById("tt0003")).Single(p => p.Name == "Tomas Reyes"));
            Assert.Equal("nm0004 1966-08-30 4 False Director who sometimes acts in his own work.",
                string.Format("{0} {1:yyyy-MM-dd} {2} {3} {4}", person.Id, person.BirthDate, person.Likes, person.YouLiked, person.Biography));

            provider.Like(person);
            person = provider.GetPersonById("nm0004");
            // The like raises the count from 4 to 5 and marks the person as liked.
            Assert.Equal("5 True", person.Likes + " " + person.YouLiked);

            var films = provider.GetFilmography(person).ToList();
            // Two roles of one person in the same film are joined with a comma.
            Assert.Equal(new[] { "Night Train to Orléans: Director", "Salt & Cedar: Director, Officer Dale" }, films.Select(f => f.Title + ": " + f.CharacterName));
            // A filmography entry opens its movie; Salt & Cedar gives the year 2012.
            Assert.Equal("2012", provider.GetMovie(films[1]).Year);
            Assert.Equal("nm0004-1-23", Path.GetFileNameWithoutExtension(Assert.Single(provider.GetPhotos(person)).LargeImage));
        }

        /// <summary>
        /// The provider as BdDeviceViewModel.OnMovieNote makes it: it signs in to the service.
        /// </summary>
        private static MediaHubDataProvider Provider()
        {
            return new MediaHubDataProvider(new MediaHubRequestUtility());
        }

        /// <summary>
        /// The MediaHub stand-in (stubs/MediaHub) started for these tests on a free port of
        /// 127.0.0.1, for ten minutes at most, with the app's setting of the service's address on it.
        /// </summary>
        public sealed class MediaHubService : IDisposable
        {
            private readonly Process process;

            public MediaHubService()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaHub.exe");
                bool mono = Type.GetType("Mono.Runtime") != null;
                // Under Mono the executable is run through the mono launcher. The arguments 0 and
                // 600 go to the service, which by the class comment gives it a free port and at
                // most ten minutes.
                process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "0 600")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                var address = new TaskCompletionSource<string>();
                // The first line the process writes is taken as its address; TrySetResult ignores
                // any later lines.
                process.OutputDataReceived += (sender, e) => address.TrySetResult(e.Data);
                process.BeginOutputReadLine();
                if (!address.Task.Wait(10000))
                    throw new TimeoutException("The MediaHub stand-in did not start");
                // The address is set before any test builds a provider, so the providers the tests
                // create reach this process.
                Settings.Default["MediaHubServer"] = address.Task.Result;
            }

            public void Dispose()
            {
                // Ends the process when xUnit disposes the fixture after the class's tests.
                process.Kill();
            }
        }
    }
}
