/*
 * Loads DF records from the first table of a DataSet into DFData objects and derives parallel
 * arrays of times, signal levels and quality levels, one entry per row in row order. The time and
 * signal arrays also feed a GPSTimeValuePair used for power-over-time lookups. Callers keep a list
 * of disabled row indices and announce changes to it through PopDisabledIndiciesChangedEvent. With
 * no table or no rows, the constructor leaves HasData false and every array null.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using System.Data;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    public class DataSourceDF : IDisposable
    {
         public delegate void DisabledRecordsEventHandler(object sender, DisabledRecordsEventArgs e);

        public static readonly int InvalidPowerLever = -500;

        public DataSourceDF(DataSet ds)
        {
            if(ds.Tables.Count > 0)
            {
                int rows = ds.Tables[0].Rows.Count;

                if (rows == 0)
                    return;

                this.HasData = true;

                this.MasterDataSet = new DFData[rows];

                for (int i = 0; i < rows; i++)
                {
                    this.MasterDataSet[i] = new DFData(ds.Tables[0].Rows[i], i);
                }

                this.Times = (from x in this.MasterDataSet select x.AddedTime).ToArray();
                this.SignalLevels = (from x in this.MasterDataSet select x.SignalLevel).ToArray();
                this.QualityLevels = (from x in this.MasterDataSet select x.Quality).ToArray();

                if (QualityLevels.Length > 0)
                {
                    // Only the first quality value decides the scale. If it exceeds 100, every
                    // value is passed through BearingQualityResolver.ResolveNormalQuality;
                    // otherwise all values are kept as read.
                    if (QualityLevels[0] > 100)
                    {
                        for (int x = 0; x < QualityLevels.Length; x++)
                        {
                            QualityLevels[x] = BearingQualityResolver.ResolveNormalQuality(QualityLevels[x]);
                        }
                    }
                }

                this.NumberRecords = this.Times.Count();
                this.DisabledRowIndices = new List<int>();

                // The minimum and maximum times come from the first and last rows rather than from
                // a search, so they match the data only when rows are stored in time order.
                this.MinimumTime = this.Times[0];
                this.MaximumTime = this.Times[this.NumberRecords - 1];

                // X_Index is the identity sequence 0..n-1, for example [0,1,2] for three rows.
                this.X_Index = new int[this.NumberRecords];
                for (int i = 0; i < this.NumberRecords; i++)
                {
                    this.X_Index[i] = i;
                }

                this.GPSTimeVsPowerPairs = new GPSTimeValuePair(Times, SignalLevels);

            }
        }

        public event DisabledRecordsEventHandler IndiciesChanged;

        public List<Int32> DisabledRowIndices { get; set; }

        public Boolean HasData;

        public DFData[] MasterDataSet { get; private set; }

        public DateTime MaximumTime { get; private set; }

        public DateTime MinimumTime { get; private set; }

        public Int32 NumberRecords { get; private set; }

        public Int32[] QualityLevels { get; private set; }

        public Int32[] SignalLevels { get; private set; }

        public DateTime[] Times { get; private set; }

        public Int32[] X_Index { get; private set; }

        public void Dispose()
        {
            MasterDataSet = null;
            Times = null;
            X_Index = null;
            SignalLevels = null;
            QualityLevels = null;

            if (DisabledRowIndices != null)
            {
                DisabledRowIndices.Clear();
                DisabledRowIndices = null;
            }

            if (GPSTimeVsPowerPairs != null)
            {
                GPSTimeVsPowerPairs.Dispose();
                GPSTimeVsPowerPairs = null;
            }
        }

        /// <summary>
        /// Raises IndiciesChanged with a copy of DisabledRowIndices, so handlers don't see later
        /// edits. The list is only set when the constructor found rows, and ToList on null throws
        /// ArgumentNullException.
        /// </summary>
        public void PopDisabledIndiciesChangedEvent()
        {
            if (IndiciesChanged != null)
                IndiciesChanged(this, new DisabledRecordsEventArgs(DisabledRowIndices));
        }

        #region GPS and DF Line work
        /// <summary>
        /// Starts as an empty pair, so callers get zero points rather than null when the
        /// constructor finds no rows.
        /// </summary>
        public GPSTimeValuePair GPSTimeVsPowerPairs = new GPSTimeValuePair();
        #endregion
    }

    public class DisabledRecordsEventArgs : EventArgs
    {
        public List<Int32> DisabledIndicies;

        public DisabledRecordsEventArgs(List<Int32> indicies)
        {
            this.DisabledIndicies = indicies.ToList();
        }
    }

}
