using System;

namespace GARMETIX.Spectrum.DFTools.Classes
{
    public class NodeConnectionStatusEventArgs : EventArgs
    {
        public NodeConnectionStatusEventArgs(bool connected)
        {
            Connected = connected;
        }

        /// <summary>
        /// True while a program is connected to this node.
        /// </summary>
        public bool Connected { get; private set; }
    }

    /// <summary>
    /// Tells the device drivers of a node when a program connects to it or leaves, so they can
    /// pace themselves (the spectrum analysers sweep slower while one is connected).
    /// </summary>
    public static class NodeConnectionStatusChanged
    {
        public static event NodeConnectionStatusEventHandler ConnectionStatusChanged;
    }
}
