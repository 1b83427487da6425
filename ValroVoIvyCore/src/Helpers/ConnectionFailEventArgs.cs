/*
 * Event data that hands handlers one text message, set at construction and changeable afterward.
 */
using System;

namespace ValroVo.IvyCore.Helpers
{
    public class ConnectionFailEventArgs : EventArgs
    {
        public string Message { get; set; }

        public ConnectionFailEventArgs(string message)
        {
            Message = message;
        }
    }
}
