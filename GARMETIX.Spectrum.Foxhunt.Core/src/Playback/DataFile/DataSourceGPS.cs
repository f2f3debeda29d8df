/*
 * Loads GPS fixes from the first table of a DataSet into GPSData objects, with parallel arrays of
 * times, latitudes and longitudes and a list of points for drawing the track. It also keeps
 * references to four caller-supplied GPSTimeValuePair series, the maximum power from SA, DF, RX
 * and DMM sources, so a fix's time can be matched to a power value. GPSTimeValuePair is that time
 * series: a time array paired with either Int32 or Double values, looked up by nearest time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using GARMETIX.Spectrum.DFTools.GPS;
using System.Data;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    public class DataSourceGPS : IDisposable
    {
        #region Public Fields
        public static readonly Double InvalidPowerLever = -500;

        public Boolean HasData;
        #endregion

        public DataSourceGPS(DataSet ds, GPSTimeValuePair powerSA, GPSTimeValuePair powerDF, GPSTimeValuePair powerRX, GPSTimeValuePair powerDMM)
        {
            if (ds.Tables.Count > 0)
            {
                int rows = ds.Tables[0].Rows.Count;

                if (rows == 0)
                    return;

                this.HasData = true;

                this.MasterDataSet = new GPSData[rows];

                for (int i = 0; i < rows; i++)
                {
                    this.MasterDataSet[i] = new GPSData(ds.Tables[0].Rows[i], i);
                }

                Times = (from x in MasterDataSet select x.AddedTime).ToArray();
                Latitudes = (from x in MasterDataSet select x.Latitude).ToArray();
                Longitudes = (from x in MasterDataSet select x.Longitude).ToArray();

                this.NumberRecords = this.Times.Count();
                // As in the DF source, the time range is read from the first and last rows, so it
                // is correct only for rows in time order.
                this.MinimumTime = this.Times[0];
                this.MaximumTime = this.Times[this.NumberRecords - 1];
                this.LatLongPairs = new List<PointF>();

                for (int i = 0; i < this.NumberRecords; i++)
                {
                    // Each point puts latitude in X and longitude in Y, narrowed from Double to
                    // Single.
                    this.LatLongPairs.Add(new PointF((Single)this.Latitudes[i], (Single)this.Longitudes[i]));
                }

                // The power pairs are stored by reference, not copied.
                this.MaxPowerSA = powerSA;

                this.MaxPowerDF = powerDF;

                this.MaxPowerRX = powerRX;

                this.MaxPowerDMM = powerDMM;
            }
        }

        #region Public Fields and Properties
        public Double[] Latitudes { get; private set; }

        public List<PointF> LatLongPairs { get; private set; }

        public Double[] Longitudes { get; private set; }

        public GPSData[] MasterDataSet { get; private set; }

        public DateTime MaximumTime { get; private set; }

        public GPSTimeValuePair MaxPowerDF { get; private set; }

        public GPSTimeValuePair MaxPowerRX { get; private set; }

        public GPSTimeValuePair MaxPowerDMM { get; private set; }

        public GPSTimeValuePair MaxPowerSA { get; private set; }

        public DateTime MinimumTime { get; private set; }

        public Int32 NumberRecords { get; private set; }

        public DateTime[] Times { get; private set; }

        #endregion

        #region Dispose
        public void Dispose()
        {
            this.MasterDataSet = null;
            this.Times = null;
            this.Latitudes = null;
            this.Longitudes = null;

            if (LatLongPairs != null)
            {
                LatLongPairs.Clear();
                LatLongPairs = null;
            }

            // Disposing a shared power pair nulls its arrays, so any other object holding the same
            // instance loses that data too.
            if (MaxPowerSA != null)
            {
                MaxPowerSA.Dispose();
                MaxPowerSA = null;
            }

            if (MaxPowerDF != null)
            {
                MaxPowerDF.Dispose();
                MaxPowerDF = null;
            }

            if (MaxPowerRX != null)
            {
                MaxPowerRX.Dispose();
                MaxPowerRX = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Pairs a time array with one value array. Only one of ValueInt and ValueDouble is filled and
    /// the other is left empty, while Points is the number of times.
    /// </summary>
    public class GPSTimeValuePair : IDisposable
    {
        public GPSTimeValuePair()
        {
            Times = new DateTime[0];
            ValueInt = new int[0];
            ValueDouble = new double[0];
            Points = 0;
        }

        /// <summary>
        /// When the lengths differ nothing is assigned, so the arrays stay null and Points stays 0.
        /// </summary>
        public GPSTimeValuePair(DateTime[] times, Int32[] values)
        {
            if (times.Length == values.Length)
            {
                Times = times;
                ValueInt = values;
                ValueDouble = new double[0];
                Points = Times.Length;
            }
        }

        public GPSTimeValuePair(DateTime[] times, Double[] values)
        {
            if (times.Length == values.Length)
            {
                Times = times;
                ValueInt = new int[0];
                ValueDouble = values;
                Points = Times.Length;
            }
        }

        public DateTime[] Times { get; private set; }

        public Int32[] ValueInt { get; private set; }

        public Double[] ValueDouble { get; private set; }

        public Int32 Points { get; private set; }

        /// <summary>
        /// True when at least one time exists; the default empty instance reports false.
        /// </summary>
        public Boolean HasData
        {
            get
            {
                return Times.Length > 0;
            }
        }

        public void Dispose()
        {
            Times = null;
            ValueInt = null;
            ValueDouble = null;
        }

        /// <summary>
        /// Needs at least one point, since Times[0] is read first. Inside the first-to-last time
        /// range it returns the value at the nearest time, with ties going to the earlier entry as
        /// in DMMSection; outside that range it returns InvalidPowerLever, -500. Only the Double
        /// constructor fills ValueDouble.
        /// </summary>
        public Double GetNearestDouble(DateTime time)
        {
            if (Times[0] <= time && Times[this.Points - 1] >= time)
            {
                DateTime nearest = (from x in Times orderby (x - time).Duration() select x).First();
                Int32 index = Array.FindIndex(Times, x => x == nearest);
                if (index < 0)
                    index = 0;
                else if (index >= this.Points)
                    index = this.Points - 1;
                return ValueDouble[index];
            }
            else
                return DataSourceGPS.InvalidPowerLever;
        }

        /// <summary>
        /// Same lookup over ValueInt, which only the Int32 constructor fills. The out-of-range
        /// result is -500 cast to Int32.
        /// </summary>
        public Int32 GetNearestInt(DateTime time)
        {
            if (Times[0] <= time && Times[this.Points - 1] >= time)
            {
                DateTime nearest = (from x in Times orderby (x - time).Duration() select x).First();
                Int32 index = Array.FindIndex(Times, x => x == nearest);
                if (index < 0) 
                    index = 0; 
                else if (index >= this.Points) 
                    index = this.Points - 1;
                return ValueInt[index];
            }
            else
                return (Int32)(DataSourceGPS.InvalidPowerLever);
        }

        /// <summary>
        /// Returns 0.0 when there is no data or the pair holds Int32 values, so a real maximum of
        /// zero looks the same as no data.
        /// </summary>
        public double MaxDouble()
        {
            if (this.HasData && this.ValueDouble.Length > 0)
                return this.ValueDouble.Max();
            else
                return 0.0;
        }

        /// <summary>
        /// Same zero fallback for Int32 values: 0 when the pair is empty or was built from Double
        /// values.
        /// </summary>
        public Int32 MaxInt()
        {
            if (this.HasData && this.ValueInt.Length > 0)
                return this.ValueInt.Max();
            else
                return 0;
        }

        /// <summary>
        /// Minimum follows the same zero fallback as the maximum.
        /// </summary>
        public double MinDouble()
        {
            if (this.HasData && this.ValueDouble.Length > 0)
                return this.ValueDouble.Min();
            else
                return 0.0;
        }

        public Int32 MinInt()
        {
            if (this.HasData && this.ValueInt.Length > 0)
                return this.ValueInt.Min();
            else
                return 0;
        }
    }
}
