/*
 * Turns the first table of a DataSet into spectrum-analyzer sweeps and summaries of them. Each row
 * becomes an SAData; its time and trace are copied into parallel arrays, and its frequency bounds
 * are derived from centre frequency and span. Consecutive sweeps with identical bounds share a
 * TraceSection whose trace keeps the highest power seen at each point. The constructor also
 * records the lowest and highest power over all sweeps with the frequencies where they occur, and
 * pairs each sweep's time with its peak power in a GPSTimeValuePair.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    public class DataSourceSA : IDisposable
    {
        public bool HasData = false;
        public GPSTimeValuePair GPSTimeVsPowerPairs = new GPSTimeValuePair();

        /// <summary>
        /// Sentinel returned by TraceSection.GetPowerFromFrequency for frequencies outside a
        /// section.
        /// </summary>
        public static readonly double InvalidPowerLever = -500.0;
        public DataSourceSA(DataSet ds)
        {
            if (ds.Tables.Count > 0)
            {
                int NumRows = ds.Tables[0].Rows.Count;
                // A table with zero rows leaves HasData false and every array null.
                if (NumRows == 0)
                    return;
                else
                    HasData = true;
                MasterDataSet = new SAData[NumRows];
                for (int k = 0; k < NumRows; k++)
                {
                    MasterDataSet[k] = new SAData(ds.Tables[0].Rows[k], k);
                }

                Times = MasterDataSet.Select(x => x.AddedTime).ToArray();
                SpectrumTraces = MasterDataSet.Select(x => x.Trace).ToArray();

                NumberRecords = SpectrumTraces.Count();

                MinimumFrequencies = new double[NumberRecords];
                MaximumFrequencies = new double[NumberRecords];
                for (int k = 0; k < NumberRecords; k++)
                {
                    // Example: centre 100 MHz and span 20 MHz give bounds 90 to 110 MHz.
                    MinimumFrequencies[k] = MasterDataSet[k].CenterFreq - MasterDataSet[k].Span / 2;
                    MaximumFrequencies[k] = MasterDataSet[k].CenterFreq + MasterDataSet[k].Span / 2;
                }

                TraceSections = new List<TraceSection>();
                // Extreme seeds ensure the first sample compared replaces them.
                MinimumPower = double.MaxValue;
                MaximumPower = double.MinValue;
                MinimumPowerFrequency = double.MaxValue;
                MaximumPowerFrequency = double.MinValue;

                double[] peakPowerArray = new double[NumberRecords];
                // Sweep 0 seeds the first section and its peak; MinimumPower and MaximumPower
                // are gathered from every sweep.
                TraceSections.Add(new TraceSection(MinimumFrequencies[0], MaximumFrequencies[0], SpectrumTraces[0].Length, SpectrumTraces[0], 0));
                for (int ts_k = 0; ts_k < TraceSections[0].Points; ts_k++)
                {
                    if (MaximumPower < SpectrumTraces[0][ts_k])
                    {
                        MaximumPower = SpectrumTraces[0][ts_k];
                        MaximumPowerFrequency = TraceSections[0].X_Frequency[ts_k];
                    }
                    if (MinimumPower > SpectrumTraces[0][ts_k])
                    {
                        MinimumPower = SpectrumTraces[0][ts_k];
                        MinimumPowerFrequency = TraceSections[0].X_Frequency[ts_k];
                    }
                }
                peakPowerArray[0] = SpectrumTraces[0].Max();
                // Only the latest section is compared, so a sweep that returns to an earlier range
                // starts a new section rather than rejoining the old one. Example: ranges A, A, B,
                // A give three sections.
                for (int k = 1; k < MinimumFrequencies.Length; k++)
                {
                    TraceSection ts = TraceSections.Last();
                    if ((MinimumFrequencies[k] != ts.MinimumFrequency) || (MaximumFrequencies[k] != ts.MaximumFrequency))
                    {
                        // A new section is built from sweep k itself, so the max-hold step below
                        // leaves it unchanged for that sweep.
                        ts = new TraceSection(MinimumFrequencies[k], MaximumFrequencies[k], SpectrumTraces[k].Length, SpectrumTraces[k], 0);
                        TraceSections.Add(ts);
                    }
                    peakPowerArray[k] = SpectrumTraces[k].Max();

                    // The loop runs over the section's point count and indexes sweep k with it, so
                    // each sweep needs at least as many points as the sweep that opened its
                    // section. Y_Power keeps the per-point maximum across the section's sweeps.
                    for (int ts_k = 0; ts_k < ts.Points; ts_k++)
                    {
                        if (ts.Y_Power[ts_k] < SpectrumTraces[k][ts_k])
                            ts.Y_Power[ts_k] = SpectrumTraces[k][ts_k];

                        if (MaximumPower < SpectrumTraces[k][ts_k])
                        {
                            MaximumPower = SpectrumTraces[k][ts_k];
                            MaximumPowerFrequency = ts.X_Frequency[ts_k];
                        }
                        if (MinimumPower > SpectrumTraces[k][ts_k])
                        {
                            MinimumPower = SpectrumTraces[k][ts_k];
                            MinimumPowerFrequency = ts.X_Frequency[ts_k];
                        }
                    }
                }
                // The overall span is the lowest lower bound and the highest upper bound across
                // all sweeps.
                MinimumFrequency = MinimumFrequencies.Min();
                MaximumFrequency = MaximumFrequencies.Max();
                // Each sweep's time is paired with its own peak, not with the section's held
                // trace.
                GPSTimeVsPowerPairs = new GPSTimeValuePair(Times, peakPowerArray);
            }
        }
        public SAData[] MasterDataSet { get; private set; }
        public double[] MaximumFrequencies { get; private set; }
        public double MaximumFrequency { get; private set; }
        public double MaximumPower { get; private set; }
        public double MaximumPowerFrequency { get; private set; }
        public double[] MinimumFrequencies { get; private set; }
        public double MinimumFrequency { get; private set; }
        public double MinimumPower { get; private set; }
        public double MinimumPowerFrequency { get; private set; }
        public int NumberRecords { get; private set; }
        public double[][] SpectrumTraces { get; private set; }
        public DateTime[] Times { get; private set; }
        public List<TraceSection> TraceSections { get; private set; }
        
        /// <summary>
        /// When there was no data NumberRecords is 0, so the loop does nothing before
        /// SpectrumTraces is set to null.
        /// </summary>
        public void Dispose()
        {
            MasterDataSet = null;
            Times = null;
            for (int i = 0; i < NumberRecords; i++)
            {
                SpectrumTraces[i] = null;
            }
            SpectrumTraces = null;
            MinimumFrequencies = null;
            MaximumFrequencies = null;
            if (TraceSections != null)
            {
                for (int i = 0; i < TraceSections.Count; i++)
                {
                    TraceSections[i].Dispose();
                    TraceSections[i] = null;
                }
                TraceSections.Clear();
                TraceSections = null;
            }
            if (GPSTimeVsPowerPairs != null)
            {
                GPSTimeVsPowerPairs.Dispose();
                GPSTimeVsPowerPairs = null;
            }
        }
    }
    /// <summary>
    /// Holds a trace on an evenly spaced frequency grid from MinimumFrequency to MaximumFrequency
    /// inclusive.
    /// </summary>
    public class TraceSection : IDisposable
    {
        /// <summary>
        /// X_Frequency[k] = min + (max - min) / (Points - 1) * k; 90 to 110 with 5 points gives 90,
        /// 95, 100, 105, 110. Y_Power copies the first Points values of yData into a new array, so
        /// later max-hold updates leave the source trace untouched.
        /// </summary>
        public TraceSection(double minFreq, double maxFreq, int points, double[] yData, int indexMin)
        {
            MinimumFrequency = minFreq;
            MaximumFrequency = maxFreq;
            Points = points;
            X_Frequency = new double[Points];
            Y_Power = new double[Points];
            for (int k = 0; k < Points; k++)
            {
                X_Frequency[k] = minFreq + (((maxFreq - minFreq) / (Points - 1)) * k);
                Y_Power[k] = yData[k];
            }
        }
        public double MaximumFrequency { get; private set; }
        public double MinimumFrequency { get; private set; }
        public int Points { get; private set; }
        public double[] X_Frequency { get; private set; }
        public double[] Y_Power { get; private set; }

        public void Dispose()
        {
            X_Frequency = null;
            Y_Power = null;
        }

        /// <summary>
        /// Returns the index of the grid point closest to frequency, or -1 outside the section.
        /// Ties go to the lower-frequency point, since the stable sort and FindIndex both keep the
        /// first match. Example: grid 90 to 110 in steps of 5 and frequency 101 give 100, index 2.
        /// </summary>
        public int GetIndexFromFrequency(double frequency)
        {
            if (MinimumFrequency <= frequency && MaximumFrequency >= frequency)
            {
                int index0 = (int)(((frequency - MinimumFrequency) / (MaximumFrequency - MinimumFrequency)) * Points);
                double nearest = X_Frequency.OrderBy(x => Math.Abs(x - frequency)).First();
                index0 = Array.FindIndex(X_Frequency, x => x == nearest);
                if (index0 < 0)
                    index0 = 0;
                else if (index0 >= Points)
                    index0 = Points - 1;
                return index0;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same nearest-grid-point lookup as GetIndexFromFrequency and returns the held
        /// power there, or the sentinel outside the section. Each call sorts the whole grid, so
        /// cost grows with Points times log Points.
        /// </summary>
        public double GetPowerFromFrequency(double frequency)
        {
            if (MinimumFrequency <= frequency && MaximumFrequency >= frequency)
            {
                double nearest = X_Frequency.OrderBy(x => Math.Abs(x - frequency)).First();
                int index = Array.FindIndex(X_Frequency, x => x == nearest);
                if (index < 0)
                    index = 0;
                else if (index >= Points)
                    index = Points - 1;
                return Y_Power[index];
            }
            return DataSourceSA.InvalidPowerLever;
        }

        /// <summary>
        /// Both extremes are taken over the max-hold trace, not over individual sweeps.
        /// </summary>
        public double MaximumPower()
        {
            return Y_Power.Max();
        }

        public double MinimumPower()
        {
            return Y_Power.Min();
        }
    }
}
