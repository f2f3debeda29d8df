/*
 * Simulates a direction finder for test runs by producing DFData readings scattered at random
 * around a bearing and a level the caller supplies. Settings set in the constructor are copied
 * into each reading. The generator is seeded, so a given seed repeats the same sequence of
 * readings across runs.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode
{
    public class FakeDirectionFinder
    {
        private Random rand;

        public double CenterFreq;
        public string AntennaOrientation = "Normal";
        public string IntegrationTime = "MS200";
        public string ReceiverMode = "AM";
        public int Quality;
        public double RelativeBearing;
        public int SignalLevel;
        public int SignalSquelch;

        public FakeDirectionFinder(double freq, string mode, string intTime, int randSeed)
        {
            this.CenterFreq = freq;
            this.ReceiverMode = mode;
            this.IntegrationTime = intTime;
            this.rand = new Random(randSeed);
        }

        /// <summary>
        /// The bearing falls uniformly in [angle - angleVariation, angle + angleVariation), so 90
        /// and 5 give 85 to under 95. Quality runs from 80 to 100. The level lands within level ±
        /// levelVariation, so -60 and 3 give -63 to -57.
        /// </summary>
        public DFData GetDataObject(double angle, double angleVariation, int level, int levelVariation)
        {
            return new DFData
            {
                CenterFreq = CenterFreq,
                ReceiverMode = ReceiverMode,
                SignalSquelch = 0,
                IntegrationTime = IntegrationTime,
                AntennaOrientation = AntennaOrientation,
                RelativeBearing = angle - angleVariation + (rand.NextDouble() * angleVariation * 2),
                Quality = Convert.ToInt32(80 + rand.NextDouble() * 20),
                SignalLevel = level - levelVariation + Convert.ToInt32(rand.NextDouble() * 2 * levelVariation),
            };
        }
    }
}
