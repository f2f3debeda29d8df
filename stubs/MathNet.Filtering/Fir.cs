// Stand-in for MathNet.Filtering (FIR part): band-pass design and a streaming FIR filter,
// handed on to the NWaves DSP library (windowed-sinc design, direct-form filtering).
using System.Collections.Generic;
using System.Linq;
using NWaves.Filters.Base;
using NWaves.Filters.Fda;
using NWaves.Windows;

namespace MathNet.Filtering
{
}

namespace MathNet.Filtering.FIR
{
    public static class FirCoefficients
    {
        /// <summary>Band-pass taps (2·halfOrder + 1 of them) passing cutoffLow…cutoffHigh Hz at samplingRate.</summary>
        public static double[] BandPass(double samplingRate, double cutoffLow, double cutoffHigh, int halfOrder = 0)
        {
            return DesignFilter.FirWinBp(2 * halfOrder + 1, cutoffLow / samplingRate, cutoffHigh / samplingRate, WindowType.Blackman);
        }
    }

    /// <summary>FIR filter that keeps its delay line between calls until Reset.</summary>
    public class OnlineFirFilter
    {
        readonly FirFilter filter;

        public OnlineFirFilter(IList<double> coefficients)
        {
            filter = new FirFilter(coefficients);
        }

        public double ProcessSample(double sample)
        {
            return filter.Process((float)sample);
        }

        public double[] ProcessSamples(double[] samples)
        {
            return samples == null ? null : samples.Select(ProcessSample).ToArray();
        }

        public void Reset()
        {
            filter.Reset();
        }
    }
}
