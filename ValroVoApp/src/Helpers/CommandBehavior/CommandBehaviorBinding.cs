using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.Helpers.CommandBehavior
{
    /// <summary>
    /// Ties one event of one element to a command: the event is found by name and hooked through
    /// reflection, and raising it executes the command through the execution strategy.
    /// </summary>
    public class CommandBehaviorBinding : IDisposable
    {
        #region Private Fields
        private Delegate eventHandler;
        private EventInfo eventInfo;
        private IExecutionStrategy strategy;
        #endregion Private Fields

        #region Public Properties

        public DependencyObject Owner { get; private set; }

        public string EventName { get; private set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        #endregion Public Properties

        #region Constructor

        public CommandBehaviorBinding()
        {
            strategy = new CommandExecutionStrategy() { Behavior = this };
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Hooks the event of owner named eventName; an event the owner's type does not have
        /// throws, so a misspelt name shows up when the view loads.
        /// </summary>
        public void BindEvent(DependencyObject owner, string eventName)
        {
            EventName = eventName;
            Owner = owner;
            eventInfo = Owner.GetType().GetEvent(EventName, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo == null)
                throw new InvalidOperationException(String.Format("Could not resolve event name {0}", EventName));

            // Every WPF handler type takes (object, some EventArgs), so OnEventRaised binds to any
            // of them by parameter contravariance.
            eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this,
                GetType().GetMethod("OnEventRaised", BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(Owner, eventHandler);
        }

        /// <summary>
        /// Runs the command with CommandParameter.
        /// </summary>
        public void Execute()
        {
            strategy.Execute(CommandParameter);
        }

        /// <summary>
        /// Unhooks the event.
        /// </summary>
        public void Dispose()
        {
            if (eventInfo != null)
            {
                eventInfo.RemoveEventHandler(Owner, eventHandler);
                eventInfo = null;
            }
        }

        #endregion Public Methods

        private void OnEventRaised(object sender, EventArgs e)
        {
            Execute();
        }
    }
}
