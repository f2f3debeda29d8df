/*
 * Hosts a spectrum-analyzer display with a chart, a waterfall view, marker readouts, status labels
 * and a paged button panel, and binds it to one selectable hardware driver through
 * HardwareInterface. Most settings come in pairs. The public property only raises SettingsChanged
 * with a command title and value, while the Internal property stores the value and updates labels,
 * radio buttons and chart axes. Button-panel presses and context-menu picks go through
 * Event_PageChanged. It either raises SettingsChanged, changes markers directly, or opens the
 * numeric pad, whose result comes back in Event_NumPadChanged. Trace Changed events redraw the two
 * trace series and the four marker series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO.Ports;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.UI;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using GARMETIX.Spectrum.DFTools.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls
{
    /// <summary>
    /// The designer-generated members sit at the end of this same class, so InitializeComponent
    /// must run before any other constructor code touches the child controls or button pages.
    /// </summary>
    public class SpectrumAnalyzerControl : UserControl
    {
        /// <summary>
        /// Shared log4net logger named "SA"; it records hardware error warnings and exceptions
        /// caught while redrawing traces.
        /// </summary>
        static private log4net.ILog Logger = log4net.LogManager.GetLogger("SA");

        #region Control Definition

        #region Events
        /// <summary>
        /// This delegate hides System.EventHandler inside the class, which is why the constructor
        /// spells out System.EventHandler when it hooks the trace events. Handlers receive a
        /// ChangeSettingsEventArgs whose title says which setting is requested.
        /// </summary>
        public delegate void EventHandler(object sender, GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs e);
        /// <summary>
        /// Raised for each request to change a setting. Raising it does not change the control's
        /// own state: stored values and labels move only when the matching Internal property is
        /// assigned.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Each overload raises SettingsChanged only when a handler is attached, so a request with
        /// no subscriber is dropped. The static type of the second argument picks the overload. For
        /// example, "Auto RBW Off" passes false and so uses the bool form, while "Auto RBW On"
        /// passes an int ratio.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle));
            }
        }
        private void PropertyChangedEventPop(string propertyTitle, string valString)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle, valString));
            }
        }
        private void PropertyChangedEventPop(string propertyTitle, int numInt)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle, numInt));
            }
        }
        private void PropertyChangedEventPop(string propertyTitle, double numDouble)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle, numDouble));
            }
        }
        private void PropertyChangedEventPop(string propertyTitle, bool boolState)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle, boolState));
            }
        }
        /// <summary>
        /// Used for numeric-pad results. They carry the integer and the double reading together
        /// with false, and the handler takes whichever form suits the title.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, int numInt, double numDouble, bool boolState)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ChangeSettingsEventArgs(propertyTitle, numInt, numDouble, boolState));
            }
        }
        #endregion

        #region Hardware Interface Object
        /// <summary>
        /// One interface object for the life of the control. The Hardware setter swaps the driver
        /// inside it rather than replacing this object, so the AddControl registration done in the
        /// constructor keeps applying.
        /// </summary>
        public SAInterface HardwareInterface = new SAInterface();
        #endregion

        #region Traces
        /// <summary>
        /// The constructor fixes this at two traces with four markers each. Index 0 is bound to
        /// series Trace1 and index 1 to series Trace2. Marker slot n of either trace draws into
        /// series Marker(n+1).
        /// </summary>
        public TraceClass[] Trace;
        /// <summary>
        /// Built over Trace[0] and Trace[1] in the constructor. InternalTrace2Type sets its mode
        /// and averaging count, and the "Clear Min-Max" command resets its holds.
        /// </summary>
        private MathematicalTrace _trace2calculator;
        #endregion

        #region UI Panels and Viewports
        /// <summary>
        /// Popup host for numPad1. Event_PageChanged shows it for numeric settings, and both the
        /// page and pad handlers hide it first, so at most one pad entry is open.
        /// </summary>
        private GARMETIX.Spectrum.UI.SuperContextMenu.PoperContainer numPadContainer;
        private NumPad numPad1 = new NumPad();
        /// <summary>
        /// Full-size overlay with the loading image, visible only while Connect waits on
        /// HardwareInterface.Connect.
        /// </summary>
        private PictureBox loadingImage;
        /// <summary>
        /// Page that buttonPanel1_Load activates. The Hardware setter switches it between "Main"
        /// and "IQMenuMain" so that a later load shows the right home page.
        /// </summary>
        private string MenuPageToLoad = "Main";
        /// <summary>
        /// One-based marker slot, 1 to 4, recorded when the marker context menu opened. The menu
        /// item handlers format it into commands such as "M2 To Peak".
        /// </summary>
        private int ContextMarkerNumber;
        #endregion

        #region Hardware
        /// <summary>The hardware that the user interface should control.</summary>
        private SAHardware.SpectrumAnalyzerHardwareType _spectrumAnalyzerHardware;
        /// <summary>
        /// Unlike the other settings, assigning Hardware acts at once: it builds the driver,
        /// rewires the menu pages and stores the type, without raising SettingsChanged.
        /// </summary>
        [Browsable(true), Category("SA Hardware")]
        public SAHardware.SpectrumAnalyzerHardwareType Hardware
        {
            get { return _spectrumAnalyzerHardware; }
            set
            {
                // Re-enables every hardware button and restores AttenuationPage to "Attenuation"
                // before the per-model cases run. The model-specific disables below therefore
                // start from a clean page state and do not carry over from the previous model.
                EnableHardwareButtons(true);

                var pageAmplitudePower = (AmplitudeMain)buttonPanel1.FindPage("AmplitudeMain");
                var pageAttenuationMain = (AttenuationMain)buttonPanel1.FindPage("AttenuationMain");
                var pageAttentuation = (Attenuation)buttonPanel1.FindPage("Attenuation");
                var pageTrace2 = (Trace2)buttonPanel1.FindPage("Trace2");
                var pageMarkersMain = (MarkersMain)buttonPanel1.FindPage("MarkersMain");

                // The Mk4GARMETIX model uses the IQ menu as its home. Its span entry points at the
                // SpanMk4DF page, and both the Trace2 and Markers pages return to IQMenuMain
                // instead of the usual pages.
                if (value == SAHardware.SpectrumAnalyzerHardwareType.Mk4GARMETIX)
                {
                    var pageSpan = (IQMenuMain)buttonPanel1.FindPage("IQMenuMain");
                    pageSpan.SpanPage = "SpanMk4DF";

                    pageTrace2.HomePage = "IQMenuMain";
                    pageMarkersMain.HomePage = "IQMenuMain";
                    this.MenuPageToLoad = "IQMenuMain";
                    buttonPanel1.SetActivePage("IQMenuMain");
                }
                else
                {
                    pageTrace2.HomePage = "TraceMain";
                    pageMarkersMain.HomePage = "Main";
                    this.MenuPageToLoad = "Main";
                    buttonPanel1.SetActivePage("Main");
                }

                // Each driver case follows one pattern: create the driver, hook TraceReady to
                // HardwareInterface.UpdateTrace and ErrorOccured to Hardware_ErrorOccured, then
                // hand the driver to HardwareInterface. Removing each handler before adding it
                // leaves exactly one subscription of each on the new object.
                switch (value)
                {
                    case SAHardware.SpectrumAnalyzerHardwareType.None:
                        // None installs a plain SAHardware base object and turns the hardware
                        // buttons back off, which also returns the panel to the Main page.
                        HardwareInterface.Hardware = new SAHardware();
                        EnableHardwareButtons(false);
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.Tektronix_RFHawk:
                        var newRFHawk = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Tektronix_RFHawk();
                        newRFHawk.TraceReady -= HardwareInterface.UpdateTrace;
                        newRFHawk.TraceReady += HardwareInterface.UpdateTrace;
                        newRFHawk.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newRFHawk.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newRFHawk;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.Anritsu_S332D:
                        var newS332D = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Anritsu_S332D();
                        newS332D.TraceReady -= HardwareInterface.UpdateTrace;
                        newS332D.TraceReady += HardwareInterface.UpdateTrace;
                        newS332D.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newS332D.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newS332D;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.Anritsu_MS2034B:
                        var new2034B = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Anritsu_MS2034B();
                        new2034B.TraceReady -= HardwareInterface.UpdateTrace;
                        new2034B.TraceReady += HardwareInterface.UpdateTrace;
                        new2034B.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        new2034B.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = new2034B;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.Agilent_ESA:
                        var newESA = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Agilent_ESA();
                        newESA.TraceReady -= HardwareInterface.UpdateTrace;
                        newESA.TraceReady += HardwareInterface.UpdateTrace;
                        newESA.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newESA.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newESA;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.DRS_RedRockSA:
                        var newRedRock = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.DRS_RedRockSA();
                        newRedRock.TraceReady -= HardwareInterface.UpdateTrace;
                        newRedRock.TraceReady += HardwareInterface.UpdateTrace;
                        newRedRock.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newRedRock.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newRedRock;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.RandS_FSH3:
                        var newRSFSH3 = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.RandS_FSH3();
                        newRSFSH3.TraceReady -= HardwareInterface.UpdateTrace;
                        newRSFSH3.TraceReady += HardwareInterface.UpdateTrace;
                        newRSFSH3.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newRSFSH3.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newRSFSH3;
                        // This model turns off the first button on both the amplitude and
                        // attenuation pages right after the top of the setter re-enabled them.
                        pageAmplitudePower.button0.Enabled = false;
                        pageAttentuation.button0.Enabled = false;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.SignalHound_SA44B:
                        var newSA44B = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SignalHound_SA44B();
                        newSA44B.TraceReady -= HardwareInterface.UpdateTrace;
                        newSA44B.TraceReady += HardwareInterface.UpdateTrace;
                        newSA44B.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newSA44B.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newSA44B;
                        // The Signal Hound models relabel the attenuation menu from the driver's
                        // ValidAttenuationSettings. They also route the amplitude page to
                        // "SH_Attenuation" instead of "Attenuation".
                        pageAttenuationMain.UpdateLabels(newSA44B.ValidAttenuationSettings.Select(x => x.Label).ToArray());
                        pageAmplitudePower.AttenuationPage = "SH_Attenuation";
                        pageAmplitudePower.button3.Enabled = false;    // Don't know why...disable anyway
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.SignalHound_BB60:
                        var newBB60 = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SignalHound_BB60();
                        newBB60.TraceReady -= HardwareInterface.UpdateTrace;
                        newBB60.TraceReady += HardwareInterface.UpdateTrace;
                        newBB60.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newBB60.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newBB60;
                        // Same relabeling and routing as the SA44B case, except that this model
                        // turns off amplitude button0 rather than button3.
                        pageAttenuationMain.UpdateLabels(newBB60.ValidAttenuationSettings.Select(x => x.Label).ToArray());
                        pageAmplitudePower.AttenuationPage = "SH_Attenuation";
                        pageAmplitudePower.button0.Enabled = false;    // Don't know why...disable anyway
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.Mk4GARMETIX:
                        var newMk4GARMETIX = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Mk4GARMETIX();
                        newMk4GARMETIX.TraceReady -= HardwareInterface.UpdateTrace;
                        newMk4GARMETIX.TraceReady += HardwareInterface.UpdateTrace;
                        newMk4GARMETIX.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newMk4GARMETIX.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        // Set before the driver is installed. Through the guarded setter this
                        // moves the Y axis to -120..-20 and resets the waterfall to the same
                        // range, unless the position already was -20.
                        this.InternalVerticalPosition = -20;
                        this.HardwareInterface.Hardware = newMk4GARMETIX;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.RSA306:
                        var newRSA306 = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Tektronix_RSA306();
                        newRSA306.TraceReady -= HardwareInterface.UpdateTrace;
                        newRSA306.TraceReady += HardwareInterface.UpdateTrace;
                        newRSA306.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newRSA306.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newRSA306;
                        break;

                    case SAHardware.SpectrumAnalyzerHardwareType.RSA507:
                        var newRSA507 = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.Tektronix_RSA507();
                        newRSA507.TraceReady -= HardwareInterface.UpdateTrace;
                        newRSA507.TraceReady += HardwareInterface.UpdateTrace;
                        newRSA507.ErrorOccured -= new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        newRSA507.ErrorOccured += new SAHardware.ErrorHandler(Hardware_ErrorOccured);
                        this.HardwareInterface.Hardware = newRSA507;
                        break;

                    // An unrecognised type falls back to a base SAHardware, and None is what gets
                    // stored. Unlike the None case, the hardware buttons stay enabled from the top
                    // of the setter.
                    default:
                        value = SAHardware.SpectrumAnalyzerHardwareType.None;
                        HardwareInterface.Hardware = new SAHardware();
                        break;
                }
                // Stored last, after the driver is installed, so readers of Hardware see the type
                // that is actually in place.
                _spectrumAnalyzerHardware = value;
            }
        }
        #endregion

        #region Frequency Settings
        /// <summary>
        /// Derived values. The center and span setters rewrite them as center minus and plus half
        /// the span before the X axis is rebuilt; the constructor only zeroes them.
        /// </summary>
        private double _startFreq;
        private double _stopFreq;
        /// <summary>
        /// The span presets compare against 1e-3 for 1 kHz, so the frequencies held in these
        /// FrequencyClass wrappers are in MHz.
        /// </summary>
        private FrequencyClass _centerFreq;
        [Browsable(true), Category("SA Frequency")]
        public double CenterFrequency
        {
            get { return InternalCenterFrequency; }
            // Only raises "Center Frequency" with the requested value. The getter keeps returning
            // the current value until InternalCenterFrequency is assigned.
            set { PropertyChangedEventPop("Center Frequency", value); }
        }
        /// <summary>
        /// Applies a center frequency and redraws the frequency axis. Example: center 100 with span
        /// 10 gives start 95 and stop 105. The X arrays are rebuilt from those values, the chart
        /// axis is clamped to 95..105 and the CALVEFEN records are refreshed. Assigning the current
        /// value does nothing.
        /// </summary>
        internal double InternalCenterFrequency
        {
            get { return _centerFreq.Value; }
            set
            {
                if (_centerFreq.Value != value)
                {
                    _centerFreq.Value = value;
                    // Start and stop must be updated before GenerateXAxis, which reads _startFreq.
                    this._startFreq = (_centerFreq.Value - (_span.Value / 2));
                    this._stopFreq = (_centerFreq.Value + (_span.Value / 2));
                    GenerateXAxis();
                
                    viewSpectrum.ChartAreas["ChartArea1"].AxisX.Minimum = this._startFreq;
                    viewSpectrum.ChartAreas["ChartArea1"].AxisX.Maximum = this._stopFreq;
                    CALVEFENInteractionEngine.UpdateCALVEFENRecords();

                    labelCenter.Text = "Center: " + _centerFreq.ToString("0.#########");

                    // Update any digital marker (like auto-tune marker) that are now out of range
                    foreach (TraceClass t in Trace)
                    {
                        foreach (MarkerClass m in t.Marker)
                        {
                            if (m.Enabled)
                            {
                                // Enabled markers outside the new window move to the center. With
                                // a window of 95..105, a marker at 110 jumps to 100. Disabled
                                // markers keep their old frequency.
                                if (m.Frequency < _startFreq || m.Frequency > _stopFreq)
                                {
                                    m.Frequency = _centerFreq.Value;
                                }
                            }
                        }
                    }
                }
            }
        }
        private FrequencyClass _span;
        [Browsable(true), Category("SA Frequency")]
        public double SpanFrequency
        {
            get { return InternalSpanFrequency; }
            // Only raises "Span Frequency"; InternalSpanFrequency applies the change.
            set { PropertyChangedEventPop("Span Frequency", value); }
        }
        /// <summary>
        /// Applies a span. It recomputes start and stop around the current center and, when an
        /// auto-RBW ratio is set, derives RBW as span divided by the ratio (span 10 with ratio 1000
        /// gives 0.01). It then rebuilds the X axis, clamps the chart axis and refreshes CALVEFEN
        /// records. Finally it checks a preset span button on an exact match and re-centres enabled
        /// markers that fell outside the window.
        /// </summary>
        internal double InternalSpanFrequency
        {
            get { return _span.Value; }
            set
            {
                if (_span.Value != value)
                {
                    _span.Value = value;
                
                    _startFreq = (_centerFreq.Value - (_span.Value / 2));
                    _stopFreq = (_centerFreq.Value + (_span.Value / 2));
                    // A zero ratio means auto-RBW is off; the check also keeps the division from
                    // running with a zero divisor.
                    if (_RBWRatio != 0)
                    {
                        InternalRBW = (_span.Value / _RBWRatio);
                    }
                    GenerateXAxis();

                    viewSpectrum.ChartAreas["ChartArea1"].AxisX.Minimum = _startFreq;
                    viewSpectrum.ChartAreas["ChartArea1"].AxisX.Maximum = _stopFreq;
                    CALVEFENInteractionEngine.UpdateCALVEFENRecords();

                    labelSpan.Text = "Span: " + _span.ToString("0.######");

                    // Check to see if we need to update the preset span radio buttons
                    var pageSpan = (SpanMk4DF)buttonPanel1.FindPage("SpanMk4DF");
                    // Exact equality is used. The preset commands send 1/1000.0, 2/1000.0 and so
                    // on, which are the same doubles as these literals. Any other span leaves the
                    // preset buttons as they were.
                    if (_span.Value == 1e-3)                    // 1kHz
                    {
                        pageSpan.button0.Checked = true;
                    }
                    else if (_span.Value == 2e-3)               // 2kHz
                    {
                        pageSpan.button1.Checked = true;
                    }
                    else if (_span.Value == 4e-3)               // 4kHz
                    {
                        pageSpan.button2.Checked = true;
                    }
                    else if (_span.Value == 8e-3)               // 8kHz
                    {
                        pageSpan.button3.Checked = true;
                    }
                    else if (_span.Value == 16e-3)               // 16kHz
                    {
                        pageSpan.button4.Checked = true;
                    }

                    // Update any digital marker (like auto-tune marker) that are now out of range
                    int traceIndex = 0;
                    // Same out-of-window rule as in InternalCenterFrequency, written with an
                    // explicit marker index into t.Marker.
                    foreach (TraceClass t in Trace)
                    {
                        int markerIndex = 0;
                        foreach (MarkerClass m in t.Marker)
                        {
                            if (m.Enabled)
                            {
                                if (m.Frequency < _startFreq || m.Frequency > _stopFreq)
                                {
                                    t.Marker[markerIndex].Frequency = _centerFreq.Value;
                                }
                            }
                            markerIndex++;
                        }
                        traceIndex++;
                    }
                }
            }
        }
        private FrequencyClass _RBW;
        [Browsable(true), Category("SA Frequency")]
        public double RBW
        {
            get { return InternalRBW; }
            set { PropertyChangedEventPop("RBW", value); }
        }
        internal double InternalRBW
        {
            get { return _RBW.Value; }
            set
            {
                // Only the value and its label change. RBW is not tied back to the span here, so a
                // manually entered RBW holds until a span change recomputes it while auto-RBW is
                // on.
                if (_RBW.Value != value)
                {
                    _RBW.Value = value;
                    labelRBW.Text = "RBW: " + _RBW.ToString("0.#");
                }
            }
        }
        /// <summary>
        /// Divisor used to derive RBW from the span; 0 means auto-RBW is off. The "Auto RBW On"
        /// page button requests a ratio of 1000.
        /// </summary>
        private int _RBWRatio;
        [Browsable(true), Category("SA Frequency")]
        public int AutoRBWRatio
        {
            get { return InternalAutoRBWRatio; }
            set
            {
                // The event handler will set the actual device.
                if (value != 0)
                {
                    // The ratio goes as an int, which SAInterface writes to the device.
                    PropertyChangedEventPop("Auto RBW On", value);
                }
                else
                {
                    // The off request carries false rather than the ratio, so handlers get the
                    // bool form of the event.
                    PropertyChangedEventPop("Auto RBW Off", false);
                }
            }
        }
        /// <summary>
        /// Not guarded by equality, so reassigning the same ratio still recomputes RBW from the
        /// current span and re-checks the auto button. Example: span 20 with ratio 1000 sets RBW to
        /// 0.02.
        /// </summary>
        internal int InternalAutoRBWRatio
        {
            get { return _RBWRatio; }
            set
            {
                var pageRBW = (RBW)buttonPanel1.FindPage("RBW");
                _RBWRatio = value;
                if (_RBWRatio != 0)
                {
                    InternalRBW = (InternalSpanFrequency / _RBWRatio);
                    pageRBW.button0.Checked = true;
                }
                else
                {
                    pageRBW.button0.Checked = false;
                }
            }
        }
        #endregion
        
        #region Amplitude Settings
        /// <summary>
        /// Current unit, shown with the reference level and sent to every marker readout.
        /// </summary>
        private SAHardware.PowerUnitType _powerUnits;
        [Browsable(true), Category("SA Amplitude")]
        public SAHardware.PowerUnitType PowerUnits
        {
            get { return InternalPowerUnits; }
            // Maps each of the four known units to a "Units ..." command; any other value raises
            // nothing.
            set
            {
                switch (value)
                {
                    case SAHardware.PowerUnitType.dBm:
                        PropertyChangedEventPop("Units dBm");
                        break;
                    case SAHardware.PowerUnitType.dBV:
                        PropertyChangedEventPop("Units dBV");
                        break;
                    case SAHardware.PowerUnitType.dBmV:
                        PropertyChangedEventPop("Units dBmV");
                        break;
                    case SAHardware.PowerUnitType.dBuV:
                        PropertyChangedEventPop("Units dBuV");
                        break;
                    default:
                        break;
                }
            }
        }
        internal SAHardware.PowerUnitType InternalPowerUnits
        {
            get { return _powerUnits; }
            // Applies a unit only when it differs from the current one. An unknown enum value is
            // coerced to dBm and its radio button. The resulting unit name is then pushed to every
            // marker of both traces and into the reference-level label.
            set
            {
                if(!_powerUnits.Equals(value))
                {
                    var pageUnits = (Units)buttonPanel1.FindPage("Units");
                    switch (value)
                    {
                        case SAHardware.PowerUnitType.dBm:
                            pageUnits.button0.Checked = true;
                            _powerUnits = value;
                            break;
                        case SAHardware.PowerUnitType.dBV:
                            pageUnits.button1.Checked = true;
                            _powerUnits = value;
                            break;
                        case SAHardware.PowerUnitType.dBmV:
                            pageUnits.button2.Checked = true;
                            _powerUnits = value;
                            break;
                        case SAHardware.PowerUnitType.dBuV:
                            pageUnits.button3.Checked = true;
                            _powerUnits = value;
                            break;
                        default:
                            pageUnits.button0.Checked = true;
                            _powerUnits = SAHardware.PowerUnitType.dBm;
                            break;
                    }

                    // Update the markers to display in given power units
                    foreach (TraceClass t in Trace)
                    {
                        foreach (MarkerClass m in t.Marker)
                        {
                            m.PowerUnits = _powerUnits.ToString();
                        }
                    }

                    this.labelRefLevel.Text = "Ref Level: " + _refLevel.ToString() + " " + _powerUnits.ToString();
                }
            }
        }
        private int _refLevel;
        [Browsable(true), Category("SA Amplitude")]
        public int ReferenceLevel
        {
            get { return InternalReferenceLevel; }
            set { PropertyChangedEventPop("Reference Level", value); }
        }
        /// <summary>
        /// Stores the level and rewrites its label with the current unit. The chart's Y range is
        /// driven by VerticalPosition, not by this value.
        /// </summary>
        internal int InternalReferenceLevel
        {
            get { return _refLevel; }
            set
            {
                if (_refLevel != value)
                {
                    _refLevel = value;
                    this.labelRefLevel.Text = "Ref Level: " + _refLevel.ToString() + " " + _powerUnits.ToString();
                }
            }
        }
        /// <summary>
        /// Starts at 1000 rather than 0, so the constructor's assignment of 0 differs and runs the
        /// guarded setter, which sets up the axis and waterfall range on first use.
        /// </summary>
        private int _verticalPosition = 1000;
        [Browsable(true), Category("SA Amplitude")]
        public int VerticalPosition
        {
            get { return InternalVerticalPosition; }
            set { PropertyChangedEventPop("Vertical Position", value); }
        }
        /// <summary>
        /// The Y axis always shows a 100-unit window ending at the position: position 0 gives
        /// -100..0, and position -20 gives -120..-20. The waterfall is reset to the same range,
        /// passed as shorts.
        /// </summary>
        internal int InternalVerticalPosition
        {
            get { return _verticalPosition; }
            set
            {
                if (_verticalPosition != value)
                {
                    _verticalPosition = value;

                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisY.Maximum = _verticalPosition;
                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisY.Minimum = (_verticalPosition - 100);
                    this.viewWaterfall.Reset((short)(_verticalPosition - 100), (short)_verticalPosition);
                }
            }
        }
        /// <summary>
        /// Builds the "Atten:" label. When the driver has a list of valid settings, the label uses
        /// the entry whose Value equals _attenuation (the last match if several match, entry 0 if
        /// none) and checks that radio button. Example: values 0, 10, 20, 30 with attenuation 20
        /// pick index 2 and button2. Without a list, -1 shows "Auto" and other values show "N dB".
        /// " (PreAmp)" is appended while the preamp is on.
        /// </summary>
        private void UpdateAttenPreAmpLabel()
        {
            string attenString = string.Empty;

            var pageAttenMain = (AttenuationMain)buttonPanel1.FindPage("AttenuationMain");

            if (this.HardwareInterface.Hardware.ValidAttenuationSettings != null)
            {
                int menuPageIndex = 0;
                for (int i = 0; i < this.HardwareInterface.Hardware.ValidAttenuationSettings.Count; i++)
                {
                    if (this.HardwareInterface.Hardware.ValidAttenuationSettings[i].Value == _attenuation)
                        menuPageIndex = i;
                }
                    
                // Entry 0 is read when nothing matches, so a non-null list needs at least one
                // entry.
                attenString = this.HardwareInterface.Hardware.ValidAttenuationSettings[menuPageIndex].Label;
                // Want to make sure the correct radio button is highlighted
                if (menuPageIndex == 0)
                {
                    pageAttenMain.button0.Checked = true;
                }
                else if (menuPageIndex == 1)
                {
                    pageAttenMain.button1.Checked = true;
                }
                else if (menuPageIndex == 2)
                {
                    pageAttenMain.button2.Checked = true;
                }
                else if (menuPageIndex == 3)
                {
                    pageAttenMain.button3.Checked = true;
                }
                else if (menuPageIndex == 4)
                {
                    pageAttenMain.button4.Checked = true;
                }
                else
                {
                    // The page has five radio buttons; any index past 4 falls back to button0.
                    pageAttenMain.button0.Checked = true;
                }
            }
            else
            {
                attenString = (_attenuation != -1 ? _attenuation.ToString() + " dB" : "Auto");
            }

            this.labelAttenPreAmp.Text = "Atten: " + attenString
                + (_preampState == true ? " (PreAmp)" : "");
        }
        /// <summary>
        /// Attenuation in dB. The label shows -1 as "Auto", and the numeric pad shows any negative
        /// value as "Auto".
        /// </summary>
        private int _attenuation;
        [Browsable(true), Category("SA Amplitude")]
        public int Attenuation
        {
            get { return InternalAttenuation; }
            set { PropertyChangedEventPop("Attenuation", value); }
        }
        /// <summary>
        /// Guarded by equality: reassigning the current attenuation does not rebuild the label,
        /// even if the driver's settings list changed in between.
        /// </summary>
        internal int InternalAttenuation
        {
            get { return _attenuation; }
            set
            {
                if (_attenuation != value)
                {
                    _attenuation = value;
                    UpdateAttenPreAmpLabel();
                }
            }
        }
        private bool _preampState;
        [Browsable(true), Category("SA Amplitude")]
        public bool PreAmpState
        {
            get { return InternalPreAmpState; }
            set
            {
                if (value)
                {
                    PropertyChangedEventPop("Preamp On", true);
                }
                else
                {
                    PropertyChangedEventPop("Preamp Off", false);
                }
            }
        }
        /// <summary>
        /// Not guarded, so every assignment re-checks the preamp button and rebuilds the
        /// attenuation label, even when the state is unchanged.
        /// </summary>
        internal bool InternalPreAmpState
        {
            get { return _preampState; }
            set
            {
                var pageAttn = (Attenuation)buttonPanel1.FindPage("Attenuation");
                _preampState = value;
                pageAttn.button1.Checked = _preampState;
                UpdateAttenPreAmpLabel();
            }
        }
        #endregion

        #region Trace Settings
        private SAHardware.TraceType _trace1Type;
        [Browsable(true), Category("SA Trace")]
        public SAHardware.TraceType Trace1Type
        {
            get { return InternalTrace1Type; }
            // Average also carries the current TraceAveragingCount; an unknown type is sent as "T1
            // Normal".
            set
            {
                switch (value)
                {
                    case SAHardware.TraceType.Normal:
                        PropertyChangedEventPop("T1 Normal");
                        break;
                    case SAHardware.TraceType.Average:
                        PropertyChangedEventPop("T1 Average", TraceAveragingCount);
                        break;
                    case SAHardware.TraceType.MinHold:
                        PropertyChangedEventPop("T1 Min Hold");
                        break;
                    case SAHardware.TraceType.MaxHold:
                        PropertyChangedEventPop("T1 Max Hold");
                        break;
                    default:
                        PropertyChangedEventPop("T1 Normal");
                        break;
                }
            }
        }
        internal SAHardware.TraceType InternalTrace1Type
        {
            get { return _trace1Type; }
            // Only moves the Trace1 radio buttons and the stored type; the first trace has no
            // local calculator to configure. Unknown types are stored as Normal.
            set
            {
                var pageTrace1 = (Trace1)buttonPanel1.FindPage("Trace1");
                switch (value)
                {
                    case SAHardware.TraceType.Normal:
                        pageTrace1.button0.Checked = true;
                        _trace1Type = value;
                        break;
                    case SAHardware.TraceType.Average:
                        pageTrace1.button1.Checked = true;
                        _trace1Type = value;
                        break;
                    case SAHardware.TraceType.MinHold:
                        pageTrace1.button2.Checked = true;
                        _trace1Type = value;
                        break;
                    case SAHardware.TraceType.MaxHold:
                        pageTrace1.button3.Checked = true;
                        _trace1Type = value;
                        break;
                    default:
                        pageTrace1.button0.Checked = true;
                        _trace1Type = SAHardware.TraceType.Normal;
                        break;
                }
            }
        }
        private SAHardware.TraceType _trace2Type;
        [Browsable(true), Category("SA Trace")]
        public SAHardware.TraceType Trace2Type
        {
            get { return InternalTrace2Type; }
            // Unlike Trace1Type, this raises the command and also applies it locally right away.
            // Normal and any unknown value become "T2 Off" and Off.
            set
            {
                switch (value)
                {
                    case SAHardware.TraceType.Average:
                        PropertyChangedEventPop("T2 Average", TraceAveragingCount);
                        InternalTrace2Type = SAHardware.TraceType.Average;
                        break;
                    case SAHardware.TraceType.MinHold:
                        PropertyChangedEventPop("T2 Min Hold");
                        InternalTrace2Type = SAHardware.TraceType.MinHold;
                        break;
                    case SAHardware.TraceType.MaxHold:
                        PropertyChangedEventPop("T2 Max Hold");
                        InternalTrace2Type = SAHardware.TraceType.MaxHold;
                        break;
                    default:
                        PropertyChangedEventPop("T2 Off");
                        InternalTrace2Type = SAHardware.TraceType.Off;
                        break;
                }
            }
        }
        internal SAHardware.TraceType InternalTrace2Type
        {
            get { return _trace2Type; }
            // Sets the radio button and the MathematicalTrace mode for the second trace. Average
            // clamps the averaging count into 0..20 (35 becomes 20, -3 becomes 0) before switching
            // the calculator. Every other value, including Normal, turns the calculator off,
            // disables all four Trace 2 markers and stores Off.
            set
            {
                var pageTrace2 = (Trace2)buttonPanel1.FindPage("Trace2");
                switch (value)
                {
                    case SAHardware.TraceType.Average:
                        pageTrace2.button1.Checked = true;
                        if (_traceAveragingCount < 0)
                        {
                            _trace2calculator.AverageCount = 0;
                        }
                        else if (_traceAveragingCount > 20)
                        {
                            _trace2calculator.AverageCount = 20;
                        }
                        else
                        {
                            _trace2calculator.AverageCount = _traceAveragingCount;
                        }
                        _trace2calculator.TraceType = MathematicalTraceType.Average;
                        _trace2Type = value;
                        break;
                    case SAHardware.TraceType.MinHold:
                        pageTrace2.button2.Checked = true;
                        _trace2calculator.TraceType = MathematicalTraceType.Minimum;
                        _trace2Type = value;
                        break;
                    case SAHardware.TraceType.MaxHold:
                        pageTrace2.button3.Checked = true;
                        _trace2calculator.TraceType = MathematicalTraceType.Maximum;
                        _trace2Type = value;
                        break;
                    default:
                        pageTrace2.button0.Checked = true;
                        _trace2calculator.TraceType = MathematicalTraceType.Off;
                        // Markers 0 to 3 are indexed directly, so Trace[1] needs at least four
                        // markers, which the constructor's markerCount of 4 provides.
                        this.Trace[1].Marker[0].Enabled = false;
                        this.Trace[1].Marker[1].Enabled = false;
                        this.Trace[1].Marker[2].Enabled = false;
                        this.Trace[1].Marker[3].Enabled = false;
                        _trace2Type = SAHardware.TraceType.Off;
                        break;
                }
            }
        }
        /// <summary>
        /// Number of samples to average. It is stored unclamped here and is clamped only when
        /// copied into the calculator.
        /// </summary>
        private int _traceAveragingCount;
        [Browsable(true), Category("SA Trace")]
        public int TraceAveragingCount
        {
            get { return _traceAveragingCount; }
            // Setting the count completes a pending "T2 Average" request. Event_PageChanged raises
            // the flag and wires the pad's integer output to this setter. The count that arrives
            // while the flag is set switches Trace 2 to Average and clears the flag.
            set
            {
                _traceAveragingCount = value;
                if (this._turnOnTrace2Averaging)
                {
                    InternalTrace2Type = SAHardware.TraceType.Average;
                    this._turnOnTrace2Averaging = false;
                }
            }
        }
        /// <summary>
        /// True between a "T2 Average" page press and the numeric-pad result. It is cleared when
        /// the count arrives or when that pad entry is cancelled.
        /// </summary>
        private bool _turnOnTrace2Averaging;
        #endregion

        #region Detector Settings
        private SAHardware.DetectionModeType _detectionMode;
        [Browsable(true), Category("SA Trace")]
        public SAHardware.DetectionModeType DetectionMode
        {
            get { return InternalDetectionMode; }
            // An unknown mode is requested as "Detector Positive".
            set
            {
                switch (value)
                {
                    case SAHardware.DetectionModeType.PositivePeak:
                        PropertyChangedEventPop("Detector Positive");
                        break;
                    case SAHardware.DetectionModeType.NegativePeak:
                        PropertyChangedEventPop("Detector Negative");
                        break;
                    case SAHardware.DetectionModeType.Average:
                        PropertyChangedEventPop("Detector Average");
                        break;
                    default:
                        PropertyChangedEventPop("Detector Positive");
                        break;
                }
            }
        }
        internal SAHardware.DetectionModeType InternalDetectionMode
        {
            get { return _detectionMode; }
            // Guarded by equality. Sets the radio button, the stored mode and the "Det Mode:"
            // label together, coercing unknown values to positive peak.
            set
            {
                if (!_detectionMode.Equals(value))
                {
                    var pageDetection = (Detection)buttonPanel1.FindPage("Detection");
                    switch (value)
                    {
                        case SAHardware.DetectionModeType.PositivePeak:
                            pageDetection.button0.Checked = true;
                            _detectionMode = value;
                            this.labelDetMode.Text = "Det Mode: +Peak";
                            break;
                        case SAHardware.DetectionModeType.NegativePeak:
                            pageDetection.button1.Checked = true;
                            _detectionMode = value;
                            this.labelDetMode.Text = "Det Mode: -Peak";
                            break;
                        case SAHardware.DetectionModeType.Average:
                            pageDetection.button2.Checked = true;
                            _detectionMode = value;
                            this.labelDetMode.Text = "Det Mode: Avg";
                            break;
                        default:
                            pageDetection.button0.Checked = true;
                            _detectionMode = SAHardware.DetectionModeType.PositivePeak;
                            this.labelDetMode.Text = "Det Mode: +Peak";
                            break;
                    }
                }
            }
        }
        #endregion

        #region Miscellaneous Settings
        private bool _runContinuousState;
        [Browsable(true), Category("SA Trigger")]
        public bool RunContinuousState
        {
            get { return InternalRunContinuousState; }
            // True requests "Free Run" and false requests "Single", each carrying the bool.
            set
            {
                if (value)
                {
                    PropertyChangedEventPop("Free Run", true);
                }
                else
                {
                    PropertyChangedEventPop("Single", false);
                }
            }
        }
        internal bool InternalRunContinuousState
        {
            get { return _runContinuousState; }
            // Not guarded. Continuous checks button0. Single checks button1 and makes button2
            // visible; nothing in this setter hides button2 again when free run returns.
            set
            {
                var pageRunContinuous = (TriggerMain)buttonPanel1.FindPage("TriggerMain");
                _runContinuousState = value;
                if (_runContinuousState)
                {
                    pageRunContinuous.button0.Checked = true;
                }
                else
                {
                    pageRunContinuous.button1.Checked = true;
                    pageRunContinuous.button2.Visible = true;
                }
            }
        }
        private CALVEFENIndicators _calvefenInteractionEngine;
        /// <summary>
        /// Created once in the constructor over viewSpectrum and the Markers page's button4. It is
        /// exposed read-only, so callers share the same instance that the frequency setters
        /// refresh.
        /// </summary>
        public CALVEFENIndicators CALVEFENInteractionEngine
        {
            get { return _calvefenInteractionEngine; }
        }
        #endregion

        #region Appearance Settings
        private bool _buttonsEnabled;
        [Browsable(true), Category("SA Appearance")]
        public bool ButtonsEnabled
        {
            get { return _buttonsEnabled; }
            // Shows or hides the button-panel column: 80 pixels wide with a 450x270 minimum size,
            // or 0 wide with a 380x270 minimum.
            set
            {
                if (_buttonsEnabled != value)
                {
                    _buttonsEnabled = value;
                    if (_buttonsEnabled)
                    {
                        this.MinimumSize = new Size(450, 270);
                        this.tableLayoutMain.ColumnStyles[1].Width = 80;
                    }
                    else
                    {
                        this.MinimumSize = new Size(380, 270);
                        this.tableLayoutMain.ColumnStyles[1].Width = 0;
                    }
                }
            }
        }
        private bool _trace2ButtonEnabled;
        [Browsable(true), Category("SA Appearance")]
        public bool Trace2ButtonEnabled
        {
            get { return _trace2ButtonEnabled; }
            // Enables or disables the Trace 2 selector on the TraceMain page; the constructor
            // starts it disabled.
            set
            {
                if (_trace2ButtonEnabled != value)
                {
                    _trace2ButtonEnabled = value;
                    // Get the Trace page and extract reference to the checkbox for Trace2 used to
                    //  indicate that it is active
                    TraceMain traceMainPage = (TraceMain)buttonPanel1.FindPage("TraceMain");
                    traceMainPage.button1.Enabled = _trace2ButtonEnabled;
                }
            }
        }
        private Color _trace1Color;
        [Browsable(true), Category("SA Appearance")]
        public Color Trace1Color
        {
            get { return _trace1Color; }
            // Colors go straight to the chart series named Trace1 and Trace2, and assigning an
            // equal color skips the update.
            set
            {
                if (_trace1Color != value)
                {
                    _trace1Color = value;
                    this.viewSpectrum.Series["Trace1"].Color = _trace1Color;
                }
            }
        }
        private Color _trace2Color;
        [Browsable(true), Category("SA Appearance")]
        public Color Trace2Color
        {
            get { return _trace2Color; }
            set
            {
                if (_trace2Color != value)
                {
                    _trace2Color = value;
                    this.viewSpectrum.Series["Trace2"].Color = _trace2Color;
                }
            }
        }
        private Color _backgroundColor;
        private Color _textColor;
        private Color _axesColor;
        private Color _splitterColor;
        [Browsable(true), Category("SA Appearance")]
        public Color AxesColor
        {
            get { return _axesColor; }
            // Recolors the chart border, both axis lines and both major grids of ChartArea1.
            set
            {
                if (_axesColor != value)
                {
                    _axesColor = value;
                    // Update all chart axes to given color
                    this.viewSpectrum.ChartAreas["ChartArea1"].BorderColor = _axesColor;
                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisX.LineColor = _axesColor;
                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisX.MajorGrid.LineColor = _axesColor;
                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisY.LineColor = _axesColor;
                    this.viewSpectrum.ChartAreas["ChartArea1"].AxisY.MajorGrid.LineColor = _axesColor;
                }
            }
        }
        #endregion
        #endregion

        #region Class Methods
        /// <summary>Initializes a new instance of the <see cref="SpectrumAnalyzerControl"/> class.</summary>
        public SpectrumAnalyzerControl()
        {
            // Builds every child control first; the code below reads buttonPanel1 pages, the chart
            // and the waterfall.
            this.InitializeComponent();
            this.numPadContainer = new PoperContainer(this.numPad1);
            this.numPad1.BackColor = Color.White;
            // The overlay docks over the whole control and is brought to the front, so while
            // visible it covers everything else.
            this.loadingImage = new PictureBox()
            {
                Image = GARMETIX.Spectrum.DFTools.Properties.Resources.loading,
                BackColor = Color.White,
                SizeMode = PictureBoxSizeMode.CenterImage,
                Location = new Point(0, 0),
                Size = new Size(10, 10),
                Dock = DockStyle.Fill,
                Visible = false
            };
            this.Controls.Add(this.loadingImage);
            this.loadingImage.BringToFront();

            HardwareInterface.AddControl(this);

            int maxTraceCount = 2;  // Max. number of possible traces is 4; however, we need a "Live" trace for most
                                    //      scanner settings and a "Math" trace as well for the second trace
            int markerCount = 4;

            // The traces are created before the waterfall is connected and before the change
            // handlers are attached, because both need the filled array.
            Trace = new TraceClass[maxTraceCount];
            for (var i = 0; i < maxTraceCount; i++)
                Trace[i] = new TraceClass(markerCount);

            viewWaterfall.ConnectTraces(Trace);

            foreach (TraceClass t in Trace)
            {
                // Any trace change redraws the chart, and an X-axis request regenerates the X
                // arrays from the current start and span.
                t.Changed += new System.EventHandler(Event_TraceChanged);
                t.XNeedsUpdate += new System.EventHandler(Event_UpdateX);
            }
            EnableHardwareButtons(false);

            foreach (var page in this.buttonPanel1.Pages)
            {
                // Every button page reports its command string through this one handler, so the
                // command names matched in Event_PageChanged must equal the strings the pages
                // send.
                page.InputButtonPressed += this.Event_PageChanged;
            }

            numPad1.Input += new NumPad.NumPadEventHandler(Event_NumPadChanged);

            var markerSubMenu = (MarkersMain)buttonPanel1.FindPage("MarkersMain");
            _calvefenInteractionEngine = new CALVEFENIndicators(viewSpectrum, markerSubMenu.button4);

            // The error-label timer starts at 30 seconds. The error handlers later set it to 1 or
            // 3 seconds, and alerts set it to 100 ms.
            ErrorIndicatorTimer = new System.Windows.Forms.Timer() { Interval = _errorIndicatorTimerInterval };
            ErrorIndicatorTimer.Tick += ErrorIndicatorTimer_Tick;

            // A single point at (0,0) gives the Trace1 series data before the first trace arrives.
            this.viewSpectrum.Series[0].Points.AddXY(0, 0);

            this._startFreq = 0;
            this._stopFreq  = 0;

            // These wrappers must exist before the Internal setters below, which read Value on
            // them.
            this._centerFreq = new FrequencyClass();
            this._span = new FrequencyClass();
            this._RBW = new FrequencyClass();

            // Needs both traces to exist; InternalTrace2Type below then sets its mode.
            this._trace2calculator = new MathematicalTrace(this.Trace[0], this.Trace[1]);

            // Order matters here: these setters read _centerFreq, _span, Trace, _trace2calculator
            // and CALVEFENInteractionEngine, so all of them are created above first. Each guarded
            // setter ignores a value equal to the current one, so a field that already holds the
            // value is not redrawn here.
            this.InternalCenterFrequency = 0;
            this.InternalSpanFrequency = 0;
            this.InternalRBW = 0;
            this.InternalPowerUnits = SAHardware.PowerUnitType.dBm;
            this.InternalReferenceLevel = 0;
            this.InternalVerticalPosition = 0;
            this.InternalAttenuation = 0;
            this.InternalPreAmpState = true;
            this.InternalDetectionMode = SAHardware.DetectionModeType.PositivePeak;
            this.InternalTrace1Type = SAHardware.TraceType.Normal;
            this.InternalTrace2Type = SAHardware.TraceType.Off;
            // Set after InternalTrace2Type while the pending-average flag is still false, so the
            // count is only stored.
            this.TraceAveragingCount = 1;
            this.InternalRunContinuousState = true;

            // Appearance defaults. The color fields start as the default Color, so the first
            // assignment of Yellow, Cyan and DimGray always passes the equality guard.
            this.ButtonsEnabled = true;
            this.Trace2ButtonEnabled = false;
            this.Trace1Color = System.Drawing.Color.Yellow;
            this.Trace2Color = System.Drawing.Color.Cyan;
            this.AxesColor = System.Drawing.Color.DimGray;

            // Marker 1 on the live trace starts enabled; its frequency is left unchanged.
            this.Trace[0].Marker[0].Enabled = true;
        }

        /// <summary>
        /// Returns the control to its disconnected defaults. Hardware goes to None first, which
        /// installs a base SAHardware. The defaults are then re-applied with any exception
        /// swallowed. After that, every marker of both traces is disabled, the marker strip
        /// collapses, the waterfall is cleared and reset to the current vertical range, and the
        /// hardware buttons are turned off. Guarded setters already at their default leave their
        /// labels and axes untouched, and marker 1 is not re-enabled as in the constructor.
        /// </summary>
        public void InitialPropertyReset()
        {
            this.Hardware = SAHardware.SpectrumAnalyzerHardwareType.None;

            try
            {
                     this.viewSpectrum.Series[0].Points.AddXY(0, 0);
                     this.InternalCenterFrequency = 0;
                     this.InternalSpanFrequency = 0;
                     this.InternalRBW = 0;
                     this.InternalPowerUnits = SAHardware.PowerUnitType.dBm;
                     this.InternalReferenceLevel = 0;
                     this.InternalVerticalPosition = 0;
                     this.InternalAttenuation = 0;
                     this.InternalPreAmpState = true;
                     this.InternalDetectionMode = SAHardware.DetectionModeType.PositivePeak;
                     this.InternalTrace1Type = SAHardware.TraceType.Normal;
                     this.InternalTrace2Type = SAHardware.TraceType.Off;
                     this.TraceAveragingCount = 1;
                     this.InternalRunContinuousState = true;
            }
            catch { }

            foreach (TraceClass t in Trace)
            {
                foreach (MarkerClass m in t.Marker)
                {
                    m.Enabled = false;
                }
            }

            // With every marker disabled, this sets the marker strip height to zero.
            CheckMarkerResize();

            this.viewWaterfall.ResetTraces();
            this.viewWaterfall.Reset((short)(_verticalPosition - 100), (short)_verticalPosition);

            EnableHardwareButtons(false);
        }

        /// <summary>
        /// Enables or disables the device-dependent buttons on the Main, AmplitudeMain, Attenuation
        /// and TraceMain pages. It also restores the default attenuation page, unchecks button5 on
        /// both Main and IQMenuMain, brings the spectrum in front of the waterfall and resets the
        /// waterfall range. Turning the buttons off also returns the panel to the Main page.
        /// </summary>
        private void EnableHardwareButtons(bool value)
        {
            var pageMain = (Main)buttonPanel1.FindPage("Main");
            pageMain.button0.Enabled = value;
            pageMain.button4.Enabled = value;

            var pageAmplitudePower = (AmplitudeMain)buttonPanel1.FindPage("AmplitudeMain");
            pageAmplitudePower.button0.Enabled = value;
            pageAmplitudePower.button1.Enabled = value;
            pageAmplitudePower.button3.Enabled = value;
            pageAmplitudePower.button4.Enabled = value;
            pageAmplitudePower.AttenuationPage = "Attenuation";
            var pageAttentuation = (Attenuation)buttonPanel1.FindPage("Attenuation");
            pageAttentuation.button0.Enabled = value;
            pageAttentuation.button1.Enabled = value;

            var pageTraceMain = (TraceMain)buttonPanel1.FindPage("TraceMain");
            pageTraceMain.button0.Enabled = value;
            pageTraceMain.button2.Enabled = value;

            var pageMk4 = (IQMenuMain)buttonPanel1.FindPage("IQMenuMain");
            // Chained assignment, so both button5 check boxes end up false.
            pageMain.button5.Checked = pageMk4.button5.Checked = false;

            // The spectrum and the waterfall are docked over each other in the same area; bringing
            // one to the front is what switches the visible view.
            viewSpectrum.BringToFront();
            this.viewWaterfall.Reset((short)(_verticalPosition - 100), (short)_verticalPosition);
            if (value == false)
            {
                buttonPanel1.SetActivePage("Main");
            }
        }
        /// <summary>
        /// Shows the loading overlay and enables the hardware buttons ahead of the result. It then
        /// processes pending UI messages so the overlay paints before the synchronous
        /// HardwareInterface.Connect call. The buttons are turned off again only when the
        /// connection fails, and the result is returned as received.
        /// </summary>
        public bool Connect(string name)
        {
            this.loadingImage.Visible = true;
            this.EnableHardwareButtons(true);
            Application.DoEvents();

            bool success = HardwareInterface.Connect(name);
            this.loadingImage.Visible = false;

            if (!success)
            {
                this.EnableHardwareButtons(false);
            }
            return success;
        }
        /// <summary>
        /// Stops trace delivery from the current driver, closes the device handle and resets the
        /// control to its disconnected defaults. EnableHardwareButtons(false) runs here and again
        /// inside InitialPropertyReset.
        /// </summary>
        public void Disconnect()
        {
            // Unhooked first, so UpdateTrace no longer receives traces from this driver while the
            // handle is closed and the display reset.
            HardwareInterface.Hardware.TraceReady -= HardwareInterface.UpdateTrace;
            // Always attempt to close the device...if not connected, the device class will do nothing anyway
            HardwareInterface.HardwareHandle.Close();

            EnableHardwareButtons(false);
            InitialPropertyReset();
        }

        /// <summary>
        /// Raises "Auto-Level" with no value, the same command the page button sends through
        /// Event_PageChanged.
        /// </summary>
        public void AutoLevel()
        {
            // Trigger an auto-level event
            PropertyChangedEventPop("Auto-Level");
        }
        /// <summary>
        /// Rebuilds each trace's X array as evenly spaced frequencies from the start across the
        /// span. Example: start 95, span 10 and 11 points give a step of 10/10 = 1, so X runs 95,
        /// 96, ..., 105. Each trace uses its own Length, so traces of different lengths get
        /// different steps over the same range.
        /// </summary>
        public void GenerateXAxis()
        {
            foreach (TraceClass t in Trace)
            {
                int tLength = t.Length;
                double[] tX = new double[tLength];
                try
                {
                    double dX = (_span.Value / (tLength - 1));
                    for (int i = 0; i < tLength; i++)
                    {
                        tX[i] = (this._startFreq + (i * dX));
                    }
                    t.X = tX;
                }
                catch
                {
                    // A failure shows a message box and moves on to the next trace, leaving that
                    // trace's X unchanged.
                    MessageBox.Show("Couldn't Generate X-Axis");
                }
            }
        }
        #endregion

        #region Error Indicator
        private System.Windows.Forms.Timer ErrorIndicatorTimer;
        private int _errorIndicatorTimerInterval = 30000;

        /// <summary>
        /// Runs on whichever thread raised ErrorOccured. Each branch marshals its UI work to the
        /// control's thread with Invoke, which waits for it to finish. Level none disconnects the
        /// device, instant shows the message for about 1 second, and every other level shows it for
        /// about 3 seconds. Each error is then logged as a warning.
        /// </summary>
        void Hardware_ErrorOccured(object sender, ErrorEventArgs e)
        {
            if (e.Errorlevel == ErrorLevel.none)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    this.Disconnect();
                }));
            }
            else if (e.Errorlevel == ErrorLevel.instant)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    errorLabel.Visible = true;
                    errorLabel.Text = e.Message;
                    // Stopping before changing Interval and then starting restarts the countdown,
                    // so a new message gets its full display time.
                    ErrorIndicatorTimer.Stop();
                    ErrorIndicatorTimer.Interval = 1000;
                    ErrorIndicatorTimer.Start();
                }));
            }
            else
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    errorLabel.Visible = true;
                    errorLabel.Text = e.Message;
                    ErrorIndicatorTimer.Stop();
                    ErrorIndicatorTimer.Interval = 3000;
                    ErrorIndicatorTimer.Start();
                }));
            }
            Logger.Warn("Equipment Error: " + e.Errorlevel.ToString() +
                    " | " + e.Message);
        }
        /// <summary>
        /// Shows a message on the error label for about 100 ms, replacing any message already
        /// shown. It touches the label directly without Invoke, so it must be called on the
        /// control's UI thread.
        /// </summary>
        public void DisplayAlertMessage(string message)
        {
            errorLabel.Visible = true;
            errorLabel.Text = message;
            ErrorIndicatorTimer.Stop();
            ErrorIndicatorTimer.Interval = 100;
            ErrorIndicatorTimer.Start();
        }
        /// <summary>
        /// Restarts the countdown with the last interval set, which extends how long the current
        /// message stays visible.
        /// </summary>
        public void initErrorIndicatorTimer()
        {
            ErrorIndicatorTimer.Stop();
            ErrorIndicatorTimer.Start();
        }

        /// <summary>
        /// One-shot: the timer stops itself, and the label is cleared and hidden.
        /// </summary>
        private void ErrorIndicatorTimer_Tick(object sender, EventArgs e)
        {
            ErrorIndicatorTimer.Stop();
            errorLabel.Visible = false;
            errorLabel.Text = "";
        }
        #endregion

        #region Spectrum Viewport
        /// <summary>
        /// Works out which marker slot the context menu opened on and shows which trace owns it.
        /// Only the four marker readouts are accepted; any other source cancels the menu. When both
        /// traces have the slot enabled, Trace 1 is shown checked.
        /// </summary>
        private void markerContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MarkerReadout thisMarkerReadout = markerContext.SourceControl as MarkerReadout;
            if (thisMarkerReadout != null)
            {
                ContextMarkerNumber = 0;
                if (thisMarkerReadout == this.marker1) { ContextMarkerNumber = 1; }
                else if (thisMarkerReadout == this.marker2) { ContextMarkerNumber = 2; }
                else if (thisMarkerReadout == this.marker3) { ContextMarkerNumber = 3; }
                else if (thisMarkerReadout == this.markerReadout2) { ContextMarkerNumber = 4; }

                if (ContextMarkerNumber == 0)
                {
                    e.Cancel = true;
                    return;
                }

                if (Trace[0].Marker[ContextMarkerNumber - 1].Enabled)
                {
                    trace1ToolStripMenuItem.Checked = true;
                    trace2ToolStripMenuItem.Checked = false;
                }
                else if (Trace[1].Marker[ContextMarkerNumber - 1].Enabled)
                {
                    trace1ToolStripMenuItem.Checked = false;
                    trace2ToolStripMenuItem.Checked = true;
                }
                else
                {
                    trace1ToolStripMenuItem.Checked = false;
                    trace2ToolStripMenuItem.Checked = false;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Moving a marker to Trace 1 sends "T2 Off" and then "T1 On", and the T1 On command also
        /// moves the marker to the center frequency. Clicking an already checked Trace 1 just turns
        /// the marker off.
        /// </summary>
        private void trace1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!trace1ToolStripMenuItem.Checked)
            {
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs( string.Format("M{0} T2 Off", ContextMarkerNumber) ) );
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs( string.Format("M{0} T1 On", ContextMarkerNumber) ) );
            }
            else
            {
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs( string.Format("M{0} T1 Off", ContextMarkerNumber) ) );
            }
        }
        /// <summary>
        /// Mirror of the Trace 1 item: it clears the slot on Trace 1 and turns it on at the center
        /// frequency on Trace 2, or turns it off if Trace 2 was checked.
        /// </summary>
        private void trace2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!trace2ToolStripMenuItem.Checked)
            {
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} T1 Off", ContextMarkerNumber)));
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} T2 On", ContextMarkerNumber)));
            }
            else
            {
                Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} T2 Off", ContextMarkerNumber)));
            }
        }
        /// <summary>
        /// The menu items reuse the page command strings, so their behaviour lives in
        /// Event_PageChanged. ContextMarkerNumber fills in the slot digit; for example, 3 gives "M3
        /// Edit".
        /// </summary>
        private void AssignFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} Edit", ContextMarkerNumber)));
        }
        private void MarkerToPeakToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} To Peak", ContextMarkerNumber)));
        }
        private void markerToCenterFreqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} To Center", ContextMarkerNumber)));
        }
        private void nugdeMarkerLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} To Left", ContextMarkerNumber)));
        }
        private void nudgeMarkerRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} To Right", ContextMarkerNumber)));
        }
        /// <summary>
        /// Asks for the center frequency to follow the marker; Event_PageChanged acts on this only
        /// while a real device type is selected.
        /// </summary>
        private void centerFreqToMarkerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Event_PageChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Format("M{0} Adjust Center", ContextMarkerNumber)));
        }
        /// <summary>
        /// Fires when the panel loads, so the home page chosen by the Hardware setter is shown even
        /// if the type was set before loading.
        /// </summary>
        private void buttonPanel1_Load(object sender, EventArgs e)
        {
            buttonPanel1.SetActivePage(MenuPageToLoad);
        }
        private void Event_UpdateX(object sender, EventArgs e)
        {
            GenerateXAxis();
        }
        /// <summary>
        /// A left click inside the plotting area drops a marker at the clicked frequency on the
        /// live trace. It takes the first slot that is free on both traces, and moves the last slot
        /// if all four are in use. Example: with slots 1 and 2 enabled and slot 3 free, the new
        /// marker goes into slot 3.
        /// </summary>
        private void chart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X, e.Y);
                foreach (HitTestResult result in viewSpectrum.HitTest(p.X, p.Y, false, ChartElementType.PlottingArea))
                {
                    if (result.ChartElementType == ChartElementType.PlottingArea)
                    {
                        // Determine location along the spectrum display that was clicked
                        double dXPos = result.ChartArea.AxisX.PixelPositionToValue(p.X);

                        // Determine if there are any open markers and pick a slot...if not, put it in the last slot
                        int markerIndex = 0;
                        for (; markerIndex < Trace[0].Marker.Length; markerIndex++)
                        {
                            if (    !Trace[0].Marker[markerIndex].Enabled   
                                &&  !Trace[1].Marker[markerIndex].Enabled)
                            {
                                break;
                            }
                        }                            
                        // When no slot is free, slot 4 is reused on Trace 1; Trace 2's copy of
                        // that slot is not turned off here.
                        if (markerIndex == Trace[0].Marker.Length)
                        {
                            markerIndex = Trace[0].Marker.Length - 1;
                        }

                        Trace[0].Marker[markerIndex].Enabled = true;
                        Trace[0].Marker[markerIndex].Frequency = dXPos;
                    }
                }
                // Runs for every left click, inside the plotting area or not, so the marker strip
                // height follows the marker state.
                CheckMarkerResize();
            }
        }
        /// <summary>
        /// A left click on a marker readout removes that marker from both traces. The waterfall
        /// update and the strip resize run for every click, whatever the button and sender.
        /// </summary>
        private void marker_MouseClick(object sender, MouseEventArgs e)
        {
            MarkerReadout thisMarkerReadout = sender as MarkerReadout;
            if (thisMarkerReadout != null)
            {
                int markerIndex = -1;
                if (thisMarkerReadout == this.marker1) { markerIndex = 0; }
                else if (thisMarkerReadout == this.marker2) { markerIndex = 1; }
                else if (thisMarkerReadout == this.marker3) { markerIndex = 2; }
                else if (thisMarkerReadout == this.markerReadout2) { markerIndex = 3; }

                if (markerIndex != -1)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        Trace[0].Marker[markerIndex].Enabled = false;
                        Trace[1].Marker[markerIndex].Enabled = false;
                    }
                }
            }

            viewWaterfall.UpdateSG();

            CheckMarkerResize();
        }
        /// <summary>
        /// The strip is 40 pixels high while any marker on either trace is enabled and 0 when none
        /// is. The break leaves only the inner loop; the outer loop keeps going but cannot clear
        /// the flag. The height is written only when it differs.
        /// </summary>
        private void CheckMarkerResize()
        {
            bool ShouldResizeMarkerLabels = false;
            foreach (var trace in Trace)
            {
                foreach (var marker in trace.Marker)
                {
                    if (marker.Enabled)
                    {
                        ShouldResizeMarkerLabels = true;
                        break;
                    }
                }
            }

            if (ShouldResizeMarkerLabels)
            {
                if (this.tableLayoutMarkers.Height != 40)
                {
                    this.tableLayoutMarkers.Height = 40;
                }
            }
            else
            {
                if (this.tableLayoutMarkers.Height != 0)
                {
                    this.tableLayoutMarkers.Height = 0;
                }
            }
        }
        /// <summary>
        /// Redraws the chart after a trace changes. The marker series are cleared. Each trace whose
        /// Y data exists and averages below 10000 is bound to series Trace1 or Trace2; other traces
        /// are not drawn and their markers get no chart point, though their readouts still update.
        /// Every marker's state is copied to the M1..M4 pages, and a readout stays visible while
        /// its slot is enabled on either trace. An exception is logged and ends the redraw at that
        /// point.
        /// </summary>
        private void Event_TraceChanged(object sender, EventArgs e)
        {
            try
            {
                // Series 2 to 5 are the four marker point series; the two trace series are rebound
                // below rather than cleared.
                for (int i = 2; i < 6; i++)
                {
                    this.viewSpectrum.Series[i].Points.Clear();
                }
                // Readouts indexed by marker slot, four entries to match the four markers per
                // trace.
                MarkerReadout[] markerOutputs = { marker1, marker2, marker3, markerReadout2 };
                // Extract individual levels of changed marker traces, determining first whether it was a "Live" or "Math" trace
                // Creates an array of markers that should display per marker display slot by placing a true value
                //      if the corresponding marker trace index is enabled.  The corresponding enabled traces get a pass
                //      to continue the manual update code.  Disabled indices will be removed at the end.
                int     traceMarkerCount = Trace[0].Marker.Length;
                bool[]  showTrace = new bool[traceMarkerCount];
                var pageM1 = (M1)buttonPanel1.FindPage("M1");
                var pageM2 = (M2)buttonPanel1.FindPage("M2");
                var pageM3 = (M3)buttonPanel1.FindPage("M3");
                var pageM4 = (M4)buttonPanel1.FindPage("M4");
                int traceIndex = 0;
                foreach (TraceClass t in Trace)
                {
                    bool passDataFlag = true;
                    if ((t.Y != null) && (t.Y.Length > 0) && (t.Y.Average() < 10000))
                    {
                        this.viewSpectrum.Series[traceIndex].Points.DataBindXY(t.X, t.Y);
                    }
                    else passDataFlag = false;

                    int markerIndex = 0;
                    foreach (MarkerClass m in t.Marker)
                    {
                        // Marker slot n owns page Mn; its button0 mirrors the slot on Trace 1 and
                        // button1 mirrors it on Trace 2.
                        switch(markerIndex)
                        {
                            case 0:
                                if (traceIndex == 0)
                                    pageM1.button0.Checked = m.Enabled;
                                else if (traceIndex == 1)
                                    pageM1.button1.Checked = m.Enabled;
                                break;
                            case 1:
                                if (traceIndex == 0)
                                    pageM2.button0.Checked = m.Enabled;
                                else if (traceIndex == 1)
                                    pageM2.button1.Checked = m.Enabled;
                                break;
                            case 2:
                                if (traceIndex == 0)
                                    pageM3.button0.Checked = m.Enabled;
                                else if (traceIndex == 1)
                                    pageM3.button1.Checked = m.Enabled;
                                break;
                            case 3:
                                if (traceIndex == 0)
                                    pageM4.button0.Checked = m.Enabled;
                                else if (traceIndex == 1)
                                    pageM4.button1.Checked = m.Enabled;
                                break;
                            default:
                                break;
                        }

                        if (m.Enabled)
                        {
                            // If a slot is enabled on both traces, both points land in the same
                            // marker series, and the readout shows the Trace 2 value because it is
                            // written last.
                            showTrace[markerIndex] = true;
                            markerOutputs[markerIndex].UpdatePowerLevel(m.ToString());
                            if (passDataFlag == true)
                            {
                                this.viewSpectrum.Series[markerIndex+2].Points.AddXY(m.Frequency, m.Power);
                            }
                        }

                        markerIndex++;
                    }
                    traceIndex++;
                }
                // Runs once per slot after both traces are processed; a slot disabled on both
                // traces hides its readout.
                for (int m = 0; m < traceMarkerCount; m++)
                {
                    markerOutputs[m].Visible = showTrace[m];
                }
                CheckMarkerResize();
            }
            catch (Exception ex)            { Logger.Error("Exception During TraceChanged Event", ex); }
        }
        /// <summary>
        /// Central dispatcher for button-panel and context-menu commands, keyed by the command
        /// text. Some commands are raised straight on as SettingsChanged. Others are applied
        /// locally, such as Trace 2 modes, markers and view switching. Commands that need a number
        /// set popNum and open the numeric pad, titled with the command plus " =". Any open pad is
        /// hidden first, so a new command replaces a pending entry.
        /// </summary>
        private void Event_PageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            numPadContainer.Hide();

            int trace = -1;
            int marker = -1;
            bool popNum = false;
            string numLabel = " ";
            NumPad.NumPadType numType = NumPad.NumPadType.NONE;
            // Besides titling the pad, this string is what the marker commands below parse.
            string numTitle = e.PropertyName + " =";

            switch (e.PropertyName)
            {
                case "Center Frequency":
                    popNum = true;
                    numLabel = _centerFreq.ToString();
                    numType = NumPad.NumPadType.Frequency;
                    break;
                case "Span Frequency":
                    popNum = true;
                    numLabel = _span.ToString();
                    numType = NumPad.NumPadType.Frequency;
                    break;
                case "Span 1kHz":
                    // Preset spans are sent in MHz, so 1/1000.0 is 1 kHz.
                    PropertyChangedEventPop(e.PropertyName, 1/1000.0);
                    break;
                case "Span 2kHz":
                    PropertyChangedEventPop(e.PropertyName, 2/1000.0);
                    break;
                case "Span 4kHz":
                    PropertyChangedEventPop(e.PropertyName, 4/1000.0);
                    break;
                case "Span 8kHz":
                    PropertyChangedEventPop(e.PropertyName, 8/1000.0);
                    break;
                case "Span 16kHz":
                    PropertyChangedEventPop(e.PropertyName, 16/1000.0);
                    break;
                case "Auto RBW On":
                    // Requests auto-RBW with a span-to-RBW ratio of 1000.
                    PropertyChangedEventPop(e.PropertyName, 1000);
                    break;
                case "Auto RBW Off":
                    PropertyChangedEventPop(e.PropertyName, 0);
                    break;
                case "RBW":
                    popNum = true;
                    numLabel = _RBW.ToString();
                    numType = NumPad.NumPadType.Frequency;
                    break;
                case "Auto-Level":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Reference Level":
                    popNum = true;
                    numLabel = _refLevel.ToString() + " " + _powerUnits.ToString();
                    numType = NumPad.NumPadType.Power;
                    break;
                case "Vertical Position":
                    popNum = true;
                    numLabel = _verticalPosition.ToString() + " " + _powerUnits.ToString();
                    numType = NumPad.NumPadType.Power;
                    break;
                case "Attenuation":
                    popNum = true;
                    // A negative attenuation is shown as "Auto" in the pad.
                    if (_attenuation < 0)
                    {
                        numLabel = "Auto";
                    }
                    else
                    {
                        numLabel = _attenuation.ToString() + " dB";
                    }
                    numType = NumPad.NumPadType.NONE;
                    break;
                case "Atten0":
                    // Atten0 to Atten4 send the value of that entry in the driver's
                    // ValidAttenuationSettings, so the driver must list at least as many entries
                    // as the index of the button pressed.
                    PropertyChangedEventPop(e.PropertyName, this.HardwareInterface.Hardware.ValidAttenuationSettings[0].Value);
                    break;
                case "Atten1":
                    PropertyChangedEventPop(e.PropertyName, this.HardwareInterface.Hardware.ValidAttenuationSettings[1].Value);
                    break;
                case "Atten2":
                    PropertyChangedEventPop(e.PropertyName, this.HardwareInterface.Hardware.ValidAttenuationSettings[2].Value);
                    break;
                case "Atten3":
                    PropertyChangedEventPop(e.PropertyName, this.HardwareInterface.Hardware.ValidAttenuationSettings[3].Value);
                    break;
                case "Atten4":
                    PropertyChangedEventPop(e.PropertyName, this.HardwareInterface.Hardware.ValidAttenuationSettings[4].Value);
                    break;
                case "Preamp On":
                    PropertyChangedEventPop(e.PropertyName, true);
                    break;
                case "Preamp Off":
                    PropertyChangedEventPop(e.PropertyName, false);
                    break;
                case "Units dBm":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Units dBV":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Units dBmV":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Units dBuV":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "T1 Normal":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "T1 Average":
                    popNum = true;
                    numLabel = _traceAveragingCount.ToString() + " Samples";
                    numType = NumPad.NumPadType.NONE;
                    break;
                case "T1 Min Hold":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "T1 Max Hold":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                // Trace 2 modes are applied locally without raising SettingsChanged. "T2 Normal"
                // ends up as Off because InternalTrace2Type has no Normal case.
                case "T2 Off":
                    InternalTrace2Type = SAHardware.TraceType.Off;
                    break;
                case "T2 Normal":
                    InternalTrace2Type = SAHardware.TraceType.Normal;
                    break;
                case "T2 Average":
                    // Delay until averaging count is known
                    this._turnOnTrace2Averaging = true;
                    popNum = true;
                    numLabel = _traceAveragingCount.ToString() + " Samples";
                    numType = NumPad.NumPadType.NONE;
                    // The pad's integer result goes straight to TraceAveragingCount, which
                    // completes the switch to Average.
                    this.numPad1.SetOutputIntAction = (int value) => { this.TraceAveragingCount = value; };
                    break;
                case "T2 Min Hold":
                    InternalTrace2Type = SAHardware.TraceType.MinHold;
                    break;
                case "T2 Max Hold":
                    InternalTrace2Type = SAHardware.TraceType.MaxHold;
                    break;
                case "Detector Positive":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Detector Negative":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Detector Average":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "Clear Min-Max":
                    // Holds on the local Trace 2 calculator are cleared before the command is
                    // passed on.
                    _trace2calculator.ResetHolds();
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "M1 T1 On":
                    // Indices are parsed from numTitle. In "M3 T2 On =", character 1 is the marker
                    // digit and character 4 the trace digit, giving trace 1 and marker 2 after
                    // subtracting one. Turning a marker on also places it at the center frequency.
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M1 T1 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M1 T2 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M1 T2 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M2 T1 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M2 T1 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M2 T2 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M2 T2 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M3 T1 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M3 T1 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M3 T2 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M3 T2 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M4 T1 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M4 T1 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M4 T2 On":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = true;
                    Trace[trace].Marker[marker].Frequency = _centerFreq.Value;
                    break;
                case "M4 T2 Off":
                    trace = Convert.ToInt32(numTitle.Substring(4, 1)) - 1;
                    marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                    Trace[trace].Marker[marker].Enabled = false;
                    break;
                case "M1 Edit":
                case "M2 Edit":
                case "M3 Edit":
                case "M4 Edit":
                    // Edit applies to the trace that owns the slot, checking Trace 1 first. If the
                    // slot is off on both traces, trace stays -1 and no pad opens. The pad's
                    // double result is written back through the lambda, which captures these trace
                    // and marker indices.
                    try
                    {
                        marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                        if (Trace[0].Marker[marker].Enabled)
                        {
                            trace = 0;
                        }
                        else if (Trace[1].Marker[marker].Enabled)
                        {
                            trace = 1;
                        }
                        if (trace != -1)
                        {
                            popNum = true;
                            numLabel = new FrequencyClass(Trace[trace].Marker[marker].Frequency).ToString();
                            numType = NumPad.NumPadType.Frequency;
                            this.numPad1.SetOutputDoubleAction = (double value) => { Trace[trace].Marker[marker].Frequency = value; };
                        }
                    }
                    catch { }
                    break;
                case "M1 To Peak":
                case "M2 To Peak":
                case "M3 To Peak":
                case "M4 To Peak":
                    // The peak, center and nudge commands act on the trace that owns the slot,
                    // checking Trace 1 first, and do nothing when the slot is off on both traces.
                    // Exceptions are swallowed.
                    try
                    {
                        marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                        if (Trace[0].Marker[marker].Enabled)
                        {
                            Trace[0].Marker[marker].ToPeak();
                        }
                        else if (Trace[1].Marker[marker].Enabled)
                        {
                            Trace[1].Marker[marker].ToPeak();
                        } 
                    }
                    catch { }
                    break;
                case "M1 To Center":
                case "M2 To Center":
                case "M3 To Center":
                case "M4 To Center":
                    try
                    {
                        marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                        if (Trace[0].Marker[marker].Enabled)
                        {
                            Trace[0].Marker[marker].ToCenter();
                        }
                        else if (Trace[1].Marker[marker].Enabled)
                        {
                            Trace[1].Marker[marker].ToCenter();
                        }
                    }
                    catch { }
                    break;
                case "M1 To Left":
                case "M2 To Left":
                case "M3 To Left":
                case "M4 To Left":
                    try
                    {
                        marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                        if (Trace[0].Marker[marker].Enabled)
                        {
                            Trace[0].Marker[marker].NudgeLeft();
                        }
                        else if (Trace[1].Marker[marker].Enabled)
                        {
                            Trace[1].Marker[marker].NudgeLeft();
                        }
                    }
                    catch { }
                    break;
                case "M1 To Right":
                case "M2 To Right":
                case "M3 To Right":
                case "M4 To Right":
                    try
                    {
                        marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                        if (Trace[0].Marker[marker].Enabled)
                        {
                            Trace[0].Marker[marker].NudgeRight();
                        }
                        else if (Trace[1].Marker[marker].Enabled)
                        {
                            Trace[1].Marker[marker].NudgeRight();
                        }
                    }
                    catch { }
                    break;
                case "M1 Adjust Center":
                case "M2 Adjust Center":
                case "M3 Adjust Center":
                case "M4 Adjust Center":
                    // Acts only with a real device type selected. The marker frequency goes
                    // through the public CenterFrequency, so it is raised as a "Center Frequency"
                    // request rather than applied here.
                    if (!this.Hardware.Equals(SAHardware.SpectrumAnalyzerHardwareType.None) &&
                        !this.Hardware.Equals(SAHardware.SpectrumAnalyzerHardwareType.Error))
                    {
                        try
                        {
                            marker = Convert.ToInt32(numTitle.Substring(1, 1)) - 1;
                            if (Trace[0].Marker[marker].Enabled)
                            {
                                this.CenterFrequency = Trace[0].Marker[marker].Frequency;
                            }
                            else if (Trace[1].Marker[marker].Enabled)
                            {
                                this.CenterFrequency = Trace[1].Marker[marker].Frequency;
                            }
                        }
                        catch { }
                    }
                    break;
                case "Free Run":
                    PropertyChangedEventPop(e.PropertyName, true);
                    break;
                case "Single":
                    PropertyChangedEventPop(e.PropertyName, false);
                    break;
                case "Take Trace":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "ViewWaterfall":
                    // Switches the visible view by z-order, since both views fill the same area.
                    viewWaterfall.BringToFront();
                    break;
                case "ViewSpectrum":
                    viewSpectrum.BringToFront();
                    break;
                case "NONE":
                    break;
                default:
                    break;
            }

            // The pad opens relative to buttonPanel1, offset 300 pixels left and one panel height
            // up.
            if (popNum)
            {
                this.numPad1.Default = numLabel;
                this.numPad1.Type = numType;
                this.numPad1.Title = numTitle;
                this.numPadContainer.Show(this.buttonPanel1, -300, -1 * buttonPanel1.Height);
            }
        }
        /// <summary>
        /// Handles the numeric pad closing. Cancel on a trace-average entry falls back: Trace 1 to
        /// Normal, and Trace 2 to Off after clearing the pending flag. Enter on an average entry
        /// selects Average for that trace. Every enter then raises the pad's message with both the
        /// integer and the double result and false.
        /// </summary>
        private void Event_NumPadChanged(object sender, DisplayEventArgs e)
        {
            numPadContainer.Hide();
            switch (e.Button)
            {
                case DisplayEventArgs.ButtonType.cancel:
                    if (e.Message == "T1 Average")
                    {
                        Trace1Type = SAHardware.TraceType.Normal;
                    }
                    else if (e.Message == "T2 Average")
                    {
                        this._turnOnTrace2Averaging = false;
                        Trace2Type = SAHardware.TraceType.Off;
                    }
                    break;

                case DisplayEventArgs.ButtonType.enter:
                    if (e.Message == "T1 Average")
                    {
                        Trace1Type = SAHardware.TraceType.Average;
                    }
                    else if (e.Message == "T2 Average")
                    {
                        Trace2Type = SAHardware.TraceType.Average;
                    }

                    PropertyChangedEventPop(e.Message, numPad1.OutputInt, numPad1.OutputDouble, false);
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer container; markerContext is created with it, and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The series order set in InitializeComponent is used by index: 0 is Trace1, 1 is Trace2,
        /// and 2 to 5 are Marker1 to Marker4.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart viewSpectrum;
        private ButtonPanel buttonPanel1;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.ContextMenuStrip markerContext;
        private System.Windows.Forms.ToolStripMenuItem assignFrequencyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markerToPeakToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markerToCenterFreqToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nugdeMarkerLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nudgeMarkerRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centerFreqToMarkerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trace1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trace2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Shares the chart's area and is shown by bringing it to the front.
        /// </summary>
        internal GARMETIX.Spectrum.DFTools.Controls.SpectrumAnalyzer.WaterfallView viewWaterfall;
        /// <summary>
        /// CheckMarkerResize toggles its height between 40 and 0.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutMarkers;
        private System.Windows.Forms.Panel panelLeftMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.Panel panelLabelsTop;
        private System.Windows.Forms.Label labelRBW;
        private System.Windows.Forms.Label labelSpan;
        private System.Windows.Forms.Label labelCenter;
        private System.Windows.Forms.Panel panelLabelsBottom;
        private System.Windows.Forms.Label labelAttenPreAmp;
        private System.Windows.Forms.Label labelDetMode;
        private System.Windows.Forms.Label labelRefLevel;
        private MarkerReadout markerReadout1;
        private MarkerReadout marker3;
        private MarkerReadout marker2;
        /// <summary>
        /// marker1, marker2, marker3 and markerReadout2 are slots 1 to 4, in that order, wherever
        /// readouts are mapped to indices.
        /// </summary>
        private MarkerReadout marker1;
        private MarkerReadout markerReadout2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The chart starts with a fixed Y range of -140 to -40 and hidden X
        /// labels. The trace series are FastLine, and the marker series are point series with
        /// transparent lines. The four readouts share markerContext, whose SourceControl tells the
        /// Opening handler which slot was clicked. panelWork stacks the spectrum and the waterfall
        /// in the same area below the label rows and the error label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.viewSpectrum = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.markerContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trace1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trace2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.assignFrequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markerToPeakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markerToCenterFreqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nugdeMarkerLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nudgeMarkerRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.centerFreqToMarkerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorLabel = new System.Windows.Forms.Label();
            this.tableLayoutMarkers = new System.Windows.Forms.TableLayoutPanel();
            this.marker3 = new MarkerReadout();
            this.marker2 = new MarkerReadout();
            this.marker1 = new MarkerReadout();
            this.markerReadout2 = new MarkerReadout();
            this.panelLeftMain = new System.Windows.Forms.Panel();
            this.panelWork = new System.Windows.Forms.Panel();
            this.viewWaterfall = new GARMETIX.Spectrum.DFTools.Controls.SpectrumAnalyzer.WaterfallView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelLabelsTop = new System.Windows.Forms.Panel();
            this.labelRBW = new System.Windows.Forms.Label();
            this.labelSpan = new System.Windows.Forms.Label();
            this.labelCenter = new System.Windows.Forms.Label();
            this.panelLabelsBottom = new System.Windows.Forms.Panel();
            this.labelAttenPreAmp = new System.Windows.Forms.Label();
            this.labelDetMode = new System.Windows.Forms.Label();
            this.labelRefLevel = new System.Windows.Forms.Label();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel1 = new ButtonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.viewSpectrum)).BeginInit();
            this.markerContext.SuspendLayout();
            this.tableLayoutMarkers.SuspendLayout();
            this.panelLeftMain.SuspendLayout();
            this.panelWork.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelLabelsTop.SuspendLayout();
            this.panelLabelsBottom.SuspendLayout();
            this.tableLayoutMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewSpectrum
            // 
            chartArea1.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisX.IsMarginVisible = false;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisX.LabelStyle.ForeColor = System.Drawing.Color.Lime;
            chartArea1.AxisX.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisX2.MajorGrid.Enabled = false;
            chartArea1.AxisY.Interval = 10D;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.IsMarginVisible = false;
            chartArea1.AxisY.LabelAutoFitMinFontSize = 10;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.LabelStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            chartArea1.AxisY.LabelStyle.Interval = 10D;
            chartArea1.AxisY.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.AxisY.Maximum = -40D;
            chartArea1.AxisY.Minimum = -140D;
            chartArea1.BackColor = System.Drawing.Color.Black;
            chartArea1.BorderColor = System.Drawing.Color.DimGray;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;
            this.viewSpectrum.ChartAreas.Add(chartArea1);
            this.viewSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.viewSpectrum.Legends.Add(legend1);
            this.viewSpectrum.Location = new System.Drawing.Point(0, 46);
            this.viewSpectrum.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.viewSpectrum.Name = "viewSpectrum";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.Yellow;
            series1.Legend = "Legend1";
            series1.MarkerColor = System.Drawing.Color.Transparent;
            series1.MarkerSize = 10;
            series1.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
            series1.Name = "Trace1";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.Aqua;
            series2.Legend = "Legend1";
            series2.MarkerColor = System.Drawing.Color.Transparent;
            series2.MarkerSize = 10;
            series2.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
            series2.Name = "Trace2";
            series2.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series2.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series3.Color = System.Drawing.Color.Transparent;
            series3.Legend = "Legend1";
            series3.MarkerColor = System.Drawing.Color.FromArgb(255, 128, 255);
            series3.MarkerSize = 11;
            series3.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
            series3.Name = "Marker1";
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series4.Color = System.Drawing.Color.Transparent;
            series4.Legend = "Legend1";
            series4.MarkerColor = System.Drawing.Color.FromArgb(128, 255, 128);
            series4.MarkerSize = 9;
            series4.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
            series4.Name = "Marker2";
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series5.Color = System.Drawing.Color.Transparent;
            series5.Legend = "Legend1";
            series5.MarkerColor = System.Drawing.Color.FromArgb(128, 255, 255);
            series5.MarkerSize = 10;
            series5.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Triangle;
            series5.Name = "Marker3";
            series6.ChartArea = "ChartArea1";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series6.Color = System.Drawing.Color.Transparent;
            series6.Legend = "Legend1";
            series6.MarkerColor = System.Drawing.Color.FromArgb(255, 128, 128);
            series6.MarkerSize = 10;
            series6.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            series6.Name = "Marker4";
            this.viewSpectrum.Series.Add(series1);
            this.viewSpectrum.Series.Add(series2);
            this.viewSpectrum.Series.Add(series3);
            this.viewSpectrum.Series.Add(series4);
            this.viewSpectrum.Series.Add(series5);
            this.viewSpectrum.Series.Add(series6);
            this.viewSpectrum.Size = new System.Drawing.Size(370, 184);
            this.viewSpectrum.TabIndex = 1;
            this.viewSpectrum.Text = "chart1";
            this.viewSpectrum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart_MouseClick);
            // 
            // markerContext
            // 
            this.markerContext.BackColor = System.Drawing.Color.White;
            this.markerContext.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.markerContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trace1ToolStripMenuItem,
            this.trace2ToolStripMenuItem,
            this.toolStripSeparator1,
            this.assignFrequencyToolStripMenuItem,
            this.markerToPeakToolStripMenuItem,
            this.markerToCenterFreqToolStripMenuItem,
            this.nugdeMarkerLeftToolStripMenuItem,
            this.nudgeMarkerRightToolStripMenuItem,
            this.toolStripSeparator2,
            this.centerFreqToMarkerToolStripMenuItem});
            this.markerContext.Name = "markerContext";
            this.markerContext.Size = new System.Drawing.Size(191, 192);
            this.markerContext.Opening += new System.ComponentModel.CancelEventHandler(this.markerContext_Opening);
            // 
            // trace1ToolStripMenuItem
            // 
            this.trace1ToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.trace1ToolStripMenuItem.Name = "trace1ToolStripMenuItem";
            this.trace1ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.trace1ToolStripMenuItem.Text = "Trace 1";
            this.trace1ToolStripMenuItem.Click += new System.EventHandler(this.trace1ToolStripMenuItem_Click);
            // 
            // trace2ToolStripMenuItem
            // 
            this.trace2ToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.trace2ToolStripMenuItem.Name = "trace2ToolStripMenuItem";
            this.trace2ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.trace2ToolStripMenuItem.Text = "Trace 2";
            this.trace2ToolStripMenuItem.Click += new System.EventHandler(this.trace2ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.BackColor = System.Drawing.Color.White;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // assignFrequencyToolStripMenuItem
            // 
            this.assignFrequencyToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.assignFrequencyToolStripMenuItem.Name = "assignFrequencyToolStripMenuItem";
            this.assignFrequencyToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.assignFrequencyToolStripMenuItem.Text = "Assign Frequency";
            this.assignFrequencyToolStripMenuItem.Click += new System.EventHandler(this.AssignFrequencyToolStripMenuItem_Click);
            // 
            // markerToPeakToolStripMenuItem
            // 
            this.markerToPeakToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.markerToPeakToolStripMenuItem.Name = "markerToPeakToolStripMenuItem";
            this.markerToPeakToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.markerToPeakToolStripMenuItem.Text = "Marker To Peak";
            this.markerToPeakToolStripMenuItem.Click += new System.EventHandler(this.MarkerToPeakToolStripMenuItem_Click);
            // 
            // markerToCenterFreqToolStripMenuItem
            // 
            this.markerToCenterFreqToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.markerToCenterFreqToolStripMenuItem.Name = "markerToCenterFreqToolStripMenuItem";
            this.markerToCenterFreqToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.markerToCenterFreqToolStripMenuItem.Text = "Marker To Center Freq";
            this.markerToCenterFreqToolStripMenuItem.Click += new System.EventHandler(this.markerToCenterFreqToolStripMenuItem_Click);
            // 
            // nugdeMarkerLeftToolStripMenuItem
            // 
            this.nugdeMarkerLeftToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.nugdeMarkerLeftToolStripMenuItem.Name = "nugdeMarkerLeftToolStripMenuItem";
            this.nugdeMarkerLeftToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.nugdeMarkerLeftToolStripMenuItem.Text = "Nugde Marker Left";
            this.nugdeMarkerLeftToolStripMenuItem.Click += new System.EventHandler(this.nugdeMarkerLeftToolStripMenuItem_Click);
            // 
            // nudgeMarkerRightToolStripMenuItem
            // 
            this.nudgeMarkerRightToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.nudgeMarkerRightToolStripMenuItem.Name = "nudgeMarkerRightToolStripMenuItem";
            this.nudgeMarkerRightToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.nudgeMarkerRightToolStripMenuItem.Text = "Nudge Marker Right";
            this.nudgeMarkerRightToolStripMenuItem.Click += new System.EventHandler(this.nudgeMarkerRightToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.BackColor = System.Drawing.Color.White;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // centerFreqToMarkerToolStripMenuItem
            // 
            this.centerFreqToMarkerToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.centerFreqToMarkerToolStripMenuItem.Name = "centerFreqToMarkerToolStripMenuItem";
            this.centerFreqToMarkerToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.centerFreqToMarkerToolStripMenuItem.Text = "Center Freq To Marker";
            this.centerFreqToMarkerToolStripMenuItem.Click += new System.EventHandler(this.centerFreqToMarkerToolStripMenuItem_Click);
            // 
            // errorLabel
            // 
            this.errorLabel.AutoEllipsis = true;
            this.errorLabel.BackColor = System.Drawing.Color.White;
            this.errorLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.errorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorLabel.ForeColor = System.Drawing.Color.Black;
            this.errorLabel.Location = new System.Drawing.Point(0, 34);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(370, 12);
            this.errorLabel.TabIndex = 8;
            this.errorLabel.Text = "No Error";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.errorLabel.Visible = false;
            // 
            // tableLayoutMarkers
            // 
            this.tableLayoutMarkers.BackColor = System.Drawing.Color.White;
            this.tableLayoutMarkers.ColumnCount = 4;
            this.tableLayoutMarkers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutMarkers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutMarkers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutMarkers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutMarkers.Controls.Add(this.marker3, 2, 0);
            this.tableLayoutMarkers.Controls.Add(this.marker2, 1, 0);
            this.tableLayoutMarkers.Controls.Add(this.marker1, 0, 0);
            this.tableLayoutMarkers.Controls.Add(this.markerReadout2, 3, 0);
            this.tableLayoutMarkers.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutMarkers.Location = new System.Drawing.Point(0, 230);
            this.tableLayoutMarkers.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutMarkers.Name = "tableLayoutMarkers";
            this.tableLayoutMarkers.RowCount = 1;
            this.tableLayoutMarkers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutMarkers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutMarkers.Size = new System.Drawing.Size(370, 40);
            this.tableLayoutMarkers.TabIndex = 1;
            // 
            // marker3
            // 
            this.marker3.BackColor = System.Drawing.Color.White;
            this.marker3.ContextMenuStrip = this.markerContext;
            this.marker3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marker3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marker3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.marker3.Location = new System.Drawing.Point(184, 0);
            this.marker3.Margin = new System.Windows.Forms.Padding(0);
            this.marker3.MarkerGraphic = MarkerReadout.MarkerType.Three;
            this.marker3.Name = "marker3";
            this.marker3.Size = new System.Drawing.Size(92, 59);
            this.marker3.TabIndex = 3;
            this.marker3.Text = "markerReadout5";
            this.marker3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.marker_MouseClick);
            // 
            // marker2
            // 
            this.marker2.BackColor = System.Drawing.Color.White;
            this.marker2.ContextMenuStrip = this.markerContext;
            this.marker2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marker2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.marker2.Location = new System.Drawing.Point(92, 0);
            this.marker2.Margin = new System.Windows.Forms.Padding(0);
            this.marker2.MarkerGraphic = MarkerReadout.MarkerType.Two;
            this.marker2.Name = "marker2";
            this.marker2.Size = new System.Drawing.Size(92, 59);
            this.marker2.TabIndex = 2;
            this.marker2.Text = "markerReadout4";
            this.marker2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.marker_MouseClick);
            // 
            // marker1
            // 
            this.marker1.BackColor = System.Drawing.Color.White;
            this.marker1.ContextMenuStrip = this.markerContext;
            this.marker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marker1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.marker1.Location = new System.Drawing.Point(0, 0);
            this.marker1.Margin = new System.Windows.Forms.Padding(0);
            this.marker1.MarkerGraphic = MarkerReadout.MarkerType.One;
            this.marker1.Name = "marker1";
            this.marker1.Size = new System.Drawing.Size(92, 59);
            this.marker1.TabIndex = 1;
            this.marker1.Text = "markerReadout3";
            this.marker1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.marker_MouseClick);
            // 
            // markerReadout2
            // 
            this.markerReadout2.BackColor = System.Drawing.Color.White;
            this.markerReadout2.ContextMenuStrip = this.markerContext;
            this.markerReadout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.markerReadout2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.markerReadout2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.markerReadout2.Location = new System.Drawing.Point(276, 0);
            this.markerReadout2.Margin = new System.Windows.Forms.Padding(0);
            this.markerReadout2.MarkerGraphic = MarkerReadout.MarkerType.Four;
            this.markerReadout2.Name = "markerReadout2";
            this.markerReadout2.Size = new System.Drawing.Size(94, 59);
            this.markerReadout2.TabIndex = 0;
            this.markerReadout2.Text = "markerReadout2";
            this.markerReadout2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.marker_MouseClick);
            // 
            // panelLeftMain
            // 
            this.panelLeftMain.BackColor = System.Drawing.Color.White;
            this.panelLeftMain.Controls.Add(this.panelWork);
            this.panelLeftMain.Controls.Add(this.tableLayoutMarkers);
            this.panelLeftMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeftMain.Location = new System.Drawing.Point(0, 0);
            this.panelLeftMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelLeftMain.Name = "panelLeftMain";
            this.panelLeftMain.Size = new System.Drawing.Size(370, 270);
            this.panelLeftMain.TabIndex = 9;
            // 
            // panelWork
            // 
            this.panelWork.BackColor = System.Drawing.Color.White;
            this.panelWork.Controls.Add(this.viewSpectrum);
            this.panelWork.Controls.Add(this.viewWaterfall);
            this.panelWork.Controls.Add(this.errorLabel);
            this.panelWork.Controls.Add(this.tableLayoutPanel1);
            this.panelWork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWork.Location = new System.Drawing.Point(0, 0);
            this.panelWork.Name = "panelWork";
            this.panelWork.Size = new System.Drawing.Size(370, 230);
            this.panelWork.TabIndex = 11;
            // 
            // viewWaterfall
            // 
            this.viewWaterfall.BackColor = System.Drawing.Color.White;
            this.viewWaterfall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewWaterfall.Location = new System.Drawing.Point(0, 46);
            this.viewWaterfall.Name = "viewWaterfall";
            this.viewWaterfall.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.viewWaterfall.Size = new System.Drawing.Size(370, 184);
            this.viewWaterfall.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panelLabelsTop, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLabelsBottom, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(370, 34);
            this.tableLayoutPanel1.TabIndex = 17;
            // 
            // panelLabelsTop
            // 
            this.panelLabelsTop.BackColor = System.Drawing.Color.White;
            this.panelLabelsTop.Controls.Add(this.labelRBW);
            this.panelLabelsTop.Controls.Add(this.labelSpan);
            this.panelLabelsTop.Controls.Add(this.labelCenter);
            this.panelLabelsTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelsTop.Location = new System.Drawing.Point(0, 0);
            this.panelLabelsTop.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panelLabelsTop.Name = "panelLabelsTop";
            this.panelLabelsTop.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelLabelsTop.Size = new System.Drawing.Size(370, 16);
            this.panelLabelsTop.TabIndex = 11;
            // 
            // labelRBW
            // 
            this.labelRBW.BackColor = System.Drawing.Color.White;
            this.labelRBW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRBW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRBW.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRBW.Location = new System.Drawing.Point(148, 2);
            this.labelRBW.Margin = new System.Windows.Forms.Padding(1);
            this.labelRBW.Name = "labelRBW";
            this.labelRBW.Size = new System.Drawing.Size(103, 14);
            this.labelRBW.TabIndex = 8;
            this.labelRBW.Text = "RBW: 000 MHz";
            this.labelRBW.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelSpan
            // 
            this.labelSpan.AutoSize = true;
            this.labelSpan.BackColor = System.Drawing.Color.White;
            this.labelSpan.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSpan.Location = new System.Drawing.Point(251, 2);
            this.labelSpan.Margin = new System.Windows.Forms.Padding(1);
            this.labelSpan.Name = "labelSpan";
            this.labelSpan.Size = new System.Drawing.Size(119, 13);
            this.labelSpan.TabIndex = 7;
            this.labelSpan.Text = "Span: 000.000 MHz";
            this.labelSpan.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCenter
            // 
            this.labelCenter.AutoSize = true;
            this.labelCenter.BackColor = System.Drawing.Color.White;
            this.labelCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCenter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelCenter.Location = new System.Drawing.Point(0, 2);
            this.labelCenter.Margin = new System.Windows.Forms.Padding(1);
            this.labelCenter.Name = "labelCenter";
            this.labelCenter.Size = new System.Drawing.Size(148, 13);
            this.labelCenter.TabIndex = 6;
            this.labelCenter.Text = "Center: 000.000000 MHz";
            // 
            // panelLabelsBottom
            // 
            this.panelLabelsBottom.BackColor = System.Drawing.Color.White;
            this.panelLabelsBottom.Controls.Add(this.labelAttenPreAmp);
            this.panelLabelsBottom.Controls.Add(this.labelDetMode);
            this.panelLabelsBottom.Controls.Add(this.labelRefLevel);
            this.panelLabelsBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelsBottom.Location = new System.Drawing.Point(0, 19);
            this.panelLabelsBottom.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelLabelsBottom.Name = "panelLabelsBottom";
            this.panelLabelsBottom.Size = new System.Drawing.Size(370, 15);
            this.panelLabelsBottom.TabIndex = 12;
            // 
            // labelAttenPreAmp
            // 
            this.labelAttenPreAmp.BackColor = System.Drawing.Color.White;
            this.labelAttenPreAmp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAttenPreAmp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAttenPreAmp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelAttenPreAmp.Location = new System.Drawing.Point(88, 0);
            this.labelAttenPreAmp.Margin = new System.Windows.Forms.Padding(1);
            this.labelAttenPreAmp.Name = "labelAttenPreAmp";
            this.labelAttenPreAmp.Size = new System.Drawing.Size(176, 15);
            this.labelAttenPreAmp.TabIndex = 8;
            this.labelAttenPreAmp.Text = "Atten: 0 dBm (PreAmp)";
            this.labelAttenPreAmp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelDetMode
            // 
            this.labelDetMode.AutoSize = true;
            this.labelDetMode.BackColor = System.Drawing.Color.White;
            this.labelDetMode.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelDetMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDetMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDetMode.Location = new System.Drawing.Point(264, 0);
            this.labelDetMode.Margin = new System.Windows.Forms.Padding(1);
            this.labelDetMode.Name = "labelDetMode";
            this.labelDetMode.Size = new System.Drawing.Size(106, 13);
            this.labelDetMode.TabIndex = 7;
            this.labelDetMode.Text = "Det Mode: +Peak";
            this.labelDetMode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRefLevel
            // 
            this.labelRefLevel.AutoSize = true;
            this.labelRefLevel.BackColor = System.Drawing.Color.White;
            this.labelRefLevel.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelRefLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRefLevel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRefLevel.Location = new System.Drawing.Point(0, 0);
            this.labelRefLevel.Margin = new System.Windows.Forms.Padding(1);
            this.labelRefLevel.Name = "labelRefLevel";
            this.labelRefLevel.Size = new System.Drawing.Size(88, 13);
            this.labelRefLevel.TabIndex = 6;
            this.labelRefLevel.Text = "Ref: -100 dBm";
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.BackColor = System.Drawing.Color.White;
            this.tableLayoutMain.ColumnCount = 2;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutMain.Controls.Add(this.panelLeftMain, 0, 0);
            this.tableLayoutMain.Controls.Add(this.buttonPanel1, 1, 0);
            this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutMain.MinimumSize = new System.Drawing.Size(370, 270);
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.RowCount = 1;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.Size = new System.Drawing.Size(450, 270);
            this.tableLayoutMain.TabIndex = 10;
            // 
            // buttonPanel1
            // 
            this.buttonPanel1.BackColor = System.Drawing.Color.White;
            this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel1.Location = new System.Drawing.Point(371, 1);
            this.buttonPanel1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.buttonPanel1.MaximumSize = new System.Drawing.Size(78, 500);
            this.buttonPanel1.MinimumSize = new System.Drawing.Size(78, 268);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.Size = new System.Drawing.Size(78, 268);
            this.buttonPanel1.TabIndex = 5;
            this.buttonPanel1.Load += new System.EventHandler(this.buttonPanel1_Load);
            // 
            // SpectrumAnalyzerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutMain);
            this.MinimumSize = new System.Drawing.Size(370, 270);
            this.Name = "SpectrumAnalyzerControl";
            this.Size = new System.Drawing.Size(450, 270);
            ((System.ComponentModel.ISupportInitialize)(this.viewSpectrum)).EndInit();
            this.markerContext.ResumeLayout(false);
            this.tableLayoutMarkers.ResumeLayout(false);
            this.panelLeftMain.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelLabelsTop.ResumeLayout(false);
            this.panelLabelsTop.PerformLayout();
            this.panelLabelsBottom.ResumeLayout(false);
            this.panelLabelsBottom.PerformLayout();
            this.tableLayoutMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
