/*
 * Loads a recorded hunt file into five per-instrument data sources (SA, DF, RX, DMM, GPS) and
 * replays it by time. For a requested timestamp it finds the nearest earlier record of each type
 * and raises DataReady, DataClear or ClearMap to listeners. A time keeper holds, per type, the
 * last shown time and the next two records, so a call that moves forward only a little can skip
 * the search. FindRowBefore and FindRowAfter support replay, fast-forward through DF and GPS
 * events, and grouping of DF bearings by GPS interval. LoadFile must run before any query, because
 * it builds the sources, the start and stop times and the time keeper; CloseFile disposes them.
 * Export writes the chosen types to a spreadsheet on a BackgroundWorker that reports progress and
 * can be cancelled.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.FileInterface;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter;
using GemBox.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    /// <summary>
    /// Engine to read a FoxHunt data file (v2.0) and output the data in a synchronized manner.
    /// </summary>
    public class DataFileEngine
    {
        /// <summary>
        /// Runs the spreadsheet export off the calling thread. BackgroundWorker.RunWorkerAsync
        /// throws if an export is still running, so ExportData must not be called twice at once.
        /// </summary>
        private BackgroundWorker ExportBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Last progress percent reported during an export. Starting at -10 means the first
        /// computed percent (0 or more) is at least 5 above it, so the first row always reports.
        /// DoWork resets it at the start of each export.
        /// </summary>
        private int lastPercent = -10;
        /// <summary>
        /// Variable to hold the list of disabled DF indices.
        /// </summary>
        private List<int> myDisabledDFIndices;

        /// <summary>
        /// Dirty flag for the disabled DF list, checked by CloseFile to decide whether to offer a
        /// save. Only assigning DisabledDFIndices sets it; adding to or removing from the existing
        /// list in place does not.
        /// </summary>
        private bool myDisabledDataFileChanged = true;

        /// <summary>
        /// Created in LoadFile from StartTime. Holds, for each data type, the time of the last
        /// shown record and the next two records after it, which PerformFullDataUpdate uses to
        /// avoid a full search.
        /// </summary>
        private DataFileEngineTimeKeeper myTimeKeeper;
        /// <summary>
        /// Used to turn off skipping GPS data when the car doesn't achieve the set speed threshold
        /// yet has a slew of DF data readings.
        /// </summary>
        public bool SkipUnderSpeedGPS = true;

        /// <summary>
        ///   Default constructor. Initializes all variables.
        /// </summary>
        public DataFileEngine()
        {
            // The filter engine gets a back-reference to this engine.
            FilterEngine = new FilterEngine(this);
            // Assigning through the property sets the dirty flag as a side effect.
            DisabledDFIndices = new List<int>();
            // Clears that flag again so that an engine with no user edits does not prompt to save
            // on close.
            myDisabledDataFileChanged = false;
            // Cancellation is needed by CancelExport, and progress reporting by PopProgress.
            ExportBackgroundWorker.WorkerSupportsCancellation = true;
            ExportBackgroundWorker.WorkerReportsProgress = true;
            ExportBackgroundWorker.DoWork += ExportBackgroundWorker_DoWork;
            ExportBackgroundWorker.ProgressChanged += ExportBackgroundWorker_ProgressChanged;
            ExportBackgroundWorker.RunWorkerCompleted += ExportBackgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// This event fires when the map should clear.
        /// </summary>
        public event DataFileEngineEventHandler ClearMap;

        /// <summary>
        /// This event fires when a data point is cleared for any reason. This may fire with DataType.ALL if DF data should be forcibly killed from the map.
        /// </summary>
        public event DataFileEngineEventHandler DataClear;

        /// <summary>
        /// This event fires when a point of data is ready for use.
        /// </summary>
        public event DataFileEngineEventHandler DataReady;

        /// <summary>
        /// This event fires when a requested time lies outside the bounds of the current file.
        /// </summary>
        public event DataFileEngineEventHandler DateTimeOutsideFileBounds;

        /// <summary>
        /// This event fires when reading data is completed on an external thread.
        /// </summary>
        public event RunWorkerCompletedEventHandler ExportCompleted;

        /// <summary>
        /// This event fires when data being read progresses on an external thread.
        /// </summary>
        public event ProgressChangedEventHandler ExportProgressChanged;

        #region Properties

        /// <summary>
        /// Package data source for DF data.
        /// </summary>
        public DataSourceDF DF { get; private set; }

        /// <summary>
        /// List of DF data to remove from reading
        /// </summary>
        public List<int> DisabledDFIndices
        {
            get { return myDisabledDFIndices; }
            // Replaces the whole list and marks it as changed, so CloseFile will offer to save it.
            set { myDisabledDFIndices = value; myDisabledDataFileChanged = true; }
        }

        /// <summary>
        /// Filename that a particular engine is currently using.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Filter Engine. Contains the range of data to leave turned on.
        /// </summary>
        public FilterEngine FilterEngine { get; set; }

        /// <summary>
        /// Package data source for GPS data.
        /// </summary>
        public DataSourceGPS GPS { get; private set; }

        /// <summary>
        /// Package data source for the GPS bounding box
        /// </summary>
        public GPSBoundBox GPSRouteBounds
        {
            get
            {
                // Returns null when no file is loaded or there is no GPS data. Otherwise the box
                // spans the minimum and maximum of every latitude and longitude, which takes four
                // full passes over the arrays.
                if (GPS == null || !GPS.HasData) { return null; }
                double minLatitude = GPS.Latitudes.Min();
                double maxLatitude = GPS.Latitudes.Max();
                double minLongitude = GPS.Longitudes.Min();
                double maxLongitude = GPS.Longitudes.Max();
                return new GPSBoundBox(minLatitude, maxLatitude, minLongitude, maxLongitude);
            }
        }

        /// <summary>
        /// Identification Number for a particular engine.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Package data source for RX data.
        /// </summary>
        public DataSourceRX RX { get; private set; }

        /// <summary>
        /// Package data source for DMM data.
        /// </summary>
        public DataSourceDMM DMM { get; private set; }

        /// <summary>
        /// Package data source for SA data
        /// </summary>
        public DataSourceSA SA { get; private set; }

        /// <summary>
        /// List of indices currently selected by the user.
        /// </summary>
        public List<int> SelectedDFIndices { get; set; }

        /// <summary>
        /// Start time for DataFileEngine instance.
        /// </summary>
        public DateTime StartTime { get; private set; }
        /// <summary>
        /// Stop time for DataFileEngine instance.
        /// </summary>
        public DateTime StopTime { get; private set; }

        #endregion Properties

        public void CancelExport()
        {
            // Only requests the stop. DoWork checks CancellationPending before each row and before
            // saving, so the export ends at the next check and no file is written.
            ExportBackgroundWorker.CancelAsync();
        }

        public void CloseFile()
        {
            // The filter engine is dropped first. The constructor is the only shown code that
            // creates one, so reusing this instance after close leaves FilterEngine null.
            FilterEngine = null;
            // The prompt is modal, so this must run on the UI thread. The list is saved against
            // Filename, and LoadDisabledIndices later reads it back by the same name.
            if (myDisabledDataFileChanged && DialogResult.Yes == MessageBox.Show("You have made changes to the list of disabled records. Would you like to save your changes?", "Changes Detected", MessageBoxButtons.YesNo))
            {
                DisabledDataFileRecordsEngine.SaveDisabledLists(new DisabledDataFileRecords() { DisabledDFIndices = DisabledDFIndices }, Filename);
            }
            // Assumes LoadFile has built all five sources. After they are set to null, a query
            // that uses them needs another LoadFile first.
            SA.Dispose();
            DF.Dispose();
            RX.Dispose();
            DMM.Dispose();
            GPS.Dispose();
            SA = null;
            DF = null;
            RX = null;
            DMM = null;
            GPS = null;
        }

        public void ExportData(bool df, bool sa, bool rx, bool dmm, bool gps, string filename)
        {
            // The six arguments are packed in a fixed order (df, sa, rx, dmm, gps, filename), and
            // DoWork reads them back by these same positions.
            ExportBackgroundWorker.RunWorkerAsync(new object[] { df, sa, rx, dmm, gps, filename });
        }

        /// <summary>
        /// Returns the index of the earliest record at or after searchID, or -1. SA is not handled
        /// and falls to the default. Example with times 10, 20 and 30: a search for 15 keeps 20 and
        /// 30 and picks 20 (index 1); a search for 20 gives index 1; a search for 35 fails the
        /// last-element check and gives -1.
        /// </summary>
        public int FindRowAfter(DataType dataType, DateTime searchID)
        {
            try
            {
                DateTime[] timesData = new DateTime[] { };
                switch (dataType)
                {
                    case DataType.DF:
                        timesData = DF.Times;
                        break;

                    case DataType.GPS:
                        timesData = GPS.Times;
                        break;

                    case DataType.RX:
                        timesData = RX.Times;
                        break;

                    case DataType.DMM:
                        timesData = DMM.Times;
                        break;

                    default:
                        return -1;
                }
                int maxIndexPossibleFinal = timesData.Length - 1;
                // Only the last element is compared, so the code treats it as the latest time. An
                // empty array throws here, and the catch turns that into -1, as it does for a
                // source that is null.
                if (timesData[maxIndexPossibleFinal] >= searchID)
                {
                    var nearest = timesData.Where(x => x >= searchID).OrderBy(x => (x - searchID).Duration()).First();
                    // FindIndex returns the first match, so when several records share the nearest
                    // timestamp, the lowest index is returned.
                    var nearestIndex = Array.FindIndex(timesData, x => x == nearest);
                    if (nearestIndex < 0) { nearestIndex = 0; } else if (nearestIndex > maxIndexPossibleFinal) { nearestIndex = maxIndexPossibleFinal; }
                    return nearestIndex;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the index of the latest record at or before searchID. Example with times 10, 20
        /// and 30: a search for 25 gives index 1 and a search for 30 gives index 2. A search
        /// earlier than the first record gives 0, not -1. -1 comes only from an unhandled type or a
        /// caught exception, such as an empty array or a null source.
        /// </summary>
        public int FindRowBefore(DataType dataType, DateTime searchID)
        {
            try
            {
                DateTime[] timesData = new DateTime[] { };
                switch (dataType)
                {
                    case DataType.SA:
                        timesData = SA.Times;
                        break;

                    case DataType.DF:
                        timesData = DF.Times;
                        break;

                    case DataType.RX:
                        timesData = RX.Times;
                        break;

                    case DataType.DMM:
                        timesData = DMM.Times;
                        break;

                    case DataType.GPS:
                        timesData = GPS.Times;
                        break;

                    default:
                        return -1;
                }
                int maxIndexPossibleFinal = timesData.Length - 1;
                if (timesData[0] <= searchID)
                {
                    // With sorted times, the candidate nearest to searchID is the latest one not
                    // after it. Ties go to the lowest index through FindIndex below.
                    var nearest = timesData.Where(x => x <= searchID).OrderBy(x => (x - searchID).Duration()).First();
                    var nearestIndex = Array.FindIndex(timesData, x => x == nearest);
                    if (nearestIndex < 0) { nearestIndex = 0; } else if (nearestIndex > maxIndexPossibleFinal) { nearestIndex = maxIndexPossibleFinal; }
                    return nearestIndex;
                }
                // A time before the first record maps to row 0. PerformFullDataUpdate rejects
                // times before StartTime earlier, so this case mainly reaches the other callers.
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Splits the window from timeStart to timeEnd into intervals, one per GPS fix. Each fix is
        /// paired with the enabled DF records whose times fall from the interval start up to, but
        /// not including, the next fix's time. Returns an empty result when either DF or GPS has no
        /// data. Any exception returns the pairs built so far.
        /// </summary>
        public DataFileEngineFastForwardResult GetBearingsFromTime(DateTime timeStart, DateTime timeEnd)
        {
            var output = new DataFileEngineFastForwardResult(ID);
            if (!DF.HasData || !GPS.HasData) { return output; }

            var initialGPSRow = FindRowBefore(DataType.GPS, timeStart);
            // FindRowBefore gives -1 only on error, and the code then starts from the first GPS
            // row.
            if (initialGPSRow == -1) { initialGPSRow = 0; }
            var finalGPSRow = FindRowBefore(DataType.GPS, timeEnd);
            if (finalGPSRow == -1) { return output; }
            try
            {
                // The row range is inclusive. Example: rows 3 to 5 give three pairs.
                var numberRowsOfGPS = finalGPSRow - initialGPSRow + 1;
                var currentStart = timeStart;
                var currentEnd = timeEnd;

                for (int iter = 0; iter < numberRowsOfGPS; iter++)
                {
                    var startGPS = GetGPSDataFromIndex(initialGPSRow + iter);
                    // Past the last GPS record this is null, and the interval then runs to
                    // timeEnd.
                    var endGPS = GetGPSDataFromIndex(initialGPSRow + 1 + iter);
                    // The interval closes at the next fix only if that fix has a different time
                    // and is earlier than currentEnd. For two fixes with the same timestamp, the
                    // earlier one's interval stays open to timeEnd.
                    if (endGPS != null && startGPS.AddedTime != endGPS.AddedTime && endGPS.AddedTime.CompareTo(currentEnd) < 0)
                    {
                        currentEnd = endGPS.AddedTime;
                    }
                    var pair = new GPSDFPair(startGPS);
                    // The DF scan starts at the first record at or after currentStart. With -1
                    // this fix gets no bearings but is still added.
                    var initialDFRow = FindRowAfter(DataType.DF, currentStart);
                    if (initialDFRow != -1)
                    {
                        while (initialDFRow < DF.NumberRecords)
                        {
                            // Disabled DF rows are stepped over without ending the scan.
                            if (DisabledDFIndices.Contains(initialDFRow)) { initialDFRow++; continue; }
                            // The scan stops at the first record at or after currentEnd. It relies
                            // on DF records being in time order.
                            if (DF.MasterDataSet[initialDFRow].AddedTime.CompareTo(currentEnd) >= 0)
                            {
                                break;
                            }
                            pair.DF.Add(DF.MasterDataSet[initialDFRow]);
                            initialDFRow++;
                        }
                    }
                    output.Pairs.Add(pair);
                    // The next interval starts where this one ended, and currentEnd is reset so
                    // the next fix can narrow it again.
                    currentStart = currentEnd;
                    currentEnd = timeEnd;
                }
                return output;
            }
            catch
            {
                return output;
            }
        }

        /// <summary>
        /// Finds the next DF or GPS event strictly after timeStart. Type is DF or GPS for whichever
        /// comes first, or DF_GPS when both share a time. If neither exists, Time is left at
        /// DateTime.MaxValue and Type is not set.
        /// </summary>
        public DataFileEngineFastForwardResult GetNextDForGPSData(DateTime timeStart)
        {
            var output = new DataFileEngineFastForwardResult(ID) { Time = DateTime.MaxValue };
            // There is nothing to step to when either stream is empty or the start is already past
            // the end of the file.
            if (!DF.HasData || !GPS.HasData || timeStart.CompareTo(StopTime) > 0) { return output; }
            var resultGPS = FindRowAfter(DataType.GPS, timeStart);
            var resultDF = FindRowAfter(DataType.DF, timeStart);
            // If only one index is -1, GetXDataFromIndex returns null for it, and its time becomes
            // MaxValue so the other stream wins the comparison.
            if (resultGPS == -1 && resultDF == -1) { return output; }
            var dataD = GetDFDataFromIndex(resultDF);
            var dataG = GetGPSDataFromIndex(resultGPS);
            var resultTimeDF = dataD == null ? DateTime.MaxValue : dataD.AddedTime;
            var resultTimeGPS = dataG == null ? DateTime.MaxValue : dataG.AddedTime;

            //  skip until the time is actually greater than the current track line
            while (resultTimeDF == timeStart)
            {
                // FindRowAfter includes records equal to timeStart, so they are stepped past one
                // by one. Running off the end gives null, which gives MaxValue and ends the loop.
                dataD = GetDFDataFromIndex(++resultDF);
                resultTimeDF = dataD == null ? DateTime.MaxValue : dataD.AddedTime;
            }
            while (resultTimeGPS == timeStart)
            {
                dataG = GetGPSDataFromIndex(++resultGPS);
                resultTimeGPS = dataG == null ? DateTime.MaxValue : dataG.AddedTime;
            }
            // Example: DF at 12:00:05 and GPS at 12:00:06 gives a negative result, so DF is
            // returned. Equal times give DF_GPS unless both are MaxValue, meaning neither stream
            // has a later record.
            var timeResult = resultTimeDF.CompareTo(resultTimeGPS);
            if (timeResult < 0) //  display DF
            {
                output.Type = DataType.DF;
                output.DF = dataD;
                output.Time = dataD.AddedTime;
            }
            else if (timeResult > 0)    //  display GPS
            {
                output.Type = DataType.GPS;
                output.GPS = dataG;
                output.Time = dataG.AddedTime;
            }
            else if (timeResult == 0 && resultTimeDF.CompareTo(DateTime.MaxValue) < 0)    //  display DF_GPS
            {
                // Both records are returned, and Time is taken from the GPS record, which is equal
                // to the DF time here.
                output.Type = DataType.DF_GPS;
                output.DF = dataD;
                output.GPS = dataG;
                output.Time = dataG.AddedTime;
            }
            return output;
        }

        public void LoadDisabledIndices()
        {
            // Looks up the saved list by the current Filename, so LoadFile must have set it first.
            var disabledLists = DisabledDataFileRecordsEngine.LoadDisabledLists(Filename);
            if (disabledLists != null)
            {
                // If nothing was saved, the current list is kept.
                DisabledDFIndices = disabledLists.DisabledDFIndices;
            }
            // Cleared in both cases, because the property setter above marks the list dirty even
            // though it only matches what is on disk.
            myDisabledDataFileChanged = false;
        }

        /// <summary>
        /// Must run before any query or replay call. It sets ID and Filename, builds the five
        /// sources from one file read, and derives StartTime and StopTime from them. It then seeds
        /// a new time keeper, which drops any cached positions from a previous file.
        /// </summary>
        public void LoadFile(int id, string filename)
        {
            ID = id;
            Filename = filename;
            var reader = new FileReader();
            reader.AbsorbDatabaseFromDisk(filename);
            SA = new DataSourceSA(reader.SA);
            DF = new DataSourceDF(reader.DF);
            RX = new DataSourceRX(reader.RX);
            DMM = new DataSourceDMM(reader.DMM, reader.DMMHardware);
            // GPS is built last because it takes the time-versus-power pairs of the other four
            // sources, so those must exist first.
            GPS = new DataSourceGPS(reader.GPS, SA.GPSTimeVsPowerPairs, DF.GPSTimeVsPowerPairs, RX.GPSTimeVsPowerPairs, DMM.GPSTimeVsPowerPairs);
            StartTime = GetStartTime();
            StopTime = GetEndTime();
            // The reader's sets are emptied only after every source and both file times have been
            // built from them.
            reader.EmptyDataSets();
            reader = null;
            myTimeKeeper = new DataFileEngineTimeKeeper(StartTime);
        }

        /// <summary>
        /// Reads the DataSource Engine's data files for the nearest records of all possible data.
        /// </summary>
        public DateTime PerformFullDataUpdate(DateTime searchID, bool hideDFMessage, bool forceHardSearch)
        {
            // Return value: DateTime.MinValue means the records were shown normally or the time
            // was out of bounds, in which case the bounds event was raised. Any other value is the
            // time of the next GPS fix at or above the speed threshold, which the caller can jump
            // to; nothing is displayed on that call.
            if (DateTimeOutsideBounds(searchID))
            {
                OnDateTimeOutsideFileBounds();
                return DateTime.MinValue;
            }

            DFData latestDF = null;

            //  DIRECTION FINDER
            bool needNextDF = false;

            {
                if (DF.HasData)
                {
                    needNextDF = false;
                    // Cached window, with the last shown DF at 10 s, the next record at 12 s and
                    // the one after at 14 s. A search at 11 s shows nothing new, 13 s shows the 12
                    // s record without searching, and 20 s falls through to a full FindRowBefore.
                    // A forced hard search, or an empty cache near the end of the data, always
                    // searches.
                    if (!forceHardSearch && myTimeKeeper.DFNextLower != null && myTimeKeeper.DFNextUpper != null)
                    {
                        if (searchID >= myTimeKeeper.LastGoodDFTime && searchID < myTimeKeeper.DFNextLower.AddedTime)
                        {
                            // The current record is still the latest, so nothing is redisplayed
                            // for this type.
                            latestDF = null;
                        }
                        else if (searchID >= myTimeKeeper.DFNextLower.AddedTime && searchID <= myTimeKeeper.DFNextUpper.AddedTime)
                        {
                            latestDF = myTimeKeeper.DFNextLower;
                        }
                        else
                        {
                            needNextDF = true;
                        }
                    }
                    else
                    {
                        needNextDF = true;
                    }
                    if (needNextDF)
                    {
                        // The flag is named for DF but is reset and reused for every type below.
                        int result = FindRowBefore(DataType.DF, searchID);
                        if (result != -1)
                        {
                            latestDF = DF.MasterDataSet[result];
                        }
                    }
                }
            }
            //  SPECTRUM ANALYZER
            SAData latestSA = null;
            {
                if (SA.HasData)
                {
                    // Same cached-window logic as the DF block, using the SA fields of the time
                    // keeper.
                    needNextDF = false;
                    if (!forceHardSearch && myTimeKeeper.SANextLower != null && myTimeKeeper.SANextUpper != null)
                    {
                        if (searchID >= myTimeKeeper.LastGoodSATime && searchID < myTimeKeeper.SANextLower.AddedTime)
                        {
                            latestSA = null;
                        }
                        else if (searchID >= myTimeKeeper.SANextLower.AddedTime && searchID <= myTimeKeeper.SANextUpper.AddedTime)
                        {
                            latestSA = myTimeKeeper.SANextLower;
                        }
                        else
                        {
                            needNextDF = true;
                        }
                    }
                    else
                    {
                        needNextDF = true;
                    }
                    if (needNextDF)
                    {
                        int result = FindRowBefore(DataType.SA, searchID);
                        if (result != -1)
                        {
                            latestSA = SA.MasterDataSet[result];
                        }
                    }
                }
            }
            //  RECEIVER
            RXData latestRX = null;
            {
                if (RX.HasData)
                {
                    // Same cached-window logic, using the RX fields of the time keeper.
                    needNextDF = false;
                    if (!forceHardSearch && myTimeKeeper.RXNextLower != null && myTimeKeeper.RXNextUpper != null)
                    {
                        if (searchID >= myTimeKeeper.LastGoodRXTime && searchID < myTimeKeeper.RXNextLower.AddedTime)
                        {
                            latestRX = null;
                        }
                        else if (searchID >= myTimeKeeper.RXNextLower.AddedTime && searchID <= myTimeKeeper.RXNextUpper.AddedTime)
                        {
                            latestRX = myTimeKeeper.RXNextLower;
                        }
                        else
                        {
                            needNextDF = true;
                        }
                    }
                    else
                    {
                        needNextDF = true;
                    }
                    if (needNextDF)
                    {
                        int result = FindRowBefore(DataType.RX, searchID);
                        if (result != -1)
                        {
                            latestRX = RX.MasterDataSet[result];
                        }
                    }
                }
            }
            //  Digital Multi-meter
            DMMData latestDMM = null;
            {
                if (DMM.HasData)
                {
                    // Same cached-window logic, using the DMM fields of the time keeper.
                    needNextDF = false;
                    if (!forceHardSearch && myTimeKeeper.DMMNextLower != null && myTimeKeeper.DMMNextUpper != null)
                    {
                        if (searchID >= myTimeKeeper.LastGoodDMMTime && searchID < myTimeKeeper.DMMNextLower.AddedTime)
                        {
                            latestDMM = null;
                        }
                        else if (searchID >= myTimeKeeper.DMMNextLower.AddedTime && searchID <= myTimeKeeper.DMMNextUpper.AddedTime)
                        {
                            latestDMM = myTimeKeeper.DMMNextLower;
                        }
                        else
                        {
                            needNextDF = true;
                        }
                    }
                    else
                    {
                        needNextDF = true;
                    }
                    if (needNextDF)
                    {
                        int result = FindRowBefore(DataType.DMM, searchID);
                        if (result != -1)
                        {
                            latestDMM = DMM.MasterDataSet[result];
                        }
                    }
                }
            }
            //  GPS
            GPSData latestGPS = null;

            {
                if (GPS.HasData)
                {
                    // Same cached-window logic, using the GPS fields of the time keeper.
                    needNextDF = false;
                    if (!forceHardSearch && myTimeKeeper.GPSNextLower != null && myTimeKeeper.GPSNextUpper != null)
                    {
                        if (searchID >= myTimeKeeper.LastGoodGPSTime && searchID < myTimeKeeper.GPSNextLower.AddedTime)
                        {
                            latestGPS = null;
                        }
                        else if (searchID >= myTimeKeeper.GPSNextLower.AddedTime && searchID <= myTimeKeeper.GPSNextUpper.AddedTime)
                        {
                            latestGPS = myTimeKeeper.GPSNextLower;
                        }
                        else
                        {
                            needNextDF = true;
                        }
                    }
                    else
                    {
                        needNextDF = true;
                    }
                    if (needNextDF)
                    {
                        int result = FindRowBefore(DataType.GPS, searchID);
                        if (result != -1)
                        {
                            latestGPS = GPS.MasterDataSet[result];
                        }
                    }
                }
            }

            if (latestGPS != null)
            {
                // When skipping is on and the chosen fix is below the speed threshold, the method
                // looks forward for a faster fix instead of displaying anything.
                if (SkipUnderSpeedGPS && latestGPS.Speed < GPSInterface.SPEED_THRESHOLD)
                {
                    // The row is found by search here even if latestGPS came from the cache.
                    var result = FindRowBefore(DataType.GPS, searchID);
                    if (result != -1)
                    {
                        for (int iter = result + 1; iter < GPS.NumberRecords; iter++)
                        {
                            // Returns at the first fix at or above the threshold. If none is
                            // found, control falls through and the slow fix is displayed as usual.
                            if (GPS.MasterDataSet[iter].Speed >= GPSInterface.SPEED_THRESHOLD) { return GPS.MasterDataSet[iter].AddedTime; }
                        }
                    }
                }
                // GPS is displayed before DF, SA, RX and DMM, so listeners receive the position
                // first.
                DisplayRecordGPS(latestGPS);
            }

            if (latestDF != null)
            {
                if (hideDFMessage)
                {
                    // When the message is hidden, listeners first get a DataClear for this DF
                    // index. DisplayRecordDF then raises DataReady with MapClear set to true.
                    OnDataClear(latestDF.Index, DataType.DF, true);
                }
                DisplayRecordDF(latestDF, !hideDFMessage);
            }

            if (latestSA != null)
            {
                DisplayRecordSA(latestSA);
            }

            if (latestRX != null)
            {
                DisplayRecordRX(latestRX);
            }

            if (latestDMM != null)
            {
                DisplayRecordDMM(latestDMM);
            }
            return DateTime.MinValue;
        }

        private DateTime GetStartTime()
        {
            // Takes the earliest time over the types that have records. If all five are empty, the
            // result stays DateTime.MaxValue.
            DateTime result = DateTime.MaxValue;
            if (GPS.NumberRecords > 0 && GPS.MinimumTime < result)
            {
                result = GPS.MinimumTime;
            }
            if (SA.NumberRecords > 0 && SA.Times.Min() < result)
            {
                result = SA.Times.Min();
            }
            if (DF.NumberRecords > 0 && DF.MinimumTime < result)
            {
                result = DF.MinimumTime;
            }
            if (RX.NumberRecords > 0 && RX.MinimumTime < result)
            {
                result = RX.MinimumTime;
            }
            if (DMM.NumberRecords > 0 && DMM.MinimumTime < result)
            {
                result = DMM.MinimumTime;
            }
            return result;
        }

        private DateTime GetEndTime()
        {
            // Starts from GPS.MaximumTime without checking the GPS record count. The other types
            // raise the result only when they have records.
            DateTime result = GPS.MaximumTime;
            if (SA.NumberRecords > 0 && SA.Times.Max() > result)
            {
                result = SA.Times.Max();
            }
            if (DF.NumberRecords > 0 && DF.MaximumTime > result)
            {
                result = DF.MaximumTime;
            }
            if (RX.NumberRecords > 0 && RX.MaximumTime > result)
            {
                result = RX.MaximumTime;
            }
            if (DMM.NumberRecords > 0 && DMM.MaximumTime > result)
            {
                result = DMM.MaximumTime;
            }
            return result;
        }

        /// <summary>
        /// Simple check to make sure a user is looking for a time that's within the bounds of the current file.
        /// </summary>
        /// <param name="searchID">Time to look for.</param>
        /// <returns>True if the requested time is outside the file bounds.</returns>
        private bool DateTimeOutsideBounds(DateTime searchID)
        {
            // Both bounds are inclusive, so StartTime and StopTime themselves count as inside the
            // file.
            return (searchID.CompareTo(StartTime) < 0 || searchID.CompareTo(StopTime) > 0);
        }

        /// <summary>
        /// Records the time as last shown even for a disabled record, so the cached window still
        /// moves forward past it. An enabled record raises DataReady, with MapClear set to the
        /// opposite of updateMap. A disabled one raises ClearMap instead.
        /// </summary>
        private void DisplayRecordDF(DFData data, bool updateMap)
        {
            myTimeKeeper.LastGoodDFTime = data.AddedTime;
            if (!DisabledDFIndices.Contains(data.Index))
            {
                if (DataReady != null) { DataReady.Invoke(new DataFileEngineEventArgs(ID, data.Index, data) { MapClear = !updateMap }); }
            }
            else
            {
                if (ClearMap != null) { ClearMap.Invoke(new DataFileEngineEventArgs(ID, data.Index, data)); }
            }
            // The record's Index is used as its position in MasterDataSet. The cache needs Index +
            // 2 to exist. Example with 10 records: index 7 caches records 8 and 9, while index 8
            // clears the cache so the next update searches.
            if (data.Index >= DF.NumberRecords - 2)
            {
                myTimeKeeper.DFNextLower = null;
                myTimeKeeper.DFNextUpper = null;
            }
            else
            {
                myTimeKeeper.DFNextLower = DF.MasterDataSet[data.Index + 1];
                myTimeKeeper.DFNextUpper = DF.MasterDataSet[data.Index + 2];
            }
        }

        private void DisplayRecordGPS(GPSData data)
        {
            // Stored before raising the event, so the cached window in PerformFullDataUpdate is
            // measured from this fix.
            myTimeKeeper.LastGoodGPSTime = data.AddedTime;
            // Sends at most the last 1000 route points before, but not including, this fix.
            // Example: index 500 sends pairs 0 to 499; index 1500 sends the 1000 pairs 500 to 1499.
            var cutoff = data.Index <= 1000 ? 0 : data.Index - 1000;
            // At index 0 the range is empty, because the current fix itself is never included.
            if (DataReady != null) { DataReady.Invoke(new DataFileEngineEventArgs(ID, data.Index, data, GPS.LatLongPairs.GetRange(cutoff, data.Index - cutoff))); }
            // Same two-ahead cache rule as for DF.
            if (data.Index >= GPS.NumberRecords - 2)
            {
                myTimeKeeper.GPSNextLower = null;
                myTimeKeeper.GPSNextUpper = null;
            }
            else
            {
                myTimeKeeper.GPSNextLower = GPS.MasterDataSet[data.Index + 1];
                myTimeKeeper.GPSNextUpper = GPS.MasterDataSet[data.Index + 2];
            }
        }

        private void DisplayRecordRX(RXData data)
        {
            // Same display and cache pattern as SA, for receiver records.
            myTimeKeeper.LastGoodRXTime = data.AddedTime;
            if (DataReady != null) { DataReady.Invoke(new DataFileEngineEventArgs(ID, data.Index, data)); }
            if (data.Index >= RX.NumberRecords - 2)
            {
                myTimeKeeper.RXNextLower = null;
                myTimeKeeper.RXNextUpper = null;
            }
            else
            {
                myTimeKeeper.RXNextLower = RX.MasterDataSet[data.Index + 1];
                myTimeKeeper.RXNextUpper = RX.MasterDataSet[data.Index + 2];
            }
        }

        private void DisplayRecordDMM(DMMData data)
        {
            myTimeKeeper.LastGoodDMMTime = data.AddedTime;
            // Listeners get every DMM record up to this time, not just the new one. This scans the
            // full data set on each call.
            var range = DMM.MasterDataSet.Where(dmmdata => dmmdata.AddedTime <= data.AddedTime).ToList();
            if (DataReady != null) { DataReady.Invoke(new DataFileEngineEventArgs(ID, data.Index, data, range)); }
            // Same two-ahead cache rule as for DF.
            if (data.Index >= DMM.NumberRecords - 2)
            {
                myTimeKeeper.DMMNextLower = null;
                myTimeKeeper.DMMNextUpper = null;
            }
            else
            {
                myTimeKeeper.DMMNextLower = DMM.MasterDataSet[data.Index + 1];
                myTimeKeeper.DMMNextUpper = DMM.MasterDataSet[data.Index + 2];
            }
        }

        private void DisplayRecordSA(SAData data)
        {
            // Stored before raising DataReady, and the next two records are then cached unless
            // this record is within the last two.
            myTimeKeeper.LastGoodSATime = data.AddedTime;
            if (DataReady != null) { DataReady.Invoke(new DataFileEngineEventArgs(ID, data.Index, data)); }
            if (data.Index >= SA.NumberRecords - 2)
            {
                myTimeKeeper.SANextLower = null;
                myTimeKeeper.SANextUpper = null;
            }
            else
            {
                myTimeKeeper.SANextLower = SA.MasterDataSet[data.Index + 1];
                myTimeKeeper.SANextUpper = SA.MasterDataSet[data.Index + 2];
            }
        }

        /// <summary>
        /// The actual file export runs on a background worker thread. Export throws updates every 5% completed.
        /// </summary>
        /// <param name="sender">Object that asked for the thread to start.</param>
        /// <param name="e">Conditions of execution.</param>
        private void ExportBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = e.Argument as object[];
            // Arguments of the wrong shape end the work silently. BackgroundWorker still raises
            // RunWorkerCompleted, so ExportCompleted fires with no file written.
            if (args == null || args.Length != 6) { return; }
            // Resets the threshold so each export starts reporting from zero.
            lastPercent = -10;
            long numerator = 0;
            long denominator = 0;
            //  calculate total number of steps
            if ((bool)args[0]) //  df
            {
                // Each record is weighted by the number of cells it writes: DF 9, SA 10 plus its
                // trace points, RX 5, DMM 2, GPS 6. Example: 100 DF and 50 GPS records give 900 +
                // 300 = 1200 steps.
                denominator += DF.NumberRecords * 9;
            }
            if ((bool)args[1] && SA.HasData) //  sa
            {
                // The SA total is sized from the first record's trace length, while the loop below
                // adds each record's own length. Progress therefore drifts from this total if
                // trace lengths differ.
                denominator += SA.NumberRecords * (10 + SA.MasterDataSet[0].Trace.Count());
                //  multiple columns per record. one for each point in the sweep
                //  complications due to sweep length varying with RBW
            }
            if ((bool)args[2]) //  rx
            {
                denominator += RX.NumberRecords * 5;
            }
            if ((bool)args[3]) //  dmm
            {
                denominator += DMM.NumberRecords * 2;
            }
            if ((bool)args[4]) //  gps
            {
                denominator += GPS.NumberRecords * 6;
            }
            var filename = (string)args[5];

            // The spreadsheet library needs its license set before the first ExcelFile is created.
            SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
            //  doesn't block single record updaters on the GUI thread.
            ExcelFile zDoc = new ExcelFile();

            //  take DF data
            if ((bool)args[0] && DF.HasData)
            {
                //  add new worksheet
                var zWSDF = zDoc.Worksheets.Add("DirectionFinder");
                //  add column headers
                zWSDF.Cells[0, 0].Value = "Date and Time";
                // Headers go in row 0, and each data record is written to row + 1.
                zWSDF.Cells[0, 1].Value = "Frequency (MHz)";
                zWSDF.Cells[0, 2].Value = "Demodulation Mode";
                zWSDF.Cells[0, 3].Value = "Integration Time (ms)";
                zWSDF.Cells[0, 4].Value = "Antenna Orientation";
                zWSDF.Cells[0, 5].Value = "Relative Bearing (0-360)";
                zWSDF.Cells[0, 6].Value = "Bearing Quality (0-100)";
                zWSDF.Cells[0, 7].Value = "Signal Level (0-100)";
                zWSDF.Cells[0, 8].Value = "Signal Squelch (0-100)";
                //  NOTE: Index will not be output on export. It is for internal use only (and is not currently used).
                //  Termination of execution
                for (int row = 0; row < DF.NumberRecords; row++)
                {
                    // Cancellation is checked before each row. Returning here skips the save, so
                    // no partial file is written.
                    if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
                    zWSDF.Cells[row + 1, 0].Value = DF.MasterDataSet[row].AddedTime;
                    zWSDF.Cells[row + 1, 1].Value = DF.MasterDataSet[row].CenterFreq;
                    zWSDF.Cells[row + 1, 2].Value = DF.MasterDataSet[row].ReceiverMode;
                    zWSDF.Cells[row + 1, 3].Value = DF.MasterDataSet[row].IntegrationTime;
                    zWSDF.Cells[row + 1, 4].Value = DF.MasterDataSet[row].AntennaOrientation;
                    zWSDF.Cells[row + 1, 5].Value = DF.MasterDataSet[row].RelativeBearing;
                    zWSDF.Cells[row + 1, 6].Value = DF.MasterDataSet[row].Quality;
                    zWSDF.Cells[row + 1, 7].Value = DF.MasterDataSet[row].SignalLevel;
                    zWSDF.Cells[row + 1, 8].Value = DF.MasterDataSet[row].SignalSquelch;
                    // Adds the same weight per record as the denominator, so a finished sheet
                    // brings progress to its share of 95.
                    numerator += 9;
                    PopProgress(numerator, denominator, "Preparing Direction Finder Data");
                }
                // The date format is applied and columns are auto-fitted after all values are
                // written, so widths reflect the data.
                zWSDF.Columns[0].Style.NumberFormat = "mm/dd/yyyy hh:mm:ss.000";
                //  style the header cells
                for (int col = 0; col < 9; col++)
                {
                    zWSDF.Cells[0, col].Style.WrapText = true;
                    zWSDF.Columns[col].Style.HorizontalAlignment = HorizontalAlignmentStyle.Right;
                    zWSDF.Columns[col].AutoFit(1.1);
                }
            }

            //  take SA data
            if ((bool)args[1] && SA.HasData)
            {
                //  add new worksheet
                var zWSSA = zDoc.Worksheets.Add("SpectrumAnalyzer");
                //  add column headers
                zWSSA.Cells[0, 0].Value = "Date and Time";
                zWSSA.Cells[0, 1].Value = "Center Frequency (MHz)";
                zWSSA.Cells[0, 2].Value = "Span (MHz)";
                zWSSA.Cells[0, 3].Value = "RBW (MHz)";
                zWSSA.Cells[0, 4].Value = "Reference Level";
                zWSSA.Cells[0, 5].Value = "Units";
                zWSSA.Cells[0, 6].Value = "Attentuation (dB)";
                zWSSA.Cells[0, 7].Value = "Pre-Amp";
                zWSSA.Cells[0, 8].Value = "Detection Mode";
                zWSSA.Cells[0, 9].Value = "Trace Type";
                zWSSA.Cells[0, 10].Value = "Trace Data";
                //  NOTE: Index will not be output on export. It is for internal use only (and is not currently used).
                //  Termination of execution
                for (int row = 0; row < SA.NumberRecords; row++)
                {
                    if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
                    zWSSA.Cells[row + 1, 0].Value = SA.MasterDataSet[row].AddedTime;
                    zWSSA.Cells[row + 1, 1].Value = SA.MasterDataSet[row].CenterFreq;
                    zWSSA.Cells[row + 1, 2].Value = SA.MasterDataSet[row].Span;
                    zWSSA.Cells[row + 1, 3].Value = SA.MasterDataSet[row].RBW;
                    zWSSA.Cells[row + 1, 4].Value = SA.MasterDataSet[row].RefLevel;
                    zWSSA.Cells[row + 1, 5].Value = SA.MasterDataSet[row].Units;
                    zWSSA.Cells[row + 1, 6].Value = SA.MasterDataSet[row].Attenuation;
                    zWSSA.Cells[row + 1, 7].Value = SA.MasterDataSet[row].PreAmp;
                    zWSSA.Cells[row + 1, 8].Value = SA.MasterDataSet[row].DetectionMode;
                    zWSSA.Cells[row + 1, 9].Value = SA.MasterDataSet[row].TraceType;
                    var traceCount = SA.MasterDataSet[row].Trace.Count();
                    for (int iter = 0; iter < traceCount; iter++)
                    {
                        // Trace points fill columns 10 onward, one per point, so a record with
                        // more points runs into extra columns.
                        zWSSA.Cells[row + 1, iter + 10].Value = SA.MasterDataSet[row].Trace[iter];
                    }
                    numerator += 10 + traceCount;
                    PopProgress(numerator, denominator, "Preparing Spectrum Analayzer Data");
                }

                zWSSA.Columns[0].Style.NumberFormat = "mm/dd/yyyy hh:mm:ss.000";
                //  style the header cells
                for (int col = 0; col < 10; col++)
                {
                    // Only the ten fixed columns are styled and auto-fitted. Trace columns keep
                    // their defaults.
                    zWSSA.Cells[0, col].Style.WrapText = true;
                    zWSSA.Columns[col].Style.HorizontalAlignment = HorizontalAlignmentStyle.Right;
                    zWSSA.Columns[col].AutoFit(1.1);
                }
            }

            //  take RX data
            if ((bool)args[2] && RX.HasData)
            {
                //  add new worksheet
                var zWSRX = zDoc.Worksheets.Add("Receiver");
                //  add column headers
                zWSRX.Cells[0, 0].Value = "Date and Time";
                zWSRX.Cells[0, 1].Value = "Frequency (MHz)";
                zWSRX.Cells[0, 2].Value = "Demodulation Mode";
                zWSRX.Cells[0, 3].Value = "Signal Level (0-100)";
                zWSRX.Cells[0, 4].Value = "Signal Squelch (0-100)";
                //  NOTE: Index will not be output on export. It is for internal use only (and is not currently used).
                //  Termination of execution
                for (int row = 0; row < RX.NumberRecords; row++)
                {
                    if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
                    zWSRX.Cells[row + 1, 0].Value = RX.MasterDataSet[row].AddedTime;
                    zWSRX.Cells[row + 1, 1].Value = RX.MasterDataSet[row].Frequency;
                    zWSRX.Cells[row + 1, 2].Value = RX.MasterDataSet[row].DemodMode;
                    zWSRX.Cells[row + 1, 3].Value = RX.MasterDataSet[row].SignalMeter;
                    zWSRX.Cells[row + 1, 4].Value = RX.MasterDataSet[row].RFSquelchSetting;
                    numerator += 5;
                    PopProgress(numerator, denominator, "Preparing Receiver Data");
                }

                zWSRX.Columns[0].Style.NumberFormat = "mm/dd/yyyy hh:mm:ss.000";
                //  style the header cells
                for (int col = 0; col < 5; col++)
                {
                    zWSRX.Cells[0, col].Style.WrapText = true;
                    zWSRX.Columns[col].Style.HorizontalAlignment = HorizontalAlignmentStyle.Right;
                    zWSRX.Columns[col].AutoFit(1.1);
                }
            }

            //  take DMM data
            if ((bool)args[3] && DMM.HasData)
            {
                //  add new worksheet
                var zWSDMM = zDoc.Worksheets.Add("DMM");
                //  add column headers
                zWSDMM.Cells[0, 0].Value = "Date and Time";
                zWSDMM.Cells[0, 1].Value = "Voltage";
                //  NOTE: Index will not be output on export. It is for internal use only (and is not currently used).
                //  Termination of execution
                for (int row = 0; row < DMM.NumberRecords; row++)
                {
                    if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
                    zWSDMM.Cells[row + 1, 0].Value = DMM.MasterDataSet[row].AddedTime;
                    // Only the first meter's level is exported for each record.
                    zWSDMM.Cells[row + 1, 1].Value = DMM.MasterDataSet[row].Meters[0].DMMLevel;
                    numerator += 2;
                    PopProgress(numerator, denominator, "Preparing DMM Data");
                }

                zWSDMM.Columns[0].Style.NumberFormat = "mm/dd/yyyy hh:mm:ss.000";
                //  style the header cells
                for (int col = 0; col < 5; col++)
                {
                    zWSDMM.Cells[0, col].Style.WrapText = true;
                    zWSDMM.Columns[col].Style.HorizontalAlignment = HorizontalAlignmentStyle.Right;
                    zWSDMM.Columns[col].AutoFit(1.1);
                }
            }

            //  take GPS data
            if ((bool)args[4] && GPS.HasData)
            {
                //  add new worksheet
                var zWSGPS = zDoc.Worksheets.Add("GPS");
                //  add column headers
                zWSGPS.Cells[0, 0].Value = "Date and Time";
                zWSGPS.Cells[0, 1].Value = "Latitude";
                zWSGPS.Cells[0, 2].Value = "Longitude";
                zWSGPS.Cells[0, 3].Value = "Altitude (ft)";
                zWSGPS.Cells[0, 4].Value = "Heading (0-360)";
                zWSGPS.Cells[0, 5].Value = "Speed (MPH)";
                //  NOTE: Index will not be output on export. It is for internal use only (and is not currently used).
                //  Termination of execution
                for (int row = 0; row < GPS.NumberRecords; row++)
                {
                    if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
                    zWSGPS.Cells[row + 1, 0].Value = GPS.MasterDataSet[row].AddedTime;
                    zWSGPS.Cells[row + 1, 1].Value = GPS.MasterDataSet[row].Latitude;
                    zWSGPS.Cells[row + 1, 2].Value = GPS.MasterDataSet[row].Longitude;
                    zWSGPS.Cells[row + 1, 3].Value = GPS.MasterDataSet[row].Altitude;
                    zWSGPS.Cells[row + 1, 4].Value = GPS.MasterDataSet[row].Heading;
                    zWSGPS.Cells[row + 1, 5].Value = GPS.MasterDataSet[row].Speed;
                    numerator += 6;
                    PopProgress(numerator, denominator, "Preparing GPS Data");
                }
                zWSGPS.Columns[0].Style.NumberFormat = "mm/dd/yyyy hh:mm:ss.000";
                //  style the header cells
                for (int col = 0; col < 6; col++)
                {
                    zWSGPS.Cells[0, col].Style.WrapText = true;
                    zWSGPS.Columns[col].Style.HorizontalAlignment = HorizontalAlignmentStyle.Right;
                    zWSGPS.Columns[col].AutoFit(1.1);
                }
            }

            // A final check lets a cancel that arrived during the last sheet still skip the save.
            if (ExportBackgroundWorker.CancellationPending) { e.Cancel = true; return; }
            // Row progress is scaled to at most 95, so the save is reported as the last step. No
            // 100 percent report is made; ExportCompleted marks the end.
            PopProgress(95, "Writing to File");
            //  submit the save request
            zDoc.Save(filename);
        }

        private void ExportBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the context that started the export, so in a
            // WinForms app listeners run on the UI thread.
            if (ExportProgressChanged != null) { ExportProgressChanged.Invoke(sender, e); }
        }

        private void ExportBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Listeners read Cancelled or Error from the arguments to tell a cancelled or failed
            // export from a finished one.
            if (ExportCompleted != null) { ExportCompleted.Invoke(sender, e); }
        }

        private DFData GetDFDataFromIndex(int index)
        {
            // Out-of-range indices, including -1 from FindRowAfter, give null, so callers treat
            // "not found" and "past the end" the same way.
            if (index < 0 || index >= DF.NumberRecords) { return null; }
            else
            {
                return DF.MasterDataSet[index];
            }
        }

        private GPSData GetGPSDataFromIndex(int index)
        {
            // Same null-for-out-of-range rule, which GetBearingsFromTime relies on when it looks
            // one row past the last GPS fix.
            if (index < 0 || index >= GPS.NumberRecords) { return null; }
            else
            {
                return GPS.MasterDataSet[index];
            }
        }

        private DMMData GetDMMDataFromIndex(int index)
        {
            // Same null-for-out-of-range rule as the DF and GPS lookups.
            if (index < 0 || index >= DMM.NumberRecords) { return null; }
            else
            {
                return DMM.MasterDataSet[index];
            }
        }

        /// <summary>
        /// Raises the DataClear event for a whole data type.
        /// </summary>
        /// <param name="dataType">The type that needs to be cleared.</param>
        private void OnDataClear(DataType dataType)
        {
            // Carries only the engine ID and type, so listeners clear everything of that type
            // rather than one record.
            if (DataClear != null) { DataClear.Invoke(new DataFileEngineEventArgs(ID, dataType)); }
        }

        private void OnDataClear(int dataID, DataType dataType, bool mapClear)
        {
            // The mapClear flag tells listeners whether the map drawing for this record should
            // also be removed.
            if (DataClear != null) { DataClear.Invoke(new DataFileEngineEventArgs(ID, dataID, dataType, mapClear)); }
        }

        /// <summary>
        /// Raises the DateTimeOutsideFileBounds event.
        /// </summary>
        private void OnDateTimeOutsideFileBounds()
        {
            // Carries only the engine ID. PerformFullDataUpdate returns right after raising it.
            if (DateTimeOutsideFileBounds != null) { DateTimeOutsideFileBounds.Invoke(new DataFileEngineEventArgs(ID)); }
        }

        private void PopProgress(int percent, string type)
        {
            // Passes the stage label as UserState, so ExportProgressChanged listeners can show
            // which sheet is in progress.
            ExportBackgroundWorker.ReportProgress(percent, type);
        }

        private void PopProgress(long done, long total, string type)
        {
            // Scales the finished steps to the range 0 to 95. Example: 600 of 1200 gives 47. A
            // report is sent only when the value is at least 5 above the last one sent, so 0 is
            // reported, 3 is skipped and 5 is reported.
            var pct = (int)(95 * (double)(done) / total);
            if (pct - lastPercent >= 5)
            {
                lastPercent = pct;
                PopProgress(pct, type);
            }
        }
    }
}
