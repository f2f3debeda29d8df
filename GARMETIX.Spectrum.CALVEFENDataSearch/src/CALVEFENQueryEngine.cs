/*
 * Filters an in-memory table of transmitter sites and copies the matches into a fresh
 * CALVEFENDataSet on a BackgroundWorker. A search keeps either the sites inside a radius around a
 * centre point or the sites whose city and state match exactly. Settings come from a constructor
 * or the properties, and the CALVEFENDatabase table must be set before Commit starts the worker.
 * Async_DoWork normally calls doSearchQuery once for each enabled source (GMF, AM, FM, TV). When
 * the parameters carry a band filter, it instead queries GMF data once per enabled band and groups
 * co-located sites after each band. Every query appends to the same result set and shares one
 * running row index, and the completion handler then raises CALVEFENSearchComplete with a
 * parameter set that describes the run.
 */
using System;
using System.Linq;
using System.Data;
using GARMETIX.Spectrum.GeoLocationLib;
using System.ComponentModel;
using System.Globalization;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Runs one search over a loaded frequency assignment table on a BackgroundWorker and reports
    /// the collected rows through CALVEFENSearchComplete.
    /// </summary>
    public class CALVEFENQueryEngine
    {
        #region Private Members
        /// <summary>
        /// Defines the search type for the CALVEFEN Data engine.
        /// 0 = CircleSearch; 1 = StateCity Search
        /// </summary>
        private CALVEFENSearchTypes _searchType;
        /// <summary>
        /// Set from each doSearchQuery call in turn, so after a run it reflects only the last
        /// source or band that was queried.
        /// </summary>
        private bool _searchSuccess;
        /// <summary>
        /// Centre for circle searches; isReadyforSearch rejects a circle search while this is null.
        /// </summary>
        private GeoLocationType _circleCenter;
        /// <summary>
        /// Set through CALVEFENDatabase. doSearchQuery reads its columns by name (Lat, Lon, City,
        /// State, Source, Freq, STC and the per-source fields), and while it is null every query
        /// returns false.
        /// </summary>
        private DataTable _CALVEFENDatabase;
        /// <summary>
        /// One flag per source in the order GMF, AM, FM, TV. Async_DoWork reads indexes 0 to 3, so
        /// any array given here must hold at least four entries.
        /// </summary>
        private bool[] _dataBaseFilter = new bool[] { true, true, true, true };
        /// <summary>
        /// Radius per source, indexed in doSearchQuery by the int value of the CALVEFENDataBases
        /// member being queried; isReadyforSearch checks only element 0.
        /// </summary>
        private double[] _circleRadii = new double[4];
        /// <summary>
        /// Source names mirrored from _dataBaseFilter by the DataBaseFilter setter, empty where a
        /// source is off.
        /// </summary>
        private string[] _dataBaseFlags = new string[] { "", "", "", "" };
        /// <summary>
        /// Band index written into every SiteTable row; it stays -1 until a band-filtered run sets
        /// it.
        /// </summary>
        int _currentBand = -1;
        /// <summary>
        /// City and state are compared with == against the City and State columns, so case and
        /// spacing must match the table. The setters and the city/state constructor upper-case
        /// them, but the parameters constructor copies them as given.
        /// </summary>
        private string _cityFilter = "";
        private string _stateFilter = "";
        /// <summary>
        /// Empty means no STC restriction; otherwise only rows whose STC equals this exactly pass.
        /// </summary>
        private string _stcFilter = "";
        /// <summary>
        /// Inclusive low and high bounds compared with the Freq column. A band-filtered run writes
        /// each band's limits into this array, so afterwards it holds the last enabled band's
        /// range.
        /// </summary>
        private double[] _frequencyRange = new double[] { 0.100, 2000.00 };
        /// <summary>
        /// Replaced by a fresh set at the start of each run; every query in a run appends its rows
        /// to this same set.
        /// </summary>
        private CALVEFENDataSet _calvefenDataSet = new CALVEFENDataSet();

        /// <summary>
        /// Set by Cancel and checked before each query and each result row. Only the Cancelled
        /// setter resets it, so once set it also stops later runs.
        /// </summary>
        private bool _cancelled;
        private bool _isBusy;

        /// <summary>
        /// Holds the input parameters given to the constructor. Async_RunWorkerCompleted replaces
        /// it with the parameters it builds for the finished run, and the next run reads those.
        /// </summary>
        private CALVEFENSearchParameters _searchParameters;

        /// <summary>
        /// One worker per engine, so only one run at a time; Commit returns without starting a run
        /// while the worker or Busy is active.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();

        #endregion

        #region Constructors
        public CALVEFENQueryEngine()
        {
            // The handlers are wired here, before anything can call Commit, and cancellation is
            // enabled so that Cancel and CancelAsync can signal the worker.
            backgroundWorker.DoWork += new DoWorkEventHandler(Async_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Async_RunWorkerCompleted);
            backgroundWorker.WorkerSupportsCancellation = true;
            Busy = false;

            EngineReportsProgress = false;
            EngineSupportsCancellation = false;
        }

        /// <summary>
        /// Copies a full parameter set and also keeps the object itself; its BandFilter decides in
        /// Async_DoWork whether the run goes by source or by band.
        /// </summary>
        public CALVEFENQueryEngine(CALVEFENSearchParameters sp)
            : this()
        {
            _searchParameters = sp;
            _searchType = sp.SearchType;

            _circleCenter = sp.CircleCenter;
            _circleRadii = sp.Radii;
            // A null city, state or STC becomes an empty string so the == comparisons in
            // doSearchQuery always have a value. An empty city or state makes isReadyforSearch
            // fail for a CityState search.
            if (sp.City == null)
                _cityFilter = "";
            else
                _cityFilter = sp.City;

            if (sp.State == null)
                _stateFilter = "";
            else
                _stateFilter = sp.State;

            // Goes through the DataBaseFilter setter so the source flags are rebuilt.
            DataBaseFilter = sp.DataBaseFilter;
            FrequencyRange = sp.FrequencyRange;
            if (sp.STC == null)
                _stcFilter = "";
            else
                _stcFilter = sp.STC;

        }

        /// <summary>
        /// Sets only the search type; the centre, radii and filters must come from the properties
        /// before Commit.
        /// </summary>
        public CALVEFENQueryEngine(CALVEFENSearchTypes searchtype)
            : this()
        {
            _searchType = searchtype;  
        }

        /// <summary>
        /// Uses one radius for all four sources and leaves the search type unchanged.
        /// </summary>
        public CALVEFENQueryEngine(GeoLocationType center, double radius) : this()
        {
            _circleCenter = center;
            _circleRadii = new double[] { radius, radius, radius, radius };
        }

        /// <summary>
        /// Circle search with separate radii for each source, indexed the same way as _circleRadii.
        /// </summary>
        public CALVEFENQueryEngine(GeoLocationType center, double[] radii, bool[] databaseFilter, double[] freqrange)
            : this()
        {
            _searchType = CALVEFENSearchTypes.Circle;
            _circleCenter = center;
            _circleRadii = radii;
            DataBaseFilter = databaseFilter;
            FrequencyRange = freqrange;
        }

        /// <summary>
        /// City and state are upper-cased here, so a null city or state throws from ToUpper.
        /// </summary>
        public CALVEFENQueryEngine(string city, string state, bool[] databaseFilter, double[] freqrange)
            : this()
        {
            _searchType = CALVEFENSearchTypes.CityState;
            _cityFilter = city.ToUpper();
            _stateFilter = state.ToUpper();
            DataBaseFilter = databaseFilter;
            FrequencyRange = freqrange;
        }

        #endregion

        # region AsyncrhonousLogic
        /// <summary>
        /// Set on the worker thread at the start of Async_DoWork and cleared in the completion
        /// handler; Commit will not start a run while it is true.
        /// </summary>
        public bool Busy
        {
            get;
            set;
        }

        public bool EngineReportsProgress
        {
            get;
            set;
        }

        public bool EngineSupportsCancellation
        {
            get;
            set;
        }

        private void Async_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so nothing here may touch UI objects directly.
            Busy = true;
            // A new set is created for each run, and the row index is reset, so each run's
            // SiteTable IDs start at 0 while the set returned by an earlier SearchResult is left
            // unchanged.
            _calvefenDataSet = new CALVEFENDataSet();
            index = 0;
            // Without a band filter, each enabled source is queried once, in the fixed order GMF,
            // AM, FM, TV, using the stored frequency range.
            if (_searchParameters == null || _searchParameters.BandFilter == null)
            {
                if (_dataBaseFilter[0])
                {
                    _searchSuccess = doSearchQuery(CALVEFENDataBases.GMF);
                }

                // AM is skipped entirely for CityState searches.
                if (_dataBaseFilter[1] && (_searchType != CALVEFENSearchTypes.CityState))
                {
                    _searchSuccess = doSearchQuery(CALVEFENDataBases.AM);
                }

                if (_dataBaseFilter[2])
                {
                    _searchSuccess = doSearchQuery(CALVEFENDataBases.FM);
                }

                if (_dataBaseFilter[3])
                {
                    _searchSuccess = doSearchQuery(CALVEFENDataBases.TV);
                }
            }
            else
            {

                // With a band filter, only GMF data is queried, once per enabled band, and the
                // frequency range is replaced by FrequencyBands[band, 0] and [band, 1]. For
                // example, a filter {false, true} runs a single query, for band 1, and tags its
                // rows with 1.
                for (int band = 0; band < _searchParameters.BandFilter.Length; band++)
                {
                    // Set before the enabled check so the rows added in this pass carry this
                    // band's index.
                    _currentBand = band;
                    if (_searchParameters.BandFilter[band])
                    {
                        // A null range is replaced so the band limits can be written into it; this
                        // also changes the array that FrequencyRange returns.
                        if (_frequencyRange == null)
                        {
                            _frequencyRange = new double[2];
                        }

                        _frequencyRange[0] = _searchParameters.FrequencyBands[band, 0];
                        _frequencyRange[1] = _searchParameters.FrequencyBands[band, 1];

                        _searchSuccess = doSearchQuery(CALVEFENDataBases.GMF);
                        // Regroups the whole SiteTable after each band, so rows from earlier bands
                        // can join groups with the new ones.
                        GroupSitesTogether();
                    }
                }
            }
        }

        /// <summary>
        /// Handled when the QueryEngine run is complete
        /// </summary>
        private void Async_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Builds a fresh parameter set that describes what the run found, stores it as
            // SearchParameters and hands it to the handlers.
            CALVEFENSearchParameters sp = new CALVEFENSearchParameters();
            
            // For a CityState run the centre is the middle of the bounding box of all result
            // sites. For example, latitudes 34 to 36 and longitudes -118 to -116 give a centre of
            // (35, -117).
            if (_searchType == CALVEFENSearchTypes.CityState)
            {
                sp.City = this.CityFilter;
                sp.State = this.StateFilter;

                if(_calvefenDataSet.SiteTable.Count > 0)
                {
                    decimal north = _calvefenDataSet.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(latitudes => latitudes.Latitude).Max();
                    decimal south = _calvefenDataSet.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(latitudes => latitudes.Latitude).Min();
                    decimal east = _calvefenDataSet.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(longitudes => longitudes.Longitude).Max();
                    decimal west = _calvefenDataSet.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(longitudes => longitudes.Longitude).Min();
                    double cLat = (double)(south + (north - south) / 2);
                    double cLong = (double)(west + (east - west) / 2);
                    sp.CircleCenter = new GeoLocationType(cLat, cLong);
                }
                else
                {
                    // With no results the centre is reported as (0, 0).
                    sp.CircleCenter = new GeoLocationType(0, 0);
                }
            }
            else
            {
                // For other runs the centre is kept as given. The city and state come from the
                // nearest result, found by sorting a DataView on Distance in ascending order.
                sp.CircleCenter = _circleCenter;
                if (_calvefenDataSet.SiteTable.Count > 0)
                {
                    DataView SiteDV = new DataView(_calvefenDataSet.SiteTable);
                    SiteDV.Sort = "Distance asc";
                    string city = SiteDV[0]["City"].ToString();
                    string state = SiteDV[0]["State"].ToString();
                    sp.City = city;
                    sp.State = state;
                }
                else
                {
                    sp.City = "";
                    sp.State = "";
                }
            }
            sp.SearchType = _searchType;
            sp.DataBaseFilter = DataBaseFilter;
            sp.FrequencyRange = FrequencyRange;
            sp.Radii = CircleRadii;
            sp.STC = STCFilter;
            _searchParameters = sp;
            // Busy is cleared before the handlers run, so they see the engine as idle.
            Busy = false;
            // Status is 0 on success and 1 when the run failed or was cancelled.
            int status = (e.Error != null || e.Cancelled || _cancelled) ? 1 : 0;
            // Handlers receive the same CALVEFENDataSet that the engine exposes as SearchResult
            // until the next run replaces it.
            CALVEFENSearchCompleteEventArgs se = new CALVEFENSearchCompleteEventArgs(status, sp, _calvefenDataSet);
            if (CALVEFENSearchComplete != null)
                CALVEFENSearchComplete(this, se);
        }

        /// <summary>
        /// Cancels the BackGroundWorker Thread if the worker supports cancellation
        /// </summary>
        public void CancelAsync()
        {
            // Unlike Cancel, this leaves _cancelled unchanged, and doSearchQuery stops only on
            // _cancelled.
            if (backgroundWorker.WorkerSupportsCancellation)
            {
                    backgroundWorker.CancelAsync();
            }
        }
        #endregion
  
        #region StandardProperties

        /// <summary>
        /// Checked before every query. It needs a loaded table; a CityState search also needs a
        /// non-empty city and state, and a Circle search needs a centre and a non-zero first
        /// radius. Any other search type needs only the table.
        /// </summary>
        private bool isReadyforSearch
        {
            get
            {
                if (_CALVEFENDatabase == null)
                    return false;
                else
                {
                    if (_searchType == CALVEFENSearchTypes.CityState)
                    {
                        if ((_cityFilter == "") || (_stateFilter == ""))
                            return false;

                    }
                    if (_searchType == CALVEFENSearchTypes.Circle)
                    {
                        if ((_circleCenter == null) || (_circleRadii[0] == 0))
                            return false;
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Write-only and must be set before Commit. Otherwise every query returns false and the
        /// run completes with empty results and status 0.
        /// </summary>
        public DataTable CALVEFENDatabase
        {
            set
            {
                this._CALVEFENDatabase = value;
            }
        }

        /// <summary>
        /// The set for the current or last run. It is replaced at the start of each run, so a
        /// reference taken earlier keeps the old results.
        /// </summary>
        public CALVEFENDataSet SearchResult { get { return _calvefenDataSet; } }

        /// <summary>
        /// Sets _cancelled first so that the next row or query check in doSearchQuery stops the
        /// run, then signals the worker; the completion status then comes out as 1.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
            backgroundWorker.CancelAsync();
        }

        public bool isBusy
        {
            get { return _isBusy; }
        }

        /// <summary>
        /// Setting this to false is the only way to clear a Cancel before starting another run.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return _cancelled;
            }
            set
            {
                _cancelled = value; 
            }
        }

        /// <summary>
        /// Get's the search parameters for the CALVEFEN search
        /// </summary>
        public CALVEFENSearchParameters SearchParameters
        {
            get
            {
                return _searchParameters;
            }
        }

        /// <summary>
        /// Invoked when the search of the CALVEFENDataBase is complete
        /// </summary>
        public delegate void CALVEFENSearchCompleteEventHandler(object sender, CALVEFENSearchCompleteEventArgs e);

        /// <summary>
        /// Event run when the search complete
        /// </summary>
        public event CALVEFENSearchCompleteEventHandler CALVEFENSearchComplete;

        /// <summary>
        /// Raises the CALVEFENSearchComplete event
        /// </summary>
        private void invokeSearchComplete(int status, CALVEFENDataSet result)
        {
            try
            {
                if (CALVEFENSearchComplete != null)
                {
                    CALVEFENSearchParameters sp = new CALVEFENSearchParameters();
                    if (_searchType == CALVEFENSearchTypes.CityState)
                    {
                        sp.City = this.CityFilter;
                        sp.State = this.StateFilter;

                        if (result.SiteTable.Count > 0)
                        {

                            decimal north = result.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(latitudes => latitudes.Latitude).Max();
                            decimal south = result.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(latitudes => latitudes.Latitude).Min();
                            decimal east = result.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(longitudes => longitudes.Longitude).Max();
                            decimal west = result.SiteTable.Select<CALVEFENDataSet.SiteTableRow, decimal>(longitudes => longitudes.Longitude).Min();
                            double cLat = (double)(south + (north - south) / 2);
                            double cLong = (double)(west + (east-west) / 2);
                            sp.CircleCenter = new GeoLocationType(cLat, cLong);
                        }
                        else
                        {
                            sp.CircleCenter = new GeoLocationType(0, 0);
                        }
                    }
                    else
                    {
                        sp.CircleCenter = _circleCenter;
                        if (result.SiteTable.Count > 0)
                        {
                            DataView SiteDV = new DataView(result.SiteTable);
                            SiteDV.Sort = "Distance asc";

                            string city = SiteDV[0]["City"].ToString();
                            string state = SiteDV[0]["State"].ToString();
                            sp.City = city;
                            sp.State = state;
                        }
                        else
                        {
                            sp.City = "";
                            sp.State = "";
                        }
                    }
                    sp.SearchType = _searchType;
                    sp.DataBaseFilter = DataBaseFilter;
                    sp.FrequencyRange = FrequencyRange;
                    sp.Radii = CircleRadii;
                    sp.STC = STCFilter;
                    _searchParameters = sp;
                    CALVEFENSearchCompleteEventArgs Args = new CALVEFENSearchCompleteEventArgs(status, sp, result);
                    CALVEFENSearchComplete(this, Args);
                }
            }
            catch (Exception e) 
            { 
                string message = e.Message; 
            }
        }
        #endregion

        #region Standard Methods

       
        public bool SearchSuccess
        {
            get
            {
                return _searchSuccess;
            }
        }

        /// <summary>
        /// Gets or sets the type of search on the CALVEFENDataBase
        /// </summary>
        public CALVEFENSearchTypes SearchType
        {
            get
            {
                return _searchType;
            }

            set
            {
                _searchType = value;
            }
        }

        /// <summary>
        /// Gets or sets which databases to search.  If a database is False it is not included in the search
        /// </summary>
        public bool[] DataBaseFilter
        {
            get
            {
                return _dataBaseFilter;
            }
            // A null array is stored without touching the flags; a non-null array needs at least
            // four entries.
            set
            {
                _dataBaseFilter = value;
                if (_dataBaseFilter != null)
                {
                    if (_dataBaseFilter[0])
                        _dataBaseFlags[0] = "GMF";
                    else
                        _dataBaseFlags[0] = "";

                    if (_dataBaseFilter[1])
                        _dataBaseFlags[1] = "AM";
                    else
                        _dataBaseFlags[1] = "";

                    if (_dataBaseFilter[2])
                        _dataBaseFlags[2] = "FM";
                    else
                        _dataBaseFlags[2] = "";

                    if (_dataBaseFilter[3])
                        _dataBaseFlags[3] = "TV";
                    else
                        _dataBaseFlags[3] = "";
                }
            }
        }

        public double[] FrequencyRange
        {
            get
            {
                return _frequencyRange;
            }
            // Stores the array itself, so the band loop in Async_DoWork writes into the caller's
            // array.
            set
            {
                _frequencyRange = value;
            }
        }

        /// <summary>
        /// Sets the STC filter for the search
        /// </summary>
        public string STCFilter
        {
            set
            {
                // "N/A" is treated as no STC filter.
                if (value == "N/A")
                    _stcFilter = "";
                else
                    _stcFilter = value;
            }
            get { return _stcFilter; }
        }

        /// <summary>
        /// Gets or sets the City should searchtype be CALVEFENSearchTypes.CityState
        /// </summary>
        public string CityFilter
        {
            get
            {
                return _cityFilter;
            }
            set
            {
                // Upper-cased because doSearchQuery compares city and state with ==; a null value
                // throws here.
                _cityFilter = value.ToUpper();
            }
        }

        /// <summary>
        /// Gets or sets the State should searchtype be CALVEFENSearchTypes.CityState
        /// </summary>
        public string StateFilter
        {
            get
            {
                return _stateFilter;
            }
            set
            {
                _stateFilter = value.ToUpper();
            }
        }

        /// <summary>
        /// Gets or sets the Circle Center in decimal degrees for AMFSearchTypes.Circle
        /// </summary>
        public GeoLocationType CircleCenter
        {
            get
            {
                return _circleCenter;
            }
            set
            {
                _circleCenter = value;
            }
        }

        /// <summary>
        /// Gets or sets the Circle Radius in miles for CALVEFENSearchTypes.Circle
        /// </summary>
        public double CircleRadius
        {
            set
            {
                // Sets all four per-source radii; the getter returns only the first.
                _circleRadii = new double[] { value, value, value, value };
            }
            get
            {
                return _circleRadii[0];
            }
        }

        /// <summary>
        /// Gets or sets the Circle Radii in miles for CALVEFENSearchTypes.Circle.  Used when the databases have different search radii
        /// </summary>
        public double[] CircleRadii
        {
            set
            {
                _circleRadii = value;
            }
            get
            {
                return _circleRadii;
            }
        }

        /// <summary>
        /// Commits the search
        /// </summary>
        public void Commit()
        {
            if (this.Busy == true || backgroundWorker.IsBusy)
                return;
            // A Commit made while a run is active returns without error and starts nothing.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Manages all the querying
        /// </summary>
        private bool doSearchQuery(CALVEFENDataBases db)
        {
            // Returns false without touching the results when the engine is not ready or has been
            // cancelled. Returns true once every match has been appended. Returns false on
            // cancellation part-way or on any exception; rows added before that point stay in the
            // set.
            if (isReadyforSearch && !_cancelled)
            {
                bool searchType;        // false = State/City search; true = Circle search

                double searchRadius_km;  // Radius of circle to search
                // Any search type other than Circle is treated as a city and state search.
                if (_searchType == CALVEFENSearchTypes.Circle)
                    searchType = true;
                else
                    searchType = false;

                GeoLocation centerSite;
                // City and state searches do not filter by location, and their rows get a distance
                // and bearing of 0.
                if (searchType)
                    centerSite = GeoLocation.fromDegrees(_circleCenter.Latitude, _circleCenter.Longitude);
                else
                    centerSite = GeoLocation.fromDegrees(0,0);

                // The radius for this source times 1.852, for example 10 gives 18.52. The 6371.0
                // passed below is the mean earth radius in kilometres, in the same unit.
                searchRadius_km = _circleRadii[(int)db]*1.852;
                // The box is a quick prefilter: element 0 supplies the minimum latitude and
                // longitude, element 1 the maximum, and rows outside it are dropped before the
                // exact distance is computed.
                GeoLocation[] boundingPoint = centerSite.boundingCoordinates(searchRadius_km, 6371.0);
                centerSite.getDistanceInRadians();
                decimal latMin = (decimal)boundingPoint[0].getLatitudeInDegrees();
                decimal latMax = (decimal)boundingPoint[1].getLatitudeInDegrees();
                decimal lonMin = (decimal)boundingPoint[0].getLongitudeInDegrees();
                decimal lonMax = (decimal)boundingPoint[1].getLongitudeInDegrees();

                try
                {

                    // Filters in stages: the box for Circle or an exact city and state match
                    // otherwise, then distanceTo within the radius plus the STC filter, then the
                    // inclusive frequency range, then Source equal to db's name. For example, with
                    // db FM only rows whose Source is "FM" remain. A DBNull in any decimal column
                    // read here throws, and the catch returns false.
                    var queryResults = from site in _CALVEFENDatabase.AsEnumerable()
                                       where (searchType ? site.Field<decimal>("Lat") >= latMin && site.Field<decimal>("Lat") <= latMax && site.Field<decimal>("Lon") >= lonMin && site.Field<decimal>("Lon") <= lonMax : (site.Field<string>("City") == _cityFilter && site.Field<string>("State") == _stateFilter))
                                       let calcDistance = centerSite.distanceTo(GeoLocation.fromDegrees((double)site.Field<decimal>("Lat"), (double)site.Field<decimal>("Lon")), 6371.0)
                                       let source = site.Field<string>("Source")
                                       select new { tableName = source, site, distance_km = calcDistance}
                                       into candidate
                                       where (searchType ? (candidate.distance_km <= searchRadius_km && (_stcFilter == candidate.site.Field<string>("STC") || _stcFilter == ""))
                                       : ((_stcFilter == candidate.site.Field<string>("STC")) || (_stcFilter == "")))
                                       where
                                       ((candidate.site.Field<decimal>("Freq") >= (decimal)_frequencyRange[0] &&
                                       (candidate.site.Field<decimal>("Freq") <= (decimal)_frequencyRange[1])))
                                       where candidate.site.Field<string>("Source") == db.ToString()
                                       select new {
                                           // Per-source columns are read only for the sources that
                                           // have them; other sources get 0, an empty string or a
                                           // fixed date. Distance is divided back by 1.852, and
                                           // distance and bearing are rounded to 2 places. RCAMSL
                                           // heights are multiplied by 3.2808399 to turn metres
                                           // into feet, then rounded.
                                           tableName = candidate.tableName,
                                           distance = (searchType ? Math.Round(candidate.distance_km / 1.852, 2) : 0)
                                           , bearing = searchType ? Math.Round(centerSite.bearingTo(GeoLocation.fromDegrees((double)candidate.site.Field<decimal>("Lat"), (double)candidate.site.Field<decimal>("Lon"))), 2) : 0.0
                                           , lat = candidate.site.Field<decimal>("Lat")
                                           , lon = candidate.site.Field<decimal>("Lon")
                                           , callsign = candidate.site.Field<string>("CallSign")
                                           , stc = (candidate.tableName == "AM" ? String.Empty : candidate.site.Field<string>("STC"))
                                           , freq = candidate.site.Field<decimal>("Freq")
                                           , pow = (candidate.tableName == "GMF" ? GetPowerFromField(candidate.site.Field<decimal>("Power"), candidate.site.Field<decimal>("powMultiplier")) : (decimal)0)
                                           , pow_v = (candidate.tableName == "FM" || candidate.tableName == "TV" ? candidate.site.Field<decimal>("PowVert") : (decimal)0)
                                           , pow_h = (candidate.tableName == "FM" || candidate.tableName == "TV" ? candidate.site.Field<decimal>("PowHor") : (decimal)0)
                                           , pow_erp = (candidate.tableName == "TV" ? candidate.site.Field<decimal>("ERP") : (decimal)0)
                                           , rcamsl_v = (candidate.tableName == "FM" || candidate.tableName == "TV" ? Math.Round(candidate.site.Field<decimal>("RCAMSLV") * 3.2808399M) : (decimal)0)
                                           , rcamsl_h = (candidate.tableName == "FM" || candidate.tableName == "TV" ? Math.Round(candidate.site.Field<decimal>("RCAMSLH") * 3.2808399M) : (decimal)0)
                                           , service = (candidate.tableName == "FM" || candidate.tableName == "TV" ? candidate.site.Field<string>("Service") : String.Empty)
                                           , stationChannel = (candidate.tableName == "TV" ? candidate.site.Field<string>("stationChannel") : String.Empty)
                                           , antType = (candidate.tableName == "FM" || candidate.tableName == "TV" ? candidate.site.Field<string>("antennaType") : String.Empty)
                                           , antID = (candidate.tableName == "FM" || candidate.tableName == "TV" ? candidate.site.Field<string>("antennaID") : String.Empty)
                                           , antGain = (candidate.tableName == "GMF" ? candidate.site.Field<decimal>("AntGain") : (decimal)0)
                                           , antElevation = (candidate.tableName == "GMF" ? candidate.site.Field<decimal>("AntElevation") : (decimal)0)
                                           , antHeight = (candidate.tableName == "GMF" ? candidate.site.Field<decimal>("AntHeight") : (decimal)0)
                                           , polarization = (candidate.tableName == "TV" ? candidate.site.Field<string>("antPolarization") : String.Empty)
                                           , rotation = (candidate.tableName == "AM" ? String.Empty : candidate.site.Field<string>("antennaRotation"))
                                           , licensetype = (candidate.tableName == "GMF" ? candidate.site.Field<string>("LicenseType") : String.Empty)
                                           , licensenumber = (candidate.tableName == "AM" ? String.Empty : candidate.site.Field<string>("LicenseNumber"))
                                           , licenseexpiration = (candidate.tableName == "GMF" ? new DateTime(2000, 1, 1) : GetDateFromField(candidate.site.Field<string>("ExpDate"))),
                                           state = (candidate.tableName == "AM" ? String.Empty : candidate.site.Field<string>("State")),
                                           city = (candidate.tableName == "AM" ? String.Empty : candidate.site.Field<string>("City"))
                                           , remark = (candidate.tableName == "GMF" ? candidate.site.Field<string>("remark") : String.Empty)
                                       };
                    // The query is deferred, so it runs as this loop enumerates it, and
                    // cancellation is checked before each row is stored.
                    foreach (var match in queryResults)
                    {
                        if (_cancelled) return false;
                        // The running index becomes the row's first value and keeps counting
                        // across every query in the run. The license value joins type and number,
                        // for example "AB" and "123" give "AB123".
                        _calvefenDataSet.SiteTable.AddSiteTableRow(index,
                                                              false,
                                                              0,
                                                              false,
                                                              match.tableName,
                                                              (decimal)match.distance,
                                                              (decimal)match.bearing,
                                                              match.licensetype + match.licensenumber,
                                                              match.freq,
                                                              match.stc,
                                                              match.lat,
                                                              match.lon,
                                                              match.city,
                                                              match.state,
                                                              _currentBand);

                        // One SiteDetails row is added for each SiteTable row, in the same order,
                        // so the two tables line up by position.
                        _calvefenDataSet.SiteDetails.AddSiteDetailsRow(match.antHeight,
                                                              match.antElevation,
                                                              match.licenseexpiration,
                                                              match.rcamsl_v,
                                                              match.rcamsl_h,
                                                              match.callsign,
                                                              match.pow,
                                                              match.pow_v,
                                                              match.pow_h,
                                                              match.pow_erp);
                        index++;
                    }
                }
                catch (Exception ex)
                {
                    string message = ex.Message;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives rows that share exactly the same latitude and longitude a common GroupID, numbered
        /// from 0 in order of first appearance; a row with no twin ends with Grouped false and
        /// GroupID -1. For example, A(34.1, -118.2), B(35, -117) and C(34.1, -118.2) put A and C in
        /// group 0 and leave B ungrouped.
        /// </summary>
        private void GroupSitesTogether()
        {
            int groupID = 0;

            // Reset first so that a rerun after another band regroups everything from scratch.
            foreach (CALVEFENDataSet.SiteTableRow row in _calvefenDataSet.SiteTable)
            {
                row.Grouped = false;
                row.GroupID = -1;
            }

            foreach (CALVEFENDataSet.SiteTableRow row in _calvefenDataSet.SiteTable)
            {

                decimal Lat = row.Latitude;
                decimal Lon = row.Longitude;
                string source = row.Source;
                decimal freq = row.Frequency;

                // Rows already placed in a group are skipped, so each location is grouped only
                // once.
                if (row.Grouped == false)
                {
                    // The invariant culture keeps the decimal point as '.', so the filter
                    // expression parses the same way under any locale.
                    string strFilter = String.Format(CultureInfo.InvariantCulture, "(Latitude={0}) AND (Longitude={1})", Lat, Lon);
                    DataRow[] groupsites = _calvefenDataSet.SiteTable.Select(strFilter);

                    if (groupsites.Length > 1)
                    {
                        foreach (CALVEFENDataSet.SiteTableRow groupsite in groupsites)
                        {
                            int rowIndex = _calvefenDataSet.SiteTable.Rows.IndexOf(groupsite);
                            // Select returns the table's own row objects, so IndexOf finds each
                            // one and the row is updated in place.
                            _calvefenDataSet.SiteTable.Rows[rowIndex]["Grouped"] = true;
                            _calvefenDataSet.SiteTable.Rows[rowIndex]["GroupID"] = groupID;
                        }
                        groupID++;
                    }

                }
            }

            // Commits the grouping edits, which returns the rows' state to unchanged.
            _calvefenDataSet.SiteTable.AcceptChanges();
        }

        private decimal GetFrequencyFromField(decimal value, decimal mult)
        {
            if ((mult == 1) || (mult == 0))
                return value / 1000;
            else return value;
        }

        /// <summary>
        /// For example, 2500 with code 0 gives 2.5, with code 1 gives 2500, and with code 2 gives
        /// 25,000,000.
        /// </summary>
        private decimal GetPowerFromField(decimal value, decimal mult)
        {
            decimal power = 0;
            // Powmult 0 divide by 1000, Powmult 1 ReportValue = value, otherwise multiply by 10,000
            if (mult == 0)
                power = (value / (decimal)1000);
            else if (mult == 1)
                power = value;
            else
                power = value * 10000;
            return power;
        }

        /// <summary>
        /// Removes spaces, then parses by length. Six characters are read as YYMMDD with 2000 added
        /// to the year; five characters as one year digit plus 2010, then MMDD; any other length as
        /// MMDD from the start with year 2000. For example, both "150615" and "50615" give 15 June
        /// 2015. Null or blank gives 1 January 2000. Non-digits or an invalid month or day throw,
        /// which makes doSearchQuery return false.
        /// </summary>
        private DateTime GetDateFromField(string date)
        {
            string datestr = date == null ? "" : date.Replace(" ","");
            if (String.Compare(datestr, "") != 0)
            {
                int start = 0;
                int year = 2000;
                if (datestr.Length == 5)
                {
                    year = Convert.ToInt16((datestr.Substring(0, 1))) + 2010;
                    start = 1;
                }
                if ((datestr.Length == 6) && (String.Compare(datestr, String.Empty) != 0))
                {
                    year = Convert.ToInt16((datestr.Substring(0, 2))) + 2000;
                    start = 2;
                }
                int month = Convert.ToInt16((datestr.Substring(start, 2)));
                int day = Convert.ToInt16((datestr.Substring(start + 2, 2)));

                return new DateTime(year, month, day);
            }
            return new DateTime(2000, 1, 1);
        }

        #endregion
        /// <summary>
        /// Running row ID shared by every doSearchQuery call in a run; it is reset to 0 only at the
        /// start of Async_DoWork.
        /// </summary>
        int index = 0;
    }
}
