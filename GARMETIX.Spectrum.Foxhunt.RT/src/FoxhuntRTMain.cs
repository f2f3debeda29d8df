/*
 * Runs the main window of the remote terminal. It builds docked map, node-list and node-detail
 * panes, and keeps a program state (Idle, Simulation, Connected, Playback) whose setter starts or
 * stops the heat-map timer and resets the first-fix flags. Live, playback and simulated nodes all
 * sit in the static NodeObjects list, which menu handlers, grid events, node callbacks and two
 * timers walk. Application_LoadingWorker has to run before the form is shown, because the setter,
 * the settings load and the grid handlers use what it creates. Settings and user details persist
 * as protocol buffer files, and recordings are replayed through a playback controller that maps
 * file IDs to nodes.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.Foxhunt.Core;
using GARMETIX.Spectrum.Foxhunt.Core.DiskSpace;
using GARMETIX.Spectrum.Foxhunt.Core.DocViewers;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.Core.Updater;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using GARMETIX.Spectrum.Logging;
using GARMETIX.Spectrum.UI;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Timer = System.Timers.Timer;
using System.Diagnostics;

namespace GARMETIX.Spectrum.Foxhunt.RT
{
	/// <summary>
	/// Nodes report back to this form only through the callbacks handed to them in
	/// Node_Connection_Connect and Playback_FileReader_NewNodeAdded. The callbacks that touch
	/// controls from a node (connection rejection, first GPS fix) marshal onto the UI thread with
	/// Invoke.
	/// </summary>
	public class FoxhuntRTMain : SingleInstanceForm
	{
		#region ENUMS

		/// <summary>
		/// These are the values the ProgramState setter switches on. Idle is the starting value and
		/// the state that every teardown path returns to.
		/// </summary>
		internal enum ProgramStateType
		{
			Idle,
			Simulation,
			Connected,
			Playback
		};

		#endregion

		#region GLOBALS

		#region VARIABLE_GLOBALS

		//Active Nodes
		internal static List<NodeObjectMaster> NodeObjects = new List<NodeObjectMaster>();

		//Common
		private FoxhuntRTMain.ProgramStateType Application_ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
		/// <summary>
		/// Holds Major.Minor.Build of this assembly and is set in Application_LoadingWorker. The
		/// revision is dropped, so the string saved in the settings file has three parts, e.g.
		/// 3.1.7.
		/// </summary>
		private System.Version Application_Version;

		//Controls
		private DirectionFinderMap ControlMap;

		//Docking Windows
		private WeifenLuo.WinFormsUI.Docking.DockContent Docking_DetailedNodeView;
		private WeifenLuo.WinFormsUI.Docking.DockContent Docking_Map;
        /// <summary>
        /// Its DockStateChanged event drives the one-time row restyle in Docking_DockStateChanged.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockContent Docking_NodeListView;

		//Logging
		private EventLogMonitor Application_Logging_EventMonitor = new EventLogMonitor();
		
		//Users
		private static UserInformation User = new UserInformation();
		/// <summary>
		/// UserInformation_RequestForm sets this when details are confirmed with ConnectedToNodes
		/// true. The handshake timer then gives User to every live node on its next tick and clears
		/// the flag.
		/// </summary>
		private static bool User_PushToNodeRequired = false;
		
		//Node List
		private bool Initial_NodeListViewRequiresRedraw = true;
		/// <summary>
		/// This counter is static and only ever increases, so an ID is never reused within a run.
		/// For example, with nodes 0, 1 and 2 connected, reconnecting node 1 brings it back as node
		/// 3. Playback nodes take their IDs from the recording instead.
		/// </summary>
		private static int Node_NextNodeIdCounter = 0;
		/// <summary>
		/// Bound to the Node table of Node_DataSet by NodeDataView_CreateDataSet. Its columns only
		/// exist after Application_Shown has run.
		/// </summary>
		private DataGridView Node_DataGridView;
		/// <summary>
		/// Stays null until Application_Shown builds it. Node_Connection_DisconnectAll and
		/// NodeListView_ColumnsVisible both check for that.
		/// </summary>
		private Classes.NodeDataSet Node_DataSet;

		//Node Override
		private bool Initial_UserHasEnteredInformation;
		/// <summary>
		/// The one user-override dialog shared by every rejected connection; it is null when none
		/// is open. Node_Connection_Rejected adds further nodes to it instead of opening a second
		/// dialog.
		/// </summary>
		private UserOverrideForm Node_Connection_OverrideForm = null;

		//Node Recording
		private RecordingOverrideForm Node_Recording_OverrideForm = null;

		//Node Recording/Playback
		private GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite.M_PlaybackController Playback_FileReader;
		/// <summary>
		/// Maps playback file IDs to node IDs. File IDs are handed out consecutively across all
		/// nodes in Playback_FileReader_NewNodeAdded. For example, node A with three files and node
		/// B with two give {0:A, 1:A, 2:A, 3:B, 4:B}.
		/// </summary>
		private Dictionary<int, int> Playback_Associations = new Dictionary<int,int>();
		/// <summary>
		/// Maps each node ID to the file ID whose data reached it last. DataClear and
		/// DateTimeOutsideFileBounds only act when the event's file is still the active one for its
		/// node.
		/// </summary>
		private Dictionary<int, int> Playback_ActiveNodes = new Dictionary<int,int>();
		/// <summary>
		/// The next file ID to assign. It is reset to 0, together with both dictionaries, each time
		/// a playback is opened.
		/// </summary>
		private int Playback_AssociationsFileID = 0;

		//Node Settings
		private bool Initial_GPSFromNode_ResetSearchArea = true;
		/// <summary>
		/// Node_Data_InitialGPSReceived reads both first-fix flags. CenterMap decides whether a
		/// node's first fix recenters the map; ResetSearchArea decides whether it also resets
		/// source detection, and it is cleared after one use. The ProgramState setter sets both
		/// flags for each state.
		/// </summary>
		private bool Initial_GPSFromNode_CenterMap = true;
		/// <summary>
		/// Created in Application_LoadingWorker with a 2000 ms interval and stopped. It is started
		/// by the Simulation, Connected and Playback states and stopped by Idle. The setter calls
		/// it without a null check, so no state may be assigned before the worker has run.
		/// </summary>
		private Timer Timer_MultisitePlotter;
		/// <summary>
		/// Serializes heat-map updates. System.Timers.Timer raises Elapsed on pool threads, so a
		/// slow update could otherwise run alongside the next tick.
		/// </summary>
		private static object Timer_MultisitePloter_Lock = new object();
		/// <summary>
		/// Created in Application_Load to fire at once and then every 5000 ms on a pool thread. Its
		/// callback is static, so it only reaches static fields such as NodeObjects, User and
		/// User_PushToNodeRequired.
		/// </summary>
		private System.Threading.Timer Timer_NodeHandshaker;

		//Simulation
		private static List<Core.TestNode.FoxhuntTestNode> NodeObjects_Simulation = new List<Core.TestNode.FoxhuntTestNode>();

		//Update
		private static readonly log4net.ILog Application_Logger = log4net.LogManager.GetLogger("Main");
		/// <summary>
		/// Restored from settings and saved again on close. Every answer to the update dialog
		/// except the up-to-date and connection messages replaces it.
		/// </summary>
		private bool Update_AutoInstall = false;
		/// <summary>
		/// True while a server check is outstanding. Update_CheckServer refuses to start another,
		/// and Update_ProcessServerResponse clears it once the answer is handled.
		/// </summary>
		private bool Update_Checking = false;
		/// <summary>
		/// Decides whether Application_Load runs the startup check. A saved false is ignored when
		/// the saved version is older than this build. A DoNotDownload answer sets it to false, and
		/// that value is saved for the next start.
		/// </summary>
		private bool Update_CheckingEnabled = true;
		/// <summary>
		/// The latest node version announced by the server. It is 0.0 until the answer arrives, so
		/// no parsable node version compares lower and no node is flagged for an update before
		/// then.
		/// </summary>
		private System.Version Update_LatestVersionFoxhunt = new System.Version("0.0");
		/// <summary>
		/// Update_LatestFoxhuntVersionDetermined and Update_ProcessServerResponse are attached to
		/// its two events in Application_LoadingWorker.
		/// </summary>
		private UpdateChecker Update_ServerChecker = new UpdateChecker("Remote Terminal");

		#endregion

		#region DESIGNER_GLOBALS

		/// <summary>
		/// Designer-built menu items and layout controls, created and wired in InitializeComponent.
		/// The state-dependent Enabled and Checked values are set again by each menu's
		/// DropDownOpening handler.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem Menu_File;
		private ToolStripMenuItem Menu_View;
		private ToolStripMenuItem Menu_Help;
		private ToolStripMenuItem Menu_View_SatelliteView;
		private ToolStripMenuItem Menu_View_StreetView;

        private ToolStripMenuItem Menu_File_AddNewNode;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Menu_File_SaveNodeList;
		private ToolStripMenuItem Menu_File_OpenNodeList;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Menu_File_Exit;
		private ToolStripMenuItem Menu_MapInformation;
		private ToolStripMenuItem Menu_MapInformation_GPSFormat;
		private ToolStripMenuItem Menu_MapInformation_GPSFormat_DDDMMSSss;
		private ToolStripMenuItem Menu_MapInformation_GPSFormat_DDDMMmmmm;
		private ToolStripMenuItem Menu_MapInformation_GPSFormat_DDDdddd;
		private ToolStripMenuItem clearAllGPSRoutesToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem Menu_MapInformation_AddMapMarker;
		private ToolStripMenuItem Menu_MapInformation_ClearAllMapMarkers;
		private ToolStripMenuItem Menu_SourceDetection;
		private ToolStripMenuItem Menu_SourceDetection_Start;
		private ToolStripMenuItem Menu_SourceDetection_Clear;
		private ToolStripMenuItem Menu_SourceDetection_ResetSearchAreaToMapCenter;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem Menu_SourceDetection_IdentifyKnownTransmitter;
		private ToolStripMenuItem Menu_SourceDetection_ClearKnownTransmitters;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem Menu_SourceDetection_SearchAreaSize;
		private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage;
		private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_50;
		private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_60;
		private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_70;
		private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_80;
		private ToolStripMenuItem Menu_Help_UserManual;
		private ToolStripMenuItem Menu_Help_About;
		private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem Menu_View_ZoomAndCenterToNodes;
        private ToolStripMenuItem Menu_File_SimulationMode;
        private ToolStripSeparator Menu_File_Simulation_Separator;
        private ToolStripMenuItem Menu_File_EndSimulation;
        private ToolStripMenuItem Menu_File_DisconnectFromAllNodes;
		private ToolStripMenuItem Menu_CALVEFENRecords;
		private ToolStripMenuItem Menu_CALVEFENRecords_LoadData;
		private ToolStripMenuItem Menu_CALVEFENRecords_GetLatest;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem Menu_CALVEFENRecords_QuickSearch;
		private ToolStripMenuItem Menu_CALVEFENRecords_DetailedSearch;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem Menu_CALVEFENRecords_ClearResults;
        internal WeifenLuo.WinFormsUI.Docking.DockPanel dockSurface;
        private ToolStripMenuItem Menu_SourceDetection_SearchAreaSize_1600;
        private ToolStripMenuItem Menu_SourceDetection_SearchAreaSize_10000;
        private ToolStripMenuItem Menu_SourceDetection_SearchAreaSize_22500;
        private ToolStripMenuItem Menu_SourceDetection_SearchAreaSize_40000;
        private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_90;
        private ToolStripMenuItem Menu_SourceDetection_ColorizationPercentage_ShowAll;
        private ToolStripMenuItem Menu_View_EventLogMonitor;
        private ToolStripSeparator Menu_View_EventLogMonitor_Separator;
        private ToolStripMenuItem Menu_File_AddMultipleNewNodes;
        private ToolStripMenuItem Menu_View_ZoomIn;
        private ToolStripMenuItem Menu_View_ZoomOut;
        private ToolStripMenuItem Menu_Help_VersionHistory;
        private ToolStripMenuItem Menu_Updates;
        private ToolStripMenuItem Menu_Updates_CheckForUpdates;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem Menu_Updates_UpdateAllNodes;
        private ToolStripMenuItem Menu_File_ReconnectToDisconnectedNodes;
        private ToolStripMenuItem Menu_Playback;
        private ToolStripMenuItem Menu_Playback_Begin;
        private ToolStripMenuItem Menu_Playback_End;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem Menu_Playback_ShowPlaybackControls;
        private ToolStripMenuItem Menu_MapInformation_ExportMarkerList;
        private ToolStripMenuItem Menu_MapInformation_ImportMarketList;
        private ToolStripMenuItem Menu_File_ChangeUserInformation;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem Menu_Playback_BeginRecording;
        private ToolStripMenuItem Menu_Playback_OverrideExistingRecordings;
        private ToolStripMenuItem Menu_View_PreFetchMaps;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem Menu_MapInformation_MeasureDistance;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem Menu_Playback_DeleteRecordedFiles;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem Menu_Help_SaveErrorLogs;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem Menu_View_SignalLevelIndicators;
        private ToolStripMenuItem Menu_View_SignalLevelIndicators_None;
        private ToolStripMenuItem Menu_View_SignalLevelIndicators_Bar;
        private ToolStripMenuItem Menu_View_SignalLevelIndicators_Circle;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem Menu_Help_SaveErrorLogsFromSelectedNode;
        private ZoomButton zoomButton1;
		#endregion

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Builds only the designer layout. The map, grid, docking panes, saved settings and
		/// plotter timer come from Application_LoadingWorker, which has to run before the form is
		/// used.
		/// </summary>
		public FoxhuntRTMain()
		{
			InitializeComponent();
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Every assignment runs the new state's actions, even when the value is unchanged. Setting
		/// Idle twice therefore disconnects and resets twice.
		/// </summary>
		internal FoxhuntRTMain.ProgramStateType ProgramState
		{
			get { return Application_ProgramState; }
			set
			{
				Application_ProgramState = value;
				switch (Application_ProgramState)
				{
					#region IDLE
					// Idle tears everything down. It closes any open override dialog, closes the
					// playback reader, removes every node with an alert, stops the heat-map timer
					// and resets the map. It then re-arms both first-fix flags and shows the
					// columns that Playback hides.
					case FoxhuntRTMain.ProgramStateType.Idle:

						if (Node_Connection_OverrideForm != null)
						{
							Node_Connection_OverrideForm.Close();
							Node_Connection_OverrideForm = null;
						}

						Playback_End();
						// Removing the last node makes Node_Connection_Disconnect assign Idle
						// again, so this setter can be re-entered from inside itself.
						Node_Connection_DisconnectAll(true);
						Timer_MultisitePlotter.Stop();
						ControlMap.InitialPropertyReset();
						Initial_GPSFromNode_CenterMap = true;
						Initial_GPSFromNode_ResetSearchArea = true;
						NodeListView_ColumnsVisible(true);

						break;
					#endregion
					#region SIMULATION
					case FoxhuntRTMain.ProgramStateType.Simulation:

						Logging_Track("None", "Began Data Simulation");
						// Simulation_Begin sets the map position and zoom itself, so the simulated
						// nodes' first fixes are kept from moving the map or resetting the search
						// area.
						Initial_GPSFromNode_CenterMap = false;
						Initial_GPSFromNode_ResetSearchArea = false;
						Timer_MultisitePlotter.Start();
						// The nodes created here connect with IsSimulation true, so
						// Node_Connection_Connect leaves the state at Simulation.
						Simulation_Begin();

						break;
					#endregion
					#region CONNECTED
					case FoxhuntRTMain.ProgramStateType.Connected:

						// Node_Connection_Connect sets this state when a real node is added while
						// Idle. The first GPS fix then centers the map and resets the search area
						// once.
						Initial_GPSFromNode_CenterMap = true;
						Initial_GPSFromNode_ResetSearchArea = true;
						Timer_MultisitePlotter.Start();

						break;
					#endregion
					#region PLAYBACK
					case FoxhuntRTMain.ProgramStateType.Playback:

						Logging_Track("Data", "Began Data Playback");
						// Recorded fixes may still recenter the map but never reset the search
						// area. The connection and device status columns are hidden while
						// replaying.
						Initial_GPSFromNode_ResetSearchArea = false;
						Timer_MultisitePlotter.Start();
						NodeListView_ColumnsVisible(false);

						break;
					#endregion
					default:
						break;
				}
			}
		}

		#endregion



		/// <summary>
		/// Builds the window's runtime parts in order: docking panes, node grid, map, saved
		/// settings, then the plotter timer. It reports progress 10, 30, 50, 80, 90 and 100 with
		/// status text through the two callbacks. Settings are loaded after the map exists because
		/// they are written into it, replacing the map defaults set further down.
		/// </summary>
		public void Application_LoadingWorker(Action<int> ProgressIndicator, Action<string> StatusIndicator)
		{
            // Local switch that sets up file logging and shows the simulation and event-log menu
            // items. As written, it is false.
            bool debug = false;

            // When a debugger is attached, the embedded RTF change log is also written out as a
            // plain-text file.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                ChangeLogStripper.ConvertRTFtoTXT(Properties.Resources.ChangelogRTF, "FoxhuntRTChangeLog.txt");
            }

            // This runs before any settings or user file is read from Classes.Paths.AppDataPath.
            AppFolderSwitcher.MovePaths("GARMETIX.Spectrum.Foxhunt.RT",Classes.Paths.AppDataPath);

			///////////////////////
			//Update: Check Version
			///////////////////////
			StatusIndicator.Invoke("Loading application framework...");
            Application_Version = new System.Version(Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Major, Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Minor, Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Build);
			// Subscribed here, before Application_Load can start the first check, so no answer
			// arrives without a handler.
			Update_ServerChecker.LatestVersionAvailable += new UpdateEventHandler(Update_LatestFoxhuntVersionDetermined);
			Update_ServerChecker.UpdateAvailable += new UpdateEventHandler(Update_ProcessServerResponse);

            if (debug)
            { 
			    Logger.Setup(Classes.Paths.LoggingFilename, Application_Logging_EventMonitor.LogViewer);
			    Application_Logger.Warn("Version: RTD" + CleanVersion.MakeClean(this.Application_Version.ToString()));
            }
            
			ProgressIndicator.Invoke(10);

			#region Docking
			// The map fills the document area, the detail view docks right and the node list docks
			// bottom. None of the three can be closed, so the panes that later code adds controls
			// to stay in place.
			Docking_Map = new WeifenLuo.WinFormsUI.Docking.DockContent();
			Docking_DetailedNodeView = new WeifenLuo.WinFormsUI.Docking.DockContent();
            Docking_NodeListView = new WeifenLuo.WinFormsUI.Docking.DockContent();

			Docking_Map.Text = "Map View";
			Docking_DetailedNodeView.Text = "Detailed Node View";
            Docking_NodeListView.Text = "Node List View";

			Docking_Map.Icon = null;
			Docking_DetailedNodeView.Icon = Properties.Resources.DetailedNodeView;
            Docking_NodeListView.Icon = Properties.Resources.NodeList;

			Docking_Map.CloseButtonVisible = false;
			Docking_DetailedNodeView.CloseButtonVisible = false;
            Docking_NodeListView.CloseButtonVisible = false;

            Docking_Map.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            Docking_DetailedNodeView.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
            Docking_NodeListView.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			Docking_Map.Show(dockSurface, WeifenLuo.WinFormsUI.Docking.DockState.Document);
			Docking_DetailedNodeView.Show(dockSurface, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
            Docking_NodeListView.Show(dockSurface, WeifenLuo.WinFormsUI.Docking.DockState.DockBottom);
            // Only the node list's dock-state changes trigger the one-time restyle.
            Docking_NodeListView.DockStateChanged += new EventHandler(Docking_DockStateChanged);
            
            // The bottom dock is kept at least 179 px high and the right dock at least 430 px
            // wide.
            dockSurface.DockWindows[WeifenLuo.WinFormsUI.Docking.DockState.DockBottom].MinimumSize = new Size (0, 179);

            dockSurface.DockWindows[WeifenLuo.WinFormsUI.Docking.DockState.DockRight].SendToBack();
            dockSurface.DockWindows[WeifenLuo.WinFormsUI.Docking.DockState.DockRight].MinimumSize = new Size(430, 0);
			ProgressIndicator.Invoke(30);
		#endregion
			#region Node Data
			StatusIndicator.Invoke("Loading node list components...");
			// Users can't add, delete or reorder rows, and one full row is selected at a time.
			// NodeDataView_SelectionChanged relies on that when it reads the last selected row.
			Node_DataGridView = new DataGridView {
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
				Dock = DockStyle.Fill,
				MultiSelect = false,
				Name = "NodeDataView",
                RowHeadersVisible = false,
                RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing, 
				SelectionMode = DataGridViewSelectionMode.FullRowSelect
			};

			Node_DataGridView.SelectionChanged += new EventHandler(NodeDataView_SelectionChanged);
            Node_DataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(NodeDataView_DataBindingComplete);
            
            // A checkbox click only makes the cell dirty. Committing it here raises
            // CellValueChanged at once, instead of waiting for the cell to lose focus.
            Node_DataGridView.CurrentCellDirtyStateChanged += new EventHandler(NodeDataView_CurrentCellDirtyStateChanged);
            Node_DataGridView.CellValueChanged += new DataGridViewCellEventHandler(NodeDataView_CellValueChanged);

            // Handling DataError replaces the grid's default error dialog with a log entry.
            Node_DataGridView.DataError += new DataGridViewDataErrorEventHandler(NodeDataView_DataError);

            Docking_NodeListView.Controls.Add(Node_DataGridView); 
			#endregion
			#region Control Map
			ProgressIndicator.Invoke(50);
			StatusIndicator.Invoke("Loading mapping components...");

			// Created with street view, a search area of 22500 and colorization of 0.7.
			// AppSettings_Load replaces these when a settings file exists. Multisite source
			// finding starts off until the Source Detection menu toggles it.
			ControlMap = new DirectionFinderMap {
                MapAppearance = DirectionFinderMap.MapAppearanceType.StreetView,
                Dock = DockStyle.Fill
			};
            // A marker click selects that node's row, an RFI marker move re-aims the simulated
            // nodes, and CALVEFEN search events are passed on to every node.
            ControlMap.MultisiteMarkerClicked += new GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.DirectionFinderMap.MultisiteEventHandler(MainMap_MultisiteMarkerClicked);
            ControlMap.RFIMarkerMoved += new DirectionFinderControl.RFIMarkerEventHandler(MainMap_RFIMarkerMoved);
            ControlMap.CALVEFENSearchCompleted += new CALVEFENSearchEventHandler(CALVEFENSearch_Completed);
            ControlMap.CALVEFENSearchCleared += new CALVEFENSearchEventHandler(CALVEFENSearch_Cleared);
			ControlMap.ButtonsEnabled = false;
            ControlMap.SearchAreaSize = 22500;
			ControlMap.ColorizationPercentage = 0.7;
			ControlMap.UseMultiSiteHeatMap = true;
			ControlMap.FindMultiSiteSourceOn = false;
            ControlMap.BorderStyle = BorderStyle.FixedSingle;

			Docking_Map.Controls.Add(ControlMap);
            // The zoom button is moved from the form into the map pane, raised above the map, and
            // its clicks go straight to the map's zoom handlers. Application_Shown positions it
            // once the map has its final size.
            Docking_Map.Controls.Add(zoomButton1);
            zoomButton1.BringToFront();

            zoomButton1.ZoomInClick += new EventHandler(ControlMap.ZoomInClick);
            zoomButton1.ZoomOutClick += new EventHandler(ControlMap.ZoomOutClick);
			#endregion
			#region Application Settings
			ProgressIndicator.Invoke(80);
			StatusIndicator.Invoke("Importing application settings...");

			// If the folder can't be created, the process ends before settings are read. A missing
			// or unreadable settings file leaves the defaults above in place.
			AppSettings_CreateDir();
			AppSettings_Load(Classes.Paths.SettingsFilename);
			#endregion
			ProgressIndicator.Invoke(90);
			#region Menu Settings
            // The simulation and event-log items and their separators are visible only when debug
            // is true.
            this.Menu_File_SimulationMode.Visible = debug;
            this.Menu_File_EndSimulation.Visible = debug;
            this.Menu_File_Simulation_Separator.Visible = debug;
            this.Menu_View_EventLogMonitor.Visible = debug;
            this.Menu_View_EventLogMonitor_Separator.Visible = debug;
			#endregion
			#region Assign Events
			StatusIndicator.Invoke("Connecting event handlers...");
			// The timer is created stopped, and only the ProgramState setter starts it.
			Timer_MultisitePlotter = new Timer(2000);
			Timer_MultisitePlotter.Elapsed += new System.Timers.ElapsedEventHandler(Timer_MultisitePloter_Elapsed);
			#endregion

            System.Threading.Thread.Sleep(100);
			ProgressIndicator.Invoke(100);
            System.Threading.Thread.Sleep(100);
		}

		/// <summary>
		/// On each tick, every live node is asked for a handshake; playback nodes fail the as-cast
		/// and are skipped. When user details changed while connected, each live node also gets the
		/// shared User and host information, and then the flag is cleared. An exception ends the
		/// tick silently and leaves the flag set, so the push is tried again on the next tick.
		/// </summary>
		private static void Timer_NodeHandshaker_Elapsed(Object sender)
		{
			try
			{
				foreach (NodeObjectMaster node in NodeObjects)
				{
					NodeObjectLive live = node as NodeObjectLive;
					if (live != null)
					{
						live.RequestHandshake();

						if (User_PushToNodeRequired)
						{
							live.User = User;
							live.SendHostInformation();
						}
					}
				}

				if (User_PushToNodeRequired)
					User_PushToNodeRequired = false;
			}
			catch
			{ }
		}

		#region CALVEFEN

		/// <summary>
		/// When the map's search results are cleared, the CALVEFEN data set held by every node's
		/// spectrum analyzer is erased too.
		/// </summary>
		private void CALVEFENSearch_Cleared(GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.CALVEFENSearchEventArgs e)
		{
			foreach (NodeObjectMaster master in NodeObjects)
				master.ViewPanel.SpecAn.CALVEFENInteractionEngine.EraseCALVEFENDataSet();
		}

		/// <summary>
		/// Logs the search twice, once through Logging_Track and once directly, then hands the
		/// result data set to every node, live or playback.
		/// </summary>
		private void CALVEFENSearch_Completed(GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.CALVEFENSearchEventArgs e)
		{
			Logging_Track("CALVEFEN", "CALVEFEN Search");
			Application_Logger.Info("CALVEFEN Search");
			foreach (NodeObjectMaster master in NodeObjects)
				master.ViewPanel.SpecAn.CALVEFENInteractionEngine.CALVEFENSearchComplete(e.DataSet);
		}
		#endregion

		#region Application

		/// <summary>
		/// Simulation_End runs first so the test nodes stop before Idle removes every node. Temp
		/// files are then cleaned and settings saved. Folder creation and saving share one try, so
		/// a failure there never stops the window from closing.
		/// </summary>
		private void Application_FormClosing(object sender, FormClosingEventArgs e)
		{
            if (this.ProgramState == FoxhuntRTMain.ProgramStateType.Simulation)
            {
                Simulation_End();
            }
            ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
            PathCreator.CleanTempFiles();
            
		    try
            {
                Directory.CreateDirectory(Classes.Paths.AppDataPath);
			    AppSettings_Save(GARMETIX.Spectrum.Foxhunt.RT.Classes.Paths.SettingsFilename);
		    }
		    catch
		    {}
		}
		
		/// <summary>
		/// The Node Lists folder beside the executable is where the open and save node-list dialogs
		/// start; a failure to create it is ignored. The startup update check passes false for
		/// ReportUpToDate, so it stays quiet when nothing is new.
		/// </summary>
		private void Application_Load(object sender, EventArgs e)
		{
            try            
            {
                Directory.CreateDirectory(Application.StartupPath + "\\Node Lists");
            }
            catch
            { }
            
            // The handshake timer starts immediately and then runs every 5000 ms for the life of
            // the form.
            Timer_NodeHandshaker = new System.Threading.Timer(Timer_NodeHandshaker_Elapsed, "Tick", 0, 5000);

			if (Update_CheckingEnabled)
				Update_CheckServer(false, Update_AutoInstall);
		}

		/// <summary>
		/// The grid's data set is built only once the window is shown. The zoom button is placed 10
		/// px in from the map's top-right corner: with a 900 px wide map and the 33 px button, x =
		/// 857.
		/// </summary>
		private void Application_Shown(object sender, EventArgs e)
		{
			NodeDataView_CreateDataSet();
            this.zoomButton1.Location = new Point(ControlMap.Width - zoomButton1.Width - 10, 10);
		}


		#endregion

		#region AppSettings
        
        /// <summary>
        /// Treats failure as fatal: it logs the error, shows a blocking message with the path, and
        /// exits with code 0. CreateDirectory does nothing when the folder already exists.
        /// </summary>
        private void AppSettings_CreateDir()
		{
			try
			{
				Directory.CreateDirectory(Classes.Paths.AppDataPath);
			}
			catch (System.Exception ex)
			{
				GARMETIX.Spectrum.Foxhunt.RT.Forms.MessageBoxCustom error = new MessageBoxCustom("Unable to create temporary directory:\n" + Classes.Paths.AppDataPath + "\n\nContact software-support@helpdesk.example", "Error");
				Application_Logger.Error("Couldn't Create Temp Folder", ex);
				error.ShowMessageBlocking(this);
				System.Environment.Exit(0);
			}
		}

        /// <summary>
        /// Reads the settings file into the map and the update flags. A missing file and a corrupt
        /// one are both ignored, leaving the defaults from Application_LoadingWorker. Because the
        /// assignments run in order, a failure part-way keeps the values already applied.
        /// </summary>
        private void AppSettings_Load(string appDataPath)
        {
            try
            {
                using (FileStream file = System.IO.File.OpenRead(appDataPath))
                {
                    try
                    {
                        ApplicationSettings settings = ProtoBuf.Serializer.Deserialize<ApplicationSettings>(file);
                        ControlMap.MapAppearance = settings.MapAppearanceType;
                        ControlMap.GPSType = settings.GPSType;
                        ControlMap.MapZoomLevel = settings.MapZoomLevel;
                        // A stored position is used only when both latitude and longitude are
                        // non-zero. That skips the (0, 0) default of an unset PointLatLng, but
                        // also any point lying exactly on zero latitude or zero longitude.
                        if (settings.MapPosition.Lat != 0 && settings.MapPosition.Lng != 0)
                            ControlMap.MapPosition = settings.MapPosition;
                        ControlMap.SearchAreaSize = settings.SearchAreaSize;
                        ControlMap.ColorizationPercentage = settings.ColorizationPercentage;
                        // Markers are rebuilt against this map, replacing whatever custom markers
                        // it holds.
                        ControlMap.CustomMarkers = settings.LoadCustomMarkers(ControlMap);

                        // After an upgrade, e.g. saved 3.1.6 and running 3.1.7, checking is
                        // switched back on even if the user had disabled it; otherwise the saved
                        // choice stands. A null or malformed saved version throws here, and the
                        // catch then skips this step and the auto-install flag.
                        if ((new Version(settings.Version)) < Application_Version)
                            Update_CheckingEnabled = true;
                        else
                            Update_CheckingEnabled = settings.CheckForUpdates;

                        Update_AutoInstall = settings.AutoInstallUpdates;
                    }
                    catch
                    { }
                }
            }
            catch
            { }
		}

        /// <summary>
        /// Copies the map's view and source-detection settings, this build's version and both
        /// update flags into a new ApplicationSettings, then overwrites the file. Errors from
        /// File.Create reach the caller, while serialization errors are swallowed here.
        /// </summary>
        private void AppSettings_Save(string appDataPath)
        {
            ApplicationSettings settings = new ApplicationSettings{ 
                                                                    MapAppearanceType=ControlMap.MapAppearance,
                                                                    GPSType=ControlMap.GPSType,
                                                                    MapZoomLevel=ControlMap.MapZoomLevel,
                                                                    MapPosition=ControlMap.MapPosition,
                                                                    SearchAreaSize=ControlMap.SearchAreaSize,
                                                                    ColorizationPercentage=ControlMap.ColorizationPercentage,
                                                                    Version=Application_Version.ToString(),
                                                                    CheckForUpdates=Update_CheckingEnabled,
                                                                    AutoInstallUpdates=Update_AutoInstall
                                                                    };
            settings.SaveCustomMarkers(ControlMap.CustomMarkers);

            using (FileStream file = System.IO.File.Create(appDataPath))
            {
                try
                {
                    ProtoBuf.Serializer.Serialize(file, settings);
                }
                catch
                { }
            }
        }

		#endregion



		/// <summary>
		/// The body runs only once: the first time the node list changes dock state after at least
		/// one node exists. It re-runs the selection styling and restores each row's LOBColor,
		/// audio marker and heatmap checkbox.
		/// </summary>
		private void Docking_DockStateChanged(object sender, EventArgs e)
		{
            if (Initial_NodeListViewRequiresRedraw && FoxhuntRTMain.NodeObjects.Count != 0)
            {
                Initial_NodeListViewRequiresRedraw = false;
                Application_Logger.Info("Did a Node List View Update!");
                NodeDataView_SelectionChanged(this, new EventArgs());

                foreach (NodeObjectMaster node in FoxhuntRTMain.NodeObjects)
                {
                    DataGridViewRow row = NodeListView_GetRow(node.NodeID);
                    if (row != null)
                    {
                        row.DefaultCellStyle.BackColor = node.LOBColor;
                        row.DefaultCellStyle.SelectionBackColor = node.LOBColor;

                        // While the node's audio stream button is checked the cell shows a note
                        // with a zero delay; otherwise it is blank.
                        row.Cells["Audio"].Value = (node.ViewPanel.StreamAudioButton.Checked ? "♪ (0.00 s)" : "");

                        row.Cells["Heatmap Enabled"].Value = node.HeatmapEnabled;
                    }
                }
            }
		}

		/// <summary>
		/// Writes "category: message" at Info level, for example "Node Lists: Opened".
		/// </summary>
		private void Logging_Track(string category, string message)
		{
			Application_Logger.Info(category + ": " + message);
		}

        /// <summary>
        /// The map passes the clicked node's ID in e.Column. The matching row is selected and every
        /// other row deselected, which raises SelectionChanged and moves the bold highlight.
        /// </summary>
        private void MainMap_MultisiteMarkerClicked(object sender, ColumnClickEventArgs e)
        {
            foreach (DataGridViewRow row in Node_DataGridView.Rows)
            {
                if ((int)row.Cells["Node ID"].Value == e.Column)
                    row.Selected = true;
                else
                    row.Selected = false;
            }
        }

		/// <summary>
		/// For each simulated node, the marker's bearing relative to the node's position becomes
		/// its angle of attack, and the marker's distance divided by 20 becomes its angle
		/// deviation; a distance of 600 gives 30.
		/// </summary>
		private void MainMap_RFIMarkerMoved(object sender, EventArgs e)
		{
			foreach (Core.TestNode.FoxhuntTestNode simNode in NodeObjects_Simulation)
			{
				simNode.AngleOfAttack = ControlMap.RFIMarker.GetBearing(simNode.Latitude, simNode.Longitude);
				simNode.AngleDeviation = ControlMap.RFIMarker.GetDistance(simNode.Latitude, simNode.Longitude) / 20;
			}
		}

		#region Menu
		private void Menu_CALVEFENRecords_ClearResults_Click(object sender, EventArgs e)
		{
			ControlMap.ClearCALVEFENRecords();
		}

		private void Menu_CALVEFENRecords_DetailedSearch_Click(object sender, EventArgs e)
		{
			ControlMap.DetailedCALVEFENSearch();
		}

		/// <summary>
		/// Load Data is offered only until the CALVEFEN data is ready; the query items only after that.
		/// </summary>
		private void Menu_CALVEFENRecords_DropDownOpening(object sender, EventArgs e)
		{
			Menu_CALVEFENRecords_LoadData.Enabled = !ControlMap.IsCALVEFENReadyToQuery;
			Menu_CALVEFENRecords_DetailedSearch.Enabled = Menu_CALVEFENRecords_ClearResults.Enabled = Menu_CALVEFENRecords_QuickSearch.Enabled = Menu_CALVEFENRecords_GetLatest.Enabled = ControlMap.IsCALVEFENReadyToQuery;
		}

		private void Menu_CALVEFENRecords_GetLatestData_Click(object sender, EventArgs e)
		{
			ControlMap.ConnectToCALVEFEN();
		}

		private void Menu_CALVEFENRecords_LoadData_Click(object sender, EventArgs e)
		{
			ControlMap.ConnectToCALVEFEN();
		}

		/// <summary>
		/// The search box is placed relative to the map: 305 px in from its right edge, at minus
		/// its height minus one. A 900 by 600 map gives (595, -601).
		/// </summary>
		private void Menu_CALVEFENRecords_QuickSearch_Click(object sender, EventArgs e)
		{
			ControlMap.QuickCALVEFENSearch(ControlMap, ControlMap.Width - 305, (-1 * ControlMap.Height) - 1);
		}

        /// <summary>
        /// User details are asked for only if they haven't been entered yet this run, and
        /// cancelling that form adds nothing. Each entry from the dialog is connected immediately,
        /// with no delay.
        /// </summary>
        private void Menu_File_AddMultipleNewNodes_Click(object sender, EventArgs e)
        {
            
            Logging_Track("Adding Nodes", "Manual - Multiple");
            if (UserInformation_RequestForm(false))
            {
                MultiNodeConnection dialog = new MultiNodeConnection();
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (GARMETIX.Spectrum.Foxhunt.RT.Forms.NodeConnectionStarterInfo s in dialog.nodeInfo)
                        Node_Connection_Connect(s.Address, s.DataPort, s.AudioPort, s.FTPPort, s.Description, false, 0);
                }
            }
        }

		private void Menu_File_AddNewNode_Click(object sender, EventArgs e)
		{
			Logging_Track("Adding Nodes", "Manual - One");
            // Cancelling the user-details prompt skips the node dialog entirely.
            if (UserInformation_RequestForm(false))
            { 
			    NodeConnection dialog = new NodeConnection();
			    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				    Node_Connection_Connect(dialog.Address, dialog.DataPort, dialog.AudioPort, dialog.FTPPort, dialog.Description, false, 0);
            }
		}

        /// <summary>
        /// Always shows the form. Because ConnectedToNodes is true, an OK also schedules the push
        /// of the new details to live nodes.
        /// </summary>
        private void Menu_File_ChangeUserInformation_Click(object sender, EventArgs e)
        {
            UserInformation_RequestForm(true);
        }

		private void Menu_File_DisconnectFromAllNodes_Click(object sender, EventArgs e)
		{
			// Entering Idle disconnects and removes every node.
			ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
		}

		/// <summary>
		/// Enables items by state. Simulation start is available only in Idle, adding nodes outside
		/// Simulation and Playback, disconnect and save-list only when Connected, and open-list
		/// only in Idle. Reconnect needs Connected plus at least one live node that is not
		/// connected.
		/// </summary>
		private void Menu_File_DropDownOpening(object sender, EventArgs e)
		{
			Menu_File_SimulationMode.Enabled = ProgramState == FoxhuntRTMain.ProgramStateType.Idle;
			Menu_File_EndSimulation.Enabled = ProgramState == FoxhuntRTMain.ProgramStateType.Simulation;
            Menu_File_AddNewNode.Enabled = Menu_File_AddMultipleNewNodes.Enabled = !(ProgramState == FoxhuntRTMain.ProgramStateType.Simulation || ProgramState == FoxhuntRTMain.ProgramStateType.Playback);
			Menu_File_DisconnectFromAllNodes.Enabled = ProgramState == FoxhuntRTMain.ProgramStateType.Connected;

            bool found = false;
            foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;
                if (live != null && !live.IsConnected)
                {
                    found = true;
                    break;
                }
            }
            this.Menu_File_ReconnectToDisconnectedNodes.Enabled = (ProgramState == FoxhuntRTMain.ProgramStateType.Connected) && found;

			Menu_File_SaveNodeList.Enabled = ProgramState == FoxhuntRTMain.ProgramStateType.Connected;
			Menu_File_OpenNodeList.Enabled = ProgramState == FoxhuntRTMain.ProgramStateType.Idle;
		}

		private void Menu_File_EndSimulationMode_Click(object sender, EventArgs e)
		{
			// Stops the test nodes and removes the simulated nodes before Idle runs its own
			// teardown.
			Simulation_End();
			ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
		}

		private void Menu_File_Exit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The file is checked against the embedded schema before anything connects, and any read
		/// error shows a message and returns. DTD processing is prohibited and no XmlResolver is
		/// set, so the reader pulls in no external content.
		/// </summary>
		private void Menu_File_OpenNodeList_Click(object sender, EventArgs e)
		{
			OpenFileDialog open = new OpenFileDialog { 
				Title = "Open Node List", 
				InitialDirectory = Application.StartupPath + "\\Node Lists",
				AddExtension = true, 
				DefaultExt = "*.xml", 
				Filter = "Node Lists | *.xml",
				CheckFileExists = true
			};

			if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Logging_Track("Node Lists", "Opened");
                GARMETIX.Spectrum.Foxhunt.RT.Classes.NodeDataSet dataSet = new GARMETIX.Spectrum.Foxhunt.RT.Classes.NodeDataSet();
				try
				{
					dataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("GARMETIX.Spectrum.Foxhunt.RT.NodeSchema.xsd"));
					FileStream stream = new FileStream(open.FileName, FileMode.Open);
					dataSet.ReadXml(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
					dataSet.Locale = CultureInfo.CurrentUICulture;
					stream.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(String.Format("The selected file is not valid: Error {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

                // Rows connect in file order, all without delay. Only Address, the three ports and
                // Description are read; other columns in the file are ignored.
                if (UserInformation_RequestForm(false))
                {
                    foreach (DataRow node in dataSet.Node.Rows)
                        Node_Connection_Connect((string)node["Address"], Convert.ToInt32(node["DataPort"]), Convert.ToInt32(node["AudioPort"]), Convert.ToInt32(node["FtpPort"]), (string)node["Description"], false, 0);

                }
			}
		}

        /// <summary>
        /// Disconnected nodes are gathered first. Reconnecting removes each one from NodeObjects
        /// and adds a new node, which can't happen while that list is being enumerated.
        /// </summary>
        private void Menu_File_ReconnectToDisconnectedNodes_Click(object sender, EventArgs e)
        {
            List<NodeObjectLive> list = new List<NodeObjectLive>();
            foreach (NodeObjectLive live in FoxhuntRTMain.NodeObjects)
            {
                if (!live.IsConnected)
                {
                    list.Add(live);
                }
            }
            foreach (NodeObjectLive live in list)
            {
                this.Node_Connection_Reconnect(live, false);
            }

            list.Clear();
            list = null;
        }

		/// <summary>
		/// Writes the whole Node table as XML, status columns included. Open Node List reads back
		/// only the address, ports and description.
		/// </summary>
		private void Menu_File_SaveNodeList_Click(object sender, EventArgs e)
		{
			SaveFileDialog save = new SaveFileDialog { 
				Title = "Save Node List", 
				InitialDirectory = Application.StartupPath + "\\Node Lists",
				AddExtension = true, 
				DefaultExt = "*.xml", 
				Filter = "Node Lists | *.xml"
			};

			if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Logging_Track("Node Lists", "Saved");
				Node_DataSet.WriteXml(save.FileName);
			}
		}

		private void Menu_File_SimulationMode_Click(object sender, EventArgs e)
		{
			ProgramState = FoxhuntRTMain.ProgramStateType.Simulation;
		}

		/// <summary>
		/// The version is Major.Minor, with .Build appended only when Build is not 0; each part
		/// passes through CleanVersion.MakeClean. Build 3.2.0 shows as 3.2 and 3.2.5 as 3.2.5. The
		/// date comes from the BuildDate resource, formatted as month name, day and year.
		/// </summary>
		private void Menu_Help_About_Click(object sender, EventArgs e)
		{
			DateTime datetime = Convert.ToDateTime(Properties.Resources.BuildDate);
			string version = CleanVersion.MakeClean(System.Reflection.Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Major.ToString()) + "." + CleanVersion.MakeClean(System.Reflection.Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Minor.ToString());
			if (System.Reflection.Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Build != 0)
				version += "." + CleanVersion.MakeClean(Assembly.GetAssembly(typeof(FoxhuntRTMain)).GetName().Version.Build.ToString());

			Core.About about = new Core.About(datetime.ToString("MMMM dd, yyyy"), version, "Remote Terminal");
			FormPosition.Center(this, about);
			about.Show();
		}

		/// <summary>
		/// Save Error Logs From Selected Node is enabled only when some live node is both connected
		/// and selected.
		/// </summary>
		private void Menu_Help_DropDownOpening(object sender, EventArgs e)
		{
            bool selected = false;
            foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;
                if (live != null && live.IsConnected && live.Selected)
                {
                    selected = true;
                }
            }
            Menu_Help_SaveErrorLogsFromSelectedNode.Enabled = selected;
		}

        /// <summary>
        /// Zips the local log folder to a place the user picks, starting on the desktop. Success
        /// and failure each show a message, and failures are also logged.
        /// </summary>
        private void Menu_Help_SaveErrorLogs_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog
            {
                Title = "Choose a location to save error logs",
                Filter = "Zip File (*.zip)|*.zip",
                DefaultExt = "zip",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                FileName = "Error Logs (Foxhunt RT).zip",
                AddExtension = true
            };

            if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Any existing file at the target is deleted first, so the archive holds only
                    // the current contents of the log folder.
                    if (File.Exists(save.FileName))
                    {
                        File.Delete(save.FileName);
                    }

                    using (ZipFile zipFile = new ZipFile(save.FileName))
                    {
                        // Takes every file in the folder of the logging file and flattens them
                        // into the archive root.
                        string[] files = Directory.GetFiles(Path.GetDirectoryName(GARMETIX.Spectrum.Foxhunt.RT.Classes.Paths.LoggingFilename));
                        zipFile.AddFiles(files, false, "");
                        zipFile.Save();
                    }

                    MessageBoxCustom error = new MessageBoxCustom("The error logs were successfully saved.", "Log Files Saved");
                    error.ShowMessage(this);
                }
                catch (System.Exception ex)
                {
                    MessageBoxCustom error = new MessageBoxCustom("There was a problem while attempting to save the error logs.", "Log Files Not Saved");
                    error.ShowMessage(this);
                    Application_Logger.Error("Couldn't Get Error Logs: " + ex.Message);
                }

            }
        }

        /// <summary>
        /// Every selected live node is asked for its error logs.
        /// </summary>
        private void Menu_Help_SaveErrorLogsFromSelectedNode_Click(object sender, EventArgs e)
        {
            foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;
                if (live != null && live.Selected)
                {
                    live.RequestErrorLogs();
                }
            }
        }

		private void Menu_Help_UserManual_Click(object sender, EventArgs e)
		{
			PdfViewer pdfViewer = new PdfViewer(GARMETIX.Spectrum.Foxhunt.RT.Properties.Resources.OperationManual);
            pdfViewer.Show();
		}

		private void Menu_Help_VersionHistory_Click(object sender, EventArgs e)
		{
            bool spyMax = false;
			ChangeLogViewer changeLog = new ChangeLogViewer(Properties.Resources.ChangelogRTF, spyMax);
            changeLog.Show();
		}

		private void Menu_MapInformation_AddMapMarker_Click(object sender, EventArgs e)
		{
			ControlMap.AddCustomMarker();
		}

		private void Menu_MapInformation_ClearAllGPSRoutes_Click(object sender, EventArgs e)
		{
			ControlMap.ClearMultipleSiteGPSRoutes();
		}

		private void Menu_MapInformation_ClearAllMapMarkers_Click(object sender, EventArgs e)
		{
			ControlMap.ClearCustomMarkers();
		}

        private void Menu_MapInformation_DropDownOpening(object sender, EventArgs e)
        {
            Menu_MapInformation_MeasureDistance.Checked = ControlMap.DistanceMeasurement != null;
        }

        private void Menu_MapInformation_ExportMarker_Click(object sender, EventArgs e)
        {
            ControlMap.ExportCustomMapMarkers();
        }

		/// <summary>
		/// Each format handler checks its own item, clears the other two, and sets the format on
		/// the map and on every node's settings helper.
		/// </summary>
		private void Menu_MapInformation_GPSFormat_DDDdddd_Click(object sender, EventArgs e)
		{
			Menu_MapInformation_GPSFormat_DDDMMSSss.Checked = false;
			Menu_MapInformation_GPSFormat_DDDMMmmmm.Checked = false;
			Menu_MapInformation_GPSFormat_DDDdddd.Checked = true;
			ControlMap.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDddd;
			foreach (NodeObjectMaster node in NodeObjects)
			{
				node.SettingsHelper.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDddd;
			}
		}

		private void Menu_MapInformation_GPSFormat_DDDMMmmmm_Click(object sender, EventArgs e)
		{
			Menu_MapInformation_GPSFormat_DDDMMSSss.Checked = false;
			Menu_MapInformation_GPSFormat_DDDMMmmmm.Checked = true;
			Menu_MapInformation_GPSFormat_DDDdddd.Checked = false;
			ControlMap.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMmmm;
			foreach (NodeObjectMaster node in NodeObjects)
			{
				node.SettingsHelper.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMmmm;
			}
		}

		private void Menu_MapInformation_GPSFormat_DDDMMSSss_Click(object sender, EventArgs e)
		{
			Menu_MapInformation_GPSFormat_DDDMMSSss.Checked = true;
			Menu_MapInformation_GPSFormat_DDDMMmmmm.Checked = false;
			Menu_MapInformation_GPSFormat_DDDdddd.Checked = false;
			ControlMap.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMSSsss;
			foreach (NodeObjectMaster node in NodeObjects)
			{
				node.SettingsHelper.GPSType = GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMSSsss;
			}
		}

		/// <summary>
		/// The checks are reset from the map's actual format, so a format loaded from settings
		/// shows correctly.
		/// </summary>
		private void Menu_MapInformation_GPSFormat_DropDownOpening(object sender, EventArgs e)
		{
			Menu_MapInformation_GPSFormat_DDDMMSSss.Checked = ControlMap.GPSType == GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMSSsss;
			Menu_MapInformation_GPSFormat_DDDMMmmmm.Checked = ControlMap.GPSType == GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDMMmmm;
			Menu_MapInformation_GPSFormat_DDDdddd.Checked = ControlMap.GPSType == GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.GeoCoordinate.Format.DDDddd;
		}

        private void Menu_MapInformation_ImportMarket_Click(object sender, EventArgs e)
        {
            ControlMap.ImportCustomMapMarkers();
        }
        
        /// <summary>
        /// Turns measuring on when none is active and off otherwise. The Map Information dropdown
        /// shows the same state as a check mark.
        /// </summary>
        private void Menu_MapInformation_MeasureDistance_Click(object sender, EventArgs e)
        {
            ControlMap.ToggleMeasureDistance(ControlMap.DistanceMeasurement == null);
        }

        /// <summary>
        /// Offers only nodes that are connected, support recording, have no recording set, and are
        /// not waiting in the connection override dialog. The form is modeless and positioned after
        /// it is shown.
        /// </summary>
        private void Menu_Playback_BeginRecording_Click(object sender, EventArgs e)
        {
            RecordingSetupForm setup = new RecordingSetupForm();
            setup.User = User;
            List<int> nodesOverriden = new List<int>();

            if (Node_Connection_OverrideForm != null)
                nodesOverriden.AddRange(Node_Connection_OverrideForm.Nodes);

            foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;

                if (live != null && live.IsConnected && live.SupportsRecording && !live.RecordingSet && !nodesOverriden.Contains(live.NodeID))
                {
                    setup.AddNode(live.NodeID, live.Description);
                }

            }

            // The form reports back through two events: RefreshUserInfo asks for user details
            // again, and RecordingRequest starts recording on the chosen nodes.
            setup.RefreshUserInfo += new EventHandler(Node_Recording_RefreshUserInfo);
            setup.RecordingRequest += new RecordingSetupFormEventHandler(Node_Recording_ProcessRecordingRequest);
            setup.Show();
            FormPosition.Center(this, setup);
        }

        private void Menu_Playback_DeleteRecordedFiles_Click(object sender, EventArgs e)
        {
            Playback_MissionFiles_Delete();
        }

        /// <summary>
        /// Begin Recording needs a node free to record, and Override needs one already recording.
        /// Starting, deleting and ending playback follow the program state.
        /// </summary>
        private void Menu_Playback_DropDownOpened(object sender, EventArgs e)
        {
            bool activeRecordings = false;
            bool inactiveRecordings = false;
            List<int> nodesOverriden = new List<int>();

            if(Node_Connection_OverrideForm != null)
                nodesOverriden.AddRange(Node_Connection_OverrideForm.Nodes);

            foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;

                if (live != null)
                {
                    // A connected node with a recording set and known host details counts as
                    // recording. Any other connected node that supports recording and is not
                    // waiting in the override dialog counts as free.
                    if (live.IsConnected && live.RecordingSet && live.NodesHostDetails != null)
                        activeRecordings = true;
                    else if (live.IsConnected && live.SupportsRecording && !nodesOverriden.Contains(live.NodeID))
                        inactiveRecordings = true;
                }
            }

            Menu_Playback_BeginRecording.Enabled = inactiveRecordings;
            Menu_Playback_OverrideExistingRecordings.Enabled = activeRecordings;
            Menu_Playback_Begin.Enabled = (ProgramState == FoxhuntRTMain.ProgramStateType.Idle);
            Menu_Playback_End.Enabled = (ProgramState == FoxhuntRTMain.ProgramStateType.Playback);
            Menu_Playback_ShowPlaybackControls.Enabled = (ProgramState == FoxhuntRTMain.ProgramStateType.Playback);
            Menu_Playback_DeleteRecordedFiles.Enabled = (ProgramState == FoxhuntRTMain.ProgramStateType.Idle);
        }

        private void Menu_Playback_EndPlayback_Click(object sender, EventArgs e)
        {
            ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
        }

		private void Menu_Playback_LoadFiles_Click(object sender, EventArgs e)
		{
            Playback_Begin();
		}

        /// <summary>
        /// Only one recording-override dialog exists at a time. A second click brings the open one
        /// to the front instead of rebuilding its node list.
        /// </summary>
        private void Menu_Playback_OverrideExistingRecordings_Click(object sender, EventArgs e)
        {
            if (Node_Recording_OverrideForm == null)
            {
                Node_Recording_OverrideForm = new RecordingOverrideForm();
                Node_Recording_OverrideForm.OverrideRequest += new OverrideFormEventHandler(Node_Recording_OverrideForm_SendOverrideRequest);
                Node_Recording_OverrideForm.CloseRequest += new EventHandler(Node_Recording_OverrideForm_CloseRequest);

                foreach (NodeObjectMaster master in NodeObjects)
                {
                    NodeObjectLive live = master as NodeObjectLive;
                    // Lists every connected node that is already recording, along with who set
                    // that recording and its details.
                    if (live != null && live.IsConnected && live.RecordingSet && live.NodesHostDetails != null)
                    {
                        Node_Recording_OverrideForm.AddAffectedNode(live.NodeID, live.Description, live.NodesHostDetails.UserInfo, live.NodesHostDetails.RecordingInfo);
                    }
                }
                
                Node_Recording_OverrideForm.Show();
                FormPosition.Center(this, Node_Recording_OverrideForm);
            }
            Node_Recording_OverrideForm.BringToFront();
        }

		private void Menu_Playback_ShowPlaybackControlls_Click(object sender, EventArgs e)
		{
			// Does nothing when no playback is open.
			if (Playback_FileReader != null)
				Playback_FileReader.Showing = true;
		}

		private void Menu_SourceDetection_Clear_Click(object sender, EventArgs e)
		{
			ControlMap.ClearSourceDetection();
		}

		private void Menu_SourceDetection_ClearKnownTransmitter_Click(object sender, EventArgs e)
		{
			ControlMap.ClearKnownTransmitterSource();
		}

		/// <summary>
		/// Show All stands for 0. Each colorization handler checks only its own item and sets the
		/// map to that item's fraction, so 70% gives 0.70.
		/// </summary>
		private void Menu_SourceDetection_ColorizationPercentage_0_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = true;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = false;
			ControlMap.ColorizationPercentage = 0;
		}

		private void Menu_SourceDetection_ColorizationPercentage_50_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = true;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = false;
			ControlMap.ColorizationPercentage = 0.50;
		}

		private void Menu_SourceDetection_ColorizationPercentage_60_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = true;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = false;
			ControlMap.ColorizationPercentage = 0.60;
		}

		private void Menu_SourceDetection_ColorizationPercentage_70_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = true;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = false;
			ControlMap.ColorizationPercentage = 0.70;
		}

		private void Menu_SourceDetection_ColorizationPercentage_80_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = true;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = false;
			ControlMap.ColorizationPercentage = 0.80;
		}

		private void Menu_SourceDetection_ColorizationPercentage_90_Click(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = false;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = true;
			ControlMap.ColorizationPercentage = 0.90;
		}

		/// <summary>
		/// The comparisons are exact, so a stored value other than 0, 0.5, 0.6, 0.7, 0.8 or 0.9
		/// leaves every item unchecked.
		/// </summary>
		private void Menu_SourceDetection_ColorizationPercentage_DropDownOpening(object sender, EventArgs e)
		{
			Menu_SourceDetection_ColorizationPercentage_ShowAll.Checked = ControlMap.ColorizationPercentage == 0;
			Menu_SourceDetection_ColorizationPercentage_50.Checked = ControlMap.ColorizationPercentage == 0.50;
			Menu_SourceDetection_ColorizationPercentage_60.Checked = ControlMap.ColorizationPercentage == 0.60;
			Menu_SourceDetection_ColorizationPercentage_70.Checked = ControlMap.ColorizationPercentage == 0.70;
			Menu_SourceDetection_ColorizationPercentage_80.Checked = ControlMap.ColorizationPercentage == 0.80;
			Menu_SourceDetection_ColorizationPercentage_90.Checked = ControlMap.ColorizationPercentage == 0.90;
		}

		private void Menu_SourceDetection_DropDownOpening(object sender, EventArgs e)
		{
			// The Start item reads Stop while multisite source finding is on.
			Menu_SourceDetection_Start.Text = ControlMap.FindMultiSiteSourceOn ? "Stop" : "Start";
		}

		private void Menu_SourceDetection_IdentifyKnownTransmitter_Click(object sender, EventArgs e)
		{
			ControlMap.AddKnownTransmitterSource();
		}

		private void Menu_SourceDetection_ResetSearchArea_Click(object sender, EventArgs e)
		{
			ControlMap.ResetSourceDetection();
		}

		/// <summary>
		/// Each size handler checks its own item and sets the map's search area to that value; the
		/// menu labels show these values in km².
		/// </summary>
		private void Menu_SourceDetection_SearchAreaSize_10000_Click(object sender, EventArgs e)
		{
            Menu_SourceDetection_SearchAreaSize_1600.Checked = false;
            Menu_SourceDetection_SearchAreaSize_10000.Checked = true;
			Menu_SourceDetection_SearchAreaSize_22500.Checked = false;
            Menu_SourceDetection_SearchAreaSize_40000.Checked = false;
            ControlMap.SearchAreaSize = 10000;
		}

        private void Menu_SourceDetection_SearchAreaSize_1600_Click(object sender, EventArgs e)
        {
            Menu_SourceDetection_SearchAreaSize_1600.Checked = true;
            Menu_SourceDetection_SearchAreaSize_10000.Checked = false;
            Menu_SourceDetection_SearchAreaSize_22500.Checked = false;
            Menu_SourceDetection_SearchAreaSize_40000.Checked = false;
            ControlMap.SearchAreaSize = 1600;
        }

        private void Menu_SourceDetection_SearchAreaSize_22500_Click(object sender, EventArgs e)
        {
            Menu_SourceDetection_SearchAreaSize_1600.Checked = false;
            Menu_SourceDetection_SearchAreaSize_10000.Checked = false;
            Menu_SourceDetection_SearchAreaSize_22500.Checked = true;
            Menu_SourceDetection_SearchAreaSize_40000.Checked = false;
            ControlMap.SearchAreaSize = 22500;
        }

        private void Menu_SourceDetection_SearchAreaSize_40000_Click(object sender, EventArgs e)
        {
            Menu_SourceDetection_SearchAreaSize_1600.Checked = false;
            Menu_SourceDetection_SearchAreaSize_10000.Checked = false;
            Menu_SourceDetection_SearchAreaSize_22500.Checked = false;
            Menu_SourceDetection_SearchAreaSize_40000.Checked = true;
            ControlMap.SearchAreaSize = 40000;
        }

		/// <summary>
		/// The same exact-match rule applies: only 1600, 10000, 22500 and 40000 get a check. This
		/// replaces the designer's initial check on 1600 every time the menu opens.
		/// </summary>
		private void Menu_SourceDetection_SearchAreaSize_DropDownOpening(object sender, EventArgs e)
		{
            Menu_SourceDetection_SearchAreaSize_1600.Checked = ControlMap.SearchAreaSize == 1600;
			Menu_SourceDetection_SearchAreaSize_10000.Checked = ControlMap.SearchAreaSize == 10000;
			Menu_SourceDetection_SearchAreaSize_22500.Checked = ControlMap.SearchAreaSize == 22500;
			Menu_SourceDetection_SearchAreaSize_40000.Checked = ControlMap.SearchAreaSize == 40000;
		}

		private void Menu_SourceDetection_Start_Click(object sender, EventArgs e)
		{
			// While this is on, each plotter tick redraws the heat map.
			ControlMap.FindMultiSiteSourceOn = !ControlMap.FindMultiSiteSourceOn;
		}

		private void Menu_Updates_Check_Click(object sender, EventArgs e)
		{
            // Reports an up-to-date result as well. Nothing happens if a check is already running
            // or no internet connection was detected.
            Update_CheckServer(true, false);
		}

        /// <summary>
        /// Update All Nodes is enabled when some connected live node reports a version below the
        /// latest one announced by the server.
        /// </summary>
        private void Menu_Updates_DropDownOpening(object sender, EventArgs e)
        {
            this.Menu_Updates_CheckForUpdates.Enabled = this.ControlMap.InternetDetected;

            bool foundUpdate = false;
            foreach (NodeObjectMaster master in NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;
                if (live != null && live.IsConnected && live.Version.CompareTo(Update_LatestVersionFoxhunt) < 0)
                {
                    foundUpdate = true;
                    break;
                }
            }

            Menu_Updates_UpdateAllNodes.Enabled = foundUpdate;
        }

        private void Menu_Updates_UpdateAllNodes_Click(object sender, EventArgs e)
        {
            // After confirmation, each node whose version is below the latest announced one is
            // asked to update.
            if (DialogResult.Yes == MessageBox.Show("Updating the Foxhunt nodes may take several minutes. Are you sure you want to update the Foxhunt nodes?", "Are you sure?", MessageBoxButtons.YesNo))
            {
                foreach (NodeObjectLive live in NodeObjects)
                {
                    if (live.Version.CompareTo(Update_LatestVersionFoxhunt) < 0)
                        live.RequestUpdate();
                }
            }
        }

        /// <summary>
        /// Menu checks are refreshed from the map and the event monitor each time the menu opens.
        /// Pre-fetching needs a detected internet connection.
        /// </summary>
        private void Menu_View_DropDownOpening(object sender, EventArgs e)
        {
            Menu_View_PreFetchMaps.Enabled = ControlMap.InternetDetected;
            Menu_View_EventLogMonitor.Checked = Application_Logging_EventMonitor.Visible;
            Menu_View_SatelliteView.Checked = (ControlMap.MapAppearance == DirectionFinderMap.MapAppearanceType.SatelliteView);
            Menu_View_StreetView.Checked = (ControlMap.MapAppearance == DirectionFinderMap.MapAppearanceType.StreetView);
        }

        private void Menu_View_EventLogMonitor_Click(object sender, EventArgs e)
        {
            if (this.Application_Logging_EventMonitor.Visible)
                this.Application_Logging_EventMonitor.Hide();
            else
                this.Application_Logging_EventMonitor.Show();
        }

        private void Menu_View_PreFetchMaps_Click(object sender, EventArgs e)
        {
            this.ControlMap.PreFetchTiles();
        }

		/// <summary>
		/// Both view items use CheckOnClick, so each handler sets both checks explicitly to keep
		/// exactly one of them checked.
		/// </summary>
		private void Menu_View_SatelliteView_Click(object sender, EventArgs e)
		{
			Menu_View_SatelliteView.Checked = true;
			Menu_View_StreetView.Checked = false;
			ControlMap.MapAppearance = DirectionFinderMap.MapAppearanceType.SatelliteView;
		}

        private void Menu_View_SignalLevelIndicators_Bar_Click(object sender, EventArgs e)
        {
            // Applies only to the nodes in NodeObjects at the moment of the click.
            foreach (NodeObjectMaster obj in NodeObjects)
                obj.MapInterface.Marker.SignalType = GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.Bar;
        }

        private void Menu_View_SignalLevelIndicators_Circle_Click(object sender, EventArgs e)
        {
            foreach (NodeObjectMaster obj in NodeObjects)
                obj.MapInterface.Marker.SignalType = GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.Circle;
        }

        /// <summary>
        /// The first node's indicator type is shown as the current one; with no nodes, None is
        /// checked.
        /// </summary>
        private void Menu_View_SignalLevelIndicators_DropDownOpening(object sender, EventArgs e)
        {
            if (NodeObjects.Count == 0)
            {
                Menu_View_SignalLevelIndicators_None.Checked = true;
                Menu_View_SignalLevelIndicators_Bar.Checked = false;
                Menu_View_SignalLevelIndicators_Circle.Checked = false;
            }
            else
            {
                GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType type = NodeObjects[0].MapInterface.Marker.SignalType;

                Menu_View_SignalLevelIndicators_None.Checked = type == GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.None;
                Menu_View_SignalLevelIndicators_Bar.Checked = type == GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.Bar;
                Menu_View_SignalLevelIndicators_Circle.Checked = type == GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.Circle;
            }
        }

        private void Menu_View_SignalLevelIndicators_None_Click(object sender, EventArgs e)
        {
            foreach (NodeObjectMaster obj in NodeObjects)
                obj.MapInterface.Marker.SignalType = GARMETIX.Spectrum.DFTools.DirectionFinder.Markers.SignalLevelType.None;
        }

		private void Menu_View_StreetView_Click(object sender, EventArgs e)
		{
			Menu_View_SatelliteView.Checked = false;
			Menu_View_StreetView.Checked = true;
			ControlMap.MapAppearance = DirectionFinderMap.MapAppearanceType.StreetView;
		}

		private void Menu_View_ZoomAndCenterToNodes_Click(object sender, EventArgs e)
		{
			ControlMap.CenterMapToMultisiteMarkers();
		}

        private void Menu_View_ZoomIn_Click(object sender, EventArgs e)
        {
            ControlMap.ZoomIn();
        }

        private void Menu_View_ZoomOut_Click(object sender, EventArgs e)
        {
            ControlMap.ZoomOut();

        }

		#endregion

		#region NodeConnection

		/// <summary>
		/// Creates a live node with the next ID, wires its callbacks to this form, adds its panel
		/// and list entry, and starts the connection after msDelayBeforeConnect milliseconds. The
		/// newest grid row is then selected with its heatmap enabled. The counter moves on
		/// afterwards, and a real node added while Idle switches the state to Connected.
		/// </summary>
		private void Node_Connection_Connect(string Address, int DataPort, int AudioPort, int FtpPort, string Description, bool IsSimulation, int msDelayBeforeConnect)
		{
			Logging_Track("Connections", "Connected To Node");
			// The node gets the shared data set and map, plus callbacks for rejection, a settings
			// broadcast, the first GPS fix, row color, audio status, disconnect and reconnect.
			NodeObjectLive node = new NodeObjectLive(Node_NextNodeIdCounter, Address, DataPort, AudioPort, FtpPort, Description, Node_DataSet, ControlMap, IsSimulation) {
				LatestVersion = Update_LatestVersionFoxhunt,
				User = User,
				ConnectionRejectedAction = Node_Connection_Rejected,
				ForceAllSettingsAction = Node_Data_ForceSettingsForAllNodes,
				FirstGPSPointReceived = Node_Data_InitialGPSReceived,
				ColorChangeAction = NodeListView_ChangeRowColor,
                AudioInfoUpdate = NodeListView_UpdateAudioStatus,
				DisconnectAction = Node_Connection_Disconnect,
				ReconnectAction = Node_Connection_Reconnect
			};

			Docking_DetailedNodeView.Controls.Add(node.ViewPanel);
			NodeObjects.Add(node);
			node.ConnectToNode(msDelayBeforeConnect, this);

			// When the grid holds exactly one row, this node is marked selected directly.
			if (Node_DataGridView.Rows.Count == 1)
				node.Selected = true;

			//select last row
			foreach (DataGridViewRow row in Node_DataGridView.Rows)
			{
				if (row == Node_DataGridView.Rows[Node_DataGridView.Rows.Count - 1])
                {
					row.Selected = true;
                    // Ticking the box raises CellValueChanged, which turns on HeatmapEnabled for
                    // the node whose ID is in this row.
                    row.Cells["Heatmap Enabled"].Value = true;
                }
				else
				{
					row.Selected = false;
				}
			}

			Node_NextNodeIdCounter++;
            
			// Simulated nodes never change the state, and a connect made while already Connected,
			// Simulation or Playback leaves the state alone.
			if ((!IsSimulation) && (ProgramState == FoxhuntRTMain.ProgramStateType.Idle))
				ProgramState = FoxhuntRTMain.ProgramStateType.Connected;
		}

		private void Node_Connection_Disconnect(int NodeID, bool AlertNode)
		{
            // The two-argument overloads default to removing the node from the list.
            Node_Connection_Disconnect(NodeID, AlertNode, true);
		}

        /// <summary>
        /// Looks the node up by ID. An unknown ID passes null on, which then only runs the
        /// empty-list check and the row-selection step.
        /// </summary>
        private void Node_Connection_Disconnect(int NodeID, bool AlertNode, bool RemoveFromNodeList)
        {
            NodeObjectMaster node = null;
            foreach (NodeObjectMaster master in NodeObjects)
            {
                if (master.NodeID == NodeID)
                {
                    node = master;
                    break;
                }
            }

            Node_Connection_Disconnect(node, AlertNode, RemoveFromNodeList);
        }

		private void Node_Connection_Disconnect(NodeObjectMaster node, bool AlertNode)
		{
			Node_Connection_Disconnect(node, AlertNode, true);
		}
        
		/// <summary>
		/// When removing, the node is taken out of NodeObjects, disconnected and disposed, and a
		/// remaining row is reselected. Otherwise the node stays listed and only DisconnectFromNode
		/// runs. The override dialogs use that path for nodes they may retry.
		/// </summary>
		private void Node_Connection_Disconnect(NodeObjectMaster node, bool AlertNode, bool RemoveFromNodeList)
		{
            int rowCount = Node_DataGridView.Rows.Count;
            int rowIndex = 0;
            // rowIndex stops at the node's row, or reaches rowCount when the node is null or
            // missing from the grid.
            for (rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                if (node != null && (int)Node_DataGridView.Rows[rowIndex].Cells["Node ID"].Value == node.NodeID)
                    break;
            }

            if (RemoveFromNodeList)
            {
                if (node != null)
                {
                    if (NodeObjects.Contains(node))
                        NodeObjects.Remove(node);
                    node.DisconnectFromNode(false, AlertNode);
                    node.Dispose();
                    node = null;
                }

                // Removing the last node returns the program to Idle.
                if (NodeObjects.Count == 0)
                    ProgramState = FoxhuntRTMain.ProgramStateType.Idle;

                // Picks the row to select afterwards: row 0 unless the removed node was on row 0,
                // otherwise row 1 when more than one row remains, otherwise none. Removing from
                // row 2 of 3 selects row 0; removing from row 0 of 3 selects row 1.
                int rowToSelect = -1;
                if (rowIndex >= 1)
                    rowToSelect = 0;
                else if (Node_DataGridView.Rows.Count > 1)
                    rowToSelect = 1;
                else
                    return;
                

                Node_DataGridView.Rows[rowToSelect].Selected = true;
            }
            else
            {
                if (node != null)
                    node.DisconnectFromNode(true, AlertNode);
            }
            
		}

		/// <summary>
		/// Node IDs are copied out of the table before any disconnect runs, so the loop doesn't
		/// enumerate rows while nodes are being removed. With no data set yet, nothing happens.
		/// </summary>
		private void Node_Connection_DisconnectAll(bool AlertNodes)
		{
			List<int> nodes = new List<int>();
			if (Node_DataSet != null)
			{
				foreach (DataRow row in Node_DataSet.Node.Rows)
				{
					nodes.Add((int)row["Node ID"]);
				}
			}

			foreach (int node in nodes)
			{
                Node_Connection_Disconnect(node, AlertNodes, true);
			}
		}

		/// <summary>
		/// The nodes in the request are disconnected but kept in the list. The dialog is then
		/// closed and dropped, so the next rejection opens a new one.
		/// </summary>
		private void Node_Connection_OverrideForm_CloseRequest(OverrideFormEventArgs e)
		{
			try
			{
				foreach (int nodeid in e.Nodes)
				Node_Connection_Disconnect(nodeid, true, false);

				Node_Connection_OverrideForm.Close();
				Node_Connection_OverrideForm = null;
			}
			catch { }
		}

		/// <summary>
		/// For each node in the request, the matching live node is sent the entered user's PIN
		/// details and then reconnected with the 5 s delay.
		/// </summary>
		private void Node_Connection_OverrideForm_SendOverrideRequest(OverrideFormEventArgs e)
		{
            foreach (int nodeid in e.Nodes)
			{
				foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
				{
					NodeObjectLive live = master as NodeObjectLive;
					if (live != null && live.NodeID == nodeid)
					{
						live.SendSecurityPinInformation(e.User);
                        Node_Connection_Reconnect(live, false);
						// Reconnect has just replaced this node in NodeObjects. Breaking at once
						// keeps the enumerator from advancing after the change, which List would
						// reject.
						break;
					}
				}
			}
		}

		/// <summary>
		/// The nodes that timed out are disconnected but stay in the list.
		/// </summary>
		private void Node_Connection_OverrideForm_TimeOutRequest(OverrideFormEventArgs e)
		{
			foreach (int nodeid in e.Nodes)
				Node_Connection_Disconnect(nodeid, true, false);
		}

		/// <summary>
		/// Copies the address, ports and description first, because the disconnect disposes the
		/// node. The replacement waits 5000 ms, gets a new ID from the counter, and always connects
		/// as a live, non-simulated node.
		/// </summary>
		private void Node_Connection_Reconnect(NodeObjectMaster node, bool AlertNode)
        {
			string address = node.Address;
			int dataPort = node.DataPort;
			int audioPort = node.AudioPort;
			int ftpPort = node.FtpPort;
			string description = node.Description;
			Node_Connection_Disconnect(node, AlertNode, true);
			Node_Connection_Connect(address, dataPort, audioPort, ftpPort, description, false, 5000);
		}

		/// <summary>
		/// Runs on the UI thread through Invoke. The first rejection creates the dialog and wires
		/// its three events; later rejections add their node to it, each with its own timeout. The
		/// dialog is shown and centered only when not already visible, and brought to the front
		/// every time.
		/// </summary>
		private void Node_Connection_Rejected(NodeObjectLive nol, NetConnectionHostDetails details)
		{
			this.Invoke(new MethodInvoker(() =>
			{
				if (Node_Connection_OverrideForm == null)
				{
					Node_Connection_OverrideForm = new UserOverrideForm();
					Node_Connection_OverrideForm.ConnectRequest += new OverrideFormEventHandler(Node_Connection_OverrideForm_SendOverrideRequest);
					Node_Connection_OverrideForm.TimeOutRequest += new OverrideFormEventHandler(Node_Connection_OverrideForm_TimeOutRequest);
					Node_Connection_OverrideForm.CloseRequest += new OverrideFormEventHandler(Node_Connection_OverrideForm_CloseRequest);
				}				

				Node_Connection_OverrideForm.AddAffectedNode(nol.NodeID, nol.Description, details.UserInfo, details.TimeOutinMS);
				if (!Node_Connection_OverrideForm.Visible)
				{
					Node_Connection_OverrideForm.Show();
					FormPosition.Center(this, Node_Connection_OverrideForm);
				}
                Node_Connection_OverrideForm.BringToFront();
			}));
		}

		#endregion

		#region NodeData
		/// <summary>
		/// Applies the sender's settings container to every other node; the sending node, held in
		/// sc.Node, is skipped.
		/// </summary>
		private void Node_Data_ForceSettingsForAllNodes(SettingsContainer sc)
		{
			foreach (NodeObjectLive controlled in NodeObjects)
			{
				if (controlled != sc.Node)
				{
					controlled.SetSettingsForNode(sc);
				}
			}
		}

		/// <summary>
		/// Runs the map changes on the UI thread through the map's Invoke. The map recenters on the
		/// fix only while CenterMap is set. The search area is reset on the first such fix only,
		/// because its flag is cleared here.
		/// </summary>
		private void Node_Data_InitialGPSReceived(Double Lat, Double Lon)
		{
			if (Initial_GPSFromNode_CenterMap)
			{
				ControlMap.Invoke(new MethodInvoker(() =>
				{
					ControlMap.MapPosition = new GMap.NET.PointLatLng(Lat, Lon);
					if (Initial_GPSFromNode_ResetSearchArea)
					{
						Initial_GPSFromNode_ResetSearchArea = false;
						ControlMap.ResetSourceDetection();
					}
				}));
			}
		}

		#endregion

		#region NodeRecording

		/// <summary>
		/// Closes the dialog and drops the reference, so the next Override click builds a new one.
		/// </summary>
		private void Node_Recording_OverrideForm_CloseRequest(object sender, EventArgs e)
		{
			Node_Recording_OverrideForm.Close();
			Node_Recording_OverrideForm = null;
		}

        /// <summary>
        /// The recording override is sent to each live node named in the request. Unlike the
        /// connection override, no reconnect follows.
        /// </summary>
        private void Node_Recording_OverrideForm_SendOverrideRequest(OverrideFormEventArgs e)
        {
            foreach (int nodeid in e.Nodes)
            {
                foreach (NodeObjectMaster master in FoxhuntRTMain.NodeObjects)
                {
                    NodeObjectLive live = master as NodeObjectLive;
                    if (live != null && live.NodeID == nodeid)
                    {
                        live.SendRecordingOverrideRequest(e.User);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the recording settings to each chosen live node and writes a mission file
        /// describing the recording. The file holds the user, the recording info, and each node's
        /// description, address and FTP port.
        /// </summary>
        private void Node_Recording_ProcessRecordingRequest(RecordingSetupFormEventArgs e)
        {
            RecordingFileInfo fileInfo = new RecordingFileInfo { RecordingInfo = e.RecordingInfo, UserInfo = User };

            // A duration equal to the DVRStorage.InDVRMode value marks DVR mode; any other
            // duration is logged as a scheduled recording.
            if (fileInfo.RecordingInfo.Duration == Core.Playback.Interface.MultiSite.DVRStorage.InDVRMode)
                Logging_Track("Data", "Began DVR Recording");
            else
                Logging_Track("Data", "Began Scheduled Recording");

            foreach (NodeObjectMaster master in NodeObjects)
            {
                NodeObjectLive live = master as NodeObjectLive;
                if (live != null && e.Nodes.Contains(live.NodeID))
                {
                    NodeDetail details = new NodeDetail();
                    details.Description = live.Description;
                    details.Address = live.Address;
                    details.Port = live.FtpPort;
                    fileInfo.NodeDetails.Add(details);
                    live.SendRecordingInformation(e.RecordingInfo);
                }
            }

            // DirectoryName is joined to the file name by plain concatenation, so it has to end
            // with a path separator. An existing MissionData.frt is overwritten.
            Directory.CreateDirectory(e.RecordingInfo.DirectoryName);
            using (FileStream file = System.IO.File.Create(e.RecordingInfo.DirectoryName + "MissionData.frt"))
            {
                ProtoBuf.Serializer.Serialize(file, fileInfo);
            }
        }

        /// <summary>
        /// Shows the user form with ConnectedToNodes true, so confirmed changes are also pushed to
        /// live nodes. It then passes the current User back to the setup form even if the form was
        /// cancelled.
        /// </summary>
        private void Node_Recording_RefreshUserInfo(object sender, EventArgs e)
        {
            this.UserInformation_RequestForm(true);
            ((RecordingSetupForm)sender).User = User;
        }

		#endregion

		#region NodeList
        private void NodeDataView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The column check lets this run while the grid has no columns, e.g. during a rebuild.
            if (Node_DataGridView.Columns.Contains("Heatmap Enabled"))
            {
                if (e.ColumnIndex == Node_DataGridView.Columns["Heatmap Enabled"].Index)
                {
                    // The value is cast to bool directly. The checkbox column has no null state,
                    // and its edits are committed at once by CurrentCellDirtyStateChanged.
                    bool heatMapStatus = (bool)Node_DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    int nodeId = (int)Node_DataGridView.Rows[e.RowIndex].Cells["Node ID"].Value;

                    try
                    {
                        foreach (NodeObjectMaster master in NodeObjects)
                        {
                            if (master.NodeID == nodeId)
                            {
                                master.HeatmapEnabled = heatMapStatus;
                            }
                        }
                    }
                    catch
                    { }
                }
            }
        }

		/// <summary>
		/// Empties and disposes the data set, then unbinds the grid and removes all its columns,
		/// including the ones added by hand.
		/// </summary>
		private void NodeDataView_ClearDataSet()
		{
			Node_DataSet.Node.Clear();
			Node_DataSet.Dispose();
			Node_DataGridView.DataSource = null;
            Node_DataGridView.DataMember = null;
			Node_DataGridView.Columns.Clear();
			Node_DataGridView.Refresh();
		}

        /// <summary>
        /// Builds a fresh Node table bound to the grid, replacing any earlier one. It hides the
        /// text status columns and shows LED image columns in their places, adds the audio and
        /// heatmap columns, and freezes the identifying columns on the left.
        /// </summary>
        private void NodeDataView_CreateDataSet()
		{
			if (Node_DataSet != null)
				NodeDataView_ClearDataSet();

			String TempFileName = PathCreator.GetTempFileName("xml");
			Node_DataSet = new Classes.NodeDataSet();
			// The empty set is written to a temp XML file, the embedded schema is read into it,
			// and the file is read back into the same set before the grid is bound.
			Node_DataSet.WriteXml(TempFileName);

			Node_DataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("GARMETIX.Spectrum.Foxhunt.RT.NodeSchema.xsd"));
			using (FileStream stream = new FileStream(TempFileName, FileMode.Open)) Node_DataSet.ReadXml(stream);
			Node_DataSet.Locale = CultureInfo.CurrentUICulture;

			Node_DataGridView.AutoGenerateColumns = true;
			Node_DataGridView.DataSource = Node_DataSet;
			Node_DataGridView.DataMember = "Node";
			// .NET's grid raises DataBindingComplete for every changed row, Mono's only on a full bind: the LEDs follow the rows.
			Node_DataSet.Node.RowChanged += (s, e) => Node_DataGridView.BeginInvoke(new MethodInvoker(() => NodeDataView_DataBindingComplete(Node_DataGridView, null)));

            // The text status columns stay in the table but are hidden. The image columns added
            // below take their display positions and show one LED each.
            Node_DataGridView.Columns["Node ID"].Width = 65;
			Node_DataGridView.Columns["DataPort"].Width = 65;

			Node_DataGridView.Columns["Connection Status"].Visible = false;
			Node_DataGridView.Columns["AudioPort"].Visible = false;
			Node_DataGridView.Columns["FtpPort"].Visible = false;

			Node_DataGridView.Columns["SpecAn Status"].Visible = false;
			Node_DataGridView.Columns["DF Status"].Visible = false;
			Node_DataGridView.Columns["RX Status"].Visible = false;
			Node_DataGridView.Columns["DMM Status"].Visible = false;
			Node_DataGridView.Columns["GPS Status"].Visible = false;

			Node_DataGridView.Columns["SpecAn Type"].HeaderText = "Type";
			Node_DataGridView.Columns["DF Type"].HeaderText = "Type";
			Node_DataGridView.Columns["GPS Type"].HeaderText = "Type";
			Node_DataGridView.Columns["RX Type"].HeaderText = "Type";
			Node_DataGridView.Columns["DMM Type"].HeaderText = "Type";


			// Duration is placed directly after Description.
			Node_DataGridView.Columns["Duration"].DisplayIndex = Node_DataGridView.Columns["Description"].DisplayIndex + 1;

			// Address moves to the slot of the hidden Connection Status column, and DataPort to
			// Address's new slot, so the two end up next to each other.
			Node_DataGridView.Columns["Address"].DisplayIndex = Node_DataGridView.Columns["Connection Status"].DisplayIndex;
			Node_DataGridView.Columns["DataPort"].DisplayIndex = Node_DataGridView.Columns["Address"].DisplayIndex;


			// Every bound column is read-only. Only the Heatmap Enabled checkbox added below can
			// be edited.
			foreach (DataGridViewColumn column in Node_DataGridView.Columns)
				column.ReadOnly = true;

			// Audio goes after Duration and the heatmap box after Audio. Both are frozen with Node
			// ID, Description and Duration, so they stay visible when the grid scrolls sideways.
			DataGridViewTextBoxColumn colAudio = new DataGridViewTextBoxColumn { 
				HeaderText = "Audio (Delay)",
				Name = "Audio",
				ReadOnly = true, 
				DisplayIndex = Node_DataGridView.Columns["Duration"].DisplayIndex + 1
			};
			Node_DataGridView.Columns.Add(colAudio);

            DataGridViewCheckBoxColumn colHeatMapEnabled = new DataGridViewCheckBoxColumn(false) { 
                HeaderText = "Heatmap Enabled",
                Name = "Heatmap Enabled",
                ReadOnly = false,
                DisplayIndex = Node_DataGridView.Columns["Audio"].DisplayIndex + 1
            };
            Node_DataGridView.Columns.Add(colHeatMapEnabled);

			// Each image column takes the display slot of its text column. Its LED and tooltip are
			// filled in by NodeDataView_DataBindingComplete.
			DataGridViewImageColumn colConn = new DataGridViewImageColumn(false) { 
				HeaderText = "Status",
				Name = "Connection",
				ReadOnly = true, 
				DisplayIndex = Node_DataGridView.Columns["Connection Status"].DisplayIndex,
				Width = 50
			};
			Node_DataGridView.Columns.Add(colConn);

			DataGridViewImageColumn colSpecAn = new DataGridViewImageColumn(false) { 
				HeaderText = "SA",
				Name = "SpecAn",
				ReadOnly = true,
				DisplayIndex = Node_DataGridView.Columns["SpecAn Type"].DisplayIndex,
				Width = 30
			};
			Node_DataGridView.Columns.Add(colSpecAn);

			DataGridViewImageColumn colDF = new DataGridViewImageColumn(false) {
				HeaderText = "DF", 
				Name = "DF",
				ReadOnly = true, 
				DisplayIndex = Node_DataGridView.Columns["DF Type"].DisplayIndex,
				Width = 30
			};
			Node_DataGridView.Columns.Add(colDF);

			DataGridViewImageColumn colRX = new DataGridViewImageColumn(false) {
				HeaderText = "RX",
				Name = "RX",
				ReadOnly = true, 
				DisplayIndex = Node_DataGridView.Columns["RX Type"].DisplayIndex,
				Width = 30
			};
			Node_DataGridView.Columns.Add(colRX);

			DataGridViewImageColumn colDMM = new DataGridViewImageColumn(false) {
				HeaderText = "DMM",
				Name = "DMM",
				ReadOnly = true, 
				DisplayIndex = Node_DataGridView.Columns["DMM Type"].DisplayIndex,
				Width = 34
			};
			Node_DataGridView.Columns.Add(colDMM);

			DataGridViewImageColumn colGPS = new DataGridViewImageColumn(false) {
				HeaderText = "GPS", 
				Name = "GPS",
				ReadOnly = true,
				DisplayIndex = Node_DataGridView.Columns["GPS Type"].DisplayIndex,
				Width = 30
			};
			Node_DataGridView.Columns.Add(colGPS);

			// The unnamed column shows whether the node's software is current and sits where
			// Software Version is displayed.
			DataGridViewImageColumn colVersion = new DataGridViewImageColumn(false) {
				HeaderText = "", 
				Name = "Latest", 
				ReadOnly = true,
				DisplayIndex = Node_DataGridView.Columns["Software Version"].DisplayIndex,
				Width = 30
			};
			Node_DataGridView.Columns.Add(colVersion);

			Node_DataGridView.Columns["Node ID"].Frozen = true;
			Node_DataGridView.Columns["Description"].Frozen = true;
			Node_DataGridView.Columns["Duration"].Frozen = true;
			colAudio.Frozen = true;
			colHeatMapEnabled.Frozen = true;

			// Dividers of 2 px close the heatmap group, the endpoint status and each device's type
			// column.
			colHeatMapEnabled.DividerWidth = 2;
			Node_DataGridView.Columns["Endpoint Status"].DividerWidth = 2;
			Node_DataGridView.Columns["SpecAn Type"].DividerWidth = 2;
			Node_DataGridView.Columns["DF Type"].DividerWidth = 2;
			Node_DataGridView.Columns["RX Type"].DividerWidth = 2;
			Node_DataGridView.Columns["DMM Type"].DividerWidth = 2;
			Node_DataGridView.Columns["GPS Type"].DividerWidth = 2;

			foreach (DataGridViewColumn column in Node_DataGridView.Columns)
			{
				column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Sorting is turned off. The row-selection logic after a disconnect picks rows by
                // position and assumes insertion order.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
			}

            // Selection colors are set equal to the normal colors, so the selected row is marked
            // by the bold font from NodeDataView_SelectionChanged rather than a highlight.
            Node_DataGridView.DefaultCellStyle.SelectionBackColor = Node_DataGridView.DefaultCellStyle.BackColor;
            Node_DataGridView.DefaultCellStyle.SelectionForeColor = Node_DataGridView.DefaultCellStyle.ForeColor;

			if (Node_DataGridView.Rows.Count > 0)
			{
				Node_DataGridView.Rows[0].Selected = true;
			}
		}

        private void NodeDataView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits at once, so a checkbox click reaches CellValueChanged straight away instead
            // of when the cell loses focus.
            if (Node_DataGridView.IsCurrentCellDirty)
            {
                Node_DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Refreshes every row's LEDs and tooltips from the text status columns. The column checks
        /// let it run before the image columns exist. Any exception, such as a status cell with no
        /// value yet, ends the pass silently.
        /// </summary>
        private void NodeDataView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                bool connectionExists = Node_DataGridView.Columns.Contains("Connection");
                bool specAnExists = Node_DataGridView.Columns.Contains("SpecAn");
                bool dfExists = Node_DataGridView.Columns.Contains("DF");
                bool rxExists = Node_DataGridView.Columns.Contains("RX");
                bool dmmExists = Node_DataGridView.Columns.Contains("DMM");
                bool gpsExists = Node_DataGridView.Columns.Contains("GPS");
                bool latestVersionExists = Node_DataGridView.Columns.Contains("Latest");
                bool versionExists = Node_DataGridView.Columns.Contains("Software Version");

                foreach (DataGridViewRow row in Node_DataGridView.Rows)
                {
                    if (connectionExists)
                    {
                        row.Cells["Connection"].ToolTipText = row.Cells["Connection Status"].Value.ToString();
                        row.Cells["Connection"].Value = NodeListView_GetStatusImage(row.Cells["Connection"].ToolTipText);
                    }

                    if (specAnExists)
                    {
                        row.Cells["SpecAn"].ToolTipText = row.Cells["SpecAn Status"].Value.ToString();
                        row.Cells["SpecAn"].Value = NodeListView_GetStatusImage(row.Cells["SpecAn"].ToolTipText);
                    }

                    if (dfExists)
                    {
                        row.Cells["DF"].ToolTipText = row.Cells["DF Status"].Value.ToString();
                        row.Cells["DF"].Value = NodeListView_GetStatusImage(row.Cells["DF"].ToolTipText);
                    }

                    if (rxExists)
                    {
                        row.Cells["RX"].ToolTipText = row.Cells["RX Status"].Value.ToString();
                        row.Cells["RX"].Value = NodeListView_GetStatusImage(row.Cells["RX"].ToolTipText);
                    }

                    if (dmmExists)
                    {
                        row.Cells["DMM"].ToolTipText = row.Cells["DMM Status"].Value.ToString();
                        row.Cells["DMM"].Value = NodeListView_GetStatusImage(row.Cells["DMM"].ToolTipText);
                    }

                    if (gpsExists)
                    {
                        row.Cells["GPS"].ToolTipText = row.Cells["GPS Status"].Value.ToString();
                        row.Cells["GPS"].Value = NodeListView_GetStatusImage(row.Cells["GPS"].ToolTipText);
                    }

                    if (latestVersionExists && versionExists)
                    {
                        string nodeVersion = row.Cells["Software Version"].Value.ToString();
                        // N/A shows a gray LED, and any version containing Sim is treated as
                        // current.
                        if (nodeVersion == "N/A")
                        {
                            row.Cells["Latest"].ToolTipText = nodeVersion;
                            row.Cells["Latest"].Value = NodeListView_GetStatusImage("N/A");
                        }
                        else if (nodeVersion.Contains("Sim"))
                        {
                            row.Cells["Latest"].ToolTipText = nodeVersion;
                            row.Cells["Latest"].Value = NodeListView_GetStatusImage("Good");
                        }
                        else
                        {
                            Version temp;
                            bool needsUpdate = true;

                            // An unparsable version counts as needing an update. With a latest
                            // version of 2.5, "2.4.1" needs an update, "2.5" is up to date, and
                            // "2" also needs one, because a single number does not parse.
                            if (Version.TryParse(row.Cells["Software Version"].Value.ToString(), out temp))
                                needsUpdate = (temp.CompareTo(Update_LatestVersionFoxhunt) < 0);

                            row.Cells["Latest"].ToolTipText = (needsUpdate ? "Needs Update" : "Up To Date");
                            row.Cells["Latest"].Value = NodeListView_GetStatusImage(row.Cells["Latest"].ToolTipText);
                        }
                    }

                }
            }
            catch
            { }
        }

        private void NodeDataView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only logs the error; the grid's own error dialog is not shown.
            Application_Logger.Warn("DataGridView Error", e.Exception);
        }

		private void NodeDataView_SelectionChanged(object sender, EventArgs e)
		{
			// Gets the last selected row; with MultiSelect off there is at most one. The result is
			// -1 when nothing is selected.
			int rowIndex = Node_DataGridView.Rows.GetLastRow(DataGridViewElementStates.Selected);
			if (rowIndex != -1)
			{
				try
				{
					// Inside the try: Mono raises this while a removed row is still listed, its ID already null.
					int NodeId = (int)Node_DataGridView.Rows[rowIndex].Cells["Node ID"].Value;
                    foreach (NodeObjectMaster master in NodeObjects)
                    {
                       // Only the node with this ID is marked Selected. The Help menu and the
                       // error-log request read this flag.
                       master.Selected = master.NodeID == NodeId;
                    }
                    foreach (DataGridViewRow row in Node_DataGridView.Rows)
                    {
                        if ((int)row.Cells["Node ID"].Value == NodeId)
                        {
                            // Not disposed: the row style keeps the font (a disposed one fails when the row is measured).
                            Font boldFont = new System.Drawing.Font(Node_DataGridView.DefaultCellStyle.Font.FontFamily,
                                Node_DataGridView.DefaultCellStyle.Font.Size, FontStyle.Bold);
                            {
                                row.DefaultCellStyle.Font = boldFont;
                                row.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                            }
                        }
                        else
                        {
                            // Every other row goes back to the grid's default font and text color.
                            row.DefaultCellStyle.Font = Node_DataGridView.DefaultCellStyle.Font;
                            row.DefaultCellStyle.ForeColor = Node_DataGridView.DefaultCellStyle.ForeColor;
                        }
                    }

                    Node_DataGridView.Refresh();
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Both the normal and the selection background take the node's LOBColor, so the color
		/// stays when the row is selected.
		/// </summary>
		private void NodeListView_ChangeRowColor(NodeObjectMaster Node)
		{
			DataGridViewRow row = NodeListView_GetRow(Node.NodeID);
			if (row != null)
			{
				row.DefaultCellStyle.BackColor = Node.LOBColor;
				row.DefaultCellStyle.SelectionBackColor = Node.LOBColor;
			}
		}

		/// <summary>
		/// Needs the columns built by NodeDataView_CreateDataSet; called from the ProgramState
		/// setter, which can run before them (an update dialog answered while the splash screen closes).
		/// </summary>
		private void NodeListView_ColumnsVisible(bool value)
		{
			if (Node_DataSet == null)
				return;
			Node_DataGridView.Columns["Duration"].Visible = value;
			Node_DataGridView.Columns["Connection"].Visible = value;
			Node_DataGridView.Columns["Connection Status"].Visible = value;
			Node_DataGridView.Columns["Endpoint Status"].Visible = value;
			Node_DataGridView.Columns["SpecAn"].Visible = value;
			Node_DataGridView.Columns["SpecAn Type"].Visible = value;
			Node_DataGridView.Columns["DF"].Visible = value;
			Node_DataGridView.Columns["DF Type"].Visible = value;
			Node_DataGridView.Columns["RX"].Visible = value;
			Node_DataGridView.Columns["RX Type"].Visible = value;
			Node_DataGridView.Columns["DMM"].Visible = value;
			Node_DataGridView.Columns["DMM Type"].Visible = value;
			Node_DataGridView.Columns["GPS"].Visible = value;
			Node_DataGridView.Columns["GPS Type"].Visible = value;
			Node_DataGridView.Columns["Latest"].Visible = value;
			Node_DataGridView.Columns["Software Version"].Visible = value;
		}

		/// <summary>
		/// Searches the rows in order by their Node ID cell and returns null when none matches.
		/// </summary>
		private DataGridViewRow NodeListView_GetRow(int NodeID)
		{
			foreach (DataGridViewRow row in Node_DataGridView.Rows)
			{
				if ((int)row.Cells["Node ID"].Value == NodeID)
				{
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// Maps status text to an LED. Connected, Good and Up To Date give green; N/A gives gray;
		/// the three waiting states give blue. A bad handshake, Timing Out and Needs Update give
		/// yellow, and any other text, including unknown text, gives red.
		/// </summary>
		private Bitmap NodeListView_GetStatusImage(string status)
		{
			Bitmap image = null;

			switch (status)
			{
				case "Up To Date":
				case "Connected":
				case "Good":
					image = Properties.Resources.LEDGreen2;
					break;
				case "N/A":
					image = Properties.Resources.LEDGray;
					break;
				case "Connecting...":
				case "Waiting...":
				case "Attempting...":
					image = Properties.Resources.LEDBlue;
					break;
				case "Connected: Bad Handshake":
				case "Timing Out":
                case "Needs Update":
					image = Properties.Resources.LEDYellow;
					break;
				default:
					image = Properties.Resources.LEDRed;
					break;
			}

			return image;
		}

        /// <summary>
        /// During playback, the cell shows only a note and the recorded audio for this node is
        /// switched on or off. Otherwise a reset shows Resetting, and active audio shows the delay:
        /// 1.234 s is displayed as a note followed by (1.23 s).
        /// </summary>
        private void NodeListView_UpdateAudioStatus(int NodeID, Boolean audioState, Boolean audioReset, Double AudioDelay)
		{
			DataGridViewRow row = NodeListView_GetRow(NodeID);
			if (row != null)
            {
                if (ProgramState == FoxhuntRTMain.ProgramStateType.Playback)
                {
                    row.Cells["Audio"].Value = (audioState ? "♫" : "");

                    if (Playback_FileReader != null)
                    {
                        // Collects every file ID mapped to this node. With {3:B, 4:B}, node B
                        // toggles sources 3 and 4 together.
                        IEnumerable<int> outputIds = Playback_Associations.Where(pair => pair.Value == NodeID).Select(pair => pair.Key);
                        Playback_FileReader.ToggleAudioSource(outputIds.ToList<int>(), audioState);
                    }
                }
                else
                {
                    if (audioReset)
                    {
                        row.Cells["Audio"].Value = "Resetting";
                        return;
                    }
				
                    row.Cells["Audio"].Value = (audioState ? "♫" + " (" + AudioDelay.ToString("0.00") + " s)" : "");
                }
			}
		}

		#endregion

		#region Playback


		/// <summary>
		/// Asks for a saved mission file and reads it. A range dialog then decides between
		/// replaying a chosen time span and only downloading the full recording; a file that fails
		/// to deserialize shows an error and stops.
		/// </summary>
		private void Playback_Begin()
		{
			OpenFileDialog open = new OpenFileDialog { 
				Title = "Open Foxhunt RT Saved File", 
				InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Saved Foxhunt RT Data\\",
				AddExtension = true, 
				DefaultExt = "*.frt", 
				Filter = "Foxhunt RT Data | *.frt",
				CheckFileExists = true
			};

            if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RecordingFileInfo rfi;
                try
                {
                    using (FileStream file = System.IO.File.OpenRead(open.FileName))
                    {
                        rfi = ProtoBuf.Serializer.Deserialize<RecordingFileInfo>(file);
                    }
                }
                catch
                {
                    MessageBox.Show("The file was in an improper format and could not be opened.", "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                M_FileRetrieverDataRangeSelector selector = new M_FileRetrieverDataRangeSelector(rfi.UserInfo, rfi.RecordingInfo);
                // The range dialog is placed against the right edge of the map and 58 px below the
                // top of the form, in screen coordinates built from the form and map locations.
                selector.Location = new System.Drawing.Point(this.Location.X + this.ControlMap.Location.X + this.ControlMap.Width - selector.Width + 7, this.Location.Y + this.ControlMap.Location.Y + 58);
                DialogResult dialogresult = selector.ShowDialog();
                // OK replays the chosen span with messages. Yes downloads the whole recorded range
                // without replaying it. Any other result does nothing.
                if (dialogresult == System.Windows.Forms.DialogResult.OK)
                    this.Playback_FileReader_Open(Path.GetDirectoryName(open.FileName) + "\\", rfi, selector.Start, selector.End, true, false);
                else if (dialogresult == System.Windows.Forms.DialogResult.Yes)
                    this.Playback_FileReader_Open(Path.GetDirectoryName(open.FileName) + "\\", rfi, selector.StartTotal, selector.EndTotal, false, true);
            }
		}
        
        /// <summary>
        /// Closes the playback reader and drops it. With no reader open, nothing happens.
        /// </summary>
        private void Playback_End()
        {
            if (Playback_FileReader != null)
            {
                Playback_FileReader.Close();
                Playback_FileReader = null;
            }
        }

        /// <summary>
        /// Goes Idle first, which closes the current reader and removes every node. It then clears
        /// each node's file-name list and opens the same recording again for the new time span,
        /// without messages or download.
        /// </summary>
        private void Playback_FileLoader_ReloadRequested(M_PlaybackControllerReloadEventArgs e)
        {
            ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
            foreach (NodeDetail d in e.RFI.NodeDetails)
            {
                d.FilenamesDB.Clear();
            }
            Playback_FileReader_Open(e.BasePath, e.RFI, e.StartTime, e.EndTime, false, false);
        }

        /// <summary>
        /// Each audio source index is looked up as a file ID. The node ID found is used as an index
        /// into NodeObjects, checked against its count, and that playback node is told its audio is
        /// available. Sources reported as false are left alone.
        /// </summary>
        private void Playback_FileReader_AudioSourcesReady(GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio.AudioControllerEventArgs e)
        {
            for (int sourceIndex = 0; sourceIndex < e.AvailableAudioSources.Count; sourceIndex++)
            {
                int nodeIndex;
                if (Playback_Associations.TryGetValue(sourceIndex, out nodeIndex) && nodeIndex < NodeObjects.Count && e.AvailableAudioSources[sourceIndex])
                    (NodeObjects[nodeIndex] as GARMETIX.Spectrum.Foxhunt.RT.Classes.NodeObjectPlayback).AudioAvailable(true);
            }
        }
        
        private void Playback_FileReader_ClearMap(GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventArgs e)
        {
        }

        private void Playback_FileReader_DataClear(GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventArgs e)
        {
            int nodeIndex, activeFileId;
            // Acts only when the file is mapped, is still the active file for its node, and the
            // node ID is within the bounds of NodeObjects, where it is used as the list index.
            if (Playback_Associations.TryGetValue(e.FileID, out nodeIndex) && Playback_ActiveNodes.TryGetValue(nodeIndex, out activeFileId) && activeFileId == e.FileID && nodeIndex < NodeObjects.Count)
            {
                NodeObjectPlayback playback = NodeObjects[nodeIndex] as NodeObjectPlayback;
                if (playback != null)
                    playback.DataClearEvent(e);
            }
        }
        
        /// <summary>
        /// Records e.FileID as the node's active file, replacing any earlier one. The data then
        /// goes to the playback node whose position in NodeObjects equals the stored node ID.
        /// </summary>
        private void Playback_FileReader_DataReady(GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventArgs e)
        {
            int nodeIndex;
            if (Playback_Associations.TryGetValue(e.FileID, out nodeIndex))
            {
                int activeFileId;
                if (Playback_ActiveNodes.TryGetValue(nodeIndex, out activeFileId))
                {
                    if (activeFileId != e.FileID)
                    {
                        // Remove followed by Add replaces the entry. Remove on a missing key just
                        // returns false.
                        Playback_ActiveNodes.Remove(nodeIndex);
                        Playback_ActiveNodes.Add(nodeIndex, e.FileID);
                    }
                }
                else
                {
                    Playback_ActiveNodes.Remove(nodeIndex);
                    Playback_ActiveNodes.Add(nodeIndex, e.FileID);
                }
                if (nodeIndex < NodeObjects.Count)
                {
                    NodeObjectPlayback playback = NodeObjects[nodeIndex] as NodeObjectPlayback;
                    if (playback != null)
                        playback.DataReadyEvent(e);
                }
            }
        }

        private void Playback_FileReader_DateTimeOutsideFileBounds(GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventArgs e)
        {
            int nodeIndex, activeFileId;
            // Under the same checks as DataClear, a time outside this file's bounds clears all
            // data shown for its node.
            if (Playback_Associations.TryGetValue(e.FileID, out nodeIndex) && Playback_ActiveNodes.TryGetValue(nodeIndex, out activeFileId) && activeFileId == e.FileID && nodeIndex < NodeObjects.Count)
            {
                NodeObjectPlayback playback = NodeObjects[nodeIndex] as NodeObjectPlayback;
                if (playback != null)
                    playback.ClearAllData();
            }
        }

        /// <summary>
        /// Creates a playback node for one recorded site, using the recorded port for all three
        /// port slots, and lists it. Each of its recorded file names gets the next file ID. The
        /// newest row is then selected with its heatmap on, and the state is set to Playback, which
        /// reruns that state's actions for every node added.
        /// </summary>
        private void Playback_FileReader_NewNodeAdded(M_PlaybackControllerEventArgs e)
        {
            NodeObjectPlayback possibleNewNode = new NodeObjectPlayback(e.NodeID, e.Address, e.Port, e.Port, e.Port, e.Description, Node_DataSet, ControlMap)
            {
                ColorChangeAction = NodeListView_ChangeRowColor
            };
            possibleNewNode.AudioInfoUpdate += new Action<int, bool, bool, double>(this.NodeListView_UpdateAudioStatus);
            Docking_DetailedNodeView.Controls.Add(possibleNewNode.ViewPanel);
            NodeObjects.Add(possibleNewNode);

            // One file ID per recorded file name, numbered on from the previous node's last ID.
            foreach (string s in e.Details.FilenamesDB)
                Playback_Associations.Add(Playback_AssociationsFileID++, e.NodeID);

            if (Node_DataGridView.Rows.Count == 1)
                possibleNewNode.Selected = true;

            //select last row
            foreach (DataGridViewRow row in Node_DataGridView.Rows)
            {
                if (row == Node_DataGridView.Rows[Node_DataGridView.Rows.Count - 1])
                {
                    row.Selected = true;
                    row.Cells["Heatmap Enabled"].Value = true;
                }
                else
                {
                    row.Selected = false;
                }
            }

            ProgramState = FoxhuntRTMain.ProgramStateType.Playback;
        }

        /// <summary>
        /// Either flag writes a mission file for the chosen span first. Both maps and the counter
        /// are then reset, and a new controller is placed at the map's right edge, wired to this
        /// form and given the map before LoadFile starts.
        /// </summary>
        private void Playback_FileReader_Open(string path, RecordingFileInfo rfi, DateTime start, DateTime end, bool showMessages, bool downloadOnly)
        {
            if (showMessages | downloadOnly)
                this.Playback_MissionFiles_Create(path, rfi, start, end);
            Playback_Associations = new Dictionary<int, int>();
            Playback_AssociationsFileID = 0;
            Playback_ActiveNodes = new Dictionary<int, int>();
            Playback_FileReader = new M_PlaybackController(this.Location.X + ControlMap.Location.X + ControlMap.Width, this.Location.Y + ControlMap.Location.Y);
            Playback_FileReader.NewNodeAdded += new GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite.M_PlaybackControllerEventHandler(this.Playback_FileReader_NewNodeAdded);
            Playback_FileReader.AudioSourcesReady += new GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio.AudioControllerEventHandler(this.Playback_FileReader_AudioSourcesReady);
            Playback_FileReader.DateTimeOutsideFileBounds += new GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventHandler(this.Playback_FileReader_DateTimeOutsideFileBounds);
            Playback_FileReader.DataReady += new GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventHandler(this.Playback_FileReader_DataReady);
            Playback_FileReader.DataClear += new GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventHandler(this.Playback_FileReader_DataClear);
            Playback_FileReader.ClearMap += new GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataFileEngineEventHandler(this.Playback_FileReader_ClearMap);
            Playback_FileReader.ReloadRequested += new M_PlaybackControllerReloadEventHandler(this.Playback_FileLoader_ReloadRequested);

            Playback_FileReader.ControlMap = ControlMap;
            Playback_FileReader.LoadFile(path, rfi, start, end, showMessages, downloadOnly);
        }

        /// <summary>
        /// Writes a copy of the mission file limited to the given span. The protobuf round trip
        /// deep-copies rfi, so the caller's object is left unchanged.
        /// </summary>
        private void Playback_MissionFiles_Create(string path, RecordingFileInfo rfi, DateTime start, DateTime end)
        {
            RecordingFileInfo modifiedRfi = null;
            byte[] b = null;
            using (MemoryStream memoryFileStream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(memoryFileStream, rfi);
                // GetBuffer can return more bytes than were written, so only Position bytes are
                // copied.
                b = new byte[memoryFileStream.Position];
                Array.Copy(memoryFileStream.GetBuffer(), b, b.Length);
            }
            using (MemoryStream memoryFileStream = new MemoryStream(b))
            {
                modifiedRfi = ProtoBuf.Serializer.Deserialize<RecordingFileInfo>(memoryFileStream);
            }

            if (modifiedRfi != null)
            {
                modifiedRfi.RecordingInfo.StartTime = start;
                // A start of 10:00 and an end of 12:30 give a duration of 2:30.
                modifiedRfi.RecordingInfo.Duration = end - start;

                // Both times use the yyyy-MM-dd_HH.mm format. The path is joined by concatenation,
                // so it has to end with a separator, as the one from Playback_Begin does.
                string newFileName = string.Format("MissionData {0} to {1}.frt", start.ToString("yyyy-MM-dd_HH.mm"), end.ToString("yyyy-MM-dd_HH.mm"));
                Directory.CreateDirectory(path);

                using (FileStream file = System.IO.File.Create(path + newFileName))
                {
                    ProtoBuf.Serializer.Serialize(file, modifiedRfi);
                }
            }
        }

        /// <summary>
        /// Asks for a mission file, shows who made the recording and what it covers, and on Yes
        /// erases the recording's data files and then the mission file. A read failure or any error
        /// during deletion is reported in a message.
        /// </summary>
        private void Playback_MissionFiles_Delete()
        {
            OpenFileDialog open = new OpenFileDialog
            {
                Title = "Open Foxhunt RT Saved File",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Saved Foxhunt RT Data\\",
                AddExtension = true,
                DefaultExt = "*.frt",
                Filter = "Foxhunt RT Data | *.frt",
                CheckFileExists = true
            };

            if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RecordingFileInfo rfi;
                try
                {
                    using (FileStream file = System.IO.File.OpenRead(open.FileName))
                    {
                        rfi = ProtoBuf.Serializer.Deserialize<RecordingFileInfo>(file);
                    }
                }
                catch
                {
                    MessageBox.Show("The file was in an improper format and could not be opened.", "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                RecordingDeletionConfirmation confirmation = new RecordingDeletionConfirmation(){ User=rfi.UserInfo, Recording=rfi.RecordingInfo};
                DialogResult r = confirmation.ShowDialog(this);

                if (DialogResult.Yes == r)
                {
                    try
                    {
                        string path = Path.GetDirectoryName(open.FileName) + "\\";
                        NetConnectionHostDetails details = new NetConnectionHostDetails();
                        details.RecordingInfo = rfi.RecordingInfo;
                        details.UserInfo = rfi.UserInfo;
                        // GetAllFileNames yields (start, end, name) tuples. Any file in the folder
                        // whose name contains a name's base part, without extension, is erased.
                        foreach (Tuple<DateTime, DateTime, string> tuple in details.GetAllFileNames())
                        {
                            DiskTools.EraseFilesWithFilenameContaining(path, System.IO.Path.GetFileNameWithoutExtension(tuple.Item3));

                        }
                        System.IO.File.Delete(open.FileName);
                        MessageBox.Show("Recorded files successfully deleted.", "Action Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("This was a problem deleting the recording files:\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

		#endregion

		#region SIMULATION

		/// <summary>
		/// Points the simulated nodes at the RFI marker and connects to them on the loopback
		/// address. It then centers the map, places the marker at the center and resets source
		/// detection with a search area of 22500.
		/// </summary>
		private void Simulation_Begin()
		{
			// The test nodes live in a static list that is filled once per run and reused by later
			// simulations.
			if (NodeObjects_Simulation.Count == 0)
			{
				NodeObjects_Simulation.Add(new Core.TestNode.FoxhuntTestNode(9202, 41.063333, -73.710556, 0, 0, 1000));
				NodeObjects_Simulation.Add(new Core.TestNode.FoxhuntTestNode(9203, 40.834167, -74.571944, 0, 0, 1000));
				NodeObjects_Simulation.Add(new Core.TestNode.FoxhuntTestNode(9204, 40.704444, -73.529444, 0, 0, 1000));
				NodeObjects_Simulation.Add(new Core.TestNode.FoxhuntTestNode(9205, 40.429722, -74.115833, 0, 0, 1000));
				NodeObjects_Simulation.Add(new Core.TestNode.FoxhuntTestNode(9206, 40.756389, -73.726667, 0, 0, 1000));
			}

			// Each connection uses its test node's port with IsSimulation true, so the program
			// state stays at Simulation.
			Node_Connection_Connect("127.0.0.1", 9202, 9300, 9300, "White Plains", true, 0);
			Node_Connection_Connect("127.0.0.1", 9203, 9300, 9300, "Mt Freedom", true, 0);
			Node_Connection_Connect("127.0.0.1", 9204, 9300, 9300, "East Meadow", true, 0);
			Node_Connection_Connect("127.0.0.1", 9205, 9300, 9300, "St Francis", true, 0);
			Node_Connection_Connect("127.0.0.1", 9206, 9300, 9300, "Douglaston", true, 0);

			foreach (Core.TestNode.FoxhuntTestNode simNode in NodeObjects_Simulation)
				simNode.Enabled = true;

			ControlMap.MapPosition = new GMap.NET.PointLatLng(40.68988, -74.019527);
			ControlMap.MapZoomLevel = 10;

			// The marker starts at the map center, and the bearings for that position are computed
			// right away.
			ControlMap.RFIMarker.Position = ControlMap.MapPosition;
			MainMap_RFIMarkerMoved(this, new EventArgs());
			ControlMap.RFIMarker.IsVisible = true;

			ControlMap.SearchAreaSize = 22500;
			ControlMap.ResetSourceDetection();
		}

		/// <summary>
		/// Disables and closes every test node, removes the simulated connections without alerting
		/// them, and hides the RFI marker. The static test nodes stay in their list for the next
		/// run.
		/// </summary>
		private void Simulation_End()
		{
			foreach (Core.TestNode.FoxhuntTestNode simNode in NodeObjects_Simulation)
            {
                    simNode.Enabled = false;
                    simNode.Close();
            }

			Node_Connection_DisconnectAll(false);
			
			ControlMap.RFIMarker.IsVisible = false;
		}

		#endregion

		#region TIMERS

		/// <summary>
		/// Runs on a pool thread. Ticks come every 2000 ms while the timer is started, but the heat
		/// map is redrawn only while source finding is on.
		/// </summary>
		private void Timer_MultisitePloter_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (Timer_MultisitePloter_Lock)
			{
				if (ControlMap.FindMultiSiteSourceOn)
					ControlMap.UpdateHeatMap();
			}
		}

		#endregion

		#region UPDATE

		/// <summary>
		/// Update_Checking blocks a second check while one runs; Update_ProcessServerResponse
		/// clears it. Nothing starts without internet.
		/// </summary>
		private void Update_CheckServer(bool ReportUpToDate, bool AutoStart)
        	{
                if (!Update_Checking && ControlMap.InternetDetected)
                {
                    Update_Checking = true;

                    // Started on the UI thread (the download is asynchronous), so the update dialog and messages come back on it:
                    // from a thread of its own, Mono's dialog loop and the UI thread wait on each other's X events.
                    Update_ServerChecker.CheckForNewVersion(GARMETIX.Spectrum.Foxhunt.Core.Updater.SpectrumApplication.FoxhuntRT, Application_Version, GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateLocations.FHSupportPath, ReportUpToDate, false);
                }

		}

		/// <summary>
		/// Only a Completed result updates the latest version. The new value is pushed to every
		/// node, which uses it in its own comparisons.
		/// </summary>
		private void Update_LatestFoxhuntVersionDetermined(UpdateEventArgs e)
		{
			if (e.Result == UpdateStatusType.Completed)
			{
				Update_LatestVersionFoxhunt = new Version(e.Version);
				foreach (NodeObjectLive master in NodeObjects)
				{
					master.LatestVersion = Update_LatestVersionFoxhunt;	
			    }
			}
		}

		private void Update_ProcessServerResponse(UpdateEventArgs e)
		{
			// Every answer switches startup checks back on; only DoNotDownload turns them off
			// again.
			Update_CheckingEnabled = true;

			switch (e.Result)
			{
				case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.VPNDownload:
					Update_AutoInstall = e.AutoInstallFutureUpdates;
					// Hands over to the external updater, which closes this window.
					LaunchUpdateHelperVPN(false);
					break;
				case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.RemindMeLater:
					Update_AutoInstall = e.AutoInstallFutureUpdates;

					break;
				case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.DoNotDownload:
					Update_AutoInstall = e.AutoInstallFutureUpdates;
					Update_CheckingEnabled = false;
					break;
				case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.UpToDateNotify:
					System.Windows.Forms.MessageBox.Show("Foxhunt Remote Terminal is up to date.", "Foxhunt Remote Terminal Updater", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					break;
				case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.CouldNotConnectNotify:
					System.Windows.Forms.MessageBox.Show("Foxhunt Remote Terminal was unable to reach the update server.", "Foxhunt Remote Terminal Updater", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					break;
                case GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateStatusType.CouldNotConnect:
                    break;

            }

			Update_Checking = false;
		}


		/// <summary>
		/// Writes the embedded updater to a new temp file named by a GUID and starts it with this
		/// process's ID, name and path and the download location. It then goes Idle and closes the
		/// form on the UI thread.
		/// </summary>
		public void LaunchUpdateHelperVPN(bool Reconnect)
		{
			Process thisApp = Process.GetCurrentProcess();
			// Not a PathCreator file: closing deletes those, which Windows refuses for a running exe but Mono does before
			// the runtime has opened the updater.
			String NewUpdaterDest = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");

			String param_InitialProcessNameValue = "Foxhunt RT";
			String param_InitialProcessPathValue = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

			System.IO.File.WriteAllBytes(NewUpdaterDest, Properties.Resources.Updater);

	
			String param_InitialProcessID = "--p";
			String param_InitialProcessIDValue = thisApp.Id.ToString();

			String param_InitialProcessName = "--t";

			String param_InitialProcessPath = "--n";

			String param_InitialDownloadPath = "--r";
			String param_InitialDownloadPathValue = GARMETIX.Spectrum.Foxhunt.Core.Updater.UpdateLocations.TeamsUpdateDownloadPath;

			String param_MissionID = "--m";
			// Gives --p <pid> --t "Foxhunt RT" --n "<exe path>" --r "<download path>" --m, with
			// the last switch carrying no value.
			String param_MissionValue = param_InitialProcessID + " " + param_InitialProcessIDValue + " " + param_InitialProcessName + " \"" + param_InitialProcessNameValue + "\" " + param_InitialProcessPath + " \"" + param_InitialProcessPathValue + "\" " + param_InitialDownloadPath + " \"" + param_InitialDownloadPathValue + "\" " + param_MissionID;

			System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = NewUpdaterDest, Arguments = param_MissionValue });

			this.Invoke(new MethodInvoker(() =>
			{
				ProgramState = FoxhuntRTMain.ProgramStateType.Idle;
				// Closing raises Application_FormClosing, which saves settings, including the
				// auto-install choice just made.
				Close();
			}));
		}
		#endregion

		#region UserInformation
		

		/// <summary>
		/// Returns the saved user details, or a new empty UserInformation when the file is missing
		/// or can't be read.
		/// </summary>
		private UserInformation UserInformation_Load(string appDataPath)
		{
			UserInformation currentUser = new UserInformation();
			try
			{
				using (FileStream file = System.IO.File.OpenRead(appDataPath))
				{
					try
					{
						currentUser = ProtoBuf.Serializer.Deserialize<UserInformation>(file);
					}
					catch
					{ }
				}
			}
			catch
			{ }
			return currentUser;
		}

		/// <summary>
		/// Shows the form when ConnectedToNodes is true or no details have been entered yet this
		/// run; otherwise it returns true without asking. On OK the shared User is updated, saved
		/// and marked as entered, and the push is scheduled only when ConnectedToNodes is true.
		/// Cancel returns false, and the callers then add nothing.
		/// </summary>
		private bool UserInformation_RequestForm(bool ConnectedToNodes)
		{
            if (ConnectedToNodes || !Initial_UserHasEnteredInformation)
            {
                UserInformationForm UIForm = new UserInformationForm(UserInformation_Load(Classes.Paths.UserInformationFilename));
                
                if (UIForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    User.FirstName = UIForm.FirstName;
                    User.MiddleName = UIForm.MiddleName;
                    User.LastName = UIForm.LastName;
                    User.EmailAddress = UIForm.EmailAddress;
                    User.PhoneNumber = UIForm.PhoneNumber;
                    User.SecurityPin = UIForm.Pin;
                    UserInformation_Save(Classes.Paths.UserInformationFilename);
                    Initial_UserHasEnteredInformation = true;
                    User_PushToNodeRequired = ConnectedToNodes;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return true;
		}

		/// <summary>
		/// Overwrites the user file with the shared User. Any failure to create or write the file
		/// is ignored.
		/// </summary>
		private void UserInformation_Save(string appDataPath)
		{
            if (User != null)
            {
                try
                {
                    using (FileStream file = System.IO.File.Create(appDataPath))
                    {
                        try
                        {
                            ProtoBuf.Serializer.Serialize(file, User);
                        }
                        catch
                        { }
                    }
                }
                catch
                { }
            }
		}
		#endregion

		#region DESIGNER

		/// <summary>
		/// Disposes designer components only; nodes and timers are torn down by the ProgramState
		/// setter when the form closes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout of the menus, dock panel and zoom button. It wires each menu's Click and
		/// DropDownOpening handlers and the form's Load, Shown and FormClosing events. The initial
		/// checks set here, such as Satellite View and 1600, are replaced by each menu's
		/// DropDownOpening handler from the map's actual values.
		/// </summary>
		private void InitializeComponent()
		{
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoxhuntRTMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.Menu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_SimulationMode = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_EndSimulation = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_Simulation_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_ChangeUserInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_AddNewNode = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_AddMultipleNewNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_DisconnectFromAllNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_ReconnectToDisconnectedNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_SaveNodeList = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_File_OpenNodeList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_File_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_EventLogMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_EventLogMonitor_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_View_SatelliteView = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_StreetView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_View_PreFetchMaps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_View_ZoomAndCenterToNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_ZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_ZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_View_SignalLevelIndicators = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_SignalLevelIndicators_None = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_SignalLevelIndicators_Bar = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_SignalLevelIndicators_Circle = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_GPSFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_GPSFormat_DDDMMSSss = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_GPSFormat_DDDdddd = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllGPSRoutesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_MapInformation_AddMapMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_ClearAllMapMarkers = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_ExportMarkerList = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MapInformation_ImportMarketList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_MapInformation_MeasureDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_CALVEFENRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_CALVEFENRecords_LoadData = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_CALVEFENRecords_GetLatest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_CALVEFENRecords_QuickSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_CALVEFENRecords_DetailedSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_CALVEFENRecords_ClearResults = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_Start = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_SourceDetection_IdentifyKnownTransmitter = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ClearKnownTransmitters = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_SourceDetection_SearchAreaSize = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_SearchAreaSize_1600 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_SearchAreaSize_10000 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_SearchAreaSize_22500 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_SearchAreaSize_40000 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_50 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_60 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_70 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_80 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SourceDetection_ColorizationPercentage_90 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Playback = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Playback_BeginRecording = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Playback_OverrideExistingRecordings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Playback_Begin = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Playback_ShowPlaybackControls = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Playback_End = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Playback_DeleteRecordedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Updates = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Updates_CheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Updates_UpdateAllNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help_UserManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Help_SaveErrorLogs = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help_SaveErrorLogsFromSelectedNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Help_VersionHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help_About = new System.Windows.Forms.ToolStripMenuItem();
            this.dockSurface = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.zoomButton1 = new GARMETIX.Spectrum.UI.ZoomButton();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File,
            this.Menu_View,
            this.Menu_MapInformation,
            this.Menu_CALVEFENRecords,
            this.Menu_SourceDetection,
            this.Menu_Playback,
            this.Menu_Updates,
            this.Menu_Help});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(923, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // Menu_File
            // 
            this.Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_File_SimulationMode,
            this.Menu_File_EndSimulation,
            this.Menu_File_Simulation_Separator,
            this.Menu_File_ChangeUserInformation,
            this.toolStripSeparator14,
            this.Menu_File_AddNewNode,
            this.Menu_File_AddMultipleNewNodes,
            this.Menu_File_DisconnectFromAllNodes,
            this.Menu_File_ReconnectToDisconnectedNodes,
            this.toolStripSeparator2,
            this.Menu_File_SaveNodeList,
            this.Menu_File_OpenNodeList,
            this.toolStripSeparator3,
            this.Menu_File_Exit});
            this.Menu_File.Name = "Menu_File";
            this.Menu_File.Size = new System.Drawing.Size(37, 20);
            this.Menu_File.Text = "File";
            this.Menu_File.DropDownOpening += new System.EventHandler(this.Menu_File_DropDownOpening);
            // 
            // Menu_File_SimulationMode
            // 
            this.Menu_File_SimulationMode.Name = "Menu_File_SimulationMode";
            this.Menu_File_SimulationMode.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_SimulationMode.Text = "Simulation Mode";
            this.Menu_File_SimulationMode.Click += new System.EventHandler(this.Menu_File_SimulationMode_Click);
            // 
            // Menu_File_EndSimulation
            // 
            this.Menu_File_EndSimulation.Name = "Menu_File_EndSimulation";
            this.Menu_File_EndSimulation.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_EndSimulation.Text = "End Simulation Mode";
            this.Menu_File_EndSimulation.Click += new System.EventHandler(this.Menu_File_EndSimulationMode_Click);
            // 
            // Menu_File_Simulation_Separator
            // 
            this.Menu_File_Simulation_Separator.Name = "Menu_File_Simulation_Separator";
            this.Menu_File_Simulation_Separator.Size = new System.Drawing.Size(253, 6);
            // 
            // Menu_File_ChangeUserInformation
            // 
            this.Menu_File_ChangeUserInformation.Name = "Menu_File_ChangeUserInformation";
            this.Menu_File_ChangeUserInformation.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_ChangeUserInformation.Text = "Change User Information";
            this.Menu_File_ChangeUserInformation.Click += new System.EventHandler(this.Menu_File_ChangeUserInformation_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(253, 6);
            // 
            // Menu_File_AddNewNode
            // 
            this.Menu_File_AddNewNode.Name = "Menu_File_AddNewNode";
            this.Menu_File_AddNewNode.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_AddNewNode.Text = "Add New Node";
            this.Menu_File_AddNewNode.Click += new System.EventHandler(this.Menu_File_AddNewNode_Click);
            // 
            // Menu_File_AddMultipleNewNodes
            // 
            this.Menu_File_AddMultipleNewNodes.Name = "Menu_File_AddMultipleNewNodes";
            this.Menu_File_AddMultipleNewNodes.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_AddMultipleNewNodes.Text = "Add Multiple New Nodes";
            this.Menu_File_AddMultipleNewNodes.Click += new System.EventHandler(this.Menu_File_AddMultipleNewNodes_Click);
            // 
            // Menu_File_DisconnectFromAllNodes
            // 
            this.Menu_File_DisconnectFromAllNodes.Name = "Menu_File_DisconnectFromAllNodes";
            this.Menu_File_DisconnectFromAllNodes.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_DisconnectFromAllNodes.Text = "Disconnect From All Nodes";
            this.Menu_File_DisconnectFromAllNodes.Click += new System.EventHandler(this.Menu_File_DisconnectFromAllNodes_Click);
            // 
            // Menu_File_ReconnectToDisconnectedNodes
            // 
            this.Menu_File_ReconnectToDisconnectedNodes.Name = "Menu_File_ReconnectToDisconnectedNodes";
            this.Menu_File_ReconnectToDisconnectedNodes.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_ReconnectToDisconnectedNodes.Text = "Reconnect to Disconnected Nodes";
            this.Menu_File_ReconnectToDisconnectedNodes.Click += new System.EventHandler(this.Menu_File_ReconnectToDisconnectedNodes_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // Menu_File_SaveNodeList
            // 
            this.Menu_File_SaveNodeList.Name = "Menu_File_SaveNodeList";
            this.Menu_File_SaveNodeList.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_SaveNodeList.Text = "Save Node List";
            this.Menu_File_SaveNodeList.Click += new System.EventHandler(this.Menu_File_SaveNodeList_Click);
            // 
            // Menu_File_OpenNodeList
            // 
            this.Menu_File_OpenNodeList.Name = "Menu_File_OpenNodeList";
            this.Menu_File_OpenNodeList.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_OpenNodeList.Text = "Open Node List";
            this.Menu_File_OpenNodeList.Click += new System.EventHandler(this.Menu_File_OpenNodeList_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(253, 6);
            // 
            // Menu_File_Exit
            // 
            this.Menu_File_Exit.Name = "Menu_File_Exit";
            this.Menu_File_Exit.Size = new System.Drawing.Size(256, 22);
            this.Menu_File_Exit.Text = "Exit";
            this.Menu_File_Exit.Click += new System.EventHandler(this.Menu_File_Exit_Click);
            // 
            // Menu_View
            // 
            this.Menu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_View_EventLogMonitor,
            this.Menu_View_EventLogMonitor_Separator,
            this.Menu_View_SatelliteView,
            this.Menu_View_StreetView,
            this.toolStripSeparator1,
            this.Menu_View_PreFetchMaps,
            this.toolStripSeparator5,
            this.Menu_View_ZoomAndCenterToNodes,
            this.Menu_View_ZoomIn,
            this.Menu_View_ZoomOut,
            this.toolStripSeparator20,
            this.Menu_View_SignalLevelIndicators});
            this.Menu_View.Name = "Menu_View";
            this.Menu_View.Size = new System.Drawing.Size(44, 20);
            this.Menu_View.Text = "View";
            this.Menu_View.DropDownOpening += new System.EventHandler(this.Menu_View_DropDownOpening);
            // 
            // Menu_View_EventLogMonitor
            // 
            this.Menu_View_EventLogMonitor.Checked = true;
            this.Menu_View_EventLogMonitor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Menu_View_EventLogMonitor.Name = "Menu_View_EventLogMonitor";
            this.Menu_View_EventLogMonitor.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_EventLogMonitor.Text = "Event Log Monitor";
            this.Menu_View_EventLogMonitor.Click += new System.EventHandler(this.Menu_View_EventLogMonitor_Click);
            // 
            // Menu_View_EventLogMonitor_Separator
            // 
            this.Menu_View_EventLogMonitor_Separator.Name = "Menu_View_EventLogMonitor_Separator";
            this.Menu_View_EventLogMonitor_Separator.Size = new System.Drawing.Size(218, 6);
            // 
            // Menu_View_SatelliteView
            // 
            this.Menu_View_SatelliteView.Checked = true;
            this.Menu_View_SatelliteView.CheckOnClick = true;
            this.Menu_View_SatelliteView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Menu_View_SatelliteView.Name = "Menu_View_SatelliteView";
            this.Menu_View_SatelliteView.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_SatelliteView.Text = "Satellite View";
            this.Menu_View_SatelliteView.Click += new System.EventHandler(this.Menu_View_SatelliteView_Click);
            // 
            // Menu_View_StreetView
            // 
            this.Menu_View_StreetView.CheckOnClick = true;
            this.Menu_View_StreetView.Name = "Menu_View_StreetView";
            this.Menu_View_StreetView.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_StreetView.Text = "Street View";
            this.Menu_View_StreetView.Click += new System.EventHandler(this.Menu_View_StreetView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            // 
            // Menu_View_PreFetchMaps
            // 
            this.Menu_View_PreFetchMaps.Name = "Menu_View_PreFetchMaps";
            this.Menu_View_PreFetchMaps.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_PreFetchMaps.Text = "Pre-Fetch Maps";
            this.Menu_View_PreFetchMaps.Click += new System.EventHandler(this.Menu_View_PreFetchMaps_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(218, 6);
            // 
            // Menu_View_ZoomAndCenterToNodes
            // 
            this.Menu_View_ZoomAndCenterToNodes.Name = "Menu_View_ZoomAndCenterToNodes";
            this.Menu_View_ZoomAndCenterToNodes.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_ZoomAndCenterToNodes.Text = "Zoom And Center To Nodes";
            this.Menu_View_ZoomAndCenterToNodes.Click += new System.EventHandler(this.Menu_View_ZoomAndCenterToNodes_Click);
            // 
            // Menu_View_ZoomIn
            // 
            this.Menu_View_ZoomIn.Name = "Menu_View_ZoomIn";
            this.Menu_View_ZoomIn.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up;
            this.Menu_View_ZoomIn.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_ZoomIn.Text = "Zoom In";
            this.Menu_View_ZoomIn.Click += new System.EventHandler(this.Menu_View_ZoomIn_Click);
            // 
            // Menu_View_ZoomOut
            // 
            this.Menu_View_ZoomOut.Name = "Menu_View_ZoomOut";
            this.Menu_View_ZoomOut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down;
            this.Menu_View_ZoomOut.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_ZoomOut.Text = "Zoom Out";
            this.Menu_View_ZoomOut.Click += new System.EventHandler(this.Menu_View_ZoomOut_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(218, 6);
            // 
            // Menu_View_SignalLevelIndicators
            // 
            this.Menu_View_SignalLevelIndicators.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_View_SignalLevelIndicators_None,
            this.Menu_View_SignalLevelIndicators_Bar,
            this.Menu_View_SignalLevelIndicators_Circle});
            this.Menu_View_SignalLevelIndicators.Name = "Menu_View_SignalLevelIndicators";
            this.Menu_View_SignalLevelIndicators.Size = new System.Drawing.Size(221, 22);
            this.Menu_View_SignalLevelIndicators.Text = "Signal Level Indicators";
            this.Menu_View_SignalLevelIndicators.DropDownOpening += new System.EventHandler(this.Menu_View_SignalLevelIndicators_DropDownOpening);
            // 
            // Menu_View_SignalLevelIndicators_None
            // 
            this.Menu_View_SignalLevelIndicators_None.Name = "Menu_View_SignalLevelIndicators_None";
            this.Menu_View_SignalLevelIndicators_None.Size = new System.Drawing.Size(139, 22);
            this.Menu_View_SignalLevelIndicators_None.Text = "None";
            this.Menu_View_SignalLevelIndicators_None.Click += new System.EventHandler(this.Menu_View_SignalLevelIndicators_None_Click);
            // 
            // Menu_View_SignalLevelIndicators_Bar
            // 
            this.Menu_View_SignalLevelIndicators_Bar.Name = "Menu_View_SignalLevelIndicators_Bar";
            this.Menu_View_SignalLevelIndicators_Bar.Size = new System.Drawing.Size(139, 22);
            this.Menu_View_SignalLevelIndicators_Bar.Text = "Bar Graph";
            this.Menu_View_SignalLevelIndicators_Bar.Click += new System.EventHandler(this.Menu_View_SignalLevelIndicators_Bar_Click);
            // 
            // Menu_View_SignalLevelIndicators_Circle
            // 
            this.Menu_View_SignalLevelIndicators_Circle.Name = "Menu_View_SignalLevelIndicators_Circle";
            this.Menu_View_SignalLevelIndicators_Circle.Size = new System.Drawing.Size(139, 22);
            this.Menu_View_SignalLevelIndicators_Circle.Text = "Circle Graph";
            this.Menu_View_SignalLevelIndicators_Circle.Click += new System.EventHandler(this.Menu_View_SignalLevelIndicators_Circle_Click);
            // 
            // Menu_MapInformation
            // 
            this.Menu_MapInformation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_MapInformation_GPSFormat,
            this.clearAllGPSRoutesToolStripMenuItem,
            this.toolStripSeparator4,
            this.Menu_MapInformation_AddMapMarker,
            this.Menu_MapInformation_ClearAllMapMarkers,
            this.Menu_MapInformation_ExportMarkerList,
            this.Menu_MapInformation_ImportMarketList,
            this.toolStripSeparator15,
            this.Menu_MapInformation_MeasureDistance});
            this.Menu_MapInformation.Name = "Menu_MapInformation";
            this.Menu_MapInformation.Size = new System.Drawing.Size(109, 20);
            this.Menu_MapInformation.Text = "Map Information";
            this.Menu_MapInformation.DropDownOpening += new System.EventHandler(this.Menu_MapInformation_DropDownOpening);
            // 
            // Menu_MapInformation_GPSFormat
            // 
            this.Menu_MapInformation_GPSFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_MapInformation_GPSFormat_DDDMMSSss,
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm,
            this.Menu_MapInformation_GPSFormat_DDDdddd});
            this.Menu_MapInformation_GPSFormat.Name = "Menu_MapInformation_GPSFormat";
            this.Menu_MapInformation_GPSFormat.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_GPSFormat.Text = "GPS Format";
            this.Menu_MapInformation_GPSFormat.DropDownOpening += new System.EventHandler(this.Menu_MapInformation_GPSFormat_DropDownOpening);
            // 
            // Menu_MapInformation_GPSFormat_DDDMMSSss
            // 
            this.Menu_MapInformation_GPSFormat_DDDMMSSss.Name = "Menu_MapInformation_GPSFormat_DDDMMSSss";
            this.Menu_MapInformation_GPSFormat_DDDMMSSss.Size = new System.Drawing.Size(175, 22);
            this.Menu_MapInformation_GPSFormat_DDDMMSSss.Text = "DDD° MM\' SS.ss\"";
            this.Menu_MapInformation_GPSFormat_DDDMMSSss.Click += new System.EventHandler(this.Menu_MapInformation_GPSFormat_DDDMMSSss_Click);
            // 
            // Menu_MapInformation_GPSFormat_DDDMMmmmm
            // 
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm.Name = "Menu_MapInformation_GPSFormat_DDDMMmmmm";
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm.Size = new System.Drawing.Size(175, 22);
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm.Text = "DDD° MM.mmmm";
            this.Menu_MapInformation_GPSFormat_DDDMMmmmm.Click += new System.EventHandler(this.Menu_MapInformation_GPSFormat_DDDMMmmmm_Click);
            // 
            // Menu_MapInformation_GPSFormat_DDDdddd
            // 
            this.Menu_MapInformation_GPSFormat_DDDdddd.Checked = true;
            this.Menu_MapInformation_GPSFormat_DDDdddd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Menu_MapInformation_GPSFormat_DDDdddd.Name = "Menu_MapInformation_GPSFormat_DDDdddd";
            this.Menu_MapInformation_GPSFormat_DDDdddd.Size = new System.Drawing.Size(175, 22);
            this.Menu_MapInformation_GPSFormat_DDDdddd.Text = "DDD.dddd°";
            this.Menu_MapInformation_GPSFormat_DDDdddd.Click += new System.EventHandler(this.Menu_MapInformation_GPSFormat_DDDdddd_Click);
            // 
            // clearAllGPSRoutesToolStripMenuItem
            // 
            this.clearAllGPSRoutesToolStripMenuItem.Name = "clearAllGPSRoutesToolStripMenuItem";
            this.clearAllGPSRoutesToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.clearAllGPSRoutesToolStripMenuItem.Text = "Clear All GPS Routes";
            this.clearAllGPSRoutesToolStripMenuItem.Click += new System.EventHandler(this.Menu_MapInformation_ClearAllGPSRoutes_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(187, 6);
            // 
            // Menu_MapInformation_AddMapMarker
            // 
            this.Menu_MapInformation_AddMapMarker.Name = "Menu_MapInformation_AddMapMarker";
            this.Menu_MapInformation_AddMapMarker.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_AddMapMarker.Text = "Add Map Marker";
            this.Menu_MapInformation_AddMapMarker.Click += new System.EventHandler(this.Menu_MapInformation_AddMapMarker_Click);
            // 
            // Menu_MapInformation_ClearAllMapMarkers
            // 
            this.Menu_MapInformation_ClearAllMapMarkers.Name = "Menu_MapInformation_ClearAllMapMarkers";
            this.Menu_MapInformation_ClearAllMapMarkers.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_ClearAllMapMarkers.Text = "Clear All Map Markers";
            this.Menu_MapInformation_ClearAllMapMarkers.Click += new System.EventHandler(this.Menu_MapInformation_ClearAllMapMarkers_Click);
            // 
            // Menu_MapInformation_ExportMarkerList
            // 
            this.Menu_MapInformation_ExportMarkerList.Name = "Menu_MapInformation_ExportMarkerList";
            this.Menu_MapInformation_ExportMarkerList.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_ExportMarkerList.Text = "Export Marker List";
            this.Menu_MapInformation_ExportMarkerList.Click += new System.EventHandler(this.Menu_MapInformation_ExportMarker_Click);
            // 
            // Menu_MapInformation_ImportMarketList
            // 
            this.Menu_MapInformation_ImportMarketList.Name = "Menu_MapInformation_ImportMarketList";
            this.Menu_MapInformation_ImportMarketList.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_ImportMarketList.Text = "Import Market List";
            this.Menu_MapInformation_ImportMarketList.Click += new System.EventHandler(this.Menu_MapInformation_ImportMarket_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(187, 6);
            // 
            // Menu_MapInformation_MeasureDistance
            // 
            this.Menu_MapInformation_MeasureDistance.Name = "Menu_MapInformation_MeasureDistance";
            this.Menu_MapInformation_MeasureDistance.Size = new System.Drawing.Size(190, 22);
            this.Menu_MapInformation_MeasureDistance.Text = "Measure Distance";
            this.Menu_MapInformation_MeasureDistance.Click += new System.EventHandler(this.Menu_MapInformation_MeasureDistance_Click);
            // 
            // Menu_CALVEFENRecords
            // 
            this.Menu_CALVEFENRecords.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_CALVEFENRecords_LoadData,
            this.Menu_CALVEFENRecords_GetLatest,
            this.toolStripSeparator9,
            this.Menu_CALVEFENRecords_QuickSearch,
            this.Menu_CALVEFENRecords_DetailedSearch,
            this.toolStripSeparator10,
            this.Menu_CALVEFENRecords_ClearResults});
            this.Menu_CALVEFENRecords.Name = "Menu_CALVEFENRecords";
            this.Menu_CALVEFENRecords.Size = new System.Drawing.Size(89, 20);
            this.Menu_CALVEFENRecords.Text = "CALVEFEN Records";
            this.Menu_CALVEFENRecords.DropDownOpening += new System.EventHandler(this.Menu_CALVEFENRecords_DropDownOpening);
            // 
            // Menu_CALVEFENRecords_LoadData
            // 
            this.Menu_CALVEFENRecords_LoadData.Name = "Menu_CALVEFENRecords_LoadData";
            this.Menu_CALVEFENRecords_LoadData.Size = new System.Drawing.Size(155, 22);
            this.Menu_CALVEFENRecords_LoadData.Text = "Load Data";
            this.Menu_CALVEFENRecords_LoadData.Click += new System.EventHandler(this.Menu_CALVEFENRecords_LoadData_Click);
            // 
            // Menu_CALVEFENRecords_GetLatest
            // 
            this.Menu_CALVEFENRecords_GetLatest.Name = "Menu_CALVEFENRecords_GetLatest";
            this.Menu_CALVEFENRecords_GetLatest.Size = new System.Drawing.Size(155, 22);
            this.Menu_CALVEFENRecords_GetLatest.Text = "Get Latest Data";
            this.Menu_CALVEFENRecords_GetLatest.Click += new System.EventHandler(this.Menu_CALVEFENRecords_GetLatestData_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(152, 6);
            // 
            // Menu_CALVEFENRecords_QuickSearch
            // 
            this.Menu_CALVEFENRecords_QuickSearch.Name = "Menu_CALVEFENRecords_QuickSearch";
            this.Menu_CALVEFENRecords_QuickSearch.Size = new System.Drawing.Size(155, 22);
            this.Menu_CALVEFENRecords_QuickSearch.Text = "Quick Search";
            this.Menu_CALVEFENRecords_QuickSearch.Click += new System.EventHandler(this.Menu_CALVEFENRecords_QuickSearch_Click);
            // 
            // Menu_CALVEFENRecords_DetailedSearch
            // 
            this.Menu_CALVEFENRecords_DetailedSearch.Name = "Menu_CALVEFENRecords_DetailedSearch";
            this.Menu_CALVEFENRecords_DetailedSearch.Size = new System.Drawing.Size(155, 22);
            this.Menu_CALVEFENRecords_DetailedSearch.Text = "Detailed Search";
            this.Menu_CALVEFENRecords_DetailedSearch.Click += new System.EventHandler(this.Menu_CALVEFENRecords_DetailedSearch_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(152, 6);
            // 
            // Menu_CALVEFENRecords_ClearResults
            // 
            this.Menu_CALVEFENRecords_ClearResults.Name = "Menu_CALVEFENRecords_ClearResults";
            this.Menu_CALVEFENRecords_ClearResults.Size = new System.Drawing.Size(155, 22);
            this.Menu_CALVEFENRecords_ClearResults.Text = "Clear Results";
            this.Menu_CALVEFENRecords_ClearResults.Click += new System.EventHandler(this.Menu_CALVEFENRecords_ClearResults_Click);
            // 
            // Menu_SourceDetection
            // 
            this.Menu_SourceDetection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_SourceDetection_Start,
            this.Menu_SourceDetection_Clear,
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter,
            this.toolStripSeparator6,
            this.Menu_SourceDetection_IdentifyKnownTransmitter,
            this.Menu_SourceDetection_ClearKnownTransmitters,
            this.toolStripSeparator7,
            this.Menu_SourceDetection_SearchAreaSize,
            this.Menu_SourceDetection_ColorizationPercentage});
            this.Menu_SourceDetection.Name = "Menu_SourceDetection";
            this.Menu_SourceDetection.Size = new System.Drawing.Size(109, 20);
            this.Menu_SourceDetection.Text = "Source Detection";
            this.Menu_SourceDetection.DropDownOpening += new System.EventHandler(this.Menu_SourceDetection_DropDownOpening);
            // 
            // Menu_SourceDetection_Start
            // 
            this.Menu_SourceDetection_Start.Name = "Menu_SourceDetection_Start";
            this.Menu_SourceDetection_Start.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_Start.Text = "Start";
            this.Menu_SourceDetection_Start.Click += new System.EventHandler(this.Menu_SourceDetection_Start_Click);
            // 
            // Menu_SourceDetection_Clear
            // 
            this.Menu_SourceDetection_Clear.Name = "Menu_SourceDetection_Clear";
            this.Menu_SourceDetection_Clear.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_Clear.Text = "Clear Results";
            this.Menu_SourceDetection_Clear.Click += new System.EventHandler(this.Menu_SourceDetection_Clear_Click);
            // 
            // Menu_SourceDetection_ResetSearchAreaToMapCenter
            // 
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter.Name = "Menu_SourceDetection_ResetSearchAreaToMapCenter";
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter.Text = "Reset Search Area To Map Center";
            this.Menu_SourceDetection_ResetSearchAreaToMapCenter.Click += new System.EventHandler(this.Menu_SourceDetection_ResetSearchArea_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(244, 6);
            // 
            // Menu_SourceDetection_IdentifyKnownTransmitter
            // 
            this.Menu_SourceDetection_IdentifyKnownTransmitter.Name = "Menu_SourceDetection_IdentifyKnownTransmitter";
            this.Menu_SourceDetection_IdentifyKnownTransmitter.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_IdentifyKnownTransmitter.Text = "Identify Known Transmitter Site";
            this.Menu_SourceDetection_IdentifyKnownTransmitter.Click += new System.EventHandler(this.Menu_SourceDetection_IdentifyKnownTransmitter_Click);
            // 
            // Menu_SourceDetection_ClearKnownTransmitters
            // 
            this.Menu_SourceDetection_ClearKnownTransmitters.Name = "Menu_SourceDetection_ClearKnownTransmitters";
            this.Menu_SourceDetection_ClearKnownTransmitters.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_ClearKnownTransmitters.Text = "Clear Known Transmitters";
            this.Menu_SourceDetection_ClearKnownTransmitters.Click += new System.EventHandler(this.Menu_SourceDetection_ClearKnownTransmitter_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(244, 6);
            // 
            // Menu_SourceDetection_SearchAreaSize
            // 
            this.Menu_SourceDetection_SearchAreaSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_SourceDetection_SearchAreaSize_1600,
            this.Menu_SourceDetection_SearchAreaSize_10000,
            this.Menu_SourceDetection_SearchAreaSize_22500,
            this.Menu_SourceDetection_SearchAreaSize_40000});
            this.Menu_SourceDetection_SearchAreaSize.Name = "Menu_SourceDetection_SearchAreaSize";
            this.Menu_SourceDetection_SearchAreaSize.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_SearchAreaSize.Text = "Search Area Size";
            this.Menu_SourceDetection_SearchAreaSize.DropDownOpening += new System.EventHandler(this.Menu_SourceDetection_SearchAreaSize_DropDownOpening);
            // 
            // Menu_SourceDetection_SearchAreaSize_1600
            // 
            this.Menu_SourceDetection_SearchAreaSize_1600.Checked = true;
            this.Menu_SourceDetection_SearchAreaSize_1600.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Menu_SourceDetection_SearchAreaSize_1600.Name = "Menu_SourceDetection_SearchAreaSize_1600";
            this.Menu_SourceDetection_SearchAreaSize_1600.Size = new System.Drawing.Size(128, 22);
            this.Menu_SourceDetection_SearchAreaSize_1600.Text = "1600 km²";
            this.Menu_SourceDetection_SearchAreaSize_1600.Click += new System.EventHandler(this.Menu_SourceDetection_SearchAreaSize_1600_Click);
            // 
            // Menu_SourceDetection_SearchAreaSize_10000
            // 
            this.Menu_SourceDetection_SearchAreaSize_10000.Name = "Menu_SourceDetection_SearchAreaSize_10000";
            this.Menu_SourceDetection_SearchAreaSize_10000.Size = new System.Drawing.Size(128, 22);
            this.Menu_SourceDetection_SearchAreaSize_10000.Text = "10000 km²";
            this.Menu_SourceDetection_SearchAreaSize_10000.Click += new System.EventHandler(this.Menu_SourceDetection_SearchAreaSize_10000_Click);
            // 
            // Menu_SourceDetection_SearchAreaSize_22500
            // 
            this.Menu_SourceDetection_SearchAreaSize_22500.Name = "Menu_SourceDetection_SearchAreaSize_22500";
            this.Menu_SourceDetection_SearchAreaSize_22500.Size = new System.Drawing.Size(128, 22);
            this.Menu_SourceDetection_SearchAreaSize_22500.Text = "22500 km²";
            this.Menu_SourceDetection_SearchAreaSize_22500.Click += new System.EventHandler(this.Menu_SourceDetection_SearchAreaSize_22500_Click);
            // 
            // Menu_SourceDetection_SearchAreaSize_40000
            // 
            this.Menu_SourceDetection_SearchAreaSize_40000.Name = "Menu_SourceDetection_SearchAreaSize_40000";
            this.Menu_SourceDetection_SearchAreaSize_40000.Size = new System.Drawing.Size(128, 22);
            this.Menu_SourceDetection_SearchAreaSize_40000.Text = "40000 km²";
            this.Menu_SourceDetection_SearchAreaSize_40000.Click += new System.EventHandler(this.Menu_SourceDetection_SearchAreaSize_40000_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage
            // 
            this.Menu_SourceDetection_ColorizationPercentage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll,
            this.Menu_SourceDetection_ColorizationPercentage_50,
            this.Menu_SourceDetection_ColorizationPercentage_60,
            this.Menu_SourceDetection_ColorizationPercentage_70,
            this.Menu_SourceDetection_ColorizationPercentage_80,
            this.Menu_SourceDetection_ColorizationPercentage_90});
            this.Menu_SourceDetection_ColorizationPercentage.Name = "Menu_SourceDetection_ColorizationPercentage";
            this.Menu_SourceDetection_ColorizationPercentage.Size = new System.Drawing.Size(247, 22);
            this.Menu_SourceDetection_ColorizationPercentage.Text = "Colorization Percentage";
            this.Menu_SourceDetection_ColorizationPercentage.DropDownOpening += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_DropDownOpening);
            // 
            // Menu_SourceDetection_ColorizationPercentage_ShowAll
            // 
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll.Name = "Menu_SourceDetection_ColorizationPercentage_ShowAll";
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll.Text = "Show All";
            this.Menu_SourceDetection_ColorizationPercentage_ShowAll.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_0_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage_50
            // 
            this.Menu_SourceDetection_ColorizationPercentage_50.Name = "Menu_SourceDetection_ColorizationPercentage_50";
            this.Menu_SourceDetection_ColorizationPercentage_50.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_50.Text = "50%";
            this.Menu_SourceDetection_ColorizationPercentage_50.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_50_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage_60
            // 
            this.Menu_SourceDetection_ColorizationPercentage_60.Name = "Menu_SourceDetection_ColorizationPercentage_60";
            this.Menu_SourceDetection_ColorizationPercentage_60.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_60.Text = "60%";
            this.Menu_SourceDetection_ColorizationPercentage_60.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_60_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage_70
            // 
            this.Menu_SourceDetection_ColorizationPercentage_70.Checked = true;
            this.Menu_SourceDetection_ColorizationPercentage_70.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Menu_SourceDetection_ColorizationPercentage_70.Name = "Menu_SourceDetection_ColorizationPercentage_70";
            this.Menu_SourceDetection_ColorizationPercentage_70.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_70.Text = "70%";
            this.Menu_SourceDetection_ColorizationPercentage_70.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_70_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage_80
            // 
            this.Menu_SourceDetection_ColorizationPercentage_80.Name = "Menu_SourceDetection_ColorizationPercentage_80";
            this.Menu_SourceDetection_ColorizationPercentage_80.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_80.Text = "80%";
            this.Menu_SourceDetection_ColorizationPercentage_80.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_80_Click);
            // 
            // Menu_SourceDetection_ColorizationPercentage_90
            // 
            this.Menu_SourceDetection_ColorizationPercentage_90.Name = "Menu_SourceDetection_ColorizationPercentage_90";
            this.Menu_SourceDetection_ColorizationPercentage_90.Size = new System.Drawing.Size(120, 22);
            this.Menu_SourceDetection_ColorizationPercentage_90.Text = "90%";
            this.Menu_SourceDetection_ColorizationPercentage_90.Click += new System.EventHandler(this.Menu_SourceDetection_ColorizationPercentage_90_Click);
            // 
            // Menu_Playback
            // 
            this.Menu_Playback.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Playback_BeginRecording,
            this.Menu_Playback_OverrideExistingRecordings,
            this.toolStripSeparator12,
            this.Menu_Playback_Begin,
            this.Menu_Playback_ShowPlaybackControls,
            this.Menu_Playback_End,
            this.toolStripSeparator16,
            this.Menu_Playback_DeleteRecordedFiles});
            this.Menu_Playback.Name = "Menu_Playback";
            this.Menu_Playback.Size = new System.Drawing.Size(125, 20);
            this.Menu_Playback.Text = "Recording/Playback";
            this.Menu_Playback.DropDownOpened += new System.EventHandler(this.Menu_Playback_DropDownOpened);
            // 
            // Menu_Playback_BeginRecording
            // 
            this.Menu_Playback_BeginRecording.Name = "Menu_Playback_BeginRecording";
            this.Menu_Playback_BeginRecording.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_BeginRecording.Text = "Begin Recording";
            this.Menu_Playback_BeginRecording.Click += new System.EventHandler(this.Menu_Playback_BeginRecording_Click);
            // 
            // Menu_Playback_OverrideExistingRecordings
            // 
            this.Menu_Playback_OverrideExistingRecordings.Name = "Menu_Playback_OverrideExistingRecordings";
            this.Menu_Playback_OverrideExistingRecordings.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_OverrideExistingRecordings.Text = "Override Existing Recordings";
            this.Menu_Playback_OverrideExistingRecordings.Click += new System.EventHandler(this.Menu_Playback_OverrideExistingRecordings_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(222, 6);
            // 
            // Menu_Playback_Begin
            // 
            this.Menu_Playback_Begin.Name = "Menu_Playback_Begin";
            this.Menu_Playback_Begin.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_Begin.Text = "Begin Playback";
            this.Menu_Playback_Begin.Click += new System.EventHandler(this.Menu_Playback_LoadFiles_Click);
            // 
            // Menu_Playback_ShowPlaybackControls
            // 
            this.Menu_Playback_ShowPlaybackControls.Name = "Menu_Playback_ShowPlaybackControls";
            this.Menu_Playback_ShowPlaybackControls.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_ShowPlaybackControls.Text = "Show Playback Controls";
            this.Menu_Playback_ShowPlaybackControls.Click += new System.EventHandler(this.Menu_Playback_ShowPlaybackControlls_Click);
            // 
            // Menu_Playback_End
            // 
            this.Menu_Playback_End.Name = "Menu_Playback_End";
            this.Menu_Playback_End.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_End.Text = "End Playback";
            this.Menu_Playback_End.Click += new System.EventHandler(this.Menu_Playback_EndPlayback_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(222, 6);
            // 
            // Menu_Playback_DeleteRecordedFiles
            // 
            this.Menu_Playback_DeleteRecordedFiles.Name = "Menu_Playback_DeleteRecordedFiles";
            this.Menu_Playback_DeleteRecordedFiles.Size = new System.Drawing.Size(225, 22);
            this.Menu_Playback_DeleteRecordedFiles.Text = "Delete Recorded Files";
            this.Menu_Playback_DeleteRecordedFiles.Click += new System.EventHandler(this.Menu_Playback_DeleteRecordedFiles_Click);
            // 
            // Menu_Updates
            // 
            this.Menu_Updates.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Updates_CheckForUpdates,
            this.toolStripSeparator13,
            this.Menu_Updates_UpdateAllNodes});
            this.Menu_Updates.Name = "Menu_Updates";
            this.Menu_Updates.Size = new System.Drawing.Size(62, 20);
            this.Menu_Updates.Text = "Updates";
            this.Menu_Updates.DropDownOpening += new System.EventHandler(this.Menu_Updates_DropDownOpening);
            // 
            // Menu_Updates_CheckForUpdates
            // 
            this.Menu_Updates_CheckForUpdates.Name = "Menu_Updates_CheckForUpdates";
            this.Menu_Updates_CheckForUpdates.Size = new System.Drawing.Size(180, 22);
            this.Menu_Updates_CheckForUpdates.Text = "Check For Updates";
            this.Menu_Updates_CheckForUpdates.Click += new System.EventHandler(this.Menu_Updates_Check_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(177, 6);
            // 
            // Menu_Updates_UpdateAllNodes
            // 
            this.Menu_Updates_UpdateAllNodes.Enabled = false;
            this.Menu_Updates_UpdateAllNodes.Name = "Menu_Updates_UpdateAllNodes";
            this.Menu_Updates_UpdateAllNodes.Size = new System.Drawing.Size(180, 22);
            this.Menu_Updates_UpdateAllNodes.Text = "Update All Nodes";
            this.Menu_Updates_UpdateAllNodes.Click += new System.EventHandler(this.Menu_Updates_UpdateAllNodes_Click);
            // 
            // Menu_Help
            // 
            this.Menu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Help_UserManual,
            this.toolStripSeparator17,
            this.Menu_Help_SaveErrorLogs,
            this.Menu_Help_SaveErrorLogsFromSelectedNode,
            this.toolStripSeparator18,
            this.Menu_Help_VersionHistory,
            this.Menu_Help_About});
            this.Menu_Help.Name = "Menu_Help";
            this.Menu_Help.Size = new System.Drawing.Size(44, 20);
            this.Menu_Help.Text = "Help";
            this.Menu_Help.DropDownOpening += new System.EventHandler(this.Menu_Help_DropDownOpening);
            // 
            // Menu_Help_UserManual
            // 
            this.Menu_Help_UserManual.Name = "Menu_Help_UserManual";
            this.Menu_Help_UserManual.Size = new System.Drawing.Size(264, 22);
            this.Menu_Help_UserManual.Text = "Operation Manual";
            this.Menu_Help_UserManual.Click += new System.EventHandler(this.Menu_Help_UserManual_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(261, 6);
            // 
            // Menu_Help_SaveErrorLogs
            // 
            this.Menu_Help_SaveErrorLogs.Name = "Menu_Help_SaveErrorLogs";
            this.Menu_Help_SaveErrorLogs.Size = new System.Drawing.Size(264, 22);
            this.Menu_Help_SaveErrorLogs.Text = "Save Error Logs";
            this.Menu_Help_SaveErrorLogs.Click += new System.EventHandler(this.Menu_Help_SaveErrorLogs_Click);
            // 
            // Menu_Help_SaveErrorLogsFromSelectedNode
            // 
            this.Menu_Help_SaveErrorLogsFromSelectedNode.Name = "Menu_Help_SaveErrorLogsFromSelectedNode";
            this.Menu_Help_SaveErrorLogsFromSelectedNode.Size = new System.Drawing.Size(264, 22);
            this.Menu_Help_SaveErrorLogsFromSelectedNode.Text = "Save Error Logs From Selected Node";
            this.Menu_Help_SaveErrorLogsFromSelectedNode.Click += new System.EventHandler(this.Menu_Help_SaveErrorLogsFromSelectedNode_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(261, 6);
            // 
            // Menu_Help_VersionHistory
            // 
            this.Menu_Help_VersionHistory.Name = "Menu_Help_VersionHistory";
            this.Menu_Help_VersionHistory.Size = new System.Drawing.Size(264, 22);
            this.Menu_Help_VersionHistory.Text = "Version History";
            this.Menu_Help_VersionHistory.Click += new System.EventHandler(this.Menu_Help_VersionHistory_Click);
            // 
            // Menu_Help_About
            // 
            this.Menu_Help_About.Name = "Menu_Help_About";
            this.Menu_Help_About.Size = new System.Drawing.Size(264, 22);
            this.Menu_Help_About.Text = "About Foxhunt";
            this.Menu_Help_About.Click += new System.EventHandler(this.Menu_Help_About_Click);
            // 
            // dockSurface
            // 
            this.dockSurface.BackColor = System.Drawing.Color.White;
            this.dockSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockSurface.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockSurface.DockBottomPortion = 168D;
            this.dockSurface.DockLeftPortion = 330D;
            this.dockSurface.DockRightPortion = 330D;
            this.dockSurface.DockTopPortion = 168D;
            this.dockSurface.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockSurface.Location = new System.Drawing.Point(0, 24);
            this.dockSurface.Name = "dockSurface";
            this.dockSurface.Size = new System.Drawing.Size(923, 631);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockSurface.Skin = dockPanelSkin1;
            this.dockSurface.SupportDeeplyNestedContent = true;
            this.dockSurface.TabIndex = 0;
            // 
            // zoomButton1
            // 
            this.zoomButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zoomButton1.BackColor = System.Drawing.Color.White;
            this.zoomButton1.ForeColor = System.Drawing.Color.White;
            this.zoomButton1.Location = new System.Drawing.Point(880, 35);
            this.zoomButton1.Name = "zoomButton1";
            this.zoomButton1.Size = new System.Drawing.Size(33, 67);
            this.zoomButton1.TabIndex = 5;
            this.zoomButton1.Text = "zoomButton1";
            // 
            // FoxhuntRTMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(923, 655);
            this.Controls.Add(this.zoomButton1);
            this.Controls.Add(this.dockSurface);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FoxhuntRTMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Foxhunt Remote Terminal";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Application_FormClosing);
            this.Load += new System.EventHandler(this.Application_Load);
            this.Shown += new System.EventHandler(this.Application_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        } 
		#endregion
    
    }
}
