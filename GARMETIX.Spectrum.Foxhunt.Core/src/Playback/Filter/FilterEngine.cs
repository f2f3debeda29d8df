/*
 * Narrows recorded direction-finding data in two stages. FilterLoad starts a BackgroundWorker. Its
 * DoWork keeps only the DF records taken while the GPS showed movement at or above the speed
 * threshold, and stores them in the speed subset. It then passes the filter defaults of that
 * subset through its final progress report, and ProgressChanged raises FilterDefaultsDetermined
 * from them. FilterRecords then narrows the speed subset by a FilterEngineQuery and publishes the
 * result through FilteredResultsUpdated. FilterRecords reads the speed subset, so it depends on a
 * load having finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter
{
    public class FilterEngine
    {
        /// <summary>
        /// Supplies the DF and GPS data sets, the disabled record indices and the GPS row lookup
        /// used by both filtering stages.
        /// </summary>
        private   DataFileEngine    DataSource;
        /// <summary>
        /// True when the speed stage dropped at least one DF record. It is set in DoWork and passed
        /// on unchanged with every FilterRecords result.
        /// </summary>
        private   bool              ExcludedFromSpeed;

        /// <summary>
        /// Result of the most recent FilterRecords call.
        /// </summary>
        private   List<DFData>      FilteredRecords      = null;
        private   int               FilteredRecordsCount = 0;

        /// <summary>
        /// DF records that passed the speed stage; the input to both DetermineFilterDefaults and
        /// FilterRecords. It stays null until a load finds both DF and GPS data.
        /// </summary>
        private   List<DFData>      FilteredSpeedRecords      = null;
        private   int               FilteredSpeedRecordsCount = 0;

        public FilterEngine(DataFileEngine data)
        {
            DataSource = data;
        }

        public event DataFileFilterEngineDefaultEventHandler    FilterDefaultsDetermined;
        public event DataFileFilterEngineEventHandler           FilteredResultsUpdated;
        public event EventHandler                               FilterLoading;
        public event ProgressChangedEventHandler                FilterLoadingProgressChanged;


        /// <summary>
        /// Reports which frequencies, receiver modes and antenna orientations occur in the speed
        /// subset, so a caller can offer only options that match something. Example: modes AM, AM,
        /// CW give AM and CW true and FMN and FMW false. The background path passes false and
        /// raises the event itself from ProgressChanged.
        /// </summary>
        public DataFileFilterEngineDefaultEventArgs DetermineFilterDefaults(bool eventOnCompletion)
        {
            DataFileFilterEngineDefaultEventArgs ee = new DataFileFilterEngineDefaultEventArgs();

            // The count starts at 0, so this also covers the case where no load has filled the
            // list yet, and the list is not touched then.
            if (FilteredSpeedRecordsCount != 0)
            {
                ee.RecordsAvailable = true;

                // Frequencies are kept as strings because FilterRecords compares query.Frequency
                // against CenterFreq.ToString().
                IEnumerable<string> freqs = (from record in FilteredSpeedRecords select record.CenterFreq.ToString()).Distinct();
                ee.Frequencies = freqs.ToArray();

                IEnumerable<string> modes = (from record in FilteredSpeedRecords select record.ReceiverMode).Distinct();

                // Only these four mode strings set a flag; any other ReceiverMode value leaves all
                // four false.
                ee.CW   = modes.Contains("CW");
                ee.AM   = modes.Contains("AM");
                ee.FMN  = modes.Contains("FMN");
                ee.FMW  = modes.Contains("FMW");

                IEnumerable<string> orient = (from record in FilteredSpeedRecords select record.AntennaOrientation).Distinct();

                ee.Normal   = orient.Contains("Normal");
                ee.Inverted = orient.Contains("Inverted");
            }
            else
            {
                ee.RecordsAvailable = false;
            }


            // Fire the event
            if (eventOnCompletion && FilterDefaultsDetermined != null)
                FilterDefaultsDetermined(ee);


            // Return the same event
            return ee;
        }

        /// <summary>
        /// Returns at once; results arrive only through FilterLoadingProgressChanged and
        /// FilterDefaultsDetermined. No completion handler is attached, so the 100 percent report
        /// acts as the completion signal.
        /// </summary>
        public void FilterLoad()
        {
            // Fire the event
            FilterLoading?.Invoke(this, new EventArgs());


            BackgroundWorker worker = new BackgroundWorker
            {
                WorkerSupportsCancellation = false,
                WorkerReportsProgress      = true
            };

            // Handlers are attached before RunWorkerAsync, so no progress report is missed.
            worker.DoWork += new DoWorkEventHandler(FilterLoader_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(FilterLoader_ProgressChanged);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Keeps a speed-subset record only if all of these hold: it is not disabled (checked only
        /// when DisabledRecordsGetDisabled is set), and its frequency matches or the query says
        /// "All Frequencies". Its mode must be one of the enabled mode flags and its orientation
        /// one of the enabled orientation flags. Its signal level and resolved quality must lie
        /// within inclusive ranges. Example: with SignalMin 10 and SignalMax 50, level 50 passes
        /// and 51 fails. If no mode flag is set, nothing passes.
        /// </summary>
        public void FilterRecords(FilterEngineQuery query)
        {
            // The anonymous projection resolves the bearing quality once per record for both range
            // comparisons.
            IEnumerable<DFData> linq = (from record in FilteredSpeedRecords
                                        select new { record, dfQual = BearingQualityResolver.ResolveNormalQuality(record.Quality) }).Where(b => ((!query.DisabledRecordsGetDisabled || !DataSource.DisabledDFIndices.Contains(b.record.Index)) && ((query.Frequency == "All Frequencies" || b.record.CenterFreq.ToString() == query.Frequency)) && (((query.AM && b.record.ReceiverMode == "AM") || (query.CW && b.record.ReceiverMode == "CW") || (query.FMN && b.record.ReceiverMode == "FMN") || (query.FMW && b.record.ReceiverMode == "FMW")) && ((query.Normal && b.record.AntennaOrientation == "Normal") || (query.Inverted && b.record.AntennaOrientation == "Inverted")) && (b.record.SignalLevel >= query.SignalMin && b.record.SignalLevel <= query.SignalMax && b.dfQual >= query.QualityMin && b.dfQual <= query.QualityMax)))).Select(b => b.record);

            FilteredRecords = linq.ToList<DFData>();
            FilteredRecordsCount = FilteredRecords.Count<DFData>();

            // Each filtered record's Index, in the same order as FilteredRecords, so position n in
            // one list matches position n in the other.
            List<int> mappedIndex = new List<int>();
            foreach(var record in FilteredRecords)
            {
                mappedIndex.Add(record.Index);
            }

            // Sending the event sign
            var args = new FilterEngineEventArgs
            (
                FilteredRecords, 
                mappedIndex, 
                DataSource.DF.NumberRecords, 
                FilteredRecordsCount, 
                FilteredSpeedRecordsCount, 
                ExcludedFromSpeed
            );

            // Fire the event
            FilteredResultsUpdated?.Invoke(args);
        }


        #region Background Filtering

        /// <summary>
        /// Runs on a worker thread and fills the speed subset that FilterRecords later reads. It
        /// reports 33, then 67, then 100 percent. When either data set is empty it reports 100 at
        /// once and leaves the earlier subset as it was.
        /// </summary>
        private void FilterLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            worker.ReportProgress(33);

            // Determine if any playback is possible if not dont do anything
            if (DataSource.DF.HasData && DataSource.GPS.HasData)
            {
                // For each DF record, FindRowBefore picks the GPS row for the record's AddedTime.
                // A result of -1 drops the record; otherwise that row's Speed must reach
                // SPEED_THRESHOLD.
                var linq = (from record in DataSource.DF.MasterDataSet.Cast<DFData>()
                            select new { record, gpsRow = DataSource.FindRowBefore(DataType.GPS, record.AddedTime) }).Where(b => ((b.gpsRow != -1) && (DataSource.GPS.MasterDataSet[b.gpsRow].Speed >= GPSInterface.SPEED_THRESHOLD))).Select(b => b.record);

                // Do the actual filtering here
                FilteredSpeedRecords = linq.ToList();
                FilteredSpeedRecordsCount = FilteredSpeedRecords.Count<DFData>();

                // Example: 200 DF records of which 150 pass gives true; if all 200 pass it is
                // false.
                ExcludedFromSpeed = (DataSource.DF.NumberRecords != FilteredSpeedRecordsCount);

                worker.ReportProgress(67);

                // Determine the settings for the filtered data

                // Determine if there was anything left after the filter
                DataFileFilterEngineDefaultEventArgs res = DetermineFilterDefaults(false);

                // The defaults travel as UserState so that ProgressChanged, which BackgroundWorker
                // raises on the captured synchronization context, can fire
                // FilterDefaultsDetermined.
                worker.ReportProgress(100, res);
            }
            else
            {
                // No UserState here, so ProgressChanged sees a null payload and raises no defaults
                // event.
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Raises FilterDefaultsDetermined only for the final report that carries defaults. It then
        /// forwards every report, with the worker as sender, to FilterLoadingProgressChanged.
        /// </summary>
        private void FilterLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DataFileFilterEngineDefaultEventArgs res = e.UserState as DataFileFilterEngineDefaultEventArgs;

            if (e.ProgressPercentage == 100 && res != null && FilterDefaultsDetermined != null)
                FilterDefaultsDetermined(res);

            // Update the form progress
            FilterLoadingProgressChanged?.Invoke(sender, e);
        }

        #endregion
    }

    /// <summary>
    /// Filter options found in the speed subset. The parameterless constructor means no records,
    /// and it leaves Frequencies null.
    /// </summary>
    public class DataFileFilterEngineDefaultEventArgs
    {
        public DataFileFilterEngineDefaultEventArgs()
        {
            RecordsAvailable = false;
        }

        /// <summary>
        /// Sets RecordsAvailable to true, because values are supplied.
        /// </summary>
        public DataFileFilterEngineDefaultEventArgs(string[] Frequencies, bool CW, bool AM, bool FMN, bool FMW, bool Normal, bool Inverted)
        {
            RecordsAvailable = true;

            this.Frequencies = Frequencies;
            this.CW = CW;
            this.AM = AM;
            this.FMN = FMN;
            this.FMW = FMW;
            this.Normal = Normal;
            this.Inverted = Inverted;
        }

        public bool     AM                  { get; set; }
        public bool     CW                  { get; set; }
        public bool     FMN                 { get; set; }
        public bool     FMW                 { get; set; }
        public string[] Frequencies         { get; set; }
        public bool     Inverted            { get; set; }
        public bool     Normal              { get; set; }
        public bool     RecordsAvailable    { get; set; }
    }

    /// <summary>
    /// Result of one FilterRecords call. UnfilteredCount is the DF record total before either
    /// stage, and FilteredRecordIndices runs parallel to FilteredRecords.
    /// </summary>
    public class FilterEngineEventArgs
    {
        public FilterEngineEventArgs(List<DFData> FilteredRecords, List<int> FilteredRecordIndices, int UnfilteredCount, int FilteredRecordsCount, int FilteredSpeedRecordsCount, bool ExcludedFromSpeed)
        {
            this.FilteredRecords         = FilteredRecords;
            this.FilteredRecordIndices   = FilteredRecordIndices;
            this.UnfilteredCount         = UnfilteredCount;
            this.FilteredRecordsCount    = FilteredRecordsCount;
            this.FilteredSpeedRecordsCount = FilteredSpeedRecordsCount;
            this.ExcludedFromSpeed       = ExcludedFromSpeed;
        }

        public bool             ExcludedFromSpeed           { get; set; }
        public List<int>        FilteredRecordIndices       { get; set; }
        public List<DFData>     FilteredRecords             { get; set; }
        public int              FilteredRecordsCount        { get; set; }
        public int              FilteredSpeedRecordsCount   { get; set; }
        public int              UnfilteredCount             { get; set; }
    }

    /// <summary>
    /// Criteria for FilterRecords. Flags inside the mode group and inside the orientation group are
    /// ORed, the groups are ANDed, and both ranges include their ends.
    /// </summary>
    public class FilterEngineQuery
    {
        public FilterEngineQuery()
        {
        }

        public FilterEngineQuery(string Frequency, bool CW, bool AM, bool FMN, bool FMW, bool Normal, bool Inverted, int SignalMin, int SignalMax, int QualityMin, int QualityMax, bool DisabledRecordsGetDisabled)
        {
            this.Frequency = Frequency;
            this.CW = CW;
            this.AM = AM;
            this.FMN = FMN;
            this.FMW = FMW;
            this.Normal = Normal;
            this.Inverted = Inverted;
            this.SignalMin = SignalMin;
            this.SignalMax = SignalMax;
            this.QualityMin = QualityMin;
            this.QualityMax = QualityMax;
            this.DisabledRecordsGetDisabled = DisabledRecordsGetDisabled;
        }

        public bool     AM                          { get; set; }
        public bool     CW                          { get; set; }
        /// <summary>
        /// When true, records whose Index is in DisabledDFIndices are dropped; when false, they are
        /// kept.
        /// </summary>
        public bool     DisabledRecordsGetDisabled  { get; set; }
        public bool     FMN                         { get; set; }
        public bool     FMW                         { get; set; }
        public string   Frequency                   { get; set; }
        public bool     Inverted                    { get; set; }
        public bool     Normal                      { get; set; }
        public int      QualityMax                  { get; set; }
        public int      QualityMin                  { get; set; }
        public int      SignalMax                   { get; set; }
        public int      SignalMin                   { get; set; }
    }
}
