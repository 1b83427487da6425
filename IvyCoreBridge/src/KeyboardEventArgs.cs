/*
 * Carries a keyboard event type and a message string, both fixed at construction and exposed
 * read-only; a null message is kept as given.
 */
using System;

namespace IvyCoreBridge
{
    public class KeyboardEventArgs : EventArgs
    {
        private KeyboardEventType type;
        private String message;

        public KeyboardEventArgs(KeyboardEventType eventType, String eventMessage)
        {
            type = eventType;
            message = eventMessage;
        }

        public KeyboardEventType EventType
        {
            get { return type; }
        }

        public String Message
        {
            get { return message; }
        }
    }
}
