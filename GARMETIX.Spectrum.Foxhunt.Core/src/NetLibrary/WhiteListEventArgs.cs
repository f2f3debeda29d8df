using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
    /// <summary>
    /// Event data of WhiteListEventHandler; nothing raises that event yet, so it carries nothing.
    /// </summary>
    public class WhiteListEventArgs : EventArgs
    {
    }
}
