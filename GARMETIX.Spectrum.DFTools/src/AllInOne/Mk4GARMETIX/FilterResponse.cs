/*
 * Measures the magnitude response of an FIR filter, with an optional chain of decimators in front
 * of it. At each frequency of a sweep it feeds in a pure tone and converts the RMS of the output
 * to dBm. The constructor fills two parallel public arrays, Frequency and ResponsedBm, one entry
 * per swept frequency. The filter and any decimators are reset after each tone, so no state
 * carries into the next frequency.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;
using MathNet.Filtering.FIR;
using MathNet.Numerics.Statistics;
using System;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class FilterResponse
    {
        // V^2/50 ohms  V=sqrt(PxR)
        private readonly double Voltage0dBm = Math.Sqrt(0.001 * 50.0);
        private readonly double SqrtTwo = Math.Sqrt(2.0);
        private readonly double SqrtTwoInverse = 1.0 / Math.Sqrt(2.0);

        public double[] ResponsedBm;
        public double[] Frequency;

        public FilterResponse(OnlineFirFilter filter, double start, double stop, double step, int sampleRate = 16000, int n = 2048)
        {
            // Now lets sweep that filter
            int count = (int)((stop - start) / step);
            // count truncates (stop - start) / step, so stop itself is never measured: start 100,
            // stop 300 and step 10 give 20 points, the last one at 290.
            double[] resultRms = new double[count];
            ResponsedBm = new double[count];
            Frequency = new double[count];

            for (int index = 0; index < count; index++)
            {
                // Each tone has n × 2.2 samples, which is 4505 for the default 2048. Its level is
                // the voltage for 1 mW into 50 ohms, sqrt(0.05) ≈ 0.224 V.
                double[] samples = GenerateSignal.ToneSampling(
                    Voltage0dBm, 
                    step * (double)index + start, 
                    sampleRate, 
                    (uint)((double)n * 2.2), 0, 0);

                double[] processed = filter.ProcessSamples(samples);
                resultRms[index] = ArrayStatistics.RootMeanSquare(processed);
                // Power in mW is rms² / 50 / 0.001 = rms² / 0.05, and 10·log10 of that gives dBm.
                // A silent output gives negative infinity.
                ResponsedBm[index] = 10 * Math.Log10((resultRms[index] * resultRms[index]) / 0.05);
                Frequency[index] = (step * (double)index + start);
                // Clears the filter history so the next tone starts from an empty state.
                filter.Reset();
            }
        }

        public FilterResponse(Decimator[] decimators, OnlineFirFilter filter, double start, double stop, double step, int sampleRate = 16000, int n = 2048)
        {
            // Now lets sweep that filter
            int count = (int)((stop - start) / step);
            double[] resultRms = new double[count];
            ResponsedBm = new double[count];
            Frequency = new double[count];

            for (int index = 0; index < count; index++)
            {
                double[] samples = GenerateSignal.ToneSampling(
                    Voltage0dBm,
                    step * (double)index + start,
                    sampleRate,
                    (uint)((double)n * 2.2), 0, 0);

                for (int d = 0; d < decimators.Length; d++)
                {
                    // A stage that returns false leaves samples unchanged, so the next stage
                    // receives the previous stage's output, or the raw tone.
                    if (decimators[d].ProcessSamples(samples, out double[] fs, 0))
                    {
                        samples = fs;
                    }
                    // Each decimator is reset for every frequency, whether or not it produced
                    // output.
                    decimators[d].Reset();
                }

                double[] processed = filter.ProcessSamples(samples);
                resultRms[index] = ArrayStatistics.RootMeanSquare(processed);
                ResponsedBm[index] = 10 * Math.Log10((resultRms[index] * resultRms[index]) / 0.05);
                Frequency[index] = (step * (double)index + start);
                // Clears the filter history so the next tone starts from an empty state.
                filter.Reset();
            }
        }
    }
}
