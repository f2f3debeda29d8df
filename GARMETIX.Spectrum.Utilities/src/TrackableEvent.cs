using System;
using System.Net.Mail;
using System.Net.Mime;


namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// Enum of possible trackable events
    /// </summary>
    public enum TrackableEvent
    {
        /// <summary>
        /// Implicit values start at zero, so reordering members renumbers them.
        /// </summary>
        Feature,
        Time,
        Value
    }

}
