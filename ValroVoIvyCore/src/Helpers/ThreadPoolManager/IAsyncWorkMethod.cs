/*
 * Defines a contract for a unit of background work. It carries an ID, a name and a state, offers
 * init, run, pause, continue and stop calls, and raises events on state change, error and
 * completion, each taking a string first.
 */
using System;

namespace ValroVo.IvyCore.Helpers.ThreadPoolManager
{
    internal interface IAsyncWorkMethod
    {
        int ID { get; }		
        string Name { get; }
        AsyncWorkState State { get; set; }
        bool CanReturnValue { get; }
        string OwnerName { get; }

        void Init();		
        void Run(String owner);
        void Pause();
        void Continue();
        void Stop();
        event Action<String, AsyncWorkState> StateChangeHandler;
        event Action<String, Exception> ExceptionHandler;
        event Action<String> ComplitHandler;
    }

    /// <summary>
    /// Apart from Undefined at zero, each state has its own power-of-two value.
    /// </summary>
    public enum AsyncWorkState
    {
        Undefined = 0,
        Added = 1,
        Running = 2,
        Paused = 4,
        Stoped = 8,
        Complited = 16,
        Erronues = 32,
    }
}
