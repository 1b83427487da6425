using System;
using System.Windows.Input;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// ICommand over a delegate; with no predicate the command can always execute.
    /// </summary>
    public class Command : ICommand
    {
        #region Private Fields
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;
        #endregion Private Fields

        #region Constructor

        public Command(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// canExecute may be null.
        /// </summary>
        public Command(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion Constructor

        #region ICommand Members

        /// <summary>
        /// WPF asks again whenever CommandManager suggests it, so the predicate is re-read after
        /// input without the view model raising anything.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        #endregion ICommand Members
    }
}
