/*
 * Plain data holders. SAHardwareLimits groups a min/max range for each analyzer setting, and
 * ValueLabelPair pairs an integer value with a display label.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Meant to be a class for housing various hardware limits. Acts as a generic descriptor for a range of values.
    /// </summary>
    public class SAHardwareLimits
    {
        public SAHardwareLimits()
        {
        }

        /// <summary>
        /// Each range is null until it is assigned, since the constructor sets none.
        /// </summary>
        public MinMaxPair CenterFrequency { get; set; }
        public MinMaxPair SpanFrequency { get; set; }
        public MinMaxPair RBWFrequency { get; set; }
        public MinMaxPair AutoRBWRatio { get; set; }
        public MinMaxPair ReferenceLevel { get; set; }
        public MinMaxPair VerticalPosition { get; set; }
        public MinMaxPair VerticalScale { get; set; }
        public MinMaxPair Attenuation { get; set; }

        /// <summary>
        /// Stores Min and Max exactly as given. Nothing checks that Min is at most Max.
        /// </summary>
        public class MinMaxPair
        {
            public double Min { get; set; }
            public double Max { get; set; }

            public MinMaxPair(double min, double max)
            {
                this.Min = min;
                this.Max = max;
            }
        }
    }
    public class ValueLabelPair
    {
        public Int32 Value { get; set; }
        public String Label { get; set; }

        public ValueLabelPair(Int32 value, String label)
        {
            this.Value = value;
            this.Label = label;
        }
    }
}
