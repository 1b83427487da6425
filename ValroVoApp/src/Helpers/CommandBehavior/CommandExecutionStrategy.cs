namespace ValroVo.App.Helpers.CommandBehavior
{
    /// <summary>
    /// Executes the behavior's command when it can execute with the given parameter; with no
    /// command nothing runs.
    /// </summary>
    public class CommandExecutionStrategy : IExecutionStrategy
    {
        public CommandBehaviorBinding Behavior { get; set; }

        public void Execute(object parameter)
        {
            if (Behavior.Command != null && Behavior.Command.CanExecute(parameter))
            {
                Behavior.Command.Execute(parameter);
            }
        }
    }
}
