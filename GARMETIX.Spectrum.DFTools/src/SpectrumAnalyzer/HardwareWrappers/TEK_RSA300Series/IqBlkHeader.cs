/*
 * Two forms of an IQ block header. c_IQHeader keeps the acquisition timestamp as a raw 64-bit
 * value. IQHeader holds it as a DateTime plus a double offset and otherwise carries the same
 * status, frame and index fields.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    public struct c_IQHeader
    {
        public System.UInt16 acqDataStatus { get; set;}
        public System.UInt64 acquisitionTimestamp { get; set;}
        public System.UInt32 frameID { get; set;}
        public System.UInt16 trigger1Index { get; set;}
        public System.UInt16 trigger2Index { get; set; }
        public System.UInt16 timeSyncIndex { get; set; }
    }

    public struct IQHeader
    {
        public System.UInt16 acqDataStatus { get; set; }
        /// <summary>
        /// Together with acquisitionTimeOffset, this replaces the single UInt64
        /// acquisitionTimestamp of c_IQHeader. Neither struct converts between the two forms.
        /// </summary>
        public System.DateTime  acquisitionTime { get; set; }
        public double acquisitionTimeOffset { get; set; }
        public System.UInt32 frameID { get; set; }
        public System.UInt16 trigger1Index { get; set; }
        public System.UInt16 trigger2Index { get; set; }
        public System.UInt16 timeSyncIndex { get; set; }
    }
}
