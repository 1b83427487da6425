/*
 * Bridges native events to managed handlers. The constructor registers a single native callback.
 * Subscribers are kept in a list that is changed only under its lock. Each native event is turned
 * into an IvyEvent and delivered to a snapshot of the handlers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    /// <summary>
    /// ICEventManagerImpl: one native callback turns each native event into an IvyEvent for the
    /// handlers.
    /// </summary>
    internal class ICEventManagerImpl : ICEventManager
    {
        #region Member Variables
        private delegate void NativeEventDelegate(int category, int ivyEvent, int ivyError);

        private unsafe global::ICEventManager* m_impl;
        private readonly List<ICEventManager.EventHandler> handlers = new List<ICEventManager.EventHandler>();
        /// <summary>
        /// Kept in a field so the delegate whose function pointer the native side holds stays
        /// reachable as long as this wrapper does.
        /// </summary>
        private readonly NativeEventDelegate nativeCallback;
        #endregion
        #region Construction/Destruction
        internal unsafe ICEventManagerImpl(global::ICEventManager* events)
        {
            m_impl = events;
            nativeCallback = new NativeEventDelegate(OnNativeEvent);
            m_impl->Subscribe(Marshal.GetFunctionPointerForDelegate(nativeCallback));
        }
        #endregion
        #region ICEventManager Members

        public void SubscribeEvents(ICEventManager.EventHandler handler)
        {
            // Duplicates are allowed: a handler added twice is called twice per event, and Remove
            // takes away one occurrence.
            lock (handlers)
                handlers.Add(handler);
        }

        public void UnSubscribeEvents(ICEventManager.EventHandler handler)
        {
            lock (handlers)
                handlers.Remove(handler);
        }

        public void ClearEventHandlers()
        {
            lock (handlers)
                handlers.Clear();
        }
        #endregion

        private void OnNativeEvent(int category, int ivyEvent, int ivyError)
        {
            ICEventManager.EventHandler[] current;
            lock (handlers)
                current = handlers.ToArray();
            IvyEvent e = new IvyEvent((IvyEvents.EventsCategory)category, ivyEvent, ivyError);
            foreach (ICEventManager.EventHandler handler in current)
                handler(e);
        }
    }
}
