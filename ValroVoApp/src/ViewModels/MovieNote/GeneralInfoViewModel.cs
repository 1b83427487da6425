/*
 * Formats a movie's poster, title with year, star rating and like count as display strings for
 * binding, reading the MovieModel on every get.
 */
using ValroVo.App.Models;
using System;

namespace ValroVo.App.ViewModels.MovieNote
{
    public class GeneralInfoViewModel : NoteViewModelBase
    {
        private readonly MovieModel movie;

        public string PosterUrl { get { return movie.PosterUrl; } }

        public string Title
        {
            get
            {
                return string.Format("{0} ({1})", movie.Title, movie.Year);
            }
        }

        public string Rating
        {
            get
            {
                string stars = string.Empty;
                // One star is drawn per rounded rating point and the value is then added with two
                // decimals. A rating of 3.6 rounds to 4 and gives "★ ★ ★ ★ 3.60". Math.Round
                // rounds halves to even, so 2.5 draws two stars.
                for (int i = 0; i < Math.Round(movie.Rating); i++)
                {
                    stars += string.Format("★ ", movie.Rating);
                }
                stars += string.Format("{0:F2}", movie.Rating);
                return stars;
            }
        }

        public string Likes
        {
            get { return string.Format("Like it {0}", movie.Likes); }
        }

        public GeneralInfoViewModel(MovieNoteViewModel parent, MovieModel movie) : base(parent)
        {
            this.movie = movie;
        }
    }
}
