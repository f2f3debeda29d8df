/*
 * A playback control window for multi-site recordings. It maps the track bar's integer range
 * 0..int.MaxValue linearly onto the tick span from StartTimeTicks to EndTimeTicks, and it keeps
 * one progress row per node in step with the slider. Button clicks and slider drags are not acted
 * on here; they become PlaybackActionClick and PerformFullDataUpdate events for the owner. The
 * owner then calls Play, Pause, FastForward or the skip methods to update the controls.
 * InitializeTiming must run before AddPlaybackDetails or any slider conversion, because all of
 * them read the two tick bounds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    public partial class M_PlaybackView :Form
    {
        /// <summary>
        /// Stays false until InitializeTiming runs, so the Play, Pause, FastForward and skip calls
        /// change nothing before timing is known.
        /// </summary>
        private bool ControlsEnabled;
        private List<M_FileProgress> FileProgressDetails = new List<M_FileProgress>();
        private M_FileRetriever FileRetriever;
        private LoadingView LoaderViewer = new LoadingView();

        public M_PlaybackView()
        {
            InitializeComponent();
            
            // The loader covers the button rows and the tab area and starts visible, so Loading
            // reads true until the owner sets it false.
            Controls.Add(LoaderViewer);
            LoaderViewer.BringToFront();
            LoaderViewer.Location = new System.Drawing.Point(0, 0);
            LoaderViewer.Size = new System.Drawing.Size(tabControl1.Width, tabControl1.Location.Y + tabControl1.Height);
            LoaderViewer.Visible = true;
            
            trackBar.Minimum = 0;
            // The widest int range gives the slider the finest step over the recording. With a
            // 10-minute span (6,000,000,000 ticks), one step is about 2.8 ticks.
            trackBar.Maximum = int.MaxValue;
        }

        public event FtpClientFileListEventHandler FileListUpdated;
        public event PlaybackViewEventHandler PerformFullDataUpdate;
        public event PlaybackEventHandler PlaybackActionClick;
        public event EventHandler ReloadRequested;

        public long EndTimeTicks { get; set; }

        public bool Loading
        {
            get { return LoaderViewer.Visible; }
            set { LoaderViewer.Visible = value; }
        }

        public int LoadingProgress
        {
            get { return LoaderViewer.Progress; }
            set { LoaderViewer.Progress = value; }
        }

        /// <summary>
        ///     Get/Set the selected tab index
        /// </summary>
        public int SelectedTabIndex
        {
            get{return tabControl1.SelectedIndex;}
            set{tabControl1.SelectedIndex = value;}
        }

        public long SliderTime
        {
            get
            {
                // The int-to-long Interpolate overload is used here. With a 1000-tick span and the
                // slider at int.MaxValue/2, delta is about 0.5, so the result is StartTimeTicks +
                // 500.
                return StartTimeTicks + Interpolate(0, int.MaxValue, 0, EndTimeTicks - StartTimeTicks, trackBar.Value);
            }
            set
            {
                // The long-to-int overload is used here, and it clamps times outside the range to
                // the slider's ends. With an offset of 250 in a 1000-tick span, the slider becomes
                // Convert.ToInt32(int.MaxValue * 0.25) = 536870912.
                trackBar.Value = Interpolate(0, int.MaxValue, 0, EndTimeTicks - StartTimeTicks, value - StartTimeTicks);
                SetPlaybackDetailsTime(trackBar.Value);
            }
        }

        public long StartTimeTicks { get; set; }

        /// <summary>
        /// Adds a retriever to the file retrieval tab and starts it. SetReloadVisibility depends on
        /// this having run, since it reads FileRetriever.
        /// </summary>
        public void AddFtpDetails(List<NodeDetail> nodeDetails, string basePath, List<string> prototypes)
        {
            FileRetriever = new M_FileRetriever { Dock = DockStyle.Fill };
            FileRetriever.FileListUpdated += FileRetriever_FileListUpdated;
            FileRetriever.ReloadRequested += FileRetriever_ReloadRequested;
            tabFileRetriever.Controls.Add(FileRetriever);
            FileRetriever.Start(nodeDetails, basePath, prototypes);
        }

        /// <summary>
        /// <para>Add the details for the SinglePlaybackDisplays.</para>
        /// <para>Note: the data should be in the same order as recordingSetup.FilenamesDB.</para>
        /// </summary>
        /// <param name="recordingSetup"></param>
        /// <param name="data"></param>
        public void AddPlaybackDetails(RecordingFileInfo recordingSetup, DataFileEngine[] data)
        {
            int dataIndex = 0;

            /*
             * Depending on whether the data had to be sanitized (Mulitsite.NET/fullfires2/whenever.dat2, for instance)
             * or how many segments there are, the data won't be correlated.  Instead the data is sequential
             * into the individual nodes, so we match it that way.  This works because of the way we load and
             * compile playback data (with one instance of the M_DataLoader per node).
             */
            for (int node = 0; node < recordingSetup.NodeDetails.Count; node++)
            {
                M_FileProgress mfp = new M_FileProgress(node, recordingSetup.NodeDetails[node].Description);
                
                int i;
                // Each node takes the next FilenamesDB.Count entries of data, and the loop stops
                // early if data runs out. With nodes of 2 and 3 files and 5 data entries, node 0
                // gets entries 0-1 and node 1 gets 2-4. If data is shorter, later nodes get fewer
                // rows or none.
                for (i = dataIndex; i < data.Length && i < dataIndex + recordingSetup.NodeDetails[node].FilenamesDB.Count; i++)
                {
                    int left;
                    int right;
                    // left and right are slider positions, not ticks, so each file's bar lines up
                    // with the track bar.
                    left = Interpolate(0, int.MaxValue, 0, EndTimeTicks - StartTimeTicks, data[i].StartTime.Ticks - StartTimeTicks);
                    right = Interpolate(0, int.MaxValue, 0, EndTimeTicks - StartTimeTicks, data[i].StopTime.Ticks - StartTimeTicks);
                    mfp.AddFileProgressSub(recordingSetup.NodeDetails[node].FilenamesDB[i - dataIndex], data[i].StartTime, data[i].StopTime, left, right);
                }

                //this might not be bullet proof, but this just makes sure it is trying to get the next segment of data for the next node
                dataIndex = i;
                
                //add it to the panel
                panelPlaybackDetails.Controls.Add(mfp);
                // A top-docked control brought to the front docks after the controls added before
                // it. Each node row therefore stacks below the previous one, and the 5-pixel panel
                // added next spaces it from the following row.
                mfp.BringToFront();
                mfp.Dock = DockStyle.Top;

                Panel p = new Panel {Height = 5};
                panelPlaybackDetails.Controls.Add(p);
                p.BringToFront();
                p.Dock = DockStyle.Top;
                FileProgressDetails.Add(mfp);
            }
        }

        /// <summary>
        /// Stops the retriever, disposes the loader and drops the progress rows before the real
        /// form close. After this, LoaderViewer is null.
        /// </summary>
        public void Close()
        {
            if (FileRetriever != null)
            {
                FileRetriever.Stop();
            }
            FileRetriever = null;

            FileProgressDetails.Clear();

            Controls.Remove(tabControl1);
            Controls.Remove(LoaderViewer);
            LoaderViewer.Dispose();
            LoaderViewer = null;

            base.Close();
        }

        /// <summary>
        /// Seeking is locked while fast-forwarding: the skip buttons and the slider are disabled,
        /// and only the FF button shows as checked.
        /// </summary>
        public void FastForward()
        {
            if (ControlsEnabled)
            {
                backAllButton.Enabled = false;
                forwardAllButton.Enabled = false;
                trackBar.Enabled = false;
                pauseButton.Checked = false;
                playButton.Checked = false;
                ffButton.Checked = true;
            }
        }

        /// <summary>
        /// The tick bounds are stored before SliderTime is assigned, because its setter converts
        /// through them. The slider therefore starts at position 0.
        /// </summary>
        public void InitializeTiming(DateTime start, DateTime end)
        {
            ControlsEnabled = true;

            trackBar.Enabled = true;

            backAllButton.Enabled = 
                pauseButton.Enabled =
                    playButton.Enabled = 
                        forwardAllButton.Enabled = 
                            ffButton.Enabled = true;

            startLabel.Text = "Start:\n" + start.ToString("MM/dd/yyyy\nHH:mm:ss.fff");
            endLabel.Text = "End:\n" + end.ToString("MM/dd/yyyy\nHH:mm:ss.fff");

            StartTimeTicks = start.Ticks;
            EndTimeTicks = end.Ticks;
            SliderTime = start.Ticks;
        }

        public void Pause()
        {
            if (ControlsEnabled)
            {
                // Pause is the only play state that re-enables the slider for dragging.
                backAllButton.Enabled = true;
                forwardAllButton.Enabled = true;
                trackBar.Enabled = true;
                pauseButton.Checked = true;
                playButton.Checked = false;
                ffButton.Checked = false;
            }
        }

        public void Play()
        {
            if (ControlsEnabled)
            {
                backAllButton.Enabled = true;
                forwardAllButton.Enabled = true;
                // During play the skip buttons stay usable, but the slider cannot be dragged.
                trackBar.Enabled = false;
                pauseButton.Checked = false;
                playButton.Checked = true;
                ffButton.Checked = false;
            }
        }

        public void RemoveFtpDetails()
        {
            tabControl1.TabPages.Remove(tabFileRetriever);
        }

        public void SetPlaybackDetailsTime(int time)
        {
            foreach (M_FileProgress fp in FileProgressDetails)
            {
                fp.SliderTime = time;
            }
        }

        public void SetReloadVisibility(bool value)
        {
            FileRetriever.ReloadPanel.Visible = value;
        }

        /// <summary>
        /// This moves the slider to its maximum and shows the paused state. It raises no event
        /// itself.
        /// </summary>
        public void SkipToEnd()
        {
            if (ControlsEnabled)
            {
                trackBar.Enabled = true;
                trackBar.Value = trackBar.Maximum;
                pauseButton.Checked = true;
                playButton.Checked = false;
                ffButton.Checked = false;
            }
        }

        public void SkipToStart()
        {
            if (ControlsEnabled)
            {
                trackBar.Enabled = true;
                trackBar.Value = trackBar.Minimum;
                pauseButton.Checked = true;
                playButton.Checked = false;
                ffButton.Checked = false;    
            }
        }

        #region Events

        private void BackAllButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.SkipToStart);
        }

        /// <summary>
        /// Fast-forward and play send the current slider time so the owner knows where to resume.
        /// Pause and the skip actions send no position.
        /// </summary>
        private void FfButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.FastForward, SliderTime);
        }

        private void FileRetriever_FileListUpdated(object sender, FtpClientFileListEventArgs e)
        {
            if (FileListUpdated != null)
            {
                // The event is re-raised with this view as sender. ReloadRequested below passes
                // the retriever's sender through instead.
                FileListUpdated(this, e);
            }
        }

        private void FileRetriever_ReloadRequested(object sender, EventArgs e)
        {
            if (ReloadRequested != null)
            {
                ReloadRequested(sender, e);
            }
        }

        private void ForwardAllButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.SkipToEnd);
        }

        /// <summary>
        /// The two overloads are chosen by the type of x. An int x maps a slider position to ticks,
        /// and a long x maps ticks to a slider position. delta is clamped to 0..1, so results never
        /// leave the target range.
        /// </summary>
        private long Interpolate(int xmin, int xmax, long ymin, long ymax, int x)
        {
            double delta = Convert.ToDouble(x - xmin) / Convert.ToDouble(xmax - xmin);

            // The zero check comes after the division because a double division by zero does not
            // throw; it yields NaN or infinity. The check then resets delta, so an empty span maps
            // everything to ymin.
            if (xmax - xmin == 0)
            {
                delta = 0;
            }
            else if (delta > 1)
            {
                delta = 1;
            }
            else if (delta < 0)
            {
                delta = 0;
            }

            return ymin + Convert.ToInt64((ymax - ymin) * delta);
        }

        /// <summary>
        /// This mirrors the overload above with the ranges swapped. The product is converted with
        /// Convert.ToInt32, which rounds to the nearest integer.
        /// </summary>
        private int Interpolate(int ymin, int ymax, long xmin, long xmax, long x)
        {
            double delta = Convert.ToDouble(x - xmin) / Convert.ToDouble(xmax - xmin);

            if (xmax - xmin == 0)
            {
                delta = 0;
            }
            else if (delta > 1)
            {
                delta = 1;
            }
            else if (delta < 0)
            {
                delta = 0;
            }

            return ymin + Convert.ToInt32((ymax - ymin) * delta);
        }

        private void M_PlaybackView_FormClosing(object sender, FormClosingEventArgs e)
        {
            //You can't actually close it.  Simply set it to not visible.  If you close it, then you
            //can't open it again and the program tries to submit a close request to the other nodes.
            //If the nodes were already closed, it will crash.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only closes started by the user are turned into a hide; any other close reason
                // lets the form close.
                Visible = false;
                e.Cancel = true;
            }
        }

        private void OnPerformFullDataUpdate(long currentPosition, bool hideDFmessage)
        {
            // Ordinary updates never ask for a hard search.
            OnPerformFullDataUpdate(currentPosition, hideDFmessage, false);
        }

        private void OnPerformFullDataUpdate(long currentPosition, bool hideDFmessage, bool performHardSearch)
        {
            if (PerformFullDataUpdate != null)
            {
                PerformFullDataUpdate(new PlaybackViewEventArgs(currentPosition, hideDFmessage, performHardSearch));
            }
        }

        private void OnPlaybackActionClick(PlaybackAction action)
        {
            if (PlaybackActionClick != null)
            {
                PlaybackActionClick(new PlaybackEventArgs(action));
            }
        }

        private void OnPlaybackActionClick(PlaybackAction action, long position)
        {
            if (PlaybackActionClick != null)
            {
                PlaybackActionClick(new PlaybackEventArgs(action, position));
            }
        }

        private void PauseButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.Pause);
        }

        private void PlayButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.Play, SliderTime);
        }

        private void TrackBar_Scroll(object sender, EventArgs e)
        {
            // A user drag updates the node rows first. It then asks the owner to reload data at
            // the new time, with the direction-finding message left shown.
            SetPlaybackDetailsTime(trackBar.Value);
            OnPerformFullDataUpdate(SliderTime, false);
        }

        private void TrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The label shows the absolute time under the slider. Refresh repaints at once, so the
            // text keeps up while the slider moves.
            currentLabel.Text = (new DateTime(SliderTime)).ToString("MM/dd/yyyy HH:mm:ss.fff");
            Refresh();
        }
        
        #endregion
    }
}
