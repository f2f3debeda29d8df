/*
 * Loads multimeter readings from the first table of one DataSet and per-channel settings from the
 * first row of a second DataSet. Every row becomes a DMMData holding one value per meter slot. The
 * constructor then cuts these into one DMMSection per slot, each a series of levels against row
 * index and time, and builds a GPSTimeValuePair from the first slot only. Channel settings come
 * from the description row when it exists; otherwise ChannelSet falls back to standard settings
 * from DMMHardware.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using System.Data;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    public class DataSourceDMM : IDisposable
    {
        public static readonly Int32 InvalidPowerLever = -500;

        public Boolean HasData;

        private Dictionary<DMMHardware.DMMChannels, DMMChanConfig> ChannelFile;

        public DataSourceDMM(DataSet ds, DataSet dsDesc)
        {
            try
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0] != null)
                    {
                        // An empty data table ends the constructor here, so the description
                        // DataSet is not read either and ChannelSet falls back to defaults.
                        if (ds.Tables[0].Rows.Count == 0)
                            return;

                        this.HasData = true;

                        this.DMMDataSet = new List<DMMData>();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            this.DMMDataSet.Add(new DMMData(ds.Tables[0].Rows[i], i));
                        }

                        this.MasterDataSet = this.DMMDataSet.ToArray();

                        #region New way of doing things
                        this.DMMSections = new List<DMMSection>();

                        DMMDataValue dvtemp = MasterDataSet[0].Meters[0];

                        // The slot count is taken from the first record, so every later record
                        // must have at least as many meters.
                        for (Int32 i = 0; i < MasterDataSet[0].Meters.Count(); i++)
                        {
                            DMMHardware.DMMChannels dmmchan = default(DMMHardware.DMMChannels);

                            // A slot's channel is the last non-default channel found across all
                            // records, so a slot whose channel is set in only some rows still gets
                            // named. If no row sets it, the section keeps the default channel.
                            for (Int32 j = 0; j < this.DMMDataSet.Count; j++)
                            {
                                if (DMMDataSet[j].Meters[i].DMMChannel != default(DMMHardware.DMMChannels))
                                {
                                    dmmchan = DMMDataSet[j].Meters[i].DMMChannel;
                                }
                            }
                           
                            DMMSections.Add(new DMMSection(dmmchan.ToString(),
                                                                  Enumerable.ToArray(Enumerable.Range(0, this.DMMDataSet.Count)),
                                                                  this.DMMDataSet.Select(x => x.Meters[i].DMMLevel).ToArray(),
                                                                  this.DMMDataSet.Select(x => x.AddedTime).ToArray(), dmmchan));
                        }

                        // VoltageLevels reads meter slot 0 only, so this power pair tracks the
                        // first channel.
                        this.GPSTimeVsPowerPairs = new GPSTimeValuePair(this.Times, this.VoltageLevels);
                        #endregion
                    }

                    if (dsDesc.Tables[0].Rows.Count >= 1)
                    {
                        this.ChannelFile = new Dictionary<DMMHardware.DMMChannels, DMMChanConfig>();

                        // The description row is read as one leading column that is skipped, then
                        // groups of six values: a channel name parsed with Enum.Parse, followed by
                        // five settings for DMMChanConfig. For example, 13 columns give 12 values
                        // and two channels. The values after the first column must come in whole
                        // groups of six, and a channel named twice makes Dictionary.Add throw.
                        object[] temp = dsDesc.Tables[0].Rows[0].ItemArray;

                        String[] temparray = new String[temp.Length - 1];

                        for (Int32 i = 1; i < temp.Length; i++)
                        {
                            temparray[i - 1] = temp[i].ToString();
                        }

                        for (Int32 i = 0; i < temparray.Length; i += 6)
                        {
                            DMMHardware.DMMChannels ch = (DMMHardware.DMMChannels)Enum.Parse(typeof(DMMHardware.DMMChannels), temparray[i]);

                            String[] temparray2 = { temparray[i + 1], temparray[i + 2], temparray[i + 3], temparray[i + 4], temparray[i + 5] };

                            this.ChannelFile.Add(ch, new DMMChanConfig(temparray2));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region External Variables and Properties
        public DMMData[] MasterDataSet { get; private set; }

        public List<DMMData> DMMDataSet { get; private set; }

        /// <summary>
        /// Returns the loaded description when there is one. Otherwise it builds a new dictionary
        /// on each call from the first record's meters using DMMHardware's standard settings, or
        /// returns an empty one when no records were read.
        /// </summary>
        public Dictionary<DMMHardware.DMMChannels, DMMChanConfig> ChannelSet
        {
            get
            {
                if (this.ChannelFile != null)
                    return this.ChannelFile;

                Dictionary<DMMHardware.DMMChannels, DMMChanConfig> dict = new Dictionary<DMMHardware.DMMChannels, DMMChanConfig>();

                if (this.DMMDataSet != null)
                {
                    DMMHardware dmm = new DMMHardware();

                    foreach (DMMDataValue dmmdv in this.DMMDataSet.First().Meters.AsEnumerable())
                    {
                        dict.Add(dmmdv.DMMChannel, dmm.ChannelStd[dmmdv.DMMChannel]);
                    }
                }

                return dict;
            }
        }

        /// <summary>
        /// With no records this returns the current clock time rather than a recorded one. Like
        /// MinimumTime, it relies on the list's order, not a search.
        /// </summary>
        public DateTime MaximumTime
        {
            get
            {
                if (this.DMMDataSet != null)
                    return this.DMMDataSet.Last<DMMData>().AddedTime;
                else
                    return DateTime.Now;
            }
        }

        public DateTime MinimumTime
        {
            get
            {
                if (this.DMMDataSet != null)
                    return this.DMMDataSet.First<DMMData>().AddedTime;
                else
                    return DateTime.Now;
            }
        }

        public Int32 NumberRecords
        {
            get
            {
                if (this.DMMDataSet != null)
                    return this.DMMDataSet.Count;
                else
                    return 0;
            }
        }

        public List<DMMSection> DMMSections { get; private set; }

        /// <summary>
        /// Like Times and AllLevels, this builds a new array from the records on each read, here
        /// from meter slot 0.
        /// </summary>
        public Double[] VoltageLevels
        {
            get
            {
                if (this.DMMDataSet != null)
                    return this.DMMDataSet.Select(x => x.Meters[0].DMMLevel).ToArray<Double>();
                else
                    return null;
            }
        }

        /// <summary>
        /// Concatenates slot by slot, not row by row: with two meters and three records the result
        /// is m0r0, m0r1, m0r2, m1r0, m1r1, m1r2.
        /// </summary>
        public Double[] AllLevels
        {
            get
            {
                if (this.DMMDataSet != null)
                {
                    List<Double> templist = new List<double>();

                    for (int i = 0; i < DMMDataSet[0].Meters.Count(); i++)
                    {
                        templist.AddRange(this.DMMDataSet.Select(x => x.Meters[i].DMMLevel).ToArray<Double>());
                    }

                    return templist.ToArray();
                }
                else
                    return null;
            }
        }

        public DateTime[] Times
        {
            get
            {
                if (this.DMMDataSet != null)
                    return this.DMMDataSet.Select(x => x.AddedTime).ToArray<DateTime>();
                else
                    return null;
            }
        }
        #endregion

        #region External Functions
        public void Dispose()
        {
            MasterDataSet = null;
            
            if (DMMSections != null)
            {
                for (Int32 x = 0; x < this.DMMSections.Count; x++)
                {
                    this.DMMSections[x].Dispose();
                    this.DMMSections[x] = null;
                }

                this.DMMSections.Clear();
                this.DMMSections = null;
            }

            if (GPSTimeVsPowerPairs != null)
            {
                GPSTimeVsPowerPairs.Dispose();
                GPSTimeVsPowerPairs = null;
            }
        }
        #endregion

        #region GPS and DF Line work
        public GPSTimeValuePair GPSTimeVsPowerPairs = new GPSTimeValuePair();
        #endregion
    }

    /// <summary>
    /// One meter slot's series. GetVoltageFromDateTime indexes Y_VMeter by a position found in
    /// Times, so the index, level and time arrays must line up, with Points as their shared length.
    /// </summary>
    public class DMMSection : IDisposable
    {
        public Int32 Points;
        public DateTime[] Times;
        public Int32[] X_IndexNumber;
        public Double[] Y_VMeter;
        public DMMHardware.DMMChannels Channel;

        public DMMSection(String seriesname, Int32[] xData, Double[] yData, DateTime[] times)
        {
            SeriesName = seriesname;
            X_IndexNumber = xData;
            Y_VMeter = yData;
            Times = times;
            Points = this.X_IndexNumber.Length;
        }

        public DMMSection(String seriesname, Int32[] xData, Double[] yData, DateTime[] times, DMMHardware.DMMChannels _chan)
        {
            SeriesName = seriesname;
            X_IndexNumber = xData;
            Y_VMeter = yData;
            Times = times;
            Points = this.X_IndexNumber.Length;
            Channel = _chan;
        }

        public String SeriesName { get; private set; }

        public void Dispose()
        {
            X_IndexNumber = null;
            Y_VMeter = null;
            Times = null;
        }

        /// <summary>
        /// Returns the level whose time is closest to the query, or InvalidPowerLever (-500) when
        /// the query is before Times[0] or after the last time. Those two entries are taken as the
        /// range, so times must be ascending. All times are sorted by distance on every call, and
        /// OrderBy is stable, so a tie goes to the earlier entry. With times 10:00:00 and 10:00:04,
        /// a query at 10:00:03 gives index 1 and one at 10:00:02 gives index 0.
        /// </summary>
        public Double GetVoltageFromDateTime(DateTime time)
        {
            if (Times[0] <= time && Times[this.Points - 1] >= time)
            {
                DateTime nearest = (from x in Times orderby (x - time).Duration() select x).First();
                // FindIndex returns the first entry equal to the nearest time, so duplicate times
                // resolve to the earliest. Because nearest always comes from Times, the clamps
                // below leave the index unchanged.
                Int32 index = Array.FindIndex(Times, x => x == nearest);

                if (index < 0)
                    index = 0;
                else if (index >= this.Points)
                    index = this.Points - 1;

                return Y_VMeter[index];
            }
            else
                return DataSourceDMM.InvalidPowerLever;
        }

        public Double MaximumPower()
        {
            return Y_VMeter.Max();
        }

        public Double MinimumPower()
        {
            return Y_VMeter.Min();
        }
    }
}
