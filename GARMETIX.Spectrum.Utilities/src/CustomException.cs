using System;

namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// An error raised by the GARMETIX helpers with a message for the user.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
