/*
 * An exception type with no members of its own; its three constructors pass the message and inner
 * exception straight to Exception.
 */
using System;
using log4net;
using NationalInstruments.VisaNS;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_SA44
{
    public class SH_Exception : Exception
    {
        public SH_Exception()
        { }

        public SH_Exception(string message)
            : base(message)
        { }

        /// <summary>
        /// The inner exception becomes InnerException, so the original error and its stack trace
        /// are kept.
        /// </summary>
        public SH_Exception(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
