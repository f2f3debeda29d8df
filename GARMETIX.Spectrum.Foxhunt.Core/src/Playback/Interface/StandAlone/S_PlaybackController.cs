using GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    /// <summary>
    /// Handles all controlling aspects of the Playback Engine, including
    /// any graphical user interfaces surrounding playback.
    /// </summary>
    public class S_PlaybackController
    {
        /// <summary>
        /// Handles the retrieval and delivery of data from multiple cassettes.
        /// </summary>
        public AudioController AudioSource;

        /// <summary>
        /// Handles the retrieval and delivery of data from multiple cassettes.
        /// </summary>
        public DataFileController DataSource;

        /// <summary>
        /// The Control for visualization and management of playback.
        /// </summary>
        public S_PlaybackView PlaybackView;

        /// <summary>
        /// The Control for managing the timing related to playback.
        /// </summary>
        public S_TimingControls TimingView;

        /// <summary>
        /// The Control for managing the status of various background processess.
        /// </summary>
        public S_WorkerView WorkerView;
        private static readonly ILog Logger = LogManager.GetLogger("S_PlaybackControlled");

        private bool VerticalPositionSet;

        /// <summary>
        /// Added to handle the requirement of speeding up the display 
        /// of data while moving forward on the timeline.
        /// </summary>
        private FastForwardKeeper FF = new FastForwardKeeper(2000);

        /// <summary>
        /// Initializes a new instance of the <see cref="S_PlaybackController"/> class. Subscribes to a few events within
        /// the Playback Engine to keep all information in line. Major events to react to are the TimingView have been
        /// interacted with, the DataFileController performs a time stamp step update, and the FastForwardTimer which
        /// allows the controller to update the display in rapid sequence on demand.
        /// </summary>
        public S_PlaybackController(Form parent)
        {
            // Setup the devices from all previous saved controls to run playback
            // 
            // SpectrumAnalyzer
            // ReceiverInterface
            // DirectionFinder
            // GPS

            DataSource = new DataFileController();
            AudioSource = new AudioController();

            PlaybackView = new S_PlaybackView();
            PlaybackView.ProcessDFWindowCreated += PlaybackToolWindow_ProcessDFWindowCreated;
            PlaybackView.IndiciesChanged += PlaybackView_IndiciesChanged;
            PlaybackView.btnMap.Click += BackToMap_Clicked;

            TimingView = new S_TimingControls();
            TimingView.PlaybackActionClick += TimingView_PlaybackActionClick;
            TimingView.PerformFullDataUpdate += TimingView_PerformFullDataUpdate;
            TimingView.TicksPositionChanged += TimingView_TicksPositionChanged;

            // The timing controls stay disabled until FileLoader_RunWorkerCompleted enables them.
            TimingView.Enabled = false;

            DataSource.PlaybackTimeChanged += DataSource_PlaybackTimeChanged;
            DataSource.RequestingGPSSkip += DataSource_RequestingGPSSkip;
            DataSource.DataReady += DataSource_DataReady;
            DataSource.DataClear += DataSource_DataClear;
            DataSource.ClearMap += DataSource_ClearMap;

            WorkerView = new S_WorkerView();
            WorkerView.DFBearingReady += ProcessingWorker_DFBearingReady;
            WorkerView.ClearHeatmap += ProcessingWorker_ClearHeatmap;
            WorkerView.UpdateHeatmap += ProcessingWorker_UpdateHeatmap;

            // Centres the worker view on the parent. Example: a 1000×800 parent and a 400×200 view
            // give offsets of 300 and 300.
            int midAlignX = (parent.Width - WorkerView.Width) / 2;
            int midAlignY = (parent.Height - WorkerView.Height) / 2;
            WorkerView.Location = new Point(parent.Location.X + midAlignX, parent.Location.Y + midAlignY);

            #region Fast Forwarding for Map Repaint VERSION 1.4

            FF.FFBackgroundWorker.WorkerSupportsCancellation = true;
            FF.FFBackgroundWorker.WorkerReportsProgress = true;
            FF.FFBackgroundWorker.DoWork += FFBackgroundWorker_DoWork;
            FF.FFBackgroundWorker.ProgressChanged += FFBackgroundWorker_ProgressChanged;
            FF.FFBackgroundWorker.RunWorkerCompleted += FFBackgroundWorker_RunWorkerCompleted;

            FF.FFTimer.Elapsed += FFTimer_Elapsed;

            #endregion Fast Forwarding for Map Repaint VERSION 1.4
        }

        /// <summary>
        /// Event determining if the File has been loaded and all SignalsControls have been notified so the user may resume
        /// playback at any time.
        /// </summary>
        public event EventHandler FileLoadComplete;

        public event EventHandler BackToMapClicked;

        /// <summary>
        /// The Control for visualization and indication of Direction Finding information.
        /// </summary>
        public DirectionFinderMap ControlMap { get; set; }

        /// <summary>
        /// The Control for visualization and indication of environment/noise information.
        /// </summary>
        public CommReceiverControl ControlRX { get; set; }

        public DMMControlFull ControlDMM { get; set; }

        /// <summary>
        /// The Control for visualization and indication of Signal information.
        /// </summary>
        public SpectrumAnalyzerControl ControlSA { get; set; }

        /// <summary>
        /// Gets or sets the volume on the playback engine.
        /// </summary>
        /// <value>
        /// The volume of the playback audio. Valid values are from 0-1 where
        /// 1 is loudest and 0 is quietest.
        /// </value>
        public float Volume
        {
            get
            {
                return AudioSource.Volume;
            }
            set
            {
                AudioSource.Volume = value;
            }
        }

        /// <summary>
        /// Closes the PlaybackController, resets all built in controls.
        /// </summary>
        public void Close()
        {
            // Stop all playback
            Pause();

            // Close out both Audio and Data files all together... so they can be removed from memory
            DataSource.CloseFiles();
            AudioSource.CloseFiles();

            // Close out the Playback View
            PlaybackView.Close();
            // After Close, PlaybackView and WorkerView are null, so the controller cannot be used
            // again.
            PlaybackView = null;

            // Close out the Worker View
            WorkerView.Close();
            WorkerView = null;
        }

        /// <summary>
        /// Handles the event for fast forwarding on steroids.
        /// </summary>
        /// <param name="currentPosition">The position in ticks to fast forward from.</param>
        public void FastForward(long currentPosition)
        {
            // Ignored while a fast forward is already running, so only one run uses
            // FFBackgroundWorker at a time.
            if (!FF.Working)
            {
                // Pause runs before the worker starts, so normal playback does not feed the
                // displays at the same time as the fast forward.
                Pause();
                TimingView.FastForward();
                if (ControlMap.FindSourceOn)
                {
                    ControlMap.ClearCurrentBearing();
                }

                FF.FFTimer.Start();
                FF.FFBackgroundWorker.RunWorkerAsync(currentPosition);
            }
        }

        /// <summary>
        /// Loads a file that will be based on the playback engine.
        /// </summary>
        /// <param name="filename">The file to load for playback.</param>
        public void LoadFile(string filename)
        {
            var FileLoader = new BackgroundWorker()
            {
                WorkerSupportsCancellation = false,
                WorkerReportsProgress = true,
            };

            FileLoader.DoWork += FileLoader_DoWork;
            FileLoader.ProgressChanged += FileLoader_ProgressChanged;
            FileLoader.RunWorkerCompleted += FileLoader_RunWorkerCompleted;
            // Loading runs in the background. Callers learn it has finished through
            // FileLoadComplete, not from this method's return.
            FileLoader.RunWorkerAsync(filename);
        }

        public void BackToMapVisibility(bool visible)
        {
            PlaybackView.AnalysisButtonVisibility(PlaybackView.btnMap, visible);
        }

        /// <summary>
        /// Pauses playback for all available controls and materials.
        /// </summary>
        public void Pause()
        {
            // A running fast forward is cancelled, and the displays are brought up to the slider's
            // time, so they match where the bearings stopped being drawn.
            if (FF.Working)
            {
                FF.FFBackgroundWorker.CancelAsync();
                DataSource.PerformFullDataUpdate(new DateTime(TimingView.SliderTime), false);
                ControlMap.UpdateHeatMap();
            }
            TimingView.Pause();
            DataSource.Pause();
            AudioSource.Pause();
        }

        /// <summary>
        /// Starts up playback from the position on the slider provided.
        /// </summary>
        /// <param name="currentPosition">The event args containing the position in ticks.</param>
        public void Play(long currentPosition)
        {
            // Pausing purely to make sure we don't double up playback
            Pause();

            TimingView.Play();
            DataSource.Play(currentPosition);
            AudioSource.Play(currentPosition);
        }

        /// <summary>
        /// Removes the PlaybackViewControl from a parent container.
        /// </summary>
        /// <param name="p"></param>
        public void RemovePlaybackToolWindow(Panel p)
        {
            if (p != null)
            {
                if (p.Controls.Contains(PlaybackView))
                {
                    p.Controls.Remove(PlaybackView);
                }
            }
        }

        public void SkipToEnd()
        {
            // Any fast forward or playback is stopped before the displays jump to StopTime.
            Pause();
            TimingView.SkipToEnd();
            DataSource.PerformFullDataUpdate(DataSource.StopTime, false);
        }

        public void SkipToStart()
        {
            // Any fast forward or playback is stopped before the displays jump to StartTime.
            Pause();
            TimingView.SkipToStart();
            DataSource.PerformFullDataUpdate(DataSource.StartTime, false);
        }

        private void BackToMap_Clicked(object sender, EventArgs e)
        {
            // Alert the receiver that we have to open the map again.
            BackToMapClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Event triggered whereas the data source has specified that the map should be cleared of any information.
        /// </summary>
        private void DataSource_ClearMap(DataFileEngineEventArgs e)
        {
            // The current bearing is only cleared for cassette 0, but the DF position in the view
            // is updated for every file ID.
            if (e.FileID == 0)
            {
                if (ControlMap != null) ControlMap.ClearCurrentBearing();
            }
            PlaybackView.UpdateDFPosition(e.DataID);
        }

        private void DataSource_DataClear(DataFileEngineEventArgs e)
        {
            if (e.FileID == 0)
            {
                if (e.DataType == DataType.DF)
                {
                    if (e.MapClear && ControlMap != null) ControlMap.ClearCurrentBearing();
                    PlaybackView.UpdateDFPosition(e.DataID);
                }
            }
        }

        private void DataSource_DataReady(DataFileEngineEventArgs e)
        {
            try
            {
                // Only the cassette with ID 0 drives the displays. Data from any other file ID is
                // ignored here.
                if (e.FileID == 0)
                {
                    switch (e.DataType)
                    {
                        case DataType.SA:
                            if (ControlSA != null)
                            {
                                ControlSA.HardwareInterface.ForceFeedData(e.DataSA);

                                // This block of code should be all that we need in order to set up the reference level at the top of the form.
                                // This is controlled on if the form is available and if the VerticalPositionSet has been set yet.
                                if (!VerticalPositionSet && ControlSA.IsHandleCreated)
                                {
                                    VerticalPositionSet = true;
                                    ControlSA.VerticalPosition = e.DataSA.RefLevel;
                                }
                            }
                            PlaybackView.UpdateSpectrumPosition(e.DataSA.Index);
                            break;

                        case DataType.DF:
                            // The second argument is the inverse of MapClear.
                            DirectionFinderControl.HardwareInterface.ForceFeedData(e.DataDF, !e.MapClear);
                            PlaybackView.UpdateDFPosition(e.DataDF.Index);
                            break;

                        case DataType.RX:
                            ControlRX.HardwareInterface.ForceFeedData(e.DataRX);
                            PlaybackView.UpdateReceiverPosition(e.DataRX.Index);
                            break;
                        case DataType.DMM:
                            if (ControlDMM != null)
                            {
                                ControlDMM.AddVoltagesToHistory(e.DMMVoltageHistory);
                                ControlDMM.HardwareInterface.ForceFeedData(e.DataDMM);
                            }
                            PlaybackView.UpdateDMMPosition(e.DataDMM.Index);
                            break;

                        case DataType.GPS:
                            if (ControlMap != null)
                            {
                                ControlMap.AssignGPSRouteFromPoints(e.DataRoute);
                                GPSInterface.NewGPSPoint(e.DataGPS.Latitude, e.DataGPS.Longitude, e.DataGPS.Altitude, e.DataGPS.Heading, e.DataGPS.Speed);
                            }
                            PlaybackView.UpdateGPSPosition(e.DataGPS.Index);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Used to set the playback time on a given data source.
        /// </summary>
        /// <param name="e">The event arguments containing the current playback time in ticks.</param>
        private void DataSource_PlaybackTimeChanged(DataFileControllerEventArgs e)
        {
            // When playback reaches StopTime, everything is paused at the end. The slider is still
            // set to the reported ticks afterwards.
            if (e.Ticks >= DataSource.StopTime.Ticks)
            {
                SkipToEnd();
            }
            TimingView.SliderTime = e.Ticks;
        }

        /// <summary>
        /// Re-route the request to make it OK to skip
        /// </summary>
        private void DataSource_RequestingGPSSkip(object sender, TimingEventArgs e)
        {
            // Playback restarts from the position given by the data source.
            Pause();
            Play(e.Position);
        }

        /// <summary>
        /// Event to actually handle the drawing of any remaining unvisited bearings while fast forwarding through previous
        /// playback.
        /// newBearings is a need of two arrays for catching all values in both files and sending them downstream to the
        /// controls.
        /// </summary>
        private void FFBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            #region Variable Declarations

            var backgroundWorker = sender as BackgroundWorker;
            // Set on the worker thread. It is cleared again both by the finish code and in
            // RunWorkerCompleted.
            ControlMap.FastForwarding = true;
            long start = (long)e.Argument;
            long end = DataSource.StopTime.Ticks;
            // Width of each query window in DateTime ticks of 100 ns, so 20,000,000 ticks is 2
            // seconds. Starting at 0, the windows are 0 to 2 s, 2 s to 4 s, and so on until the
            // window start reaches StopTime.
            long lInterval = 20000000L;
            long ticks = 0L;
            long endTicks = 0L;
            ticks = start;

            #endregion Variable Declarations

            #region No Fast Forward

            while (ticks < end)
            {
                endTicks = ticks + lInterval;
                var fillResult = DataSource.GetBearingsFromTime(new DateTime(ticks), new DateTime(endTicks));

                foreach (var result in fillResult)
                {
                    if (result.ID == 0)
                    {
                        foreach (var pair in result.Pairs)
                        {
                            // The progress percentage is a message code, not a percentage. 0
                            // carries a GPS point, 10 carries a GPS and bearing pair to draw, and
                            // 100 signals a finished run. FFBackgroundWorker_ProgressChanged must
                            // use the same codes.
                            backgroundWorker.ReportProgress(0, pair.GPS);

                            if (pair.GPS.Speed > GPSInterface.SPEED_THRESHOLD)
                            {
                                foreach (var df in pair.DF)
                                {
                                    // Bearings below the map's signal squelch are dropped. Only
                                    // bearings taken while the GPS speed is above
                                    // GPSInterface.SPEED_THRESHOLD get this far.
                                    if (df.SignalLevel >= ((DirectionFinderControl)ControlMap).SignalSquelch)
                                    {
                                        // With source finding on, bearings go straight into the
                                        // heat map from this worker thread, and FFTimer redraws it
                                        // periodically. Otherwise each bearing is marshalled to
                                        // the UI thread to be drawn on the map.
                                        if (ControlMap.FindSourceOn)
                                        {
                                            ControlMap.AddBearingToHeatMap(pair.GPS.Latitude, pair.GPS.Longitude, pair.GPS.Heading, df, false);
                                        }
                                        else
                                        {
                                            backgroundWorker.ReportProgress(10, new Tuple<GPSData, DFData>(pair.GPS, df));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Cancellation is only checked between windows, so after CancelAsync the bearings
                // of the current 2-second window are still reported.
                if (backgroundWorker.CancellationPending)
                {
                    break;
                }
                else
                {
                    ticks += lInterval;
                }
            }
            // The result is the end of the last window processed, capped at StopTime. Example:
            // StopTime at 5 s gives a last window ending at 6 s, so 5 s is used.
            DateTime endTime = new DateTime(endTicks);
            if (DataSource.StopTime.CompareTo(endTime) < 0)
            {
                endTime = DataSource.StopTime;
            }
            e.Result = endTime;

            #endregion No Fast Forward

            // The finish code is only sent when the run was not cancelled, so a cancelled fast
            // forward leaves the slider where it stopped instead of skipping to the end.
            if (!backgroundWorker.CancellationPending)
            {
                backgroundWorker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Event to trigger whereas the progress on our Fast Forward background worker has had a status change through the attempt
        /// of retrieving all GPS and DF Data sets.
        /// </summary>
        private void FFBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 0)
                {
                    // The slider follows the time of each GPS point as the fast forward moves
                    // through the file.
                    var gps = e.UserState as GPSData;
                    TimingView.SliderTime = gps.AddedTime.Ticks;
                    GPSInterface.NewGPSPoint(gps.Latitude, gps.Longitude, gps.Altitude, gps.Heading, gps.Speed);
                }
                else if (e.ProgressPercentage == 10)
                {
                    var dfrecord = e.UserState as Tuple<GPSData, DFData>;
                    ControlMap.AddBearingToMap(dfrecord.Item1.Latitude, dfrecord.Item1.Longitude, dfrecord.Item2);
                }
                else if (e.ProgressPercentage == 100)
                {
                    // The finish code triggers SkipToEnd, so a completed fast forward leaves every
                    // display at StopTime.
                    ControlMap.FastForwarding = false;
                    SkipToEnd();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("FFBackgroundWorker ProgressChanged experienced an error.", ex);
            }
        }

        /// <summary>
        /// Event to trigger whereas the background worker has completed all fast forwarding directions initially set by the user.
        /// Subscribing to this event will also update the user with the available skip to end button on the playback timer.
        /// </summary>
        private void FFBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Skipping GPS data is only offered when the file has more than one GPS record.
                TimingView.GPSDataAvailable = DataSource.Deck[0].GPS.HasData && DataSource.Deck[0].GPS.NumberRecords > 1;

                ControlMap.FastForwarding = false;
                FF.FFTimer.Stop();
                // Result holds the capped end time from FFBackgroundWorker_DoWork. The displays
                // are brought up to that time once drawing has finished.
                if (e.Result != null)
                {
                    DataSource.PerformFullDataUpdate((DateTime)e.Result, false);
                }

                ControlDMM.HardwareInterface.SetChannelStd(DataSource.Deck[0].DMM.ChannelSet);

                ControlMap.UpdateHeatMap();
                if (ControlMap.GPSMapTracking)
                {
                    ControlMap.GoToGPSPosition();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("FFBackgroundWorker WorkerCompleted experienced an error.", ex);
            }
        }

        /// <summary>
        /// This event handles the dynamic updating of our Direction Finding Control while the user is in the middle of watching
        /// the processing of the Fast Forward.
        /// </summary>
        private void FFTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // FFTimer elapses on a thread-pool thread, so the heat map redraw and map tracking are
            // invoked onto the map control's thread.
            ControlMap.Invoke(new MethodInvoker(delegate
            {
                ControlMap.UpdateHeatMap();
                if (ControlMap.GPSMapTracking)
                {
                    ControlMap.GoToGPSPosition();
                }
            }));
        }

        /// <summary>
        /// Runs on a worker thread. UI work is deferred to FileLoader_ProgressChanged through the
        /// progress codes 30, 90 and 95, which run on the thread that called LoadFile. The other
        /// codes only change the loading text.
        /// </summary>
        private void FileLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            worker.ReportProgress(5);

            var filename = (string)e.Argument;

            DataSource.AddCassette(filename);
            worker.ReportProgress(20);
            var cassette = DataSource.GetCassetteByID(0);
            WorkerView.DataSource = cassette;

            PlaybackView.LoadDataSource(cassette, filename);

            // An audio load failure is logged, and loading continues with data only.
            try
            {
                PlaybackView.LoadAudioSource(filename);
                AudioSource.AddCassette(filename, DataSource.StartTime.Ticks);
                AudioSource.CassettesToUse = new List<int>() { 0 };
                AudioSource.CassetteEnabled = true;
            }
            catch (Exception ex)
            {
                Logger.Error("NAudio Error: " + ex.Message);
            }

            // The cassette is sent as user state only with codes 30 and 95, the only cases that
            // read it.
            worker.ReportProgress(30, cassette);
            worker.ReportProgress(40);
            PlaybackView.LoadDataSource(cassette.SA);
            worker.ReportProgress(55);
            PlaybackView.LoadDataSource(cassette.RX);
            worker.ReportProgress(70);
            PlaybackView.LoadDataSource(cassette.DF);
            worker.ReportProgress(85);
            PlaybackView.LoadDataSource(cassette.GPS);
            worker.ReportProgress(88);
            PlaybackView.LoadDataSource(cassette.DMM);

            GC.Collect();
            GC.WaitForPendingFinalizers();

            //Load File info
            PlaybackView.LoadFileInfo();
            worker.ReportProgress(90);
            cassette.LoadDisabledIndices();

            // The disabled DF indices are only pushed to the view when there are any.
            if (cassette.DisabledDFIndices != null && cassette.DisabledDFIndices.Count != 0)
            {
                worker.ReportProgress(95, cassette);
            }

            // Resetting this makes the next spectrum record set the reference level for the newly
            // loaded file.
            VerticalPositionSet = false;
            worker.ReportProgress(100);
            Thread.Sleep(100);
        }

        private void FileLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var cassette = e.UserState as DataFileEngine;

            switch (e.ProgressPercentage)
            {
                case 5:
                    PlaybackView.LoadingText = "Loading Content. Please Wait...";
                    break;

                case 20:
                    PlaybackView.LoadingText = "Reading Database from Hard Drive...";
                    break;

                case 30:
                    PlaybackView.LoadingText = "Initializing Data File Timing...";
                    TimingView.InitializeTiming(DataSource.StartTime, DataSource.StopTime, DataSource.Deck[0].Filename);

                    // The filter and processing view is only set up when the file has both DF and
                    // GPS data.
                    if (cassette.DF.HasData && cassette.GPS.HasData)
                    {
                        var filterView = PlaybackView.SetupFilterView(cassette);
                        filterView.RequestToProcess += ProcessDFControl_RequestToProcess;
                    }
                    break;

                case 40:
                    PlaybackView.LoadingText = "Loading Spectrum Analyzer Visualizations...";
                    break;

                case 55:
                    PlaybackView.LoadingText = "Loading Receiver Visualizations...";
                    break;

                case 70:
                    PlaybackView.LoadingText = "Loading Direction Finder Visualizations...";
                    break;

                case 85:
                    PlaybackView.LoadingText = "Loading GPS Visualizations...";
                    break;

                case 88:
                    PlaybackView.LoadingText = "Loading DMM Visualizations...";
                    break;

                // The controls are added to the window before the map is centred on the file's GPS
                // centre point and source detection is reset.
                case 90:
                    PlaybackView.LoadingText = "Performing Final Cleanup...";
                    PlaybackView.AddControlsToWindow();
                    ControlMap.CenterMapToTuple(DataSource.GPSCenterPoint);
                    ControlMap.ResetSourceDetection();
                    break;

                case 95:
                    PlaybackView.LoadDisabledIndices(cassette.DisabledDFIndices);
                    break;
            }
            PlaybackView.LoadingProgress = e.ProgressPercentage;
        }

        private void FileLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every loading step. The display starts at StartTime, and the timing
            // controls are only enabled now; the constructor disables them until a file is loaded.
            if (e.Error != null)
            {
                Logger.Error("File loading experienced an error.", e.Error);
                PlaybackView.Loading = false;
                return;
            }
            ControlDMM.HardwareInterface.SetChannelStd(DataSource.Deck[0].DMM.ChannelSet);
            SkipToStart();
            PlaybackView.Loading = false;
            TimingView.Enabled = true;
            FileLoadComplete?.Invoke(this, new EventArgs());
        }

        private void PlaybackToolWindow_ProcessDFWindowCreated(object sender, EventArgs e)
        {
            DataSource.GetCassetteByID(0).FilterEngine.FilterLoad();
        }

        private void PlaybackView_IndiciesChanged(object sender, DisabledRecordsEventArgs e)
        {
            // The view's disabled indices replace those stored on cassette 0.
            DataSource.GetCassetteByID(0).DisabledDFIndices = e.DisabledIndicies;
        }

        private void ProcessDFControl_RequestToProcess(FilterEngineEventArgs e)
        {
            // Playback is paused before the worker starts building the heat map from the filtered
            // records.
            Pause();
            WorkerView.Start(e.FilteredRecords);
        }

        private void ProcessingWorker_ClearHeatmap()
        {
            if (ControlMap != null) ControlMap.ClearSourceDetection();
        }

        private void ProcessingWorker_DFBearingReady(S_WorkerViewEventArgs e)
        {
            if (ControlMap != null) ControlMap.AddBearingToHeatMap(e.Latitude, e.Longitude, e.Heading, e.DataDF, false);
        }

        private void ProcessingWorker_UpdateHeatmap()
        {
            if (ControlMap != null) ControlMap.UpdateHeatMap();
        }

        /// <summary>
        /// Updates the status of the current playback position for the user report.
        /// </summary>
        private void TimingView_PerformFullDataUpdate(PlaybackViewEventArgs e)
        {
            // HideDFMessage and PerformHardSearch are passed through from the timing view
            // unchanged.
            DataSource.PerformFullDataUpdate(new DateTime(e.CurrentPosition), e.HideDFMessage, e.PerformHardSearch);
        }

        /// <summary>
        /// Updates the status of the PlaybackController to the current setting of the slider. This event handler also performs all
        /// fastforward, pause, play, skip to start, and skip to end commands.
        /// </summary>
        private void TimingView_PlaybackActionClick(PlaybackEventArgs e)
        {
            switch (e.Action)
            {
                case PlaybackAction.SkipToStart:
                    SkipToStart();
                    break;

                case PlaybackAction.Pause:
                    Pause();
                    break;

                case PlaybackAction.Play:
                    Play(e.Position);
                    break;

                case PlaybackAction.FastForward:
                    FastForward(e.Position);
                    break;

                case PlaybackAction.SkipToEnd:
                    SkipToEnd();
                    break;

                case PlaybackAction.SkipStopsOn:
                    // While on, the data source skips GPS stretches below the speed threshold
                    // during playback.
                    DataSource.SkipUnderSpeedGPS = true;
                    break;

                case PlaybackAction.SkipStopsOff:
                    DataSource.SkipUnderSpeedGPS = false;
                    break;
            }
        }

        private void TimingView_TicksPositionChanged(object sender, TimingEventArgs e)
        {
            PlaybackView.UpdateAudioPosition(e.Position);
        }
    }
}
