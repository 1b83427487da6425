/*
 * Event data holding a nullable connection flag, stored exactly as passed in.
 */
using System;

namespace ValroVo.IvyCore.Helpers
{
    public class ConnectionStateEventArgs : EventArgs
    {
        public bool? IsIvyCoreConnect { get; set; }

        public ConnectionStateEventArgs(bool? state)
        {
            this.IsIvyCoreConnect = state;
        }
    }
}
