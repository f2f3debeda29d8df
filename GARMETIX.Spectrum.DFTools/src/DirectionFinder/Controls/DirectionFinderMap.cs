/*
 * Map control for direction finding: it holds the map overlays and the receiver, GPS and search
 * state, and turns incoming DF readings into display updates. Each public setting property only
 * raises SettingsChanged with a title and value, while its matching Internal property writes to
 * _df and refreshes the readout, signal bar or button pages. The Hardware setter builds the device
 * object for the chosen type and wires its DFReady and ErrorOccured events into the shared
 * HardwareInterface. ReceivedDFData is the entry point for each new reading: it updates level,
 * quality and bearing, draws the bearing from the current GPS marker and can hand the reading to a
 * background heat map thread. CheckForInternet switches the map between server and cache-only tile
 * access as connectivity changes.
 */
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.CALVEFENDataSearch.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.Media;
using GARMETIX.Spectrum.Utilities;
using System.Drawing.Text;
using GMap.NET.MapProviders;
using GARMETIX.Spectrum.UI.SuperContextMenu;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    /// <summary>
    /// Main map control used for Direction Finding control.
    /// </summary>
    public partial class DirectionFinderMap : DirectionFinderControl
    {
        #region Public Variables

        private SearchUIForm suif;

        /// <summary>
        /// Starts at None, meaning no fault condition is recorded when the control is created.
        /// </summary>
        public DirectionFinder.Classes.FaultConditions _currentErrorCondition = DirectionFinder.Classes.FaultConditions.None;

        /// <summary>
        /// Indicates maximum number of gps points.
        /// </summary>
        public const int NUM_GPS_POINTS = 1000;

        /// <summary>
        /// Optional; when set, the SignalLevel setter passes every new level to its LineLevel, and
        /// when null that step is skipped.
        /// </summary>
        public AudioSquelchHelper SquelchHelper;

        /// <summary>
        /// Indicates if the map is fastforwarding GPS Data.
        /// </summary>
        public bool FastForwarding = false;

        /// <summary>
        /// Timer thread for checking internet connection.
        /// </summary>
        public System.Threading.Timer InternetConnectionChecker = null;
        #endregion

        #region Private Variables

        private PoperContainer numPadContainer = null;
        private PictureBox loadingImage = null;
        /// <summary>
        /// Backing field for Hardware, assigned only after the switch, so an unrecognised type is
        /// stored here as None.
        /// </summary>
        private DFHardware.HardwareType _directionFinderHardware;
        bool _findMultiSiteSourceOn = false;
        bool _findSourceOn = false;
        private double _colorizationPercentage;
        private int _searchAreaSize;
        /// <summary>
        /// The default coordinate display format is DDDMMmmm until the user picks another.
        /// </summary>
        private GeoCoordinate.Format _gpsType = GeoCoordinate.Format.DDDMMmmm;
        private bool _gpsMapTracking = false;
        private bool _buttonsEnabled = false;
        private MapAppearanceType _mapAppearance;
        private bool _displaySpeed;
        private bool _enableSourceDetection;

        #endregion

        #region Protected Variables

        /// <summary>
        /// Custom overlay for giving direction finding class interface to map overlays.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.custom' hides inherited member 'DirectionFinderControl.custom'. Use the new keyword if hiding was intended.
        internal GMapOverlay custom;
#pragma warning restore CS0108 // 'DirectionFinderMap.custom' hides inherited member 'DirectionFinderControl.custom'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for KML content; unlike the overlays below it does not hide a base class member.
        /// </summary>
        internal GMapOverlay kmlLayer;

        /// <summary>
        /// Overlay for holding the custom arcs.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.customArcs' hides inherited member 'DirectionFinderControl.customArcs'. Use the new keyword if hiding was intended.
        internal GMapOverlay customArcs;
#pragma warning restore CS0108 // 'DirectionFinderMap.customArcs' hides inherited member 'DirectionFinderControl.customArcs'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for holding the RFI Marker
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.rfi' hides inherited member 'DirectionFinderControl.rfi'. Use the new keyword if hiding was intended.
        internal GMapOverlay rfi;
#pragma warning restore CS0108 // 'DirectionFinderMap.rfi' hides inherited member 'DirectionFinderControl.rfi'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overaly for holding the gps markers.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.gps' hides inherited member 'DirectionFinderControl.gps'. Use the new keyword if hiding was intended.
        internal GMapOverlay gps;
#pragma warning restore CS0108 // 'DirectionFinderMap.gps' hides inherited member 'DirectionFinderControl.gps'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for rendering the heatmap image.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.imaging' hides inherited member 'DirectionFinderControl.imaging'. Use the new keyword if hiding was intended.
        internal GMapOverlay imaging;
#pragma warning restore CS0108 // 'DirectionFinderMap.imaging' hides inherited member 'DirectionFinderControl.imaging'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for rendering the polygon search area.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.polygons' hides inherited member 'DirectionFinderControl.polygons'. Use the new keyword if hiding was intended.
        internal GMapOverlay polygons;
#pragma warning restore CS0108 // 'DirectionFinderMap.polygons' hides inherited member 'DirectionFinderControl.polygons'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for rendering the live line bearing.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.bearing' hides inherited member 'DirectionFinderControl.bearing'. Use the new keyword if hiding was intended.
        internal GMapOverlay bearing;
#pragma warning restore CS0108 // 'DirectionFinderMap.bearing' hides inherited member 'DirectionFinderControl.bearing'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for rendering the multi-site bearings.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.multisite' hides inherited member 'DirectionFinderControl.multisite'. Use the new keyword if hiding was intended.
        internal GMapOverlay multisite;
#pragma warning restore CS0108 // 'DirectionFinderMap.multisite' hides inherited member 'DirectionFinderControl.multisite'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for generating a GMF file.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.gmf' hides inherited member 'DirectionFinderControl.gmf'. Use the new keyword if hiding was intended.
        internal GMapOverlay gmf;
#pragma warning restore CS0108 // 'DirectionFinderMap.gmf' hides inherited member 'DirectionFinderControl.gmf'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Overlay for generating a rlos which is the heatmap results.
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.rlos' hides inherited member 'DirectionFinderControl.rlos'. Use the new keyword if hiding was intended.
        internal GMapOverlay rlos;
#pragma warning restore CS0108 // 'DirectionFinderMap.rlos' hides inherited member 'DirectionFinderControl.rlos'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Image to be rendered for heat map
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.standaloneHeatMap' hides inherited member 'DirectionFinderControl.standaloneHeatMap'. Use the new keyword if hiding was intended.
        internal GMapCustomImage standaloneHeatMap;
#pragma warning restore CS0108 // 'DirectionFinderMap.standaloneHeatMap' hides inherited member 'DirectionFinderControl.standaloneHeatMap'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Image to be rendered for heat map
        /// </summary>
#pragma warning disable CS0108 // 'DirectionFinderMap.multisiteHeatMap' hides inherited member 'DirectionFinderControl.multisiteHeatMap'. Use the new keyword if hiding was intended.
        internal GMapCustomImage multisiteHeatMap;
#pragma warning restore CS0108 // 'DirectionFinderMap.multisiteHeatMap' hides inherited member 'DirectionFinderControl.multisiteHeatMap'. Use the new keyword if hiding was intended.

        /// <summary>
        /// Single polygon used for the search area drawn on the map.
        /// </summary>
        private GMapPolygon polygon;
        /// <summary>
        /// Public and null until an RFI marker is placed.
        /// </summary>
        public GMapRFIMarker RFIMarker = null;
        private bool isDraggingMarker = false;
        private GMapMarker currentMarker;
        /// <summary>
        /// Current GPS position marker; ReceivedDFData draws nothing while this is null and uses
        /// its Position as the bearing origin.
        /// </summary>
        private GMapGPSMarker GPScurrent;

        #endregion

        #region Heatmap Area for Polygon

        /// <summary>
        /// Corners and centre of the area covered by the heat map image, kept as latitude and
        /// longitude points.
        /// </summary>
        private PointLatLng heatTL;
        private PointLatLng heatTR;
        private PointLatLng heatBL;
        private PointLatLng heatBR;
        private PointLatLng heatCenter;

        #endregion
        /// <summary>
        /// Connection, query engine and parameters used for CALVEFEN database searches.
        /// </summary>
        private CALVEFENDataConnection calvefen;
        private CALVEFENQueryEngine aqe;
        private CALVEFENSearchParameters searchParameters;
        /// <summary>
        /// Search pads for area and frequency searches, each shown inside its own PoperContainer.
        /// </summary>
        private CALVEFENSearchControl circleSearchAdvPad;
        private CALVEFENSearchControl freqSearchAdvPad;
        private PoperContainer circleSearchPadContainer = null, freqSearchPadContainer = null;

        //used for measureing distance
        private MapRuler distanceMeasurement = null;
        /// <summary>
        /// Dragging state; the offset and start point are kept so a drag can be told apart from a
        /// click once the movement passes a threshold.
        /// </summary>
        private Point draggingOffset;
        private Point draggingStart;
        private bool exceededDraggingThreshold;

        #region Controls

        /// <summary>
        /// Designer container that owns the child components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ButtonPanel buttonPanel1;
        private Label mousePos;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The map itself; CheckForInternet changes its tile access mode and the squelch setter
        /// redraws it.
        /// </summary>
        internal Map MainMap;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem sourceDetectionToolStripMenuItem;
        private ToolStripMenuItem startToolStripMenuItem;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem resetToolStripMenuItem;
        private ToolStripMenuItem knownSourceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem colorizationPercentageToolStripMenuItem;
        private ToolStripMenuItem searchAreaSizeToolStripMenuItem;
        private ToolStripMenuItem kmToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem kmToolStripMenuItem1;
        private ToolStripMenuItem kmToolStripMenuItem2;
        private ToolStripMenuItem kmToolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem clearCALVEFENDataStripMenuItem;
        private ToolStripMenuItem newMarkerToolStripMenuItem;
        private ToolStripMenuItem clearMarkersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem gPSToolStripMenuItem;
        private ToolStripMenuItem formatToolStripMenuItem;
        private ToolStripMenuItem clearGPSTrackToolStripMenuItem;
        private ToolStripMenuItem trackMapWithGPSToolStripMenuItem;
        private ToolStripMenuItem dDDMMSSssToolStripMenuItem;
        private ToolStripMenuItem dDDMMmmmmToolStripMenuItem;
        private ToolStripMenuItem dDDddddToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem prefetchMapsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem streetViewToolStripMenuItem;
        private ToolStripMenuItem satelliteViewToolStripMenuItem;
        private ToolStripMenuItem loadCALVEFENDataToolStripMenuItem;
        private ToolStripMenuItem quickCALVEFENSearchToolStripMenuItem;
        private ToolStripMenuItem detailedCALVEFENSearchToolStripMenuItem;
        private ToolStripMenuItem getLastestDataToolStripMenuItem;
        private ToolStripMenuItem kmToolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem kmToolStripMenuItem5;
        private ToolStripMenuItem kmToolStripMenuItem6;
        private ToolStripMenuItem kmToolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem exportMarkerListToolStripMenuItem;
        private ToolStripMenuItem importMarkerListToolStripMenuItem;
        private ToolStripMenuItem measureDistanceToolStripMenuItem;
        private Panel settingsPanel;
        /// <summary>
        /// Shows the signal level; its LevelMarker follows the squelch and its colour turns red
        /// while the level is below the squelch.
        /// </summary>
        private GARMETIX.Spectrum.UI.ProgressBar signalBar;
        private Speedometer speedometer;
        /// <summary>
        /// Shows frequency, receiver mode and integration time; InternalFrequency and
        /// InternalReceiverMode rebuild it.
        /// </summary>
        private Label lblReadout;
        private GARMETIX.Spectrum.UI.ProgressBar qualityBar;
        private Label qualityLabel;
        private Label signalLabel;
        private Label lblOrientation;
        private GARMETIX.Spectrum.UI.ZoomButton zoomButton;
        private Label bearingWarning;

        #endregion

        #region Events

        /// <summary>
        /// Raised for CALVEFEN searches that finish or are cleared.
        /// </summary>
        public event GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.CALVEFENSearchEventHandler CALVEFENSearchCompleted;
        public event GARMETIX.Spectrum.DFTools.DirectionFinder.Classes.CALVEFENSearchEventHandler CALVEFENSearchCleared;

        public virtual event MultisiteEventHandler MultisiteMarkerClicked;

        /// <summary>
        /// Occurs when custom bearing marker has moved.
        /// </summary>
        public event RFIMarkerEventHandler RFIMarkerMoved;

        /// <summary>
        /// Occurs when a setting has been changed.
        /// </summary>
        public override event DirectionFinderControl.EventHandler SettingsChanged;

        #endregion

        #region Collected Property Changed Event

        /// <summary>
        /// Raises SettingsChanged with only a title; with no subscribers the call does nothing, so
        /// no setting changes at all.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle));
        }

        /// <summary>
        /// Integer overload, also used for booleans encoded as 1 or 0.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, int numInt)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numInt));
        }

        /// <summary>
        /// Double overload, used for frequency and bandwidth.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, double numDouble)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numDouble));
        }

        /// <summary>
        /// String overload, used for enum values passed as their names.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, string enumString)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, enumString));
        }

        /// <summary>
        /// Overload that carries all three value kinds in one event.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, int numInt, double numDouble, string enumString)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numInt, numDouble, enumString));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets current DF hardware.
        /// </summary>
        [Browsable(true), Category("DF Hardware")]
        public override DFHardware.HardwareType Hardware
        {
            // Returns the type last stored by the setter, which may be None rather than the type
            // that was asked for.
            get { return _directionFinderHardware; }
            set
            {
                // Turned off before the switch; only the RedRock branch turns it back on, so every
                // other type leaves it false.
                DirectionFinderControl.HardwareInterface.UpdateSettingsFromDFData = false;
                // Each branch builds a new device object, subscribes its DFReady to
                // HardwareInterface.UpdateDF so readings reach the interface, and subscribes its
                // ErrorOccured to Hardware_ErrorOccured before installing it.
                switch (value)
                {
                    // None installs a plain DFHardware with no event subscriptions.
                    case DFHardware.HardwareType.None:
                        DirectionFinderControl.HardwareInterface.Hardware = new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware();
                        break;
                    case DFHardware.HardwareType.CDF9200:
                        CDF9200 cdf9200 = new CDF9200();
                        cdf9200.DFReady += new DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        cdf9200.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = cdf9200;
                        break;
                    case DFHardware.HardwareType.Cubic4400:
                        // Cubic4400, Cubic4006 and CDF9200s all use the CubicDRS class and differ
                        // only by the Type given to it.
                        CubicDRS cpu4400 = new CubicDRS() { Type = DFHardware.HardwareType.Cubic4400 };
                        cpu4400.DFReady += new DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        cpu4400.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = cpu4400;
                        break;
                    case DFHardware.HardwareType.Cubic4006:
                        CubicDRS cpu4006 = new CubicDRS() { Type = DFHardware.HardwareType.Cubic4006 };
                        cpu4006.DFReady += new DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        cpu4006.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = cpu4006;
                        break;
                    case DFHardware.HardwareType.CDF9200s:
                        CubicDRS cpu9200 = new CubicDRS() { Type = DFHardware.HardwareType.CDF9200s };
                        cpu9200.DFReady += new DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        cpu9200.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = cpu9200;
                        break;
                    case DFHardware.HardwareType.RedRock:
                        RedRockDF rrdf = new RedRockDF();
                        rrdf.DFReady += new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        rrdf.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = rrdf;
                        // RedRock is the only hardware for which settings are taken back from the
                        // DF data it reports.
                        DirectionFinderControl.HardwareInterface.UpdateSettingsFromDFData = true;
                        break;
                    case DFHardware.HardwareType.RDFDF1000:
                        RDF_DFP1000 rdfDFP1000 = new RDF_DFP1000();
                        rdfDFP1000.DFReady += new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        rdfDFP1000.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = rdfDFP1000;
                        break;
                    case DFHardware.HardwareType.RDFDF1000IR:
                        RDF_DFP1000_IR rdfDFP1000IR = new RDF_DFP1000_IR();
                        rdfDFP1000IR.DFReady += new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        rdfDFP1000IR.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = rdfDFP1000IR;
                        break;
                    case DFHardware.HardwareType.Mk4GARMETIX:
                        Mk4GARMETIX mk4GARMETIX = new Mk4GARMETIX();
                        mk4GARMETIX.DFReady += new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware.EventHandler(DirectionFinderControl.HardwareInterface.UpdateDF);
                        mk4GARMETIX.ErrorOccured += Hardware_ErrorOccured;
                        DirectionFinderControl.HardwareInterface.Hardware = mk4GARMETIX;
                        break;
                    default:
                        // An unknown value is replaced with None here, so DFSettings, the
                        // interface and the backing field all record None.
                        value = DFHardware.HardwareType.None;
                        DirectionFinderControl.HardwareInterface.Hardware = new DFHardware();
                        break;
                }
                
                // Records the chosen type in the shared DFSettings and tells the hardware
                // interface, after the device object is in place.
                DirectionFinder.Classes.DFSettings.Hardware = value;
                DirectionFinderControl.HardwareInterface.SetHardwareType(value);

                // Updated last, so the getter reports the new type only once the device and
                // settings have changed.
                _directionFinderHardware = value;
            }
        }

        /// <summary>
        /// Write-only; changes the MapHardwareMain page and _df flags for the given type. That page
        /// must exist in buttonPanel1, since the result of FindPage is used without a null check.
        /// </summary>
        internal override DFHardware.HardwareType InternalHardware
        {
            set
            {
                var page = (MapHardwareMain)buttonPanel1.FindPage("MapHardwareMain");
                switch (value)
                {
                    case DFHardware.HardwareType.RedRock:
                        // RedRock is the only type that does not force a bandwidth change when the
                        // receiver mode changes.
                        _df.ForceBandwidthOnReceiverModeChange = false;
                        page.ShowGainSettings = false;
                        page.button1.Enabled = true;
                        page.button2.Enabled = true;
                        page.button4.Enabled = false;
                        break;
                    case DFHardware.HardwareType.RDFDF1000:
                    // The two RDFDF1000 types share one branch that does not touch button4, so it
                    // keeps whatever Enabled state it had.
                    case DFHardware.HardwareType.RDFDF1000IR:
                        _df.ForceBandwidthOnReceiverModeChange = true;
                        page.ShowGainSettings = false;
                        page.button1.Enabled = true;
                        page.button2.Enabled = false;
                        break;
                    case DFHardware.HardwareType.Mk4GARMETIX:
                        _df.ForceBandwidthOnReceiverModeChange = true;
                        page.ShowGainSettings = false;
                        page.button1.Enabled = false;
                        page.button2.Enabled = false;
                        page.button4.Enabled = true;
                        break;
                    default:
                        _df.ForceBandwidthOnReceiverModeChange = true;
                        // Every branch hides the gain settings; the branches differ only in the
                        // bandwidth flag and which buttons are enabled.
                        page.ShowGainSettings = false;
                        page.button1.Enabled = true;
                        page.button2.Enabled = false;
                        page.button4.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Checks for internet connection.
        /// </summary>
        /// <param name="stateInfo"></param>
        private void CheckForInternet(object stateInfo)
        {
            // Any exception from the lookup counts as no connection.
            try
            {
                // Name resolution is the only test; the host comes from the InternetCheckHost app
                // setting, with a built-in default host when the setting is absent.
                Dns.GetHostEntry(System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.bing.com");
                // Mode is only reassigned when the detected state changes, so repeated checks with
                // the same result leave the map alone.
                if (!InternetDetected)
                {
                    // Connectivity regained: the map may fetch tiles from the server as well as
                    // its cache.
                    MainMap.Manager.Mode = AccessMode.ServerAndCache;
                    InternetDetected = true;
                }
            }
            catch
            {
                if (InternetDetected)
                {
                    // Connectivity lost: the map is limited to cached tiles.
                    MainMap.Manager.Mode = AccessMode.CacheOnly;
                    InternetDetected = false;
                }
            }
        }

        /// <summary>
        /// Sets received df data.
        /// </summary>
        internal override DFData ReceivedDFData
        {
            set
            {
                // Any exception while applying the reading is logged and not rethrown, so the
                // caller never sees a failure and later fields in the reading may be left
                // unapplied.
                try
                {
                    // A level equal to the squelch counts as above it for colouring; for example
                    // level 40 with squelch 40 stays white.
                    if (value.SignalLevel < (int)InternalSignalSquelch)
                    {
                        signalBar.MainColor = Color.Red;
                    }
                    else
                    {
                        signalBar.MainColor = Color.White;
                    }


                    // The SignalLevel setter stores the value in _df, updates the bar and feeds
                    // the squelch helper.
                    SignalLevel = value.SignalLevel;
                    Quality = value.Quality;

                    // The absolute bearing is the relative bearing plus the current heading; for
                    // example relative 30 with heading 100 gives 130.
                    Bearing = (double)(value.RelativeBearing + Heading);
                    RelativeBearing = value.RelativeBearing;

                    // A bandwidth of -1 means the reading carries none, so the current bandwidth
                    // is kept.
                    if (value.Bandwidth != -1)
                        InternalBandwidth = value.Bandwidth;

                    // No bearing is plotted until a GPS marker exists.
                    if (GPScurrent != null)
                    {

                        // The bearing line is drawn for every reading, whatever its level against
                        // the squelch.
                        AddBearingToMap(GPScurrent.Position, value);
                        // Heat map data is added only while source finding is on, the level is
                        // strictly above the squelch, and the GPS is moving and not a fixed site.
                        // A reading exactly at the squelch is drawn but not added.
                        if (FindSourceOn && value.SignalLevel > InternalSignalSquelch && GPSInterface.IsMoving && !GPSInterface.FixedSite)
                        {
                            // The position and reading are copied into locals for the thread;
                            // Heading is read only when the thread runs, so it may differ from the
                            // heading used for the line above.
                            PointLatLng position = GPScurrent.Position;
                            DFData bearingData = value;
                            // A new thread is started for each qualifying reading, and the setter
                            // returns without waiting for the heat map work.
                            new System.Threading.Thread(() => AddBearingToHeatMap(position, Heading, bearingData, true)).Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The whole reading is dropped after logging; the map may show only part of
                    // it.
                    Logger.Error("Something Happening in the Receive DF Data Method", ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets current DF receiver frequency.
        /// </summary>
        [Browsable(true), Category("DF Receiver")]
        public override double Frequency
        {
            // Reads from _df; assigning Frequency does not change _df here, it only raises
            // SettingsChanged titled Frequency with the value.
            get { return InternalFrequency; }
            set
            {
                PropertyChangedEventPop("Frequency", value);
            }
        }
        internal override double InternalFrequency
        {
            get { return _df.Frequency; }
            set
            {
                // Only a different frequency updates _df and rebuilds the readout.
                if (_df.Frequency != value)
                {
                    _df.Frequency = value;
                    // Readout is the formatted frequency, a line break, then mode and integration
                    // time truncated to whole milliseconds, for example 250.7 becomes "250 ms".
                    lblReadout.Text = new GARMETIX.Spectrum.DFTools.Classes.FrequencyClass(_df.Frequency).ToString() + "\n" + _df.ReceiverMode.ToString() + " | " + string.Format("{0} ms", ((int)_df.IntegrationTime).ToString());
                }
            }
        }

        /// <summary>
        /// Gets or sets the signal level.
        /// </summary>
        [Browsable(true), Category("DF Receiver")]
        internal override int SignalLevel
        {
            get { return _df.SignalLevel; }
            set
            {
                // No range check; the bar and squelch helper are given the value read back from
                // _df.
                _df.SignalLevel = value;
                    signalBar.Value = _df.SignalLevel;
                if (SquelchHelper != null)
                {
                    this.SquelchHelper.LineLevel = _df.SignalLevel;
                }

            }
        }
        /// <summary>
        /// Gets or sets the signal squelch.
        /// </summary>
        /// 
        [Browsable(true), Category("DF Receiver")]
        public override int SignalSquelch
        {
            get { return InternalSignalSquelch; }
            set
            {
                // Only raises SettingsChanged titled Signal Squelch; the squelch itself changes
                // through InternalSignalSquelch.
                PropertyChangedEventPop("Signal Squelch", value);
            }
        }

        internal override int InternalSignalSquelch
        {
            get { return _df.SignalSquelch; }
            set
            {
                // The equality test is on the raw value before clamping, so with a current squelch
                // of 100 an input of 150 still passes, is clamped to 100 and is written again.
                if (_df.SignalSquelch != value)
                {
                    // Clamped to the 0 to 100 range; for example -5 becomes 0 and 130 becomes 100.
                    if (value > 100)
                        value = 100;
                    else if (value < 0)
                        value = 0;

                    _df.SignalSquelch = value;
                    signalBar.LevelMarker = _df.SignalSquelch;

                    // Below the squelch the bar turns red and the bearing line becomes dashed at
                    // alpha 130; otherwise white, solid and fully opaque. The line keeps its
                    // existing RGB colour.
                    if (SignalLevel < InternalSignalSquelch)
                    {
                        signalBar.MainColor = Color.Red;
                        BearingRoute.Stroke.DashStyle = DashStyle.Dash;
                        BearingRoute.Stroke.Color = Color.FromArgb(130, BearingRoute.Stroke.Color);
                    }
                    else
                    {
                        signalBar.MainColor = Color.White;
                        BearingRoute.Stroke.DashStyle = DashStyle.Solid;
                        BearingRoute.Stroke.Color = Color.FromArgb(255, BearingRoute.Stroke.Color);
                    }

                    // The route's screen position is recomputed and the map invalidated so the
                    // restyled bearing line is redrawn.
                    this.MainMap.UpdateRouteLocalPosition(this.BearingRoute);
                    this.MainMap.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the gain value.
        /// </summary>
        [Browsable(true), Category("DF Processor")]
        public override int Gain
        {
            get { return InternalGain; }
            // Raises SettingsChanged titled GAIN; it does not write the gain.
            set { PropertyChangedEventPop("GAIN", value); }
        }

        internal override int InternalGain
        {
            get { return _df.Gain; }
            // Writes straight to _df with no range or change check.
            set { _df.Gain = value; }
        }

        /// <summary>
        /// Gets or sets the vatn value.
        /// </summary>
        [Browsable(true), Category("DF Processor")]
        public override int VATN
        {
            get { return InternalVATN; }
            // Raises SettingsChanged titled VATN; _df changes only through InternalVATN.
            set { PropertyChangedEventPop("VATN", value); }
        }

        internal override int InternalVATN
        {
            get { return _df.VATN; }
            // Writes straight to _df with no range or change check.
            set { _df.VATN = value; }
        }
        /// <summary>
        /// Gets or sets the RxATT (Attenuation) mode.
        /// </summary>
        [Browsable(true), Category("DF Processor")]
        public override bool RxAttenuation
        {
            get { return InternalRxAttenuation; }
            // The boolean is sent through the integer overload as 1 for on and 0 for off, titled
            // RX ATT.
            set { PropertyChangedEventPop("RX ATT", value ? 1 : 0); }
        }

        internal override bool InternalRxAttenuation
        {
            get { return _df.RxATT; }
            // Writes the attenuation flag straight to _df.
            set { _df.RxATT = value; }
        }

        /// <summary>
        /// Gets or sets the receiver made.
        /// </summary>
        [Browsable(true), Category("DF Receiver")]
        public override DFHardware.ReceiverModeType ReceiverMode
        {
            get { return InternalReceiverMode; }
            // The mode is sent as its enum name through the string overload, titled Receiver Mode.
            set { PropertyChangedEventPop("Receiver Mode", value.ToString()); }
        }
        internal override DFHardware.ReceiverModeType InternalReceiverMode
        {
            get { return _df.ReceiverMode; }
            set
            {
                // The change test compares the incoming value before Error is mapped, so a
                // repeated Error while in AM still runs the body.
                if (_df.ReceiverMode != value)
                {
                    // Error is not kept as a mode; it is stored as AM, and the AM button is
                    // checked.
                    if (value == DFHardware.ReceiverModeType.Error)
                        value = DFHardware.ReceiverModeType.AM;

                    _df.ReceiverMode = value;
                    lblReadout.Text = new GARMETIX.Spectrum.DFTools.Classes.FrequencyClass(_df.Frequency).ToString() + "\n" + _df.ReceiverMode.ToString() + " | " + string.Format("{0} ms", ((int)_df.IntegrationTime).ToString());

                    // Checks the matching radio button on the MapReceiverMode page; a mode other
                    // than AM, CW, FMN or FMW leaves the buttons as they were.
                    var page = (MapReceiverMode)buttonPanel1.FindPage("MapReceiverMode");
                    switch (_df.ReceiverMode)
                    {
                        case DFHardware.ReceiverModeType.AM:
                            page.button0.Checked = true;
                            break;
                        case DFHardware.ReceiverModeType.CW:
                            page.button1.Checked = true;
                            break;
                        case DFHardware.ReceiverModeType.FMN:
                            page.button2.Checked = true;
                            break;
                        case DFHardware.ReceiverModeType.FMW:
                            page.button3.Checked = true;
                            break;
                    }
                    
                }
            }
        }


        /// <summary>
        /// Gets or sets the bandwidth.
        /// </summary>
        [Browsable(true), Category("DF Receiver")]
        public override double Bandwidth
        {
            get { return InternalBandwidth; }
            // Raises SettingsChanged titled Bandwidth with the double value; the getter reads
            // InternalBandwidth, which ReceivedDFData also writes.
            set { PropertyChangedEventPop("Bandwidth", value); }
        }

        #endregion
    }
}
