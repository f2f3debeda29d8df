namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    partial class DirectionFinderMap
    {
        #region Component Designer generated code

        /// <summary>
        /// The map fills the left cell; the side button panel takes the middle column while
        /// ButtonsEnabled is on. Over the map: the settings panel (signal and quality bars, readout,
        /// speedometer) at the top right, the zoom buttons at the left and the cursor position at
        /// the bottom left. The context menu holds the same actions as the button pages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sourceDetectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.knownSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.colorizationPercentageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.searchAreaSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.kmToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadCALVEFENDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getLastestDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickCALVEFENSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailedCALVEFENSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearCALVEFENDataStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.newMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMarkerListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importMarkerListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.gPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dDDMMSSssToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dDDMMmmmmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dDDddddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearGPSTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackMapWithGPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.measureDistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prefetchMapsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.streetViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.satelliteViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MainMap = new GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.Map();
            this.buttonPanel1 = new GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.ButtonPanel();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.signalBar = new GARMETIX.Spectrum.UI.ProgressBar();
            this.qualityBar = new GARMETIX.Spectrum.UI.ProgressBar();
            this.signalLabel = new System.Windows.Forms.Label();
            this.qualityLabel = new System.Windows.Forms.Label();
            this.lblReadout = new System.Windows.Forms.Label();
            this.lblOrientation = new System.Windows.Forms.Label();
            this.speedometer = new GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.Speedometer();
            this.zoomButton = new GARMETIX.Spectrum.UI.ZoomButton();
            this.mousePos = new System.Windows.Forms.Label();
            this.bearingWarning = new System.Windows.Forms.Label();
            this.contextMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sourceDetectionToolStripMenuItem,
            this.toolStripSeparator2,
            this.loadCALVEFENDataToolStripMenuItem,
            this.getLastestDataToolStripMenuItem,
            this.quickCALVEFENSearchToolStripMenuItem,
            this.detailedCALVEFENSearchToolStripMenuItem,
            this.clearCALVEFENDataStripMenuItem,
            this.toolStripSeparator3,
            this.newMarkerToolStripMenuItem,
            this.clearMarkersToolStripMenuItem,
            this.exportMarkerListToolStripMenuItem,
            this.importMarkerListToolStripMenuItem,
            this.toolStripSeparator4,
            this.gPSToolStripMenuItem,
            this.toolStripSeparator5,
            this.measureDistanceToolStripMenuItem,
            this.prefetchMapsToolStripMenuItem,
            this.toolStripSeparator6,
            this.streetViewToolStripMenuItem,
            this.satelliteViewToolStripMenuItem});
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // sourceDetectionToolStripMenuItem
            // 
            this.sourceDetectionToolStripMenuItem.Name = "sourceDetectionToolStripMenuItem";
            this.sourceDetectionToolStripMenuItem.Text = "Source Detection";
            this.sourceDetectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.knownSourceToolStripMenuItem,
            this.toolStripSeparator1,
            this.colorizationPercentageToolStripMenuItem,
            this.searchAreaSizeToolStripMenuItem});
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // knownSourceToolStripMenuItem
            // 
            this.knownSourceToolStripMenuItem.Name = "knownSourceToolStripMenuItem";
            this.knownSourceToolStripMenuItem.Text = "Known Source";
            this.knownSourceToolStripMenuItem.Click += new System.EventHandler(this.knownSourceToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // colorizationPercentageToolStripMenuItem
            // 
            this.colorizationPercentageToolStripMenuItem.Name = "colorizationPercentageToolStripMenuItem";
            this.colorizationPercentageToolStripMenuItem.Text = "Colorization Percentage";
            this.colorizationPercentageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.colorizationPercentageToolStripMenuItem.DropDownOpening += new System.EventHandler(this.colorizationPercentageToolStripMenuItem_DropDownOpening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "0%";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "50%";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "60%";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "70%";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "80%";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "90%";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // searchAreaSizeToolStripMenuItem
            // 
            this.searchAreaSizeToolStripMenuItem.Name = "searchAreaSizeToolStripMenuItem";
            this.searchAreaSizeToolStripMenuItem.Text = "Search Area Size";
            this.searchAreaSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kmToolStripMenuItem,
            this.kmToolStripMenuItem1,
            this.kmToolStripMenuItem2,
            this.kmToolStripMenuItem3,
            this.kmToolStripMenuItem4,
            this.kmToolStripMenuItem5,
            this.kmToolStripMenuItem6,
            this.kmToolStripMenuItem7});
            this.searchAreaSizeToolStripMenuItem.DropDownOpening += new System.EventHandler(this.searchAreaSizeToolStripMenuItem_DropDownOpening);
            // 
            // kmToolStripMenuItem
            // 
            this.kmToolStripMenuItem.Name = "kmToolStripMenuItem";
            this.kmToolStripMenuItem.Text = "25 km²";
            this.kmToolStripMenuItem.Click += new System.EventHandler(this.kmToolStripMenuItem_Click);
            // 
            // kmToolStripMenuItem1
            // 
            this.kmToolStripMenuItem1.Name = "kmToolStripMenuItem1";
            this.kmToolStripMenuItem1.Text = "100 km²";
            this.kmToolStripMenuItem1.Click += new System.EventHandler(this.kmToolStripMenuItem1_Click);
            // 
            // kmToolStripMenuItem2
            // 
            this.kmToolStripMenuItem2.Name = "kmToolStripMenuItem2";
            this.kmToolStripMenuItem2.Text = "225 km²";
            this.kmToolStripMenuItem2.Click += new System.EventHandler(this.kmToolStripMenuItem2_Click);
            // 
            // kmToolStripMenuItem3
            // 
            this.kmToolStripMenuItem3.Name = "kmToolStripMenuItem3";
            this.kmToolStripMenuItem3.Text = "400 km²";
            this.kmToolStripMenuItem3.Click += new System.EventHandler(this.kmToolStripMenuItem3_Click);
            // 
            // kmToolStripMenuItem4
            // 
            this.kmToolStripMenuItem4.Name = "kmToolStripMenuItem4";
            this.kmToolStripMenuItem4.Text = "1600 km²";
            this.kmToolStripMenuItem4.Click += new System.EventHandler(this.kmToolStripMenuItem4_Click);
            // 
            // kmToolStripMenuItem5
            // 
            this.kmToolStripMenuItem5.Name = "kmToolStripMenuItem5";
            this.kmToolStripMenuItem5.Text = "10000 km²";
            this.kmToolStripMenuItem5.Click += new System.EventHandler(this.kmToolStripMenuItem5_Click);
            // 
            // kmToolStripMenuItem6
            // 
            this.kmToolStripMenuItem6.Name = "kmToolStripMenuItem6";
            this.kmToolStripMenuItem6.Text = "22500 km²";
            this.kmToolStripMenuItem6.Click += new System.EventHandler(this.kmToolStripMenuItem6_Click);
            // 
            // kmToolStripMenuItem7
            // 
            this.kmToolStripMenuItem7.Name = "kmToolStripMenuItem7";
            this.kmToolStripMenuItem7.Text = "40000 km²";
            this.kmToolStripMenuItem7.Click += new System.EventHandler(this.kmToolStripMenuItem7_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // loadCALVEFENDataToolStripMenuItem
            // 
            this.loadCALVEFENDataToolStripMenuItem.Name = "loadCALVEFENDataToolStripMenuItem";
            this.loadCALVEFENDataToolStripMenuItem.Text = "Load CALVEFEN Data";
            this.loadCALVEFENDataToolStripMenuItem.Click += new System.EventHandler(this.loadCALVEFENDataToolStripMenuItem_Click);
            // 
            // getLastestDataToolStripMenuItem
            // 
            this.getLastestDataToolStripMenuItem.Name = "getLastestDataToolStripMenuItem";
            this.getLastestDataToolStripMenuItem.Text = "Get Latest Data";
            this.getLastestDataToolStripMenuItem.Click += new System.EventHandler(this.getLastestDataToolStripMenuItem_Click);
            // 
            // quickCALVEFENSearchToolStripMenuItem
            // 
            this.quickCALVEFENSearchToolStripMenuItem.Name = "quickCALVEFENSearchToolStripMenuItem";
            this.quickCALVEFENSearchToolStripMenuItem.Text = "Quick CALVEFEN Search";
            this.quickCALVEFENSearchToolStripMenuItem.Click += new System.EventHandler(this.quickCALVEFENSearchToolStripMenuItem_Click);
            // 
            // detailedCALVEFENSearchToolStripMenuItem
            // 
            this.detailedCALVEFENSearchToolStripMenuItem.Name = "detailedCALVEFENSearchToolStripMenuItem";
            this.detailedCALVEFENSearchToolStripMenuItem.Text = "Detailed CALVEFEN Search";
            this.detailedCALVEFENSearchToolStripMenuItem.Click += new System.EventHandler(this.detailedCALVEFENSearchToolStripMenuItem_Click);
            // 
            // clearCALVEFENDataStripMenuItem
            // 
            this.clearCALVEFENDataStripMenuItem.Name = "clearCALVEFENDataStripMenuItem";
            this.clearCALVEFENDataStripMenuItem.Text = "Clear CALVEFEN Data";
            this.clearCALVEFENDataStripMenuItem.Click += new System.EventHandler(this.clearCALVEFENDataStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // newMarkerToolStripMenuItem
            // 
            this.newMarkerToolStripMenuItem.Name = "newMarkerToolStripMenuItem";
            this.newMarkerToolStripMenuItem.Text = "New Marker";
            this.newMarkerToolStripMenuItem.Click += new System.EventHandler(this.newMarkerToolStripMenuItem_Click);
            // 
            // clearMarkersToolStripMenuItem
            // 
            this.clearMarkersToolStripMenuItem.Name = "clearMarkersToolStripMenuItem";
            this.clearMarkersToolStripMenuItem.Text = "Clear Markers";
            this.clearMarkersToolStripMenuItem.Click += new System.EventHandler(this.clearMarkersToolStripMenuItem_Click);
            // 
            // exportMarkerListToolStripMenuItem
            // 
            this.exportMarkerListToolStripMenuItem.Name = "exportMarkerListToolStripMenuItem";
            this.exportMarkerListToolStripMenuItem.Text = "Export Marker List";
            this.exportMarkerListToolStripMenuItem.Click += new System.EventHandler(this.exportMarkerListToolStripMenuItem_Click);
            // 
            // importMarkerListToolStripMenuItem
            // 
            this.importMarkerListToolStripMenuItem.Name = "importMarkerListToolStripMenuItem";
            this.importMarkerListToolStripMenuItem.Text = "Import Marker List";
            this.importMarkerListToolStripMenuItem.Click += new System.EventHandler(this.importMarkerListToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // gPSToolStripMenuItem
            // 
            this.gPSToolStripMenuItem.Name = "gPSToolStripMenuItem";
            this.gPSToolStripMenuItem.Text = "GPS";
            this.gPSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.formatToolStripMenuItem,
            this.clearGPSTrackToolStripMenuItem,
            this.trackMapWithGPSToolStripMenuItem});
            // 
            // formatToolStripMenuItem
            // 
            this.formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            this.formatToolStripMenuItem.Text = "Format";
            this.formatToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dDDMMSSssToolStripMenuItem,
            this.dDDMMmmmmToolStripMenuItem,
            this.dDDddddToolStripMenuItem});
            // 
            // dDDMMSSssToolStripMenuItem
            // 
            this.dDDMMSSssToolStripMenuItem.Name = "dDDMMSSssToolStripMenuItem";
            this.dDDMMSSssToolStripMenuItem.Text = "DDD MM SS.ss";
            this.dDDMMSSssToolStripMenuItem.Click += new System.EventHandler(this.dDDMMSSssToolStripMenuItem_Click);
            // 
            // dDDMMmmmmToolStripMenuItem
            // 
            this.dDDMMmmmmToolStripMenuItem.Name = "dDDMMmmmmToolStripMenuItem";
            this.dDDMMmmmmToolStripMenuItem.Text = "DDD MM.mmmm";
            this.dDDMMmmmmToolStripMenuItem.Click += new System.EventHandler(this.dDDMMmmmmToolStripMenuItem_Click);
            // 
            // dDDddddToolStripMenuItem
            // 
            this.dDDddddToolStripMenuItem.Name = "dDDddddToolStripMenuItem";
            this.dDDddddToolStripMenuItem.Text = "DDD.dddd";
            this.dDDddddToolStripMenuItem.Click += new System.EventHandler(this.dDDddddToolStripMenuItem_Click);
            // 
            // clearGPSTrackToolStripMenuItem
            // 
            this.clearGPSTrackToolStripMenuItem.Name = "clearGPSTrackToolStripMenuItem";
            this.clearGPSTrackToolStripMenuItem.Text = "Clear GPS Track";
            this.clearGPSTrackToolStripMenuItem.Click += new System.EventHandler(this.clearGPSTrackToolStripMenuItem_Click);
            // 
            // trackMapWithGPSToolStripMenuItem
            // 
            this.trackMapWithGPSToolStripMenuItem.Name = "trackMapWithGPSToolStripMenuItem";
            this.trackMapWithGPSToolStripMenuItem.Text = "Track Map With GPS";
            this.trackMapWithGPSToolStripMenuItem.Click += new System.EventHandler(this.trackMapWithGPSToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // measureDistanceToolStripMenuItem
            // 
            this.measureDistanceToolStripMenuItem.Name = "measureDistanceToolStripMenuItem";
            this.measureDistanceToolStripMenuItem.Text = "Measure Distance";
            this.measureDistanceToolStripMenuItem.Click += new System.EventHandler(this.measureDistanceToolStripMenuItem_Click);
            // 
            // prefetchMapsToolStripMenuItem
            // 
            this.prefetchMapsToolStripMenuItem.Name = "prefetchMapsToolStripMenuItem";
            this.prefetchMapsToolStripMenuItem.Text = "Prefetch Maps";
            this.prefetchMapsToolStripMenuItem.Click += new System.EventHandler(this.prefetchMapsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // streetViewToolStripMenuItem
            // 
            this.streetViewToolStripMenuItem.Name = "streetViewToolStripMenuItem";
            this.streetViewToolStripMenuItem.Text = "Street View";
            this.streetViewToolStripMenuItem.Click += new System.EventHandler(this.streetViewToolStripMenuItem_Click);
            // 
            // satelliteViewToolStripMenuItem
            // 
            this.satelliteViewToolStripMenuItem.Name = "satelliteViewToolStripMenuItem";
            this.satelliteViewToolStripMenuItem.Text = "Satellite View";
            this.satelliteViewToolStripMenuItem.Click += new System.EventHandler(this.satelliteViewToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonPanel1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(700, 420);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.settingsPanel);
            this.panel1.Controls.Add(this.zoomButton);
            this.panel1.Controls.Add(this.mousePos);
            this.panel1.Controls.Add(this.bearingWarning);
            this.panel1.Controls.Add(this.MainMap);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 420);
            this.panel1.TabIndex = 0;
            // 
            // MainMap
            // 
            this.MainMap.ContextMenuStrip = this.contextMenu;
            this.MainMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainMap.MaxZoom = 18;
            this.MainMap.MinZoom = 1;
            this.MainMap.Name = "MainMap";
            this.MainMap.Zoom = 10D;
            this.MainMap.TabIndex = 0;
            this.MainMap.OnMarkerEnter += new GMap.NET.WindowsForms.MarkerEnter(this.MainMap_OnMarkerEnter);
            this.MainMap.OnMarkerLeave += new GMap.NET.WindowsForms.MarkerLeave(this.MainMap_OnMarkerLeave);
            this.MainMap.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.MainMap_OnMarkerClick);
            this.MainMap.OnMapZoomChanged += new GMap.NET.WindowsForms.MapZoomChanged(this.MainMap_OnMapZoomChanged);
            this.MainMap.OnPositionChanged += new GMap.NET.WindowsForms.PositionChanged(this.MainMap_OnPositionChanged);
            this.MainMap.DoubleClick += new System.EventHandler(this.MainMap_DoubleClick);
            this.MainMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseDown);
            this.MainMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseUp);
            this.MainMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseMove);
            this.MainMap.MouseEnter += new System.EventHandler(this.MainMap_MouseEnter);
            this.MainMap.MouseLeave += new System.EventHandler(this.MainMap_MouseLeave);
            // 
            // buttonPanel1
            // 
            this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.TabIndex = 1;
            this.buttonPanel1.Load += new System.EventHandler(this.buttonPanel1_Load);
            // 
            // settingsPanel
            // 
            this.settingsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsPanel.BackColor = System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.settingsPanel.Controls.Add(this.speedometer);
            this.settingsPanel.Controls.Add(this.signalLabel);
            this.settingsPanel.Controls.Add(this.signalBar);
            this.settingsPanel.Controls.Add(this.qualityLabel);
            this.settingsPanel.Controls.Add(this.qualityBar);
            this.settingsPanel.Controls.Add(this.lblReadout);
            this.settingsPanel.Controls.Add(this.lblOrientation);
            this.settingsPanel.Location = new System.Drawing.Point(525, 5);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(170, 92);
            this.settingsPanel.TabIndex = 1;
            this.settingsPanel.Visible = false;
            // 
            // speedometer
            // 
            this.speedometer.Location = new System.Drawing.Point(3, 3);
            this.speedometer.Name = "speedometer";
            this.speedometer.Size = new System.Drawing.Size(64, 86);
            this.speedometer.Visible = false;
            // 
            // signalLabel
            // 
            this.signalLabel.ForeColor = System.Drawing.Color.White;
            this.signalLabel.Location = new System.Drawing.Point(3, 4);
            this.signalLabel.Name = "signalLabel";
            this.signalLabel.Size = new System.Drawing.Size(50, 14);
            this.signalLabel.Text = "Signal";
            // 
            // signalBar
            // 
            this.signalBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.signalBar.Location = new System.Drawing.Point(55, 4);
            this.signalBar.Name = "signalBar";
            this.signalBar.Size = new System.Drawing.Size(110, 14);
            // 
            // qualityLabel
            // 
            this.qualityLabel.ForeColor = System.Drawing.Color.White;
            this.qualityLabel.Location = new System.Drawing.Point(3, 22);
            this.qualityLabel.Name = "qualityLabel";
            this.qualityLabel.Size = new System.Drawing.Size(50, 14);
            this.qualityLabel.Text = "Quality";
            // 
            // qualityBar
            // 
            this.qualityBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.qualityBar.Location = new System.Drawing.Point(55, 22);
            this.qualityBar.Name = "qualityBar";
            this.qualityBar.Size = new System.Drawing.Size(110, 14);
            // 
            // lblReadout
            // 
            this.lblReadout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReadout.ForeColor = System.Drawing.Color.White;
            this.lblReadout.Location = new System.Drawing.Point(3, 42);
            this.lblReadout.Name = "lblReadout";
            this.lblReadout.Size = new System.Drawing.Size(140, 46);
            this.lblReadout.Text = "";
            // 
            // lblOrientation
            // 
            this.lblOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOrientation.ForeColor = System.Drawing.Color.White;
            this.lblOrientation.Location = new System.Drawing.Point(145, 42);
            this.lblOrientation.Name = "lblOrientation";
            this.lblOrientation.Size = new System.Drawing.Size(20, 20);
            this.lblOrientation.Text = "▲";
            // 
            // zoomButton
            // 
            this.zoomButton.Location = new System.Drawing.Point(5, 5);
            this.zoomButton.Name = "zoomButton";
            this.zoomButton.Size = new System.Drawing.Size(30, 60);
            this.zoomButton.ZoomInClick += new System.EventHandler(this.ZoomInClick);
            this.zoomButton.ZoomOutClick += new System.EventHandler(this.ZoomOutClick);
            // 
            // mousePos
            // 
            this.mousePos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mousePos.AutoSize = true;
            this.mousePos.BackColor = System.Drawing.Color.White;
            this.mousePos.Location = new System.Drawing.Point(5, 385);
            this.mousePos.Name = "mousePos";
            this.mousePos.Visible = false;
            // 
            // bearingWarning
            // 
            this.bearingWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bearingWarning.AutoSize = true;
            this.bearingWarning.BackColor = System.Drawing.Color.White;
            this.bearingWarning.ForeColor = System.Drawing.Color.Red;
            this.bearingWarning.Location = new System.Drawing.Point(520, 395);
            this.bearingWarning.Name = "bearingWarning";
            this.bearingWarning.Visible = false;
            // 
            // DirectionFinderMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DirectionFinderMap";
            this.Size = new System.Drawing.Size(700, 420);
            this.contextMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
