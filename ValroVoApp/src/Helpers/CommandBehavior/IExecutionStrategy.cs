/*
 * Contract that pairs a settable CommandBehaviorBinding with an Execute method taking one untyped
 * parameter.
 */
using System;

namespace ValroVo.App.Helpers.CommandBehavior
{
    public interface IExecutionStrategy
    {
        CommandBehaviorBinding Behavior
        {
            get;
            set;
        }

        void Execute(Object parameter);
    }
}
