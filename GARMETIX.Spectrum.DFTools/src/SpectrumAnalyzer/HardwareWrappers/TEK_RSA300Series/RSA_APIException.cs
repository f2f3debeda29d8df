/*
 * An exception type that keeps these errors separate from other exceptions, with the usual empty,
 * message, and message-plus-inner constructors.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    public class RSA_APIException : Exception
    {
        public RSA_APIException()
        {
        }

        public RSA_APIException(string message) : base(message)
        {
        }

        public RSA_APIException(string message, Exception inner) : base(message, inner)
        {
        }

    }
}
