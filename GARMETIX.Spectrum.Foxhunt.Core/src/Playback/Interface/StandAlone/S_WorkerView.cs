/*
 * Runs the pairing of DF records with GPS fixes on a BackgroundWorker. Start resets the shared
 * ProgressObject counters, clears the heat map and queues the list; DoWork walks the records off
 * the UI thread and reports each paired bearing, while ProgressChanged raises DFBearingReady and
 * refreshes the bar, label and periodic redraw. Completion or cancellation ends in one final
 * redraw and hides the window, which Start can show again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    /// <summary>
    /// Puts filtered DF records onto the heat map: each bearing is paired with the GPS fix taken
    /// before it and handed out through DFBearingReady, with progress and time left shown while
    /// it runs.
    /// </summary>
    public partial class S_WorkerView : Form
    {
        /// <summary>
        /// The heat map is redrawn after this many bearings, and once more at the end.
        /// </summary>
        private const int HeatmapUpdateInterval = 250;

        /// <summary>
        /// ProgressChanged and RunWorkerCompleted are posted through the synchronization context
        /// captured when Start calls RunWorkerAsync, so from a UI thread they may touch controls.
        /// </summary>
        private readonly BackgroundWorker Worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        public S_WorkerView()
        {
            InitializeComponent();
            Worker.DoWork += Worker_DoWork;
            Worker.ProgressChanged += Worker_ProgressChanged;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        public event ProcessingMapActionEventHandler ClearHeatmap;
        public event ProcessingDFBearingEventHandler DFBearingReady;
        public event ProcessingMapActionEventHandler UpdateHeatmap;

        public DataFileEngine DataSource { get; set; }

        /// <summary>
        /// Hides Form.Close, so it only runs through an S_WorkerView reference; the pending cancel
        /// stops the loop before the next record.
        /// </summary>
        public new void Close()
        {
            if (Worker.IsBusy)
                Worker.CancelAsync();
            base.Close();
        }

        public void Start(List<DFData> records)
        {
            // A second Start while a run is busy is ignored, and its records are dropped.
            if (Worker.IsBusy)
                return;

            ProgressObject.Reset();
            ProgressObject.TotalRecords = records.Count;
            ProgressObject.StartTimer();
            progressBar.Value = 0;
            labelStatus.Text = "Processing " + records.Count + " bearings...";
            // Raised before Show and before any bearing, so no bearing lands on an old map.
            ClearHeatmap?.Invoke();
            Show();
            Worker.RunWorkerAsync(new WorkerArgs { Records = records });
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Worker.CancelAsync();
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs args = (WorkerArgs)e.Argument;
            foreach (DFData record in args.Records)
            {
                // Checked once per record, so Cancel lets the current record finish.
                if (Worker.CancellationPending)
                    break;

                int gpsRow = DataSource.FindRowBefore(DataType.GPS, record.AddedTime);
                // Records with no earlier fix (-1) still count toward progress but raise no event.
                ProgressObject.OverallCompleted++;
                if (gpsRow != -1)
                {
                    GPSData gps = DataSource.GPS.MasterDataSet[gpsRow];
                    // The percentage argument is unused; the bar reads
                    // ProgressObject.OverallProgress instead.
                    Worker.ReportProgress(0, new S_WorkerViewEventArgs(gps.Latitude, gps.Longitude, gps.Heading, record));
                }
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DFBearingReady?.Invoke((S_WorkerViewEventArgs)e.UserState);

            TimeSpan left = ProgressObject.EstimatedCompletionTime;
            progressBar.Value = Math.Min(100, ProgressObject.OverallProgress);
            labelStatus.Text = string.Format("{0} of {1} bearings, about {2:mm\\:ss} left", ProgressObject.OverallCompleted, ProgressObject.TotalRecords, left);
            // With 600 paired bearings this redraws at 250 and 500, then once more on completion.
            if (ProgressObject.OverallCompleted % HeatmapUpdateInterval == 0)
                UpdateHeatmap?.Invoke();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateHeatmap?.Invoke();
            Hide();
        }
    }
}
