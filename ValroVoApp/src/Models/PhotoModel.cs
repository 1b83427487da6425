/*
 * Pairs a preview image reference with its large version as two bindable strings. Both start null,
 * and each setter raises a notification under its own name.
 */
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class PhotoModel : BaseModel
    {
        private string preview;
        private string largeImage;

        public PhotoModel()
        {
            
        }

        public string Preview
        {
            get { return preview; }
            set
            {
                preview = value;
                this.RisePropertyChanged("Preview");
            }
        }

        public string LargeImage
        {
            get { return largeImage; }
            set
            {
                largeImage = value;
                this.RisePropertyChanged("LargeImage");
            }
        }
    }
}
