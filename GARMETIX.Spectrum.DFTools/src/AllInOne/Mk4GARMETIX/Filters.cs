/*
 * Builds the filter set for the two tone channels: an 8 Hz-wide FIR band-pass centred on the X
 * tone and another on the Y tone. Each band-pass is created twice, as separate Pro and Ref
 * instances, so each stream keeps its own filter state. Two audio decimators are also built, one
 * with coefficients read from a text resource and one with a single unit tap.
 */
using System;
using System.Globalization;
using MathNet.Filtering.FIR;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class Filters
    {
        public Decimator AudioFiltered;
        public Decimator AudioUnfiltered;

        public OnlineFirFilter ProX;
        public OnlineFirFilter ProY;
        public OnlineFirFilter RefX;
        public OnlineFirFilter RefY;
        public Filters(int sampleRate, double yToneHz, double xToneHz, int halfOrder = 2048)
        {
            // The passband is the tone ± 4 Hz; for a 200 Hz X tone that is 196–204 Hz.
            double[] xFirCoeff = FirCoefficients.BandPass(sampleRate, xToneHz - 4, xToneHz + 4, halfOrder);
            double[] yFirCoeff = FirCoefficients.BandPass(sampleRate, yToneHz - 4, yToneHz + 4, halfOrder);

            // The Pro and Ref filters share one coefficient array per tone but each keeps its own
            // history.
            ProX = new OnlineFirFilter(xFirCoeff);
            ProY = new OnlineFirFilter(yFirCoeff);
            RefX = new OnlineFirFilter(xFirCoeff);
            RefY = new OnlineFirFilter(yFirCoeff);

            AudioFiltered = new Decimator(sampleRate, 8000, CoefSearch(Properties.Resources.Audio4kFc));
            // Both decimators get the same two rates; the single tap of 1 leaves samples
            // unweighted.
            AudioUnfiltered = new Decimator(sampleRate, 8000, new double[] { 1 });
        }

        private double[] CoefSearch(String coef)
        {
            // The resource holds one coefficient per line, parsed in the invariant culture. A
            // trailing newline leaves an empty entry, which double.Parse rejects.
            string[] s = coef.Split(new string[] { Environment.NewLine },StringSplitOptions.None);
            double[] coefs = new double[s.Length];
            for (int i=0;i<coefs.Length;i++)
            {
                coefs[i] = double.Parse(s[i], CultureInfo.InvariantCulture);
            }
            return coefs;
        }

    }
}
