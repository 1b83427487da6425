using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Base of every view model: change notification, the UI dispatcher and Clear, which a view
    /// model uses to detach from the device when its screen or popup goes away.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructor

        protected BaseViewModel()
        {
            // Taken from the application, so a view model built on a worker thread still gets the
            // UI dispatcher; without an application the creating thread's dispatcher is used.
            MainDispatcher = Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The UI dispatcher, captured at creation; device events arrive on other threads and go
        /// through it to touch bound collections and controls.
        /// </summary>
        public Dispatcher MainDispatcher { get; private set; }

        #endregion Public Properties

        /// <summary>
        /// Raises PropertyChanged for prop. With no subscribers the event is null, and nothing is
        /// raised.
        /// </summary>
        protected void RisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Detaches the view model from everything it subscribed to.
        /// </summary>
        public abstract void Clear();
    }
}
