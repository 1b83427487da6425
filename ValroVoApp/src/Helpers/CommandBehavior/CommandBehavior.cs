using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.Helpers.CommandBehavior
{
    /// <summary>
    /// Attached properties that run a command when an element raises an event, for events that
    /// have no Command property of their own (for example the touchpad's MouseDown, MouseMove,
    /// MouseUp and MouseLeave): CommandBehavior.Event names the event, CommandBehavior.Command and
    /// CommandBehavior.CommandParameter give the command and what it gets. One element binds one
    /// event.
    /// </summary>
    public static class CommandBehavior
    {
        #region Behavior

        /// <summary>
        /// The binding that the three public properties fill in; private, one per element.
        /// </summary>
        private static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.RegisterAttached("Behavior", typeof(CommandBehaviorBinding), typeof(CommandBehavior),
                new FrameworkPropertyMetadata((CommandBehaviorBinding)null));

        /// <summary>
        /// Created on first use, so the properties may be set in any order.
        /// </summary>
        private static CommandBehaviorBinding FetchOrCreateBinding(DependencyObject d)
        {
            CommandBehaviorBinding binding = (CommandBehaviorBinding)d.GetValue(BehaviorProperty);
            if (binding == null)
            {
                binding = new CommandBehaviorBinding();
                d.SetValue(BehaviorProperty, binding);
            }
            return binding;
        }

        #endregion Behavior

        #region Command

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommandBehavior),
                new FrameworkPropertyMetadata((ICommand)null, new PropertyChangedCallback(OnCommandChanged)));

        public static ICommand GetCommand(DependencyObject d)
        {
            return (ICommand)d.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject d, ICommand value)
        {
            d.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FetchOrCreateBinding(d).Command = (ICommand)e.NewValue;
        }

        #endregion Command

        #region CommandParameter

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(CommandBehavior),
                new FrameworkPropertyMetadata((object)null, new PropertyChangedCallback(OnCommandParameterChanged)));

        public static object GetCommandParameter(DependencyObject d)
        {
            return d.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject d, object value)
        {
            d.SetValue(CommandParameterProperty, value);
        }

        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FetchOrCreateBinding(d).CommandParameter = e.NewValue;
        }

        #endregion CommandParameter

        #region Event

        public static readonly DependencyProperty EventProperty =
            DependencyProperty.RegisterAttached("Event", typeof(string), typeof(CommandBehavior),
                new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnEventChanged)));

        public static string GetEvent(DependencyObject d)
        {
            return (string)d.GetValue(EventProperty);
        }

        public static void SetEvent(DependencyObject d, string value)
        {
            d.SetValue(EventProperty, value);
        }

        /// <summary>
        /// A new event name unhooks the old event before the new one is hooked.
        /// </summary>
        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommandBehaviorBinding binding = FetchOrCreateBinding(d);
            binding.Dispose();
            binding.BindEvent(d, (string)e.NewValue);
        }

        #endregion Event
    }
}
