/*
 * Defines the data objects passed around during data-file playback. DataFileEngineEventArgs wraps
 * one record of a single kind together with its file and record ids, DataFileEngineTimeKeeper
 * holds per-kind timestamps and neighbouring records, TimingEventArgs carries a playback position,
 * and GPSBoundBox describes a latitude and longitude rectangle that can be merged with another and
 * centred.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System;
using System.Collections.Generic;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    /// <summary>
    /// Each payload constructor sets DataType to match the record it stores and leaves the other
    /// payload properties null, so consumers should switch on DataType before reading a payload.
    /// The first two constructors leave DataID at 0.
    /// </summary>
    public class DataFileEngineEventArgs
    {
        public DataFileEngineEventArgs(int fileID)
        {
            FileID = fileID;
        }
        public DataFileEngineEventArgs(int fileID, DataType dataType)
        {
            FileID = fileID;
            DataType = dataType;
        }
        /// <summary>
        /// Carries a type and a MapClear flag with no record attached.
        /// </summary>
        public DataFileEngineEventArgs(int fileID, int dataID, DataType dataType, bool mapClear)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = dataType;
            MapClear = mapClear;
        }
        public DataFileEngineEventArgs(int fileID, int dataID, SAData data)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = DataType.SA;
            DataSA = data;
        }
        public DataFileEngineEventArgs(int fileID, int dataID, DFData data)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = DataType.DF;
            DataDF = data;
        }
        public DataFileEngineEventArgs(int fileID, int dataID, RXData data)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = DataType.RX;
            DataRX = data;
        }
        /// <summary>
        /// The DMM record travels with a caller-supplied list of DMM readings kept as voltage
        /// history.
        /// </summary>
        public DataFileEngineEventArgs(int fileID, int dataID, DMMData data,List<DMMData> voltagehistory)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = DataType.DMM;
            DataDMM = data;
            DMMVoltageHistory = voltagehistory;
        }
        /// <summary>
        /// The GPS record travels with a caller-supplied list of route points.
        /// </summary>
        public DataFileEngineEventArgs(int fileID, int dataID, GPSData data,List<System.Drawing.PointF> dataRoute)
        {
            FileID = fileID;
            DataID = dataID;
            DataType = DataType.GPS;
            DataGPS = data;
            DataRoute = dataRoute;
        }
        public DFData DataDF { get; private set; }
        public GPSData DataGPS { get; private set; }
        public int DataID { get; private set; }
        public List<System.Drawing.PointF> DataRoute { get; private set; }
        public List<DMMData> DMMVoltageHistory { get; private set; }
        public RXData DataRX { get; private set; }
        public DMMData DataDMM { get; private set; }
        public SAData DataSA { get; private set; }
        public DataType DataType { get; private set; }
        public int FileID { get; private set; }

        /// <summary>
        /// MapClear is the only property here that can be changed after construction.
        /// </summary>
        public bool MapClear { get; set; }
    }
    /// <summary>
    /// The constructor gives all five last-good times the same start value; the lower and upper
    /// record pairs for each kind start null and remain so until set.
    /// </summary>
    public class DataFileEngineTimeKeeper
    {
        public DataFileEngineTimeKeeper(DateTime start)
        {
            LastGoodSATime = LastGoodDFTime = LastGoodGPSTime = LastGoodRXTime = LastGoodDMMTime = start;
        }
        public DFData DFNextLower { get; set; }
        public DFData DFNextUpper { get; set; }
        public GPSData GPSNextLower { get; set; }
        public GPSData GPSNextUpper { get; set; }
        public DateTime LastGoodDFTime { get; set; }
        public DateTime LastGoodGPSTime { get; set; }
        public DateTime LastGoodRXTime { get; set; }
        public DateTime LastGoodDMMTime { get; set; }
        public DateTime LastGoodSATime { get; set; }
        public RXData RXNextLower { get; set; }
        public RXData RXNextUpper { get; set; }
        public DMMData DMMNextLower { get; set; }
        public DMMData DMMNextUpper { get; set; }
        public SAData SANextLower { get; set; }
        public SAData SANextUpper { get; set; }
    }
    public class TimingEventArgs
    {
        public TimingEventArgs(long position)
        {
            Position = position;
        }

        public long Position { get; set; }
    }
    public class GPSBoundBox
    {
        public GPSBoundBox() { }
        public GPSBoundBox(double minLat, double maxLat, double minLng, double maxLng)
        {
            MinLatitude = minLat;
            MaxLatitude = maxLat;
            MinLongitude = minLng;
            MaxLongitude = maxLng;
        }
        public double MaxLatitude { get; set; }
        public double MaxLongitude { get; set; }
        public double MinLatitude { get; set; }
        public double MinLongitude { get; set; }

        /// <summary>
        /// Null inputs are tolerated: two nulls give null and one null gives the other box.
        /// Otherwise box1 itself is widened in place and returned, so any holder of box1 sees the
        /// merged extents. Example: latitudes 10..20 and 5..15 give 5..20.
        /// </summary>
        public static GPSBoundBox GetMaxExtents(GPSBoundBox box1, GPSBoundBox box2)
        {
            if (box1 == null && box2 == null)
                return null;
            else if (box1 == null)
                return box2;
            else if (box2 == null)
                return box1;

            GPSBoundBox box = box1;
            if (box2.MaxLatitude > box1.MaxLatitude)
                box.MaxLatitude = box2.MaxLatitude;

            if (box2.MinLatitude < box1.MinLatitude)
                box.MinLatitude = box2.MinLatitude;

            if (box2.MaxLongitude > box1.MaxLongitude)
                box.MaxLongitude = box2.MaxLongitude;

            if (box2.MinLongitude < box1.MinLongitude)
                box.MinLongitude = box2.MinLongitude;

            return box;
        }
        /// <summary>
        /// Item1 is the midpoint of the latitude bounds and Item2 of the longitude bounds; latitude
        /// 5..20 and longitude 0..10 give (12.5, 5).
        /// </summary>
        public Tuple<double, double> Center()
        {
            return new Tuple<double, double>((MinLatitude + MaxLatitude) / 2, (MinLongitude + MaxLongitude) / 2);
        }
    }
}
