/*
 * Carries one ConnectionEventType to IAppCore connection handlers; it is fixed at construction and
 * read-only afterwards.
 */
using System;

namespace IvyCoreBridge
{
    public class ConnectionEventArgs : EventArgs
    {
        private ConnectionEventType type;

        public ConnectionEventArgs(ConnectionEventType eventType)
        {
            type = eventType;
        }

        public ConnectionEventType EventType
        {
            get { return type; }
        }
    }
}
