/*
 * Runs multi-site playback by tying a playback window to a data-file controller and an audio
 * controller, and it passes the data engines' events on to its own subscribers. LoadFile builds
 * filename prototypes from the recording's chunk length and checks local copies against each
 * node's saved FTP file list. It loads the .DB files it finds on a background worker, and shows
 * FTP download details in the view when files are missing. Play, pause, skip and fast-forward move
 * the view, data and audio together. Fast-forward runs on its own BackgroundWorker and writes
 * LastFFPosition, which Pause and Play read back to keep the three in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient;
using GARMETIX.Spectrum.Foxhunt.Core.Playback;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using ProtoBuf;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    /// <summary>
    /// Owns the view window and both controllers. Most transport actions call Pause first, so an
    /// active fast-forward is cancelled and resynced before anything else happens.
    /// </summary>
    public class M_PlaybackController
    {
        public AudioController AudioSource;

        public DataFileController DataSource;

        public M_PlaybackView PlaybackView;
        /// <summary>
        /// Set by LoadFile and joined directly with "Node{i}_" and file names without a separator,
        /// so it must already end with one for paths to resolve.
        /// </summary>
        private string BasePath = string.Empty;

        /// <summary>
        /// Mission end time from LoadFile; it is handed back unchanged in ReloadRequested.
        /// </summary>
        private DateTime EndTime = DateTime.MaxValue;

        /// <summary>
        /// Holds the fast-forward worker and timer; its Working flag stops FastForward from
        /// starting a second run.
        /// </summary>
        private FastForwardKeeper FF = new FastForwardKeeper(2000);

        /// <summary>
        /// Tick position of the last event the fast-forward worker handled. It is written on the
        /// worker thread and read by Pause, Play and the completion handler.
        /// </summary>
        private long LastFFPosition;

        /// <summary>
        /// Node indexes in NodeDetails match the "Node{i}_" file prefixes; LoadFile appends found
        /// .DB paths to each node's FilenamesDB.
        /// </summary>
        private RecordingFileInfo RecordingSetup;

        /// <summary>
        /// Mission start time from LoadFile; it is returned with the other load parameters when a
        /// reload is requested.
        /// </summary>
        private DateTime StartTime = DateTime.MinValue;

        #region Constructors

        /// <summary>
        /// Places the window to the left of the given point using its own width and shows it. Audio
        /// stays disabled until ToggleAudioSource enables chosen cassettes.
        /// </summary>
        public M_PlaybackController(int left, int top)
        {
            DataSource = new DataFileController();
            AudioSource = new AudioController();
            AudioSource.CassetteEnabled = false;

            PlaybackView = new M_PlaybackView();
            PlaybackView.Location = new Point(left - PlaybackView.Width + 7, top + 58);
            PlaybackView.Show();
            Showing = true;

            PlaybackView.PlaybackActionClick += PlaybackToolWindow_PlaybackActionClick;
            PlaybackView.FileListUpdated += PlaybackView_FileListUpdated;
            PlaybackView.ReloadRequested += PlaybackView_ReloadRequested;
            PlaybackView.PerformFullDataUpdate += PlaybackToolWindow_PerformFullDataUpdate;

            DataSource.PlaybackTimeChanged += DataSource_PlaybackTimeChanged;
            DataSource.DateTimeOutsideFileBounds += DateTimeOutsideFileBoundsEvent;
            DataSource.DataReady += DataReadyEvent;
            DataSource.DataClear += DataClearEvent;
            DataSource.ClearMap += ClearMapEvent;

            // Cancellation must be enabled for Pause's CancelAsync, and progress reporting for the
            // slider updates sent from DoWork.
            FF.FFBackgroundWorker.WorkerSupportsCancellation = true;
            FF.FFBackgroundWorker.WorkerReportsProgress = true;
            FF.FFBackgroundWorker.DoWork += FFBackgroundWorker_DoWork;
            FF.FFBackgroundWorker.ProgressChanged += FFBackgroundWorker_ProgressChanged;
            FF.FFBackgroundWorker.RunWorkerCompleted += FFBackgroundWorker_RunWorkerCompleted;
        }

        #endregion Constructors

        #region Events

        public event AudioControllerEventHandler AudioSourcesReady;

        public event DataFileEngineEventHandler ClearMap;

        public event DataFileEngineEventHandler DataClear;

        public event DataFileEngineEventHandler DataReady;

        public event DataFileEngineEventHandler DateTimeOutsideFileBounds;

        public event M_PlaybackControllerEventHandler NewNodeAdded;

        public event M_PlaybackControllerReloadEventHandler ReloadRequested;

        #endregion Events

        #region Properties

        public DirectionFinderMap ControlMap { get; set; }

        public DMMControlFull ControlDMM { get; set; }

        /// <summary>
        /// Mirrors the view's visibility; it depends on PlaybackView, which Close sets to null.
        /// </summary>
        public bool Showing
        {
            get { return PlaybackView.Visible; }
            set { PlaybackView.Visible = value; }
        }

        #endregion Properties

        #region Methods

        public void BringToFront()
        {
            PlaybackView.BringToFront();
        }

        /// <summary>
        /// Hides the window, stops playback and releases both controllers' files, then disposes the
        /// view.
        /// </summary>
        public void Close()
        {
            Showing = false;
            // Pause cancels any fast-forward; the files it reads are closed once it has stopped.
            Pause();

            if (FF.FFBackgroundWorker.IsBusy)
            {
                // CancelAsync only requests a stop, so the worker can still be reading. Closing is
                // deferred to the completion event, whose own handler does nothing once
                // PlaybackView is null.
                FF.FFBackgroundWorker.RunWorkerCompleted += (s, args) => { DataSource.CloseFiles(); AudioSource.CloseFiles(); };
            }
            else
            {
                DataSource.CloseFiles();
                AudioSource.CloseFiles();
            }
            PlaybackView.Close();
            PlaybackView = null;
        }

        /// <summary>
        /// Does nothing while a fast-forward is running. Otherwise it pauses and clears SA data for
        /// every engine in the deck, then starts the worker at the given tick position.
        /// </summary>
        public void FastForward(long currentPosition)
        {
            if (!FF.Working)
            {
                Pause();
                foreach (DataFileEngine item in DataSource.Deck)
                {
                    DataClearEvent(new DataFileEngineEventArgs(item.ID, DataType.SA));
                }

                PlaybackView.FastForward();

                FF.FFTimer.Start();
                FF.FFBackgroundWorker.RunWorkerAsync(currentPosition);
            }
        }

        /// <summary>
        /// For each prototype, every FTP entry whose name contains it counts. A local copy is
        /// accepted only if it exists and is at least the remote size; for example, remote 1000
        /// bytes and local 600 sets missing and skips the file. A prototype that matches no entry
        /// also sets missing. A file matched by two prototypes is added twice, and LoadFile's
        /// FilenamesDB check filters this.
        /// </summary>
        public Tuple<List<string>, bool> GetAvailableFiles(string path, string filenamePrefix, List<string> prototypes, List<FtpFile> ftpFiles)
        {
            List<string> filenames = new List<string>();
            bool missing = false;
            foreach (string prototype in prototypes)
            {
                bool found = false;
                foreach (FtpFile file in ftpFiles)
                {
                    if (file.Name.Contains(prototype))
                    {
                        found = true;
                        string fullPath = string.Format("{0}{1}{2}", path, filenamePrefix, file.Name);
                        if (File.Exists(fullPath) && file.Size <= new FileInfo(fullPath).Length)
                        {
                            filenames.Add(fullPath);
                        }
                        else
                        {
                            missing = true;
                        }
                    }
                }

                if (!found)
                {
                    missing = true;
                }
            }

            return Tuple.Create(filenames, missing);
        }

        /// <summary>
        /// Samples one chunk name per step, starting two minutes after start. With a 1-hour chunk,
        /// start 10:00 and end 12:30, it samples 10:02, 11:02 and 12:02, giving three names. The
        /// do-while always yields at least one name, and ChunkTimeInHours must be positive for the
        /// loop to end.
        /// </summary>
        public List<string> GetMissionFilenamePrototypes(RecordingFileInfo rfi, DateTime start, DateTime end)
        {
            NetConnectionHostDetails details = new NetConnectionHostDetails();
            details.RecordingInfo = rfi.RecordingInfo;
            details.UserInfo = rfi.UserInfo;

            TimeSpan fileStep = TimeSpan.FromHours(rfi.RecordingInfo.ChunkTimeInHours);
            DateTime begin = start + TimeSpan.FromMinutes(2);
            List<Tuple<DateTime, DateTime, string>> prototypes = details.GetAllFileNames();
            List<string> filenames = new List<string>();
            do
            {
                // Extensions are stripped so that a prototype matches any file of that chunk
                // through Contains.
                filenames.Add(Path.GetFileNameWithoutExtension(details.GetFileName(prototypes, begin)));
                begin += fileStep;
            } while (begin < end);

            return filenames;
        }

        /// <summary>
        /// Stores the mission parameters for reloads, collects the locally complete .DB files for
        /// each node, and decides whether the view shows download details. It then loads whatever
        /// was found.
        /// </summary>
        public void LoadFile(string path, RecordingFileInfo rfi, DateTime start, DateTime end, bool showMessages, bool downloadOnly)
        {
            BasePath = path;
            RecordingSetup = rfi;
            StartTime = start;
            EndTime = end;

            List<string> filenamePrototypes = GetMissionFilenamePrototypes(RecordingSetup, StartTime, EndTime);

            List<string> filenames = new List<string>();
            bool foundMissingFiles = false;
            if (!downloadOnly)
            {
                // Each node's file list comes from the .ffi file written by
                // PlaybackView_FileListUpdated. Without that file the node is counted as missing.
                for (int i = 0; i < RecordingSetup.NodeDetails.Count; i++)
                {
                    string file = string.Format("{0}Node{1}_{2}", BasePath, i, "FileInformation.ffi");
                    if (File.Exists(file))
                    {
                        FtpFileInfo infoFile;
                        try
                        {
                            using (FileStream fs = File.OpenRead(file))
                            {
                                infoFile = Serializer.Deserialize<FtpFileInfo>(fs);
                            }

                            Tuple<List<string>, bool> list = GetAvailableFiles(BasePath, string.Format("Node{0}_", i), filenamePrototypes, infoFile.Files);
                            if (list.Item2)
                            {
                                foundMissingFiles = true;
                            }

                            // Only .DB files are loaded for playback. The Contains check keeps a
                            // repeated LoadFile from adding the same file to a node twice.
                            foreach (string db in list.Item1)
                            {
                                if (Path.GetExtension(db).ToUpper() == ".DB" && !RecordingSetup.NodeDetails[i].FilenamesDB.Contains(db))
                                {
                                    RecordingSetup.NodeDetails[i].FilenamesDB.Add(db);
                                    filenames.Add(db);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        foundMissingFiles = true;
                    }
                }
            }

            // Download details are shown when anything is missing or when only downloading was
            // asked for. Otherwise they are removed from the view.
            if (foundMissingFiles || downloadOnly)
            {
                // With nothing local to play, the view switches to tab 1. When some files are
                // present it stays on tab 0 so playback can go ahead.
                if (filenames.Count == 0)
                {
                    if (showMessages)
                    {
                        MessageBox.Show("None of the files related to the mission are on the local machine. Foxhunt RT will attempt to retrieve the mission files from each node." +
                            "\n\nFiles which are downloaded will not automatically become part of the current playback. You'll need to re-open the mission to playback newly downloaded files.",
                            "Foxhunt RT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    PlaybackView.AddFtpDetails(RecordingSetup.NodeDetails, BasePath, filenamePrototypes);
                    PlaybackView.SelectedTabIndex = 1;
                }
                else
                {
                    if (showMessages)
                    {
                        MessageBox.Show("Some of the files related to the mission are on the local machine, but some are missing. Foxhunt RT can playback the local mission files while also attempting to retrieve the missing mission files from each node." +
                            "\n\nFiles which are downloaded will not automatically become part of the current playback. You'll need to re-open the mission to playback newly downloaded files.",
                            "Foxhunt RT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    PlaybackView.AddFtpDetails(RecordingSetup.NodeDetails, BasePath, filenamePrototypes);
                    PlaybackView.SelectedTabIndex = 0;
                }
            }
            else
            {
                PlaybackView.RemoveFtpDetails();
            }

            // A download-only load hides the view's reload control.
            if (downloadOnly)
            {
                PlaybackView.SetReloadVisibility(false);
            }

            // Runs even with an empty list; the loader then skips initializing the timing.
            LoadDataAndAudioFiles(filenames);
        }

        /// <summary>
        /// Returns true only when a fast-forward was running. In that case it moves the slider and
        /// does a full data update at LastFFPosition before pausing view, data and audio.
        /// </summary>
        public bool Pause()
        {
            bool rc = false;
            if (FF.Working)
            {
                rc = true;
                FF.FFBackgroundWorker.CancelAsync();
                PlaybackView.SliderTime = LastFFPosition;
                DataSource.PerformFullDataUpdate(new DateTime(LastFFPosition), false);
                ControlMap.UpdateHeatMap();
            }

            PlaybackView.Pause();
            DataSource.Pause();
            AudioSource.Pause();

            return rc;
        }

        /// <summary>
        /// When Pause reports an interrupted fast-forward, playback resumes from where the
        /// fast-forward reached, not from the caller's position.
        /// </summary>
        public void Play(long currentPosition)
        {
            if (Pause())
            {
                currentPosition = LastFFPosition;
            }

            PlaybackView.Play();
            DataSource.Play(currentPosition);
            AudioSource.Play(currentPosition);
        }

        /// <summary>
        /// Pauses, then redraws all data as of the data source's stop time.
        /// </summary>
        public void SkipToEnd()
        {
            Pause();
            PlaybackView.SkipToEnd();
            DataSource.PerformFullDataUpdate(DataSource.StopTime, false);
        }

        /// <summary>
        /// Pauses, then redraws all data as of the data source's start time.
        /// </summary>
        public void SkipToStart()
        {
            Pause();
            PlaybackView.SkipToStart();
            DataSource.PerformFullDataUpdate(DataSource.StartTime, false);
        }

        /// <summary>
        /// Enabling replaces the whole cassette selection and restarts audio at the slider time
        /// only while the play button is checked. Disabling switches audio off entirely but pauses
        /// only the listed ids.
        /// </summary>
        public void ToggleAudioSource(List<int> id, bool value)
        {
            if (value)
            {
                AudioSource.CassettesToUse = id;
                AudioSource.CassetteEnabled = true;
                if (PlaybackView.playButton.Checked)
                {
                    AudioSource.Play(PlaybackView.SliderTime);
                }
            }
            else
            {
                AudioSource.CassetteEnabled = false;
                AudioSource.Pause(id);
            }
        }

        #endregion Methods

        #region EventHandlers

        private void ClearMapEvent(DataFileEngineEventArgs e)
        {
            if (ClearMap != null)
            {
                ClearMap(e);
            }
        }

        private void DataClearEvent(DataFileEngineEventArgs e)
        {
            if (DataClear != null)
            {
                DataClear(e);
            }
        }

        private void DataReadyEvent(DataFileEngineEventArgs e)
        {
            if (DataReady != null)
            {
                DataReady(e);
            }
        }

        /// <summary>
        /// Keeps the slider in step with normal playback time.
        /// </summary>
        private void DataSource_PlaybackTimeChanged(DataFileControllerEventArgs e)
        {
            PlaybackView.SliderTime = e.Ticks;
        }

        private void DateTimeOutsideFileBoundsEvent(DataFileEngineEventArgs e)
        {
            if (DateTimeOutsideFileBounds != null)
            {
                DateTimeOutsideFileBounds(e);
            }
        }

        /// <summary>
        /// Merges the engines' DF/GPS streams in time order. It keeps one pending result per
        /// engine, handles the earliest, and replaces that slot with the same engine's next result
        /// after that time. The slider is updated only when an event is more than 300000000 ticks
        /// (30 s) past the last reported one. For example, reports at 0 then an event at 35 s gives
        /// 350000000 &gt; 300000000, so it reports.
        /// </summary>
        private void FFBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgw = sender as BackgroundWorker;
            LastFFPosition = (long)e.Argument;
            long lastPosition = LastFFPosition;

            List<DataFileEngineFastForwardResult> FFResult = DataSource.GetNextDForGPSData(new DateTime(LastFFPosition));
            List<DateTime> firstTimePos = (Array.ConvertAll(FFResult.ToArray(), new Converter<DataFileEngineFastForwardResult, DateTime>(x => { return x.Time; }))).ToList();
            // The loop stops on reaching StopTime exactly or on a cancel request. The while
            // condition covers positions past StopTime.
            while (LastFFPosition <= DataSource.StopTime.Ticks)
            {
                if (LastFFPosition == DataSource.StopTime.Ticks || bgw.CancellationPending)
                {
                    break;
                }

                // IndexOf returns the first minimum, so ties go to the engine with the lowest
                // index.
                int index = firstTimePos.IndexOf(firstTimePos.Min());
                DataFileEngineFastForwardResult currentEvent = FFResult[index];
                bool performUpdate = 300000000 < currentEvent.Time.Ticks - lastPosition;
                if (currentEvent.Type == DataType.DF)
                {
                    // Send DF data
                    DataReadyEvent(new DataFileEngineEventArgs(currentEvent.ID, 0, currentEvent.DF));
                    if (performUpdate)
                    {
                        lastPosition = currentEvent.Time.Ticks;
                        bgw.ReportProgress(0, lastPosition);
                    }
                }
                else if (currentEvent.Type == DataType.GPS)
                {
                    // Send GPS data
                    DataReadyEvent(new DataFileEngineEventArgs(currentEvent.ID, 0, currentEvent.GPS, null));
                    if (performUpdate)
                    {
                        lastPosition = currentEvent.Time.Ticks;
                        bgw.ReportProgress(0, lastPosition);
                    }
                }
                else if (currentEvent.Type == DataType.DF_GPS)
                {
                    // Send DF and GPS data
                    DataReadyEvent(new DataFileEngineEventArgs(currentEvent.ID, 0, currentEvent.DF));
                    DataReadyEvent(new DataFileEngineEventArgs(currentEvent.ID, 0, currentEvent.GPS, null));
                    if (performUpdate)
                    {
                        lastPosition = currentEvent.Time.Ticks;
                        bgw.ReportProgress(0, lastPosition);
                    }
                }
                else
                {
                    // If GetNextDForGPSData does find a data event, it signals outside of bounds
                    DateTimeOutsideFileBoundsEvent(new DataFileEngineEventArgs(currentEvent.ID));
                }

                // The position is recorded before the slot is refilled, so Pause always sees the
                // time of the last handled event.
                LastFFPosition = currentEvent.Time.Ticks;
                FFResult[index] = DataSource.GetNextDForGPSData(currentEvent.ID, currentEvent.Time);
                firstTimePos = (Array.ConvertAll(FFResult.ToArray(), new Converter<DataFileEngineFastForwardResult, DateTime>(x => { return x.Time; }))).ToList();
            }

            // Clamps the final position so later updates never go past the data's stop time.
            if (DataSource.StopTime.Ticks < LastFFPosition)
            {
                LastFFPosition = DataSource.StopTime.Ticks;
            }

            // Marks the run as cancelled so the completion handler skips its resync, which Pause
            // has already done.
            if (bgw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The null check covers progress that arrives after Close has released the view.
        /// </summary>
        private void FFBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0 && PlaybackView != null)
            {
                PlaybackView.SliderTime = (long)e.UserState;
            }
        }

        /// <summary>
        /// Runs the resync only after a natural finish; a cancelled run was already synced by
        /// Pause.
        /// </summary>
        private void FFBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && PlaybackView != null)
            {
                Pause();
                PlaybackView.SliderTime = LastFFPosition;
                DataSource.PerformFullDataUpdate(new DateTime(LastFFPosition), false);
                ControlMap.UpdateHeatMap();
            }
        }

        /// <summary>
        /// Progress values act as stage markers. 89 and 90 only move the loading bar, and 91
        /// carries the filenames that the progress handler uses to finish setup. Data cassettes are
        /// added first so their ids can be paired with the audio cassettes.
        /// </summary>
        private void FileLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            (sender as BackgroundWorker).ReportProgress(89);
            BackgroundWorker bw = sender as BackgroundWorker;
            string[] filenames = (string[])e.Argument;
            long[] ids = DataSource.AddCassettes(filenames);
            AudioSource.AddCassettes(filenames, ids);
            bw.ReportProgress(90);
            bw.ReportProgress(91, filenames);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Values above 90 occur only with the 91 stage, whose UserState is the filename array.
        /// </summary>
        private void FileLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PlaybackView.LoadingProgress = e.ProgressPercentage;

            if (e.ProgressPercentage > 90)
            {
                if (NewNodeAdded != null)
                {
                    // Announces every node in the recording setup, whether or not any files were
                    // loaded for it.
                    for (int i = 0; i < RecordingSetup.NodeDetails.Count; i++)
                    {
                        NewNodeAdded(new M_PlaybackControllerEventArgs(i, RecordingSetup.NodeDetails[i]));
                    }
                }

                if (AudioSourcesReady != null)
                {
                    AudioSourcesReady(new AudioControllerEventArgs(AudioSource.GetAvailableAudioSources()));
                }

                // Timing is initialized only when files were loaded, so an empty load leaves the
                // slider range unchanged.
                if (((string[])e.UserState).Length != 0)
                {
                    PlaybackView.InitializeTiming(DataSource.StartTime, DataSource.StopTime);
                }

                PlaybackView.AddPlaybackDetails(RecordingSetup, DataSource.Deck.ToArray());

                ControlMap.CenterMapToTuple(DataSource.GPSCenterPoint);
                ControlMap.ResetSourceDetection();
                Showing = true;
            }
        }

        /// <summary>
        /// Leaves playback paused after loading, so nothing starts on its own.
        /// </summary>
        private void FileLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Pause();
            PlaybackView.Loading = false;
        }

        /// <summary>
        /// A new worker is created for each load, and it cannot be cancelled once started.
        /// </summary>
        private void LoadDataAndAudioFiles(List<string> filenames)
        {
            // Loading this on a new thread to prevent the UI from becoming unresponsive
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.WorkerSupportsCancellation = false;
            bgw.WorkerReportsProgress = true;
            bgw.DoWork += FileLoader_DoWork;
            bgw.ProgressChanged += FileLoader_ProgressChanged;
            bgw.RunWorkerCompleted += FileLoader_RunWorkerCompleted;
            bgw.RunWorkerAsync(filenames.ToArray());
        }

        /// <summary>
        /// Any exception from the full update is discarded, so a failed seek leaves the displayed
        /// data as it was.
        /// </summary>
        private void PlaybackToolWindow_PerformFullDataUpdate(PlaybackViewEventArgs e)
        {
            try
            {
                DataSource.PerformFullDataUpdate(new DateTime(e.CurrentPosition), e.HideDFMessage);
            }
            catch
            {
            }
        }

        private void PlaybackToolWindow_PlaybackActionClick(PlaybackEventArgs e)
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

                default:
                    break;
            }
        }

        private void PlaybackToolWindow_ProcessDFWindowCreated(object sender, EventArgs e)
        {
            DataSource.GetCassetteByID(0).FilterEngine.FilterLoad();
        }

        /// <summary>
        /// Saves a node's FTP file list under the same "Node{ID}_FileInformation.ffi" name that
        /// LoadFile reads, replacing any earlier list for that node.
        /// </summary>
        private void PlaybackView_FileListUpdated(object sender, FtpClientFileListEventArgs e)
        {
            FtpFileInfo info = new FtpFileInfo();
            info.Files = e.Files;
            using (FileStream fs = File.Create(string.Format("{0}Node{1}_{2}", e.BasePath, e.ID, "FileInformation.ffi")))
            {
                Serializer.Serialize(fs, info);
            }
        }

        /// <summary>
        /// Passes back the stored load parameters so a listener can call LoadFile again with them.
        /// </summary>
        private void PlaybackView_ReloadRequested(object sender, EventArgs e)
        {
            if (ReloadRequested != null)
            {
                ReloadRequested(new M_PlaybackControllerReloadEventArgs(BasePath, RecordingSetup, StartTime, EndTime));
            }
        }

        #endregion EventHandlers
    }

    /// <summary>
    /// Carries one node's index and connection details for NewNodeAdded. Only the NodeDetail
    /// constructor sets Details; the other leaves it null.
    /// </summary>
    public class M_PlaybackControllerEventArgs
    {
        #region Constructors

        public M_PlaybackControllerEventArgs(int nodeID, NodeDetail details)
            : this(nodeID, details.Description, details.Address, details.Port)
        {
            Details = details;
        }

        public M_PlaybackControllerEventArgs(int nodeID, string description, string address, int port)
        {
            NodeID = nodeID;
            Description = description;
            Address = address;
            Port = port;
        }

        #endregion Constructors

        #region Properties

        public string Address { get; private set; }

        public string Description { get; private set; }

        public NodeDetail Details { get; private set; }

        public int NodeID { get; private set; }

        public int Port { get; private set; }

        #endregion Properties
    }

    /// <summary>
    /// Holds the same path, setup and time range LoadFile received, for ReloadRequested listeners.
    /// </summary>
    public class M_PlaybackControllerReloadEventArgs
    {
        #region Constructors

        public M_PlaybackControllerReloadEventArgs(string basePath, RecordingFileInfo rfi, DateTime start, DateTime end)
        {
            BasePath = basePath;
            RFI = rfi;
            StartTime = start;
            EndTime = end;
        }

        #endregion Constructors

        #region Properties

        public string BasePath { get; private set; }

        public DateTime EndTime { get; private set; }

        public RecordingFileInfo RFI { get; private set; }

        public DateTime StartTime { get; private set; }

        #endregion Properties
    }
}
