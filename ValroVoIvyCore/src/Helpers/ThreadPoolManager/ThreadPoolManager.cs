using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using log4net;

namespace ValroVo.IvyCore.Helpers.ThreadPoolManager
{
    /// <summary>
    /// Named asynchronous work. AddAsyncWork only registers a work under its name; RunByName
    /// starts it on a thread of its own that runs with the culture given to the constructor.
    /// StopByName aborts a running work, so a work that sleeps or waits is cancelled at once.
    /// </summary>
    public class ThreadPoolManager
    {
        #region Fields

        private readonly ILog logger = ValroVo.IvyCore.Managers.Logger.GetLogger;
        private static int lastId;
        private readonly CultureInfo culture;
        private readonly bool isBackground;
        private readonly Dictionary<string, AsyncWork> works = new Dictionary<string, AsyncWork>();
        private readonly object worksLock = new object();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A null or empty culture leaves the threads at the process default. Background threads
        /// do not keep the process alive.
        /// </summary>
        public ThreadPoolManager(string culture, bool isBackground)
        {
            if (!String.IsNullOrEmpty(culture))
                this.culture = new CultureInfo(culture);
            this.isBackground = isBackground;
        }

        #endregion Constructors

        #region Public Methods

        public int AddAsyncWork(Action work, string name)
        {
            return AddAsyncWork(work, name, null);
        }

        /// <summary>
        /// Registers the work as Added, replacing a work of the same name that is not running. The
        /// handlers get the work's name: on each state change, on completion and on an exception
        /// thrown by the work. Returns the work's id, or 0 when nothing was added because a work
        /// of that name is running.
        /// </summary>
        public int AddAsyncWork(Action work, string name, Action<string, AsyncWorkState> stateChangeHandler,
            Action<string> complitHandler = null, Action<string, Exception> exceptionHandler = null)
        {
            AsyncWork asyncWork;
            lock (worksLock)
            {
                AsyncWork old;
                if (works.TryGetValue(name, out old) && old.IsRunning)
                {
                    logger.Debug("Async work " + name + " is running and was not added again");
                    return 0;
                }
                asyncWork = new AsyncWork
                {
                    ID = Interlocked.Increment(ref lastId),
                    Name = name,
                    Work = work,
                    StateChangeHandler = stateChangeHandler,
                    ComplitHandler = complitHandler,
                    ExceptionHandler = exceptionHandler
                };
                works[name] = asyncWork;
            }
            ChangeState(asyncWork, AsyncWorkState.Added);
            return asyncWork.ID;
        }

        /// <summary>
        /// Starts the work of that name; an unknown name or a work already running is left alone.
        /// A finished work runs again.
        /// </summary>
        public void RunByName(string name)
        {
            AsyncWork asyncWork;
            lock (worksLock)
            {
                if (!works.TryGetValue(name, out asyncWork) || asyncWork.IsRunning)
                    return;
                asyncWork.Thread = new Thread(() => Execute(asyncWork));
                asyncWork.Thread.IsBackground = isBackground;
                asyncWork.Thread.Name = name;
                if (culture != null)
                {
                    asyncWork.Thread.CurrentCulture = culture;
                    asyncWork.Thread.CurrentUICulture = culture;
                }
                asyncWork.Thread.Start();
            }
        }

        public void StopByName(string name)
        {
            AsyncWork asyncWork;
            lock (worksLock)
            {
                if (!works.TryGetValue(name, out asyncWork))
                    return;
            }
            Stop(asyncWork);
        }

        /// <summary>
        /// Stops the work and forgets it, so its name can be added again.
        /// </summary>
        public void RemoveByName(string name)
        {
            AsyncWork asyncWork;
            lock (worksLock)
            {
                if (!works.TryGetValue(name, out asyncWork))
                    return;
                works.Remove(name);
            }
            Stop(asyncWork);
        }

        public void StopAll()
        {
            List<AsyncWork> all;
            lock (worksLock)
            {
                all = new List<AsyncWork>(works.Values);
            }
            all.ForEach(Stop);
        }

        public void RemoveAll()
        {
            List<AsyncWork> all;
            lock (worksLock)
            {
                all = new List<AsyncWork>(works.Values);
                works.Clear();
            }
            all.ForEach(Stop);
        }

        /// <summary>
        /// Undefined for a name that has no work.
        /// </summary>
        public AsyncWorkState GetStatusByName(string name)
        {
            lock (worksLock)
            {
                AsyncWork asyncWork;
                return works.TryGetValue(name, out asyncWork) ? asyncWork.State : AsyncWorkState.Undefined;
            }
        }

        /// <summary>
        /// Sets the state that GetStatusByName reports; the work itself is not started or stopped,
        /// and a name that has no work is ignored.
        /// </summary>
        public void SetStatusByName(string name, AsyncWorkState state)
        {
            lock (worksLock)
            {
                AsyncWork asyncWork;
                if (works.TryGetValue(name, out asyncWork))
                    asyncWork.State = state;
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void Execute(AsyncWork asyncWork)
        {
            try
            {
                ChangeState(asyncWork, AsyncWorkState.Running);
                asyncWork.Work();
                ChangeState(asyncWork, AsyncWorkState.Complited);
                if (asyncWork.ComplitHandler != null)
                    asyncWork.ComplitHandler(asyncWork.Name);
            }
            catch (ThreadAbortException)
            {
                // Stop has already set the state; the abort ends here instead of at the thread's
                // top.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // An exception leaving the thread would end the process, so it goes to the
                // work's handler or to the log.
                ChangeState(asyncWork, AsyncWorkState.Erronues);
                if (asyncWork.ExceptionHandler != null)
                    asyncWork.ExceptionHandler(asyncWork.Name, ex);
                else
                    logger.Error("Async work " + asyncWork.Name + " failed", ex);
            }
        }

        /// <summary>
        /// A running work is aborted, unless it is the caller's own thread; a work that has not
        /// run is only marked Stoped.
        /// </summary>
        private void Stop(AsyncWork asyncWork)
        {
            if (asyncWork.State != AsyncWorkState.Added && !asyncWork.IsRunning)
                return;
            ChangeState(asyncWork, AsyncWorkState.Stoped);
            Thread thread = asyncWork.Thread;
            if (thread != null && thread.IsAlive && thread != Thread.CurrentThread)
                thread.Abort();
        }

        private void ChangeState(AsyncWork asyncWork, AsyncWorkState state)
        {
            asyncWork.State = state;
            if (asyncWork.StateChangeHandler != null)
                asyncWork.StateChangeHandler(asyncWork.Name, state);
        }

        #endregion Private Methods

        /// <summary>
        /// One registered work, its handlers and the thread it last ran on.
        /// </summary>
        private class AsyncWork
        {
            internal int ID;
            internal string Name;
            internal Action Work;
            internal volatile AsyncWorkState State;
            internal Thread Thread;
            internal Action<string, AsyncWorkState> StateChangeHandler;
            internal Action<string> ComplitHandler;
            internal Action<string, Exception> ExceptionHandler;

            internal bool IsRunning
            {
                get { return Thread != null && Thread.IsAlive; }
            }
        }
    }
}
