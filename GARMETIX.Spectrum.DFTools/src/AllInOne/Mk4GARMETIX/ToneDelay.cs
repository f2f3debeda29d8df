/*
 * Realigns the X and Y tone streams by dropping a fixed number of leading samples from each, then
 * handing out blocks of a fixed size. Each tone has its own buffer and first-call flag, so the two
 * streams are independent. The first call per tone only trims the buffer and returns false with a
 * zero-filled block the size of the input. Each later call returns the oldest Length samples.
 * Example: with Length 240, a delay of 30 and 240-sample blocks, the first call leaves 210
 * buffered, and the second returns 240 and keeps 210.
 */
using System.Collections.Generic;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    // This makes sure that the timing is correct.
    public class ToneDelay
    {
        private List<double> ToneProXList = new List<double>();
        private List<double> ToneProYList = new List<double>();
        private readonly int Length;
        /// <summary>
        /// Different delays shift the streams against each other: with Y at 30 and X at 10, output
        /// sample i comes from input 30 + i on Y and 10 + i on X.
        /// </summary>
        private readonly int XToneDelay;
        private readonly int YToneDelay;
        private bool XToneDelayed;
        private bool YToneDelayed;

        public ToneDelay(int length, int yDelayInSamples, int xDelayInSamples)
        {
            Length = length;
            YToneDelay = yDelayInSamples;
            XToneDelay = xDelayInSamples;
        }

        public bool AddXTonePoints(double[] inData, out double[] outData)
        {
            ToneProXList.AddRange(inData);
            if (XToneDelayed == false)
            {
                // Drop the delay samples from the first block
                outData = new double[inData.Length];
                // The first block must hold at least XToneDelay samples, or RemoveRange throws.
                ToneProXList.RemoveRange(0, XToneDelay);
                XToneDelayed = true;
                return false;
            }

            outData = ToneProXList.Take(Length).ToArray();
            // Needs at least Length buffered samples; otherwise Take returns a short block and
            // RemoveRange throws.
            ToneProXList.RemoveRange(0, Length);
            return true;
        }

        public bool AddYTonePoints(double[] inData, out double[] outData)
        {
            ToneProYList.AddRange(inData);
            if (YToneDelayed == false)
            {
                // Drop the delay samples from the first block
                outData = new double[inData.Length];
                // The first block must hold at least YToneDelay samples, or RemoveRange throws.
                ToneProYList.RemoveRange(0, YToneDelay);
                YToneDelayed = true;
                return false;
            }

            outData = ToneProYList.Take(Length).ToArray();
            ToneProYList.RemoveRange(0, Length);
            return true;
        }
    }
}
