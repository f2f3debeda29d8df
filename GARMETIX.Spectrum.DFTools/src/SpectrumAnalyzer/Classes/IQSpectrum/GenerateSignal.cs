using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum
{
    /// <summary>
    /// Test signals for the filters and the spectrum analysis.
    /// </summary>
    public static class GenerateSignal
    {
        /// <summary>
        /// n samples at sampleRate of a sine of the given RMS voltage and frequency, with a DC
        /// offset and a starting phase in radians: dc + Vrms·√2·sin(2π·f·i/fs + phase).
        /// </summary>
        public static double[] ToneSampling(double rmsVoltage, double frequency, double sampleRate, uint n, double dc, double phase)
        {
            double amplitude = rmsVoltage * Math.Sqrt(2.0);
            double step = 2 * Math.PI * frequency / sampleRate;
            double[] samples = new double[n];
            for (uint i = 0; i < n; i++)
                samples[i] = dc + amplitude * Math.Sin(step * i + phase);
            return samples;
        }
    }
}
