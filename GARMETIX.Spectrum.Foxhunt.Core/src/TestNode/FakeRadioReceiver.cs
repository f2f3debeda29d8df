/*
 * Simulates a radio receiver for test runs, returning RXData that carries the frequency,
 * demodulation mode and squelch setting given to the constructor.
 */
using System;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode
{
    public class FakeRadioReceiver
    {
        private readonly Random rand;

        public double CenterFreq;
        public string AntennaOrientation = "Normal";
        public string ReceiverMode = "AM";
        public string Bandwidth = "3kHz";
        public int Quality;
        public double RelativeBearing;
        public int RFSquelchSetting;
        public int SignalLevel;
        public int SignalSquelch;

 
        public FakeRadioReceiver(double freq, string mode, int squelch, int randSeed)
        {
            this.CenterFreq = freq;
            this.ReceiverMode = mode;
            this.RFSquelchSetting = squelch;
            this.rand = new Random(randSeed);
        }

        /// <summary>
        /// The caller's level goes into SignalMeter unchanged, with no random scatter, so the
        /// caller alone decides what the meter shows. Each call builds a new RXData from the
        /// current field values.
        /// </summary>
        public RXData GetDataObject(int level)
        {
            return new RXData 
            {
                Frequency = this.CenterFreq,
                DemodMode = this.ReceiverMode,
                RFSquelchSetting = this.RFSquelchSetting,
                SignalMeter = level
            };
        }
        
    }
}
