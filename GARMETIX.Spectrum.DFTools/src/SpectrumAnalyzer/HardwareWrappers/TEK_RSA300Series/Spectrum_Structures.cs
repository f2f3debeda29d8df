/*
 * Value types for spectrum measurements. Spectrum_Settings holds requested parameters next to
 * their Actual counterparts. Spectrum_Limits holds the allowed ranges for span, RBW, VBW and trace
 * length, and Spectrum_TraceInfo holds a timestamp and status word for one trace.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    public struct Spectrum_Settings
    {
        public double Span { get; set; }
        public double RBW { get; set; }
        public bool EnableVBW { get; set; }
        /// <summary>
        /// EnableVBW is a separate flag, so VBW keeps its value whether or not it is enabled.
        /// </summary>
        public double VBW { get; set; }
        public int TraceLength { get; set; }
        public SpectrumWindows Window { get; set; }
        public SpectrumVerticalUnits VerticalUnits { get; set; }
        /// <summary>
        /// The Actual fields sit apart from the requested Span, RBW and VBW, so one struct can hold
        /// both the request and the values reported back.
        /// </summary>
        public double ActualStartFreq { get; set; }
        public double ActualStopFreq { get; set; }
        public double ActualFreqStepSize { get; set; }
        public double ActualRBW { get; set; }
        public double ActualVBW { get; set; }
        public double ActualNumIQSamples { get; set; }
    }

    public struct Spectrum_Limits
    {
        public double maxSpan { get; set; }
        public double minSpan { get; set; }
        public double maxRBW { get; set; }
        public double minRBW { get; set; }
        public double maxVBW { get; set; }
        public double minVBW { get; set; }
        public int maxTraceLength { get; set; }
        public int minTraceLength { get; set; }
    }

    /// <summary>
    /// Its UInt64 timestamp and UInt16 status have the same widths as acquisitionTimestamp and
    /// acqDataStatus in c_IQHeader.
    /// </summary>
    public struct Spectrum_TraceInfo
    {
        public UInt64 TimeStamp { get; set; }
        public UInt16 AcqDataStatus { get; set; }
    }
}
