/*
 * Simulates a spectrum analyzer for test runs by returning SAData whose trace is a fixed 41-point
 * shape with fresh random noise added on each call. The constructor builds the shape once, and
 * GetDataObject copies the current settings fields and adds noise point by point. Unlike the other
 * fakes, this generator is unseeded, so traces differ between runs.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode
{
    public class FakeSpectrumAnalyzer
    {
        /// <summary>
        /// Noise-free shape filled in by the constructor: a flat floor with a raised peak centred
        /// on index 20, the middle of 41 points. Its length is fixed at the NumberOfRecords value
        /// in force during construction.
        /// </summary>
        private readonly double[] baseTrace;
        private System.Random rand = new Random();

        public int Attenuation;
        public double CenterFreq;
        public string DetectionMode = "PositivePeak";
        public int NumberOfRecords = 41;
        public bool PreAmp;
        public double RBW;
        public int RefLevel;
        public double Span;
        public double StartFreq;
        public double StopFreq;
        public double[] Trace;
        public int TraceNumber = 1;
        public string TraceType = "Normal";
        public string Units = "dBm";

        public FakeSpectrumAnalyzer(double freq, double span, double rbw, int reflevel)
        {
            this.CenterFreq = freq;
            this.Span = span;
            // Start and stop sit half a span either side of the centre, so a centre of 100 and a
            // span of 20 give 90 and 110.
            this.StartFreq = this.CenterFreq - this.Span / 2;
            this.StopFreq = this.CenterFreq + this.Span / 2;
            this.RBW = rbw;
            this.RefLevel = reflevel;

            this.baseTrace = new double[this.NumberOfRecords];
            this.baseTrace[0] = -90;
            this.baseTrace[1] = -90;
            this.baseTrace[2] = -90;
            this.baseTrace[3] = -90;
            this.baseTrace[4] = -90;
            this.baseTrace[5] = -90;
            this.baseTrace[6] = -90;
            this.baseTrace[7] = -90;
            this.baseTrace[8] = -90;
            this.baseTrace[9] = -90;
            this.baseTrace[10] = -90;
            this.baseTrace[11] = -90;
            this.baseTrace[12] = -90;
            this.baseTrace[13] = -92;
            this.baseTrace[14] = -85;
            this.baseTrace[15] = -80;
            this.baseTrace[16] = -70;
            this.baseTrace[17] = -50;
            this.baseTrace[18] = -15;
            this.baseTrace[19] = -14;
            this.baseTrace[20] = -10;
            this.baseTrace[21] = -14;
            this.baseTrace[22] = -15;
            this.baseTrace[23] = -50;
            this.baseTrace[24] = -70;
            this.baseTrace[25] = -80;
            this.baseTrace[26] = -85;
            this.baseTrace[27] = -92;
            this.baseTrace[28] = -90;
            this.baseTrace[29] = -90;
            this.baseTrace[30] = -90;
            this.baseTrace[31] = -90;
            this.baseTrace[32] = -90;
            this.baseTrace[33] = -90;
            this.baseTrace[34] = -90;
            this.baseTrace[35] = -90;
            this.baseTrace[36] = -90;
            this.baseTrace[37] = -90;
            this.baseTrace[38] = -90;
            this.baseTrace[39] = -90;
            this.baseTrace[40] = -90;
        }

        public SAData GetDataObject()
        {
            var returnObj = new SAData
            {
                CenterFreq = this.CenterFreq,
                StartFreq = this.CenterFreq - this.Span / 2,
                StopFreq = this.CenterFreq + this.Span / 2,
                RBW = this.RBW,
                RefLevel = this.RefLevel,
                Units = this.Units,
                NumberOfRecords = this.NumberOfRecords,
                Span = this.Span,
                Attenuation = this.Attenuation,
                PreAmp = this.PreAmp,
                DetectionMode = this.DetectionMode,
                TraceNumber = this.TraceNumber,
                TraceType = this.TraceType
            };
            // A new array on each call leaves earlier returned traces unchanged. NumberOfRecords
            // must not exceed the length of baseTrace, or the loop reads past its end.
            var vals = new double[this.NumberOfRecords];
            for (var i = 0; i < this.NumberOfRecords; i++)
            {
                // Each point moves uniformly from 2 below its base value to just under 2 above it,
                // so the peak of -10 lands between -12 and -8.
                vals[i] = this.baseTrace[i] - 2 + (4 * rand.NextDouble());
            }
            returnObj.Trace = vals;
            return returnObj;
        }
    }
}
