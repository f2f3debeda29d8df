/*
 * Turns the first table of a DataSet into receiver records and derived views of them. Each row
 * becomes an RXData, and its time and signal meter value are copied into parallel Times and
 * SignalLevels arrays. Consecutive rows that share frequency and demodulation mode are grouped
 * into ReceiverSections, and the time and signal arrays feed a GPSTimeValuePair. Dispose disposes
 * the sections and the pair and clears the record and time references.
 */
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    public class DataSourceRX : IDisposable
    {
        public bool HasData = false;
        public GPSTimeValuePair GPSTimeVsPowerPairs = new GPSTimeValuePair();

        /// <summary>
        /// Sentinel returned by ReceiverSection.GetPowerFromDateTime when the requested time lies
        /// outside a section.
        /// </summary>
        public static readonly int InvalidPowerLever = -500;
        /// <summary>
        /// With no tables or an empty first table the constructor returns early, leaving HasData
        /// false, the arrays and ReceiverSections null and the empty default pair in place.
        /// </summary>
        public DataSourceRX(DataSet ds)
        {
            try
            {
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0] != null)
                    {
                        int NumRows = ds.Tables[0].Rows.Count;
                        if (NumRows == 0)
                            return;
                        else
                            HasData = true;
                        MasterDataSet = new RXData[NumRows];
                        for (int k = 0; k < NumRows; k++)
                        {
                            MasterDataSet[k] = new RXData(ds.Tables[0].Rows[k], k);
                        }

                        Times = MasterDataSet.Select(x => x.AddedTime).ToArray();
                        SignalLevels = MasterDataSet.Select(x => x.SignalMeter).ToArray();

                        NumberRecords = Times.Count();
                        // Minimum and maximum are taken from the first and last rows, so they are
                        // true bounds only when the rows are stored in time order.
                        MinimumTime = Times[0];
                        MaximumTime = Times[NumberRecords - 1];

                        ReceiverSections = new List<ReceiverSection>();
                        List<int> indexValues = new List<int>();
                        List<int> yValues = new List<int>();
                        List<DateTime> timeValues = new List<DateTime>();
                        // Rows are split into runs: a new section starts whenever frequency or
                        // demodulation mode differs from the current run. Example: frequencies
                        // 100, 100, 200, 100 give sections with row indices [0, 1], [2] and [3].
                        // The bandwidth is read once here, so every section carries row 0's
                        // bandwidth.
                        double curFreq = MasterDataSet[0].Frequency;
                        string curDemod = MasterDataSet[0].DemodMode;
                        string bandwidth = MasterDataSet[0].Bandwidth;
                        indexValues.Add(0);
                        yValues.Add(MasterDataSet[0].SignalMeter);
                        timeValues.Add(MasterDataSet[0].AddedTime);
                        for (int i = 1; i < NumberRecords; i++)
                        {
                            if (MasterDataSet[i].Frequency != curFreq || MasterDataSet[i].DemodMode != curDemod)
                            {
                                ReceiverSections.Add(new ReceiverSection(curFreq, curDemod, indexValues.ToArray(), yValues.ToArray(), timeValues.ToArray(), bandwidth));
                                curFreq = MasterDataSet[i].Frequency;
                                curDemod = MasterDataSet[i].DemodMode;
                                indexValues.Clear();
                                yValues.Clear();
                                timeValues.Clear();
                            }
                            indexValues.Add(i);
                            yValues.Add(MasterDataSet[i].SignalMeter);
                            timeValues.Add(MasterDataSet[i].AddedTime);
                        }
                        // The loop only closes a run when the next one starts, so the last run is
                        // added here; every section therefore has at least one point.
                        ReceiverSections.Add(new ReceiverSection(curFreq, curDemod, indexValues.ToArray(), yValues.ToArray(), timeValues.ToArray(), bandwidth));

                        GPSTimeVsPowerPairs = new GPSTimeValuePair(Times, SignalLevels);
                    }
                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }
        public RXData[] MasterDataSet { get; private set; }
        public DateTime MaximumTime { get; private set; }
        public DateTime MinimumTime { get; private set; }
        public int NumberRecords { get; private set; }

        public List<ReceiverSection> ReceiverSections { get; private set; }
        public int[] SignalLevels { get; private set; }
        public DateTime[] Times { get; private set; }

        public void Dispose()
        {
            MasterDataSet = null;
            Times = null;
            if (ReceiverSections != null)
            {
                for (int i = 0; i < ReceiverSections.Count; i++)
                {
                    ReceiverSections[i].Dispose();
                    ReceiverSections[i] = null;
                }
                ReceiverSections.Clear();
                ReceiverSections = null;
            }
            if (GPSTimeVsPowerPairs != null)
            {
                GPSTimeVsPowerPairs.Dispose();
                GPSTimeVsPowerPairs = null;
            }
        }
    }

    /// <summary>
    /// One run of consecutive receiver records. X_IndexNumber holds the rows' indices into
    /// MasterDataSet, and Y_SMeter and Times hold the matching signal values and timestamps.
    /// </summary>
    public class ReceiverSection : IDisposable
    {
        public int Points;
        public DateTime[] Times;
        public int[] X_IndexNumber;
        public int[] Y_SMeter;

        public ReceiverSection(double frequency, string demodType, int[] xData, int[] yData, DateTime[] times, string bandwidth)
        {
            Frequency = frequency;
            DemodulationMode = demodType;
            X_IndexNumber = xData;
            Y_SMeter = yData;
            Times = times;
            Points = X_IndexNumber.Length;
            Bandwidth = bandwidth;
        }
        public string DemodulationMode { get; private set; }
        public double Frequency { get; private set; }
        public string Bandwidth { get; private set; }

        public void Dispose()
        {
            X_IndexNumber = null;
            Y_SMeter = null;
            Times = null;
        }

        /// <summary>
        /// Times outside the section's first-to-last range give the sentinel. Inside it, the entry
        /// with the smallest absolute time difference is chosen; the stable sort keeps the earlier
        /// entry on a tie. Example: times 0 s, 2 s, 5 s and query 3 s give distances 3, 1, 2, so
        /// index 1 is returned.
        /// </summary>
        public double GetPowerFromDateTime(DateTime time)
        {
            if (Times[0] <= time && Times[Points - 1] >= time)
            {
                DateTime nearest = Times.OrderBy(x => (x - time).Duration()).First();
                int index = Array.FindIndex(Times, x => x == nearest);
                if (index < 0)
                    index = 0;
                else if (index >= Points)
                    index = Points - 1;
                return Y_SMeter[index];
            }
            return DataSourceRX.InvalidPowerLever;
        }

        /// <summary>
        /// Y_SMeter is never empty after construction, since each section holds at least one point.
        /// </summary>
        public double MaximumPower()
        {
            return Y_SMeter.Max();
        }

        public double MinimumPower()
        {
            return Y_SMeter.Min();
        }
    }
}
