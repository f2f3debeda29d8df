/*
 * Downloads every tile of an area, for each zoom and each provider, through GMaps.Instance so that
 * the tile cache fills, while the form shows a progress bar, a tile count and the estimated time
 * left. Start sums the tile count and starts the timer on ProgressObject, shows the form and
 * launches the worker. The worker then walks the same provider, zoom and tile lists, updating
 * ProgressObject and the failed count as it goes. Progress events update the controls from
 * ProgressObject, and completion closes the form, which also cancels a run still in progress.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    /// <summary>
    /// Fetches the tiles of an area at the given zooms from each provider into the tile cache on a
    /// background worker, pausing between requests, with progress and time left.
    /// </summary>
    public partial class PrefetchTiles : Form
    {
        /// <summary>
        /// Tiles for which GetImageFrom returned null. It is incremented on the worker thread and
        /// read by the completion handler once the worker has finished.
        /// </summary>
        private int failed;

        public PrefetchTiles()
        {
            InitializeComponent();
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += (s, e) =>
            {
                // ReportProgress is always passed 0, so the figures come from ProgressObject. The
                // value is capped because the bar's maximum is 100 and WinForms throws when Value
                // exceeds it.
                progressBar.Value = Math.Min(100, ProgressObject.OverallProgress);
                labelStatus.Text = string.Format("{0} of {1} tiles, {2:hh\\:mm\\:ss} left", ProgressObject.OverallCompleted, ProgressObject.TotalRecords, ProgressObject.EstimatedCompletionTime);
            };
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            // Any close, including the one in the completion handler, requests cancellation. The
            // worker checks for it before each tile.
            FormClosing += (s, e) => worker.CancelAsync();
        }

        public bool ShowCompleteMessage { get; set; }

        public string CacheLocation { get; private set; }

        public void Start(RectLatLng area, int[] zooms, GMapProvider[] providers, int sleep, string cacheLocation)
        {
            CacheLocation = cacheLocation;
            // Resetting first keeps a repeated Start from adding onto older totals. For example, 2
            // providers and zooms {10, 11} with 4 and 16 tiles give 40.
            ProgressObject.Reset();
            foreach (GMapProvider provider in providers)
                foreach (int zoom in zooms)
                    ProgressObject.TotalRecords += (ulong)provider.Projection.GetAreaTileList(area, zoom, 0).Count;
            ProgressObject.StartTimer();
            Show();
            // RunWorkerAsync throws InvalidOperationException if Start is called again while the
            // worker is still busy.
            worker.RunWorkerAsync(new WorkerArgs { Area = area, Zooms = zooms, Providers = providers, TileSleeper = sleep });
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs args = (WorkerArgs)e.Argument;
            foreach (GMapProvider provider in args.Providers)
                foreach (int zoom in args.Zooms)
                    foreach (GPoint tile in provider.Projection.GetAreaTileList(args.Area, zoom, 0))
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        Exception error;
                        // A failed tile still counts as completed, so OverallCompleted reaches
                        // TotalRecords.
                        if (GMaps.Instance.GetImageFrom(provider, tile, zoom, out error) == null)
                            failed++;
                        ProgressObject.OverallCompleted++;
                        worker.ReportProgress(0);
                        // TileSleeper is a pause in milliseconds after every tile, whether or not
                        // the fetch succeeded.
                        Thread.Sleep(args.TileSleeper);
                    }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs cancelled by closing the form end without a message.
            if (ShowCompleteMessage && !e.Cancelled)
                MessageBox.Show(string.Format("Prefetch complete: {0} tiles, {1} could not be fetched.", ProgressObject.OverallCompleted, failed), "Map Data");
            Close();
        }
    }
}
