/*
 * Event registration contract whose handlers receive IvyEvent values through the nested
 * EventHandler delegate.
 */
using System;

namespace IvyCoreBridge
{
    public interface ICEventManager
    {
        /// <summary>
        /// Inside this interface, the name EventHandler refers to this delegate and not to
        /// System.EventHandler.
        /// </summary>
        public delegate void EventHandler(IvyEvent e);
        
        
        void SubscribeEvents(EventHandler handler);
        void UnSubscribeEvents(EventHandler handler);
        void ClearEventHandlers();
    }
}
