/*
 * Carries the TVInfo of a TV that IAppCore reports as added or deleted; it is set once and
 * read-only.
 */
using System;

namespace IvyCoreBridge
{
    public class DiscoveryEventArgs : EventArgs
    {
        private TVInfo tv;

        public DiscoveryEventArgs(TVInfo tv)
        {
            this.tv = tv;
        }

        public TVInfo TV
        {
            get { return tv; }
        }
    }
}
