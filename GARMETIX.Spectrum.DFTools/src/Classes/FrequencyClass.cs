using System;

namespace GARMETIX.Spectrum.DFTools.Classes
{
    /// <summary>
    /// A frequency held in MHz. Callers change Value in place, so every holder of the instance sees
    /// the new frequency.
    /// </summary>
    public class FrequencyClass
    {
        public FrequencyClass()
        {
        }

        public FrequencyClass(double value)
        {
            Value = value;
        }

        /// <summary>
        /// The frequency in MHz.
        /// </summary>
        public double Value { get; set; }

        public override string ToString()
        {
            return ToString("0.######");
        }

        /// <summary>
        /// The number is given in the unit that keeps it between 1 and 1000, followed by that unit:
        /// 433.92 gives "433.92 MHz", 0.015 gives "15 kHz" and 0 gives "0 MHz". The format applies
        /// to the scaled number.
        /// </summary>
        public string ToString(string format)
        {
            double magnitude = Math.Abs(Value);

            if (magnitude >= 1000)
                return (Value / 1000).ToString(format) + " GHz";
            if (magnitude >= 1 || magnitude == 0)
                return Value.ToString(format) + " MHz";
            if (magnitude >= 0.001)
                return (Value * 1000).ToString(format) + " kHz";
            return (Value * 1000000).ToString(format) + " Hz";
        }
    }
}
