/*
 * A WinForms control that plays back one recorded data file. It hosts one window for each source
 * (direction finder, spectrum, receiver, DMM, GPS, audio) plus export and file-info windows,
 * stacked in one panel, and a column of radio buttons picks which window is in front. Callers must
 * call LoadDataSource(DataFileEngine, string) first, then the other loaders, then
 * AddControlsToWindow, which hides buttons for sources with no data and picks the default page.
 * Position updates reach only the checked page, but each one is stored and replayed when its page
 * is shown. Close releases and disposes all child controls and then forces a garbage collection.
 */
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Audio;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DMM;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.FileViews;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.GPS;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Receiver;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer;
using GARMETIX.Spectrum.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    public class S_PlaybackView : UserControl
    {
        #region Properties

        #region Data Properties

        /// <summary>
        /// Set only by LoadDataSource(DataFileEngine, string) and null until then.
        /// AddControlsToWindow, Close, LoadAudioSource and the per-source loaders all dereference
        /// it, so that overload has to run first.
        /// </summary>
        public DataFileEngine DataSource { get; private set; }

        #endregion Data Properties

        #region View Properties

        /// <summary>
        /// Created by SetupFilterView and null before that. BtnFilterAnalysis_Click raises
        /// ProcessDFWindowCreated only when this is non-null, and Close removes, releases and
        /// disposes it.
        /// </summary>
        private FilteringView FilterView;

        /// <summary>
        ///     Play/Stop sync Ticks
        /// </summary>
        public long EndTimeTicks { get; set; }

        public long StartTimeTicks { get; set; }

        #endregion View Properties

        #endregion Properties

        #region Fields

        #region Data Windows

        /// <summary>
        /// The windows are created with the control but only become visible once
        /// AddControlsToWindow puts them in panelDataControls. Close sets them all to null, so no
        /// method that touches them may be called after Close.
        /// </summary>
        private AudioDataWindow audioDataWindow = new AudioDataWindow();
        private DFDataWindow dfDataWindow = new DFDataWindow();
        private ExportDataWindow exportDataWindow = new ExportDataWindow();
        private FileDataWindow fileDataWindow = new FileDataWindow();
        private GPSDataWindow gpsDataWindow = new GPSDataWindow();
        /// <summary>
        /// Added straight to this.Controls, outside the table layout, so it can cover the whole
        /// control while the Loading property keeps it visible.
        /// </summary>
        private LoadingView LoaderViewer = new LoadingView();
        private ReceiverDataWindow rxDataWindow = new ReceiverDataWindow();
        private DMMDataWindow dmmDataWindow = new DMMDataWindow();
        private SpectrumDataWindow saDataWindow = new SpectrumDataWindow();
        #endregion Data Windows

        #region View Variables

        /// <summary>
        /// These hold the last position given to each Update*Position call, even while that page is
        /// hidden. The overloads with no arguments replay them. Audio uses a long because it holds
        /// ticks, while the other fields hold record indices.
        /// </summary>
        private long LastAudioIndex;
        private int LastDFIndex;
        private int LastGPSIndex;
        private int LastRXIndex;
        private int LastDMMIndex;
        private int LastSAIndex;
        #endregion View Variables

        #region Designer Fields

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panelDataControls;
        private TableLayoutPanel btnLayout;
        /// <summary>
        /// All eight page buttons share BtnPage_Click, which decides what to show from their
        /// Checked states rather than from the sender.
        /// </summary>
        private NFCRadioButton btnFileInfo;
        private NFCRadioButton btnExport;
        private NFCRadioButton btnAudio;
        private NFCRadioButton btnGPS;
        private NFCRadioButton btnDMM;
        private NFCRadioButton btnRX;
        private NFCRadioButton btnSA;
        private NFCRadioButton btnDF;
        /// <summary>
        /// Public so the host can handle its click, because no handler is attached here.
        /// AddControlsToWindow collapses its row.
        /// </summary>
        public NFCButton btnMap;

        #endregion Designer Fields
        #endregion Fields

        #region Constructors

        public S_PlaybackView()
        {
            // Must run first, because the steps below use the layout and button fields that it
            // creates.
            this.InitializeComponent();

            // Bring loader to front
            this.Controls.Add(this.LoaderViewer);
            // It is added after tableLayoutPanel3 and brought to the front, so the overlay covers
            // the layout until Loading is set to false.
            this.LoaderViewer.Location = new Point(0, 0);
            this.LoaderViewer.Dock = DockStyle.Fill;
            this.LoaderViewer.BringToFront();
            this.LoaderViewer.Visible = true;

            // DF Control's Process Form Button Clicked
            this.dfDataWindow.btnFilterAnalysis.Click += new EventHandler(this.BtnFilterAnalysis_Click);

            // Every window fills the same panel, so they lie on top of each other and the page the
            // user sees is whichever is frontmost in z-order. Every page switch therefore goes
            // through BringToFront.
            this.dfDataWindow.Dock = DockStyle.Fill;
            this.saDataWindow.Dock = DockStyle.Fill;
            this.rxDataWindow.Dock = DockStyle.Fill;
            this.dmmDataWindow.Dock = DockStyle.Fill;
            this.gpsDataWindow.Dock = DockStyle.Fill;
            this.audioDataWindow.Dock = DockStyle.Fill;
            this.exportDataWindow.Dock = DockStyle.Fill;
            this.fileDataWindow.Dock = DockStyle.Fill;
        }

        #endregion Constructors

        #region Delegates

        public delegate void DisabledRecordsEventHandler(object sender, DisabledRecordsEventArgs e);

        #endregion Delegates

        #region Events

        /// <summary>
        /// Re-raises the direction finder source's event with the original sender and arguments, so
        /// subscribers see the source as the sender.
        /// </summary>
        public event DisabledRecordsEventHandler IndiciesChanged;

        /// <summary>
        /// Raised when the direction finder window's filter analysis button is clicked, but only
        /// after SetupFilterView has created a filter view.
        /// </summary>
        public event EventHandler ProcessDFWindowCreated;

        #endregion Events

        #region Methods

        /// <summary>
        /// btnLayout alternates button rows at even indices with 6-pixel spacer rows at odd
        /// indices, so Row + 1 is always the spacer under the button. Example: btnSA sits at row 4.
        /// Hiding it sets rows 4 and 5 to an absolute height of 0; showing it sets row 4 to
        /// AutoSize and row 5 back to 6. GetRow returns -1 for a control that is not in the layout,
        /// which ends the method.
        /// </summary>
        public void AnalysisButtonVisibility(Control button, bool visible)
        {
            int Row = this.btnLayout.GetRow(button);

            if (Row < 0)
            { return; }

            if (visible)
            {
                this.btnLayout.RowStyles[Row].SizeType = SizeType.AutoSize;
                this.btnLayout.RowStyles[Row + 1].SizeType = SizeType.Absolute;
                this.btnLayout.RowStyles[Row + 1].Height = 6;
            }
            else
            {
                this.btnLayout.RowStyles[Row].SizeType = SizeType.Absolute;
                this.btnLayout.RowStyles[Row].Height = 0;
                this.btnLayout.RowStyles[Row + 1].SizeType = SizeType.Absolute;
                this.btnLayout.RowStyles[Row + 1].Height = 0;
            }
        }

        /// <summary>
        /// Shows or hides the full-size loading overlay. The filter loading handlers drive this
        /// too.
        /// </summary>
        public bool Loading
        {
            get { return this.LoaderViewer.Visible; }
            set { this.LoaderViewer.Visible = value; }
        }

        /// <summary>
        /// Passed straight through to the overlay. ProcessDFControl_FilterLoadingProgressChanged
        /// hides the overlay when this reaches 100.
        /// </summary>
        public int LoadingProgress
        {
            get { return this.LoaderViewer.Progress; }
            set { this.LoaderViewer.Progress = value; }
        }

        public string LoadingText { set { this.LoaderViewer.ProgressText = value; } }

        /// <summary>
        /// SendToBack puts the added control behind tableLayoutPanel3 in z-order, so it docks first
        /// and takes its edge before the filled layout takes what is left. Height only matters for
        /// Top or Bottom docking. Close disposes these controls as well.
        /// </summary>
        public void AddControls(Control control, DockStyle style, int height)
        {
            this.Controls.Add(control);
            control.SendToBack();
            control.Dock = style;
            control.Height = height;
        }
        public void AddControlsToWindow()
        {
            // The first control added is frontmost, so if no source has data and no default page
            // is chosen below, the direction finder window stays in front with no button checked.
            this.panelDataControls.Controls.AddRange(new Control[]{
                dfDataWindow,
                saDataWindow,
                this.rxDataWindow,
                gpsDataWindow,
                audioDataWindow,
                exportDataWindow,
                fileDataWindow,
                dmmDataWindow});
            // Enable the playback controls based on loaded data
            this.AnalysisButtonVisibility(this.btnDF, this.DataSource.DF.HasData);
            this.AnalysisButtonVisibility(this.btnSA, this.DataSource.SA.HasData);
            this.AnalysisButtonVisibility(this.btnRX, this.DataSource.RX.HasData);
            this.AnalysisButtonVisibility(this.btnDMM, this.DataSource.DMM.HasData);
            this.AnalysisButtonVisibility(this.btnGPS, this.DataSource.GPS.HasData);
            // Audio is checked on the window rather than on the engine, so LoadAudioSource must
            // run before this for the Audio button to stay visible.
            this.AnalysisButtonVisibility(this.btnAudio, this.audioDataWindow.HasData);
            this.AnalysisButtonVisibility(this.btnMap, false);

            #region Default Page

            // The default page follows a fixed priority: DF, then SA, RX, DMM, GPS and Audio. The
            // first source with data gets its button checked and its window brought to the front.
            if (this.DataSource.DF.HasData)
            {
                this.btnDF.Checked = true;
                this.dfDataWindow.BringToFront();
            }
            else if (this.DataSource.SA.HasData)
            {
                this.btnSA.Checked = true;
                this.saDataWindow.BringToFront();
            }
            else if (this.DataSource.RX.HasData)
            {
                this.btnRX.Checked = true;
                this.rxDataWindow.BringToFront();
            }
            else if (this.DataSource.DMM.HasData)
            {
                this.btnDMM.Checked = true;
                this.dmmDataWindow.BringToFront();
            }
            else if (this.DataSource.GPS.HasData)
            {
                this.btnGPS.Checked = true;
                this.gpsDataWindow.BringToFront();
            }
            else if (this.audioDataWindow.HasData)
            {
                this.btnAudio.Checked = true;
                this.audioDataWindow.BringToFront();
            }
            #endregion Default Page
        }
        /// <summary>
        ///     Remove the View and clean up memory.
        /// </summary>
        public void Close()
        {
            // Cancel the exporting process
            this.DataSource.CancelExport();

            // Remove the Filter View
            if (FilterView != null)
            {
                // It is removed before Dispose because it was hosted through the direction finder
                // window and may also have been added to this control.
                Controls.Remove(FilterView);
                FilterView.Release();
                FilterView.Dispose();
                FilterView = null;
            }

            // Release all controls that need to release memory and files
            this.saDataWindow.Release();
            this.dfDataWindow.Release();
            this.rxDataWindow.Release();
            this.dmmDataWindow.Release();
            this.gpsDataWindow.Release();
            this.audioDataWindow.Release();
            this.exportDataWindow.Release();
            this.fileDataWindow.Release();

            // The memory for all these controls are supersize so dispose and release the memory.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                this.Controls[i].Dispose();
            }
            this.Controls.Clear();

            // After these are set to null, the export event handlers skip their work because they
            // check for null. Any other method would throw.
            this.saDataWindow = null;
            this.dfDataWindow = null;
            this.rxDataWindow = null;
            this.dmmDataWindow = null;
            this.gpsDataWindow = null;
            this.audioDataWindow = null;
            this.exportDataWindow = null;
            this.fileDataWindow = null;
            this.LoaderViewer = null;

            // Force GC collection now. The runtime will run GC anyways but if someone is switching from file to
            //file we want the memory reclaimed now.
            //Fix for error 1450: Out Of Memory.
            System.GC.Collect();
            // GC.Collect queues objects that have finalizers. WaitForPendingFinalizers then blocks
            // until those finalizers have run, so their memory can be freed.
            System.GC.WaitForPendingFinalizers();
        }
        /// <summary>
        ///     Loads the audio source.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public void LoadAudioSource(string filename)
        {
            try
            {
                // An .mp4 next to the data file is preferred over a .wav. If neither exists, the
                // audio window is not set up. The length in ticks comes from the engine's time
                // span; for example, 10 minutes gives 10 × 60 × 10,000,000 = 6,000,000,000 ticks.
                if (File.Exists(Path.ChangeExtension(filename, ".mp4")))
                {
                    this.audioDataWindow.Setup(Path.ChangeExtension(filename, ".mp4"), (this.DataSource.StopTime - this.DataSource.StartTime).Ticks);
                }
                else if (File.Exists(Path.ChangeExtension(filename, ".wav")))
                {
                    this.audioDataWindow.Setup(Path.ChangeExtension(filename, ".wav"), (this.DataSource.StopTime - this.DataSource.StartTime).Ticks);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Stores the engine that every later loader reads. It wires export progress and completion
        /// into the export window and tells that window which sources have data and which file the
        /// export is for.
        /// </summary>
        public void LoadDataSource(DataFileEngine dfe, string filename)
        {
            this.DataSource = dfe;
            this.DataSource.ExportProgressChanged += new ProgressChangedEventHandler(DataSource_ExportProgressChanged);
            this.DataSource.ExportCompleted += new RunWorkerCompletedEventHandler(this.DataSource_ExportCompleted);

            // Load the Export Data Control

            this.exportDataWindow.Setup(this.DataSource.DF.HasData, this.DataSource.SA.HasData, this.DataSource.RX.HasData, this.DataSource.GPS.HasData, this.DataSource.DMM.HasData, filename);
            // An export request from the window goes back to the engine with the chosen sources
            // and file name.
            this.exportDataWindow.ExportRequested += new ExportDataWindow.ExportOptionEventHandler(this.ExportViewWindow_ExportRequested);
        }

        /// <summary>
        ///     Loads the data source.
        /// </summary>
        /// <param name="sa">The sa.</param>
        public void LoadDataSource(DataSourceSA sa)
        {
            try
            {
                // This is the only per-source loader that uses its argument. The others read the
                // matching source from DataSource.
                this.saDataWindow.Setup(sa);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///     Loads the data source.
        /// </summary>
        /// <param name="rx">The rx.</param>
        public void LoadDataSource(DataSourceRX rx)
        {
            try
            {
                // Reads the engine's RX source rather than the rx argument, so DataSource must
                // already be set.
                this.rxDataWindow.Setup(this.DataSource.RX);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void LoadDataSource(DataSourceDMM dmm)
        {
            try
            {
                // Reads the engine's DMM source rather than the dmm argument.
                this.dmmDataWindow.Setup(this.DataSource.DMM);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///     Loads the data source.
        /// </summary>
        /// <param name="df">The df.</param>
        public void LoadDataSource(DataSourceDF df)
        {
            try
            {
                // The subscription below goes through the window's DataSource, so it follows
                // Setup.
                this.dfDataWindow.Setup(this.DataSource.DF);

                // Enable Disable Records
                this.dfDataWindow.DataSource.IndiciesChanged += new DataSourceDF.DisabledRecordsEventHandler(this.MyDFData_IndiciesChanged);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        ///     Loads the data source.
        /// </summary>
        /// <param name="gps">The gps.</param>
        public void LoadDataSource(DataSourceGPS gps)
        {
            try
            {
                // Reads the engine's GPS source rather than the gps argument.
                this.gpsDataWindow.Setup(this.DataSource.GPS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passed through to the direction finder window, which therefore has to exist: this cannot
        /// be called after Close.
        /// </summary>
        public void LoadDisabledIndices(List<int> indices)
        { this.dfDataWindow.LoadDisabledIndices(indices); }
        /// <summary>
        ///     Sets up the file info.
        /// </summary>
        public void LoadFileInfo()
        {
            // Gives the file-info window the whole engine rather than a single source.
            this.fileDataWindow.Setup(this.DataSource);
        }

        // Adds a process form for Direction Finder Windows Playback
        /// <summary>
        ///     Sets up the filter view.
        /// </summary>
        /// <returns></returns>
        public FilteringView SetupFilterView(DataFileEngine dfe)
        {
            // Replaces the stored filter view and hosts it inside the direction finder window. Its
            // loading events drive this control's overlay. The view is also returned so the caller
            // can use it.
            this.FilterView = new FilteringView(dfe)
            {
                Location = new Point(0, 1)
            };

            this.FilterView.FilterLoading += new EventHandler(this.ProcessDFControl_FilterLoading);
            this.FilterView.FilterLoadingProgressChanged += new ProgressChangedEventHandler(this.ProcessDFControl_FilterLoadingProgressChanged);
            this.dfDataWindow.AddFilterControl(FilterView);

            return FilterView;
        }
        /// <summary>
        /// Replays the stored tick position. BtnPage_Click calls this when the Audio page is shown.
        /// </summary>
        public void UpdateAudioPosition() { this.UpdateAudioPosition(this.LastAudioIndex); }

        /// <summary>
        ///     Updates the audio position.
        /// </summary>
        /// <param name="ticks">The time span in Ticks</param>
        public void UpdateAudioPosition(long ticks)
        {
            // Only the visible page gets updated, so hidden windows do no work. The position is
            // stored either way so that it can be replayed later.
            if (this.btnAudio.Checked)
            {
                this.audioDataWindow.CurrentTime(ticks);
            }
            this.LastAudioIndex = ticks;
        }

        public void UpdateDFPosition() { this.UpdateDFPosition(this.LastDFIndex); }

        /// <summary>
        ///     Updates the DF position.
        /// </summary>
        /// <param name="index">The index within the data source.</param>
        public void UpdateDFPosition(int index)
        {
            // Same rule as audio: the DF window moves only while its page is checked, and
            // LastDFIndex always records the index.
            if (this.btnDF.Checked)
            {
                this.dfDataWindow.CurrentTime(index);
            }
            this.LastDFIndex = index;
        }

        public void UpdateGPSPosition() { this.UpdateGPSPosition(this.LastGPSIndex); }

        /// <summary>
        ///     Updates the GPS position.
        /// </summary>
        /// <param name="index">The index within the data source.</param>
        public void UpdateGPSPosition(int index)
        {
            // The GPS window is updated only while its page is checked.
            if (this.btnGPS.Checked)
            {
                this.gpsDataWindow.CurrentTime(index);
            }
            this.LastGPSIndex = index;
        }

        public void UpdateReceiverPosition() { this.UpdateReceiverPosition(this.LastRXIndex); }

        /// <summary>
        ///     Updates the receiver position.
        /// </summary>
        /// <param name="index">The index within the data source.</param>
        public void UpdateReceiverPosition(int index)
        {
            // The receiver window is updated only while its page is checked.
            if (this.btnRX.Checked)
            {
                this.rxDataWindow.CurrentTime(index);
            }
            this.LastRXIndex = index;
        }
        public void UpdateDMMPosition() { this.UpdateDMMPosition(this.LastDMMIndex); }

        public void UpdateDMMPosition(int index)
        {
            // The DMM window is updated only while its page is checked.
            if (this.btnDMM.Checked)
            {
                this.dmmDataWindow.CurrentTime(index);
            }
            this.LastDMMIndex = index;
        }
        public void UpdateSpectrumPosition() { this.UpdateSpectrumPosition(this.LastSAIndex); }

        /// <summary>
        ///     Updates the spectrum position.
        /// </summary>
        /// <param name="index">The index within the data source.</param>
        public void UpdateSpectrumPosition(int index)
        {
            // The spectrum window is updated only while its page is checked.
            if (this.btnSA.Checked)
            {
                this.saDataWindow.CurrentTime(index);
            }
            this.LastSAIndex = index;
        }

        // When the process buttons are clicked on a DF Window display
        private void BtnFilterAnalysis_Click(object sender, EventArgs e)
        {
            // This needs SetupFilterView to have run first; before that, clicks on the filter
            // button are ignored.
            if (this.FilterView != null)
            {
                if (this.ProcessDFWindowCreated != null)
                { this.ProcessDFWindowCreated(this, new EventArgs()); }
            }
        }
        /// <summary>
        /// Now that the button is checked, the stored position is replayed, so the page shows the
        /// current playback point before it comes to the front. Export and File Info keep no
        /// position and are just brought to the front.
        /// </summary>
        private void BtnPage_Click(object sender, EventArgs e)
        {
            if (this.btnDF.Checked)
            {
                this.UpdateDFPosition();
                this.dfDataWindow.BringToFront();
            }
            else if (this.btnSA.Checked)
            {
                this.UpdateSpectrumPosition();
                this.saDataWindow.BringToFront();
            }
            else if (this.btnRX.Checked)
            {
                this.UpdateReceiverPosition();
                this.rxDataWindow.BringToFront();
            }
            else if (this.btnDMM.Checked)
            {
                this.UpdateDMMPosition();
                this.dmmDataWindow.BringToFront();
            }
            else if (this.btnGPS.Checked)
            {
                this.UpdateGPSPosition();
                this.gpsDataWindow.BringToFront();
            }
            else if (this.btnAudio.Checked)
            {
                this.UpdateAudioPosition();
                this.audioDataWindow.BringToFront();
            }
            else if (this.btnExport.Checked)
            {
                this.exportDataWindow.BringToFront();
            }
            else if (this.btnFileInfo.Checked)
            {
                this.fileDataWindow.BringToFront();
            }
        }

        private void DataSource_ExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The check skips the call once Close has set the window to null, and also while the
            // window has no handle yet.
            if (this.exportDataWindow != null && this.exportDataWindow.IsHandleCreated) { this.exportDataWindow.ExportEnded(); }
        }

        private void DataSource_ExportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is cast to string, so the engine must report a string or null as its
            // progress state.
            if (this.exportDataWindow != null && this.exportDataWindow.IsHandleCreated) { this.exportDataWindow.UpdateProgress(e.ProgressPercentage, (string)e.UserState); }
        }

        /// <summary>
        /// All export options come from the window's event arguments. This handler only forwards
        /// them to the engine.
        /// </summary>
        private void ExportViewWindow_ExportRequested(ExportOptionEventArgs e)
        { this.DataSource.ExportData(e.DF, e.SA, e.RX, e.DMM, e.GPS, e.Filename); }
        /// <summary>
        /// Invokes the event only when it has subscribers; with none, the change is dropped.
        /// </summary>
        private void MyDFData_IndiciesChanged(object sender, DisabledRecordsEventArgs e)
        { if (this.IndiciesChanged != null) { IndiciesChanged(sender, e); } }

        /// <summary>
        /// Shows the overlay as soon as the filter starts loading.
        /// </summary>
        private void ProcessDFControl_FilterLoading(object sender, EventArgs e)
        { this.Loading = true; }
        private void ProcessDFControl_FilterLoadingProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The overlay is hidden only when progress equals exactly 100. If a run stops below
            // that, the overlay stays visible until Loading is set to false.
            this.LoadingProgress = e.ProgressPercentage;
            if (e.ProgressPercentage == 100) { this.Loading = false; }
        }

        #endregion Methods

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this code, so the check skips it and only
            // base.Dispose runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an 80-pixel button column beside a panel that fills the rest. btnLayout has 18
        /// rows: buttons sit at even rows 0 to 16 (Map at the top) and 6-pixel spacers sit at odd
        /// rows. AnalysisButtonVisibility depends on this pattern, so keep it when adding buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.btnLayout = new TableLayoutPanel();
            this.btnFileInfo = new NFCRadioButton();
            this.btnExport = new NFCRadioButton();
            this.btnAudio = new NFCRadioButton();
            this.btnGPS = new NFCRadioButton();
            this.btnDMM = new NFCRadioButton();
            this.btnRX = new NFCRadioButton();
            this.btnSA = new NFCRadioButton();
            this.btnDF = new NFCRadioButton();
            this.btnMap = new NFCButton();
            this.panelDataControls = new Panel();
            this.tableLayoutPanel3.SuspendLayout();
            this.btnLayout.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.btnLayout, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panelDataControls, 1, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new Size(692, 572);
            this.tableLayoutPanel3.TabIndex = 9;
            //
            // btnLayout
            //
            this.btnLayout.ColumnCount = 1;
            this.btnLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.btnLayout.Controls.Add(this.btnFileInfo, 0, 16);
            this.btnLayout.Controls.Add(this.btnExport, 0, 14);
            this.btnLayout.Controls.Add(this.btnAudio, 0, 12);
            this.btnLayout.Controls.Add(this.btnGPS, 0, 10);
            this.btnLayout.Controls.Add(this.btnDMM, 0, 8);
            this.btnLayout.Controls.Add(this.btnRX, 0, 6);
            this.btnLayout.Controls.Add(this.btnSA, 0, 4);
            this.btnLayout.Controls.Add(this.btnDF, 0, 2);
            this.btnLayout.Controls.Add(this.btnMap, 0, 0);
            this.btnLayout.Location = new Point(3, 3);
            this.btnLayout.Name = "btnLayout";
            this.btnLayout.RowCount = 18;
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.RowStyles.Add(new RowStyle());
            this.btnLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.btnLayout.Size = new Size(72, 424);
            this.btnLayout.TabIndex = 18;
            //
            // btnFileInfo
            //
            this.btnFileInfo.Appearance = Appearance.Button;
            this.btnFileInfo.BackColor = Color.FromArgb(224, 224, 224);
            this.btnFileInfo.Dock = DockStyle.Top;
            this.btnFileInfo.FlatAppearance.BorderColor = Color.Black;
            this.btnFileInfo.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnFileInfo.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnFileInfo.FlatStyle = FlatStyle.Flat;
            this.btnFileInfo.ForeColor = Color.Black;
            this.btnFileInfo.Location = new Point(0, 376);
            this.btnFileInfo.Margin = new Padding(0);
            this.btnFileInfo.Name = "btnFileInfo";
            this.btnFileInfo.Size = new Size(72, 41);
            this.btnFileInfo.TabIndex = 23;
            this.btnFileInfo.TabStop = true;
            this.btnFileInfo.Text = "File Info";
            this.btnFileInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.btnFileInfo.UseVisualStyleBackColor = false;
            this.btnFileInfo.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnExport
            //
            this.btnExport.Appearance = Appearance.Button;
            this.btnExport.BackColor = Color.FromArgb(224, 224, 224);
            this.btnExport.Dock = DockStyle.Top;
            this.btnExport.FlatAppearance.BorderColor = Color.Black;
            this.btnExport.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnExport.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnExport.FlatStyle = FlatStyle.Flat;
            this.btnExport.ForeColor = Color.Black;
            this.btnExport.Location = new Point(0, 329);
            this.btnExport.Margin = new Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(72, 41);
            this.btnExport.TabIndex = 22;
            this.btnExport.TabStop = true;
            this.btnExport.Text = "Export";
            this.btnExport.TextAlign = ContentAlignment.MiddleCenter;
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnAudio
            //
            this.btnAudio.Appearance = Appearance.Button;
            this.btnAudio.BackColor = Color.FromArgb(224, 224, 224);
            this.btnAudio.Dock = DockStyle.Top;
            this.btnAudio.FlatAppearance.BorderColor = Color.Black;
            this.btnAudio.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnAudio.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnAudio.FlatStyle = FlatStyle.Flat;
            this.btnAudio.ForeColor = Color.Black;
            this.btnAudio.Location = new Point(0, 282);
            this.btnAudio.Margin = new Padding(0);
            this.btnAudio.Name = "btnAudio";
            this.btnAudio.Size = new Size(72, 41);
            this.btnAudio.TabIndex = 21;
            this.btnAudio.TabStop = true;
            this.btnAudio.Text = "Audio";
            this.btnAudio.TextAlign = ContentAlignment.MiddleCenter;
            this.btnAudio.UseVisualStyleBackColor = false;
            this.btnAudio.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnGPS
            //
            this.btnGPS.Appearance = Appearance.Button;
            this.btnGPS.BackColor = Color.FromArgb(224, 224, 224);
            this.btnGPS.Dock = DockStyle.Top;
            this.btnGPS.FlatAppearance.BorderColor = Color.Black;
            this.btnGPS.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnGPS.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnGPS.FlatStyle = FlatStyle.Flat;
            this.btnGPS.ForeColor = Color.Black;
            this.btnGPS.Location = new Point(0, 235);
            this.btnGPS.Margin = new Padding(0);
            this.btnGPS.Name = "btnGPS";
            this.btnGPS.Size = new Size(72, 41);
            this.btnGPS.TabIndex = 20;
            this.btnGPS.TabStop = true;
            this.btnGPS.Text = "GPS";
            this.btnGPS.TextAlign = ContentAlignment.MiddleCenter;
            this.btnGPS.UseVisualStyleBackColor = false;
            this.btnGPS.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnDMM
            //
            this.btnDMM.Appearance = Appearance.Button;
            this.btnDMM.BackColor = Color.FromArgb(224, 224, 224);
            this.btnDMM.Dock = DockStyle.Top;
            this.btnDMM.FlatAppearance.BorderColor = Color.Black;
            this.btnDMM.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnDMM.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnDMM.FlatStyle = FlatStyle.Flat;
            this.btnDMM.ForeColor = Color.Black;
            this.btnDMM.Location = new Point(0, 188);
            this.btnDMM.Margin = new Padding(0);
            this.btnDMM.Name = "btnDMM";
            this.btnDMM.Size = new Size(72, 41);
            this.btnDMM.TabIndex = 19;
            this.btnDMM.TabStop = true;
            this.btnDMM.Text = "Digital Multimeter";
            this.btnDMM.TextAlign = ContentAlignment.MiddleCenter;
            this.btnDMM.UseVisualStyleBackColor = false;
            this.btnDMM.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnRX
            //
            this.btnRX.Appearance = Appearance.Button;
            this.btnRX.BackColor = Color.FromArgb(224, 224, 224);
            this.btnRX.Dock = DockStyle.Top;
            this.btnRX.FlatAppearance.BorderColor = Color.Black;
            this.btnRX.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnRX.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnRX.FlatStyle = FlatStyle.Flat;
            this.btnRX.ForeColor = Color.Black;
            this.btnRX.Location = new Point(0, 141);
            this.btnRX.Margin = new Padding(0);
            this.btnRX.Name = "btnRX";
            this.btnRX.Size = new Size(72, 41);
            this.btnRX.TabIndex = 18;
            this.btnRX.TabStop = true;
            this.btnRX.Text = "Receiver";
            this.btnRX.TextAlign = ContentAlignment.MiddleCenter;
            this.btnRX.UseVisualStyleBackColor = false;
            this.btnRX.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnSA
            //
            this.btnSA.Appearance = Appearance.Button;
            this.btnSA.BackColor = Color.FromArgb(224, 224, 224);
            this.btnSA.Dock = DockStyle.Top;
            this.btnSA.FlatAppearance.BorderColor = Color.Black;
            this.btnSA.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnSA.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnSA.FlatStyle = FlatStyle.Flat;
            this.btnSA.ForeColor = Color.Black;
            this.btnSA.Location = new Point(0, 94);
            this.btnSA.Margin = new Padding(0);
            this.btnSA.Name = "btnSA";
            this.btnSA.Size = new Size(72, 41);
            this.btnSA.TabIndex = 17;
            this.btnSA.TabStop = true;
            this.btnSA.Text = "Spectrum Analyzer";
            this.btnSA.TextAlign = ContentAlignment.MiddleCenter;
            this.btnSA.UseVisualStyleBackColor = false;
            this.btnSA.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnDF
            //
            this.btnDF.Appearance = Appearance.Button;
            this.btnDF.BackColor = Color.FromArgb(224, 224, 224);
            this.btnDF.Dock = DockStyle.Top;
            this.btnDF.FlatAppearance.BorderColor = Color.Black;
            this.btnDF.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnDF.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnDF.FlatStyle = FlatStyle.Flat;
            this.btnDF.ForeColor = Color.Black;
            this.btnDF.Location = new Point(0, 47);
            this.btnDF.Margin = new Padding(0);
            this.btnDF.Name = "btnDF";
            this.btnDF.Size = new Size(72, 41);
            this.btnDF.TabIndex = 16;
            this.btnDF.TabStop = true;
            this.btnDF.Text = "Direction Finder";
            this.btnDF.TextAlign = ContentAlignment.MiddleCenter;
            this.btnDF.UseVisualStyleBackColor = false;
            this.btnDF.Click += new EventHandler(this.BtnPage_Click);
            //
            // btnMap
            //
            this.btnMap.BackColor = Color.FromArgb(59, 71, 83);
            this.btnMap.Dock = DockStyle.Top;
            this.btnMap.FlatAppearance.BorderColor = Color.Black;
            this.btnMap.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnMap.FlatStyle = FlatStyle.Flat;
            this.btnMap.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnMap.ForeColor = Color.White;
            this.btnMap.Location = new Point(0, 0);
            this.btnMap.Margin = new Padding(0);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new Size(72, 41);
            this.btnMap.TabIndex = 15;
            this.btnMap.Text = "Back To Map";
            this.btnMap.UseVisualStyleBackColor = false;
            //
            // panelDataControls
            //
            this.panelDataControls.Dock = DockStyle.Fill;
            this.panelDataControls.Location = new Point(80, 3);
            this.panelDataControls.Margin = new Padding(0, 3, 3, 3);
            this.panelDataControls.Name = "panelDataControls";
            this.panelDataControls.Size = new Size(609, 566);
            this.panelDataControls.TabIndex = 1;
            //
            // S_PlaybackView
            //
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel3);
            this.ForeColor = SystemColors.ControlText;
            this.Name = "S_PlaybackView";
            this.Size = new Size(692, 572);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.btnLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer
    }
}
