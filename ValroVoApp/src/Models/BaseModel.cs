/*
 * Base for models that tell bound views which property changed by raising PropertyChanged with
 * that property's name.
 */
using System.ComponentModel;

namespace ValroVo.App.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Derived setters call this; when nothing is subscribed, it does nothing.
        /// </summary>
        protected void RisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
