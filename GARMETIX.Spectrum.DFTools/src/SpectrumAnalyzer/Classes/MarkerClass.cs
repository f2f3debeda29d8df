/*
 * Keeps one marker on a trace (frequency, power with units, enabled state) and moves it along the
 * trace's X samples. Setting Enabled, Frequency or PowerUnits raises Changed; Power and Clear do
 * not. The nudge, center and peak moves read the X and Y arrays at the same index, so those arrays
 * must match sample for sample.
 */
using System;
using GARMETIX.Spectrum.DFTools.Classes;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    public class MarkerClass
    {
        internal TraceClass _trace;
        private bool _enabled;
        private FrequencyClass _frequency;
        private double _power;
        private string _powerUnits;

        public MarkerClass(TraceClass Trace)
        {
            _trace = Trace;
            _frequency = new FrequencyClass();
            _power = 0;
            _powerUnits = "dBm";
            _enabled = false;
        }

        public MarkerClass(TraceClass Trace, FrequencyClass Frequency)
        {
            _trace = Trace;
            _frequency = Frequency;
            _power = 0;
            _powerUnits = "dBm";
            _enabled = false;
        }

        public MarkerClass(TraceClass Trace, FrequencyClass Frequency, double Power, string PowerUnits)
        {
            _trace = Trace;
            _frequency = Frequency;
            _power = Power;
            _powerUnits = PowerUnits;
            _enabled = false;
        }

        public event EventHandler Changed;

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                // Disabling zeroes the fields directly, so Changed fires only once, after the
                // reset.
                if (!_enabled)
                {
                    _frequency.Value = 0;
                    _power = 0;
                }
                if (Changed != null)
                    Changed(this, new EventArgs());
            }
        }

        public double Frequency
        {
            get
            {
                return _frequency.Value;
            }
            set
            {
                _frequency.Value = value;
                if (Changed != null)
                    Changed(this, new EventArgs());
            }
        }

        public double Power
        {
            get
            {
                return _power;
            }
            set
            {
                if (value > double.MaxValue)
                {
                    _power = double.MaxValue;
                    return;
                }
                _power = value;
            }
        }

        public string PowerUnits
        {
            get
            {
                return _powerUnits;
            }
            set
            {
                _powerUnits = value;
                if (Changed != null)
                    Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Resets to the constructor defaults without raising Changed.
        /// </summary>
        public void Clear()
        {
            _frequency.Value = 0;
            _power = 0;
            _powerUnits = "dBm";
            _enabled = false;
        }

        /// <summary>
        /// Returns the index of the nearest element, or -1 when the collection is empty; the strict
        /// comparison keeps the earlier index on ties. For {1, 2, 3} and target 2.5, the distances
        /// are 1.5, 0.5 and 0.5, so the result is 1.
        /// </summary>
        public int ClosestTo(double[] collection, double target)
        {
            // if list empty return 
            if (!collection.Any())
                return -1;
            double closest = double.MaxValue;
            int index = -1;
            for (int i = 0; i < collection.Count(); i++)
            {
                double d = Math.Abs(collection[i] - target);
                if (closest > d)
                {
                    closest = d;
                    index = i;
                }
            }
            return index;
        }

        public void NudgeLeft()
        {
            double[] ax = _trace.X;
            // Steps from the nearest sample, not from the exact frequency: with X {10, 20, 30} and
            // frequency 24, the nearest index is 1, so the marker moves to 10.
            int index = ClosestTo(ax, this.Frequency);
            if (index == -1 || index == 0)
                return;
            this.Frequency = _trace.X[index - 1];
            return;
        }

        public void NudgeRight()
        {
            double[] ax = _trace.X;
            int index = ClosestTo(ax, this.Frequency);
            if (index == -1 || index == _trace.X.Length - 1)
                return;
            this.Frequency = _trace.X[index + 1];
            return;
        }

        public double ToCenter()
        {
            // Integer division picks the upper middle sample when the length is even: a length of
            // 4 gives 2, and a length of 5 also gives 2.
            int ind = _trace.X.Length / 2;
            this.Frequency = _trace.X[ind];
            return _trace.Y[ind];
        }

        public double ToPeak()
        {
            // IndexOf returns the first maximum, so on ties the leftmost peak is chosen.
            int ind = Array.IndexOf(_trace.Y, _trace.Y.Max());
            this.Frequency = _trace.X[ind];
            return _trace.Y[ind];
        }

        public override string ToString()
        {
            return _frequency.ToString("0.#########") + "\n" + _power.ToString("F2") + " " + _powerUnits;
        }
    }
}
