/*
 * Holds one node's instrument and GPS settings as properties shown in a Windows Forms property
 * grid, along with the drop-down editors that grid uses to change them. Incoming DF, RX, spectrum
 * analyzer, DMM and GPS data is passed to the Process methods, most of which keep the latest
 * message and copy single fields into backing fields through the UpdateCell overloads. A reported
 * change refreshes the grid when the host node is selected. User edits flow the other way: setters
 * clamp or normalise the value, push it to the host's view panel controls, and for some settings
 * send a chat message with a short key. The setters and most Process methods reach the
 * NodeObjectMaster given to the constructor.
 */
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;
using static GARMETIX.Spectrum.UI.NumPad;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    /// <summary>
    /// Leading tab characters in the Category names below change the alphabetical order of
    /// categories, so categories with more tabs sort ahead of those with fewer: General Node
    /// Information and Spectrum Analyzer come first, then Direction Finder, Radio Receiver and GPS.
    /// </summary>
    [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
    public class NodeSettings
    {
        /// <summary>
        /// Drop-down editor for string frequency properties: the current string goes to a
        /// FrequencyEditor control, and whatever string that control holds when the drop-down
        /// closes is returned to the grid.
        /// </summary>
        public class FrequencyTypeEditor : UITypeEditor
        {
            public override object EditValue(ITypeDescriptorContext context,
             IServiceProvider provider, object value)
            {
                IWindowsFormsEditorService editorService =
                 provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                // Without an editor service, for example outside a property grid, the incoming
                // value is returned unchanged.
                if (editorService != null)
                {
                    FrequencyEditor editorControl = new FrequencyEditor();
                    // The value is cast straight to string, so this editor only suits string
                    // properties; any other value type throws InvalidCastException here.
                    editorControl.FrequencyValue = (string)value;
                    editorControl._wfes = editorService;
                    // DropDownControl blocks until the drop-down closes, which is why the next
                    // line can read the final value.
                    editorService.DropDownControl(editorControl);
                    value = editorControl.FrequencyValue; // This is passed back to the property grid
                }
                return value;
            }
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }
        }

        /// <summary>
        /// Keypad editor for string properties: the number that StringUtils.ExtractDoubleFromString
        /// reads from the current string becomes the default of an SI keypad, and the keypad's
        /// OutputDouble is returned as a bare number string.
        /// </summary>
        public class FrequencyPadTypeEditor : UITypeEditor
        {
            /// <summary>
            /// These are fields rather than locals and live between calls. sValue starts as the
            /// incoming string, so that string is what comes back when no editor service exists.
            /// </summary>
            private IWindowsFormsEditorService _editorService;
            private string sValue;

            /// <summary>
            /// overrides base Edit Value which triggers the editor to appear
            /// </summary>
            /// <param name="context"></param>
            /// <param name="provider"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                sValue = (string)value;
                if (_editorService != null)
                {
                    // The property's display name is handed to the keypad control's constructor.
                    string propname = context.PropertyDescriptor.DisplayName;

                    double dblval = StringUtils.ExtractDoubleFromString((string)value);
                    PropertyEditorKpd myPDK = new PropertyEditorKpd(propname);
                    myPDK.NumpadType = NumPadType.SI;
                    myPDK.np.DefaultDoubleValue = dblval;
                    myPDK._wfes = _editorService;
                    _editorService.DropDownControl(myPDK);
                    double newval = myPDK.np.OutputDouble;
                    // Formatted with the default double format of the current culture, e.g. 146.52
                    // becomes "146.52". Any unit text in the original string is not carried over.
                    sValue = newval.ToString();
                }
                return sValue;
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }
        }

        /// <summary>
        /// Chooses its edit style per node. When the node reports a list of valid attenuation
        /// settings, a list box of their labels is shown; otherwise an integer keypad lets the user
        /// enter a value.
        /// </summary>
        public class AttenuationTypeEditor : UITypeEditor
        {
            /// <summary>
            /// sValue is a field because the list box's SelectedValueChanged handler writes the
            /// chosen label into it while DropDownControl is still blocking inside EditValue.
            /// </summary>
            private IWindowsFormsEditorService _editorService;
            private string sValue;

            /// <summary>
            /// overrides base Edit Value which triggers the editor to appear
            /// </summary>
            /// <param name="context"></param>
            /// <param name="provider"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                sValue = (string)value;
                if (_editorService != null)
                {
                    // Pull the node out of the context variable
                    NodeSettings ns = (NodeSettings)context.Instance;

                    // Any non-null list takes the list-box path, even an empty one. An empty list
                    // gives an empty box, so closing it leaves no selection and the original value
                    // is returned.
                    if (ns.SA_ValidAttenuationSettings != null)
                    {
                        // Setup controls
                        ListBox lb = new ListBox();
                        lb.SelectionMode = SelectionMode.One;
                        // Selecting an item fires the handler, which records the label and closes
                        // the drop-down, so a single click both chooses and commits.
                        lb.SelectedValueChanged += Lb_SelectedValueChanged;

                        // Populate the listbox with user-friendly attenuator values
                        foreach (ValueLabelPair item in ns.SA_ValidAttenuationSettings)
                        {
                            // Only the labels are added, so the value returned to the property is
                            // label text, not the pair's value.
                            lb.Items.Add(item.Label);
                        }

                        // Display the dropdown list
                        _editorService.DropDownControl(lb);
                        // Reached when the drop-down was dismissed without a pick; the untouched
                        // incoming value goes back to the grid.
                        if (lb.SelectedItem == null)
                            return value;
                    }
                    else /* It's an analog attenuator, so let the user dial in a value with the numpad */
                    {
                        try
                        {
                            string propname = context.PropertyDescriptor.DisplayName;

                            int inputint = StringUtils.ExtractIntFromString((string)value);
                            // The integer is read from the same string twice: once for the
                            // constructor and once, via inputint, as the keypad default.
                            PropertyEditorKpd myPDK = new PropertyEditorKpd(propname, StringUtils.ExtractIntFromString((string)value));
                            myPDK.np.DefaultDoubleValue = inputint;
                            myPDK.NumpadType = NumPadType.Standard;
                            myPDK._wfes = _editorService;
                            _editorService.DropDownControl(myPDK);
                            int newval = myPDK.np.OutputInt;
                            sValue = newval.ToString();
                        }
                        catch (Exception err)
                        {
                            // If any step fails, the message is shown and sValue still holds the
                            // incoming string, so the property keeps its old value.
                            MessageBox.Show(err.Message);
                        }
                    }
                }
                return sValue;
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            /// <summary>
            /// Stores the newly selected label as the result and closes the drop-down, which ends
            /// the blocking DropDownControl call in EditValue.
            /// </summary>
            private void Lb_SelectedValueChanged(object sender, EventArgs e)
            {
                ListBox lb = (ListBox)sender;
                sValue = (string)lb.SelectedItem;
                _editorService.CloseDropDown();
            }
        }

        /// <summary>
        /// Drop-down slider for int properties such as dfSquelch and rxVolumePosition. The value is
        /// unboxed as int, so other property types throw InvalidCastException. The slider's value
        /// is returned once the drop-down closes, and the property setters then apply their own 0
        /// to 100 clamp.
        /// </summary>
        public class SliderTypeEditor : UITypeEditor
        {
            public override object EditValue(ITypeDescriptorContext context,
             IServiceProvider provider, object value)
            {
                IWindowsFormsEditorService editorService =
                 provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                if (editorService != null)
                {
                    IntSliderEditor editorControl = new IntSliderEditor();
                    editorControl.SliderValue = (int)value;
                    editorControl._wfes = editorService;
                    editorService.DropDownControl(editorControl);
                    value = editorControl.SliderValue; // This is passed back to the property grid
                }
                return value;
            }
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }
        }

        /// <summary>
        /// Integer keypad editor for string properties. The integer that
        /// StringUtils.ExtractIntFromString reads from the current string becomes the keypad
        /// default, and OutputInt is returned as a bare number string with no unit suffix.
        /// </summary>
        public class NumberTypeEditor : UITypeEditor
        {
            private IWindowsFormsEditorService _editorService;
            private string sValue;

            /// <summary>
            /// overrides base Edit Value which triggers the editor to appear
            /// </summary>
            /// <param name="context"></param>
            /// <param name="provider"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                sValue = (string)value;
                if (_editorService != null)
                {
                    string propname = context.PropertyDescriptor.DisplayName;

                    int inputint = StringUtils.ExtractIntFromString((string)value);
                    PropertyEditorKpd myPDK = new PropertyEditorKpd(propname);
                    // Unlike the other keypad editors, this one sets the keypad type on the inner
                    // np control directly instead of through NumpadType.
                    myPDK.np.Type = NumPadType.StandardInteger;
                    myPDK.np.DefaultIntValue = inputint;
                    myPDK._wfes = _editorService;
                    _editorService.DropDownControl(myPDK);
                    int newval = myPDK.np.OutputInt;
                    sValue = newval.ToString();
                }
                return sValue;
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }
        }

        /// <summary>
        /// Plain public flags: the visibility flag starts true and the read-only flag starts false.
        /// </summary>
        public bool attenuationSettingIsReadOnly;
        public bool attenuationSettingIsVisible = true;

        /// <summary>
        /// Host is stored without a check, and the setters and most Process methods dereference it
        /// directly, so it must not be null.
        /// </summary>
        public NodeSettings(NodeObjectMaster host)
        {
            Host = host;
        }

        /// <summary>
        /// Latest raw message of each kind, replaced whole by the matching Process method even when
        /// no tracked field changed. GPS data has no such field.
        /// </summary>
        public DFData LastDF;

        public RXData LastRX;

        public SAData LastSA;

        public DMMData LastDMM;

        /// <summary>
        /// Kept out of the grid by Browsable(false), unlike the two attenuation flags above, which
        /// carry no attribute.
        /// </summary>
        [Browsable(false)]
        public bool preAmpSettingIsReadOnly;

        [Browsable(false)]
        public bool preAmpSettingIsVisible = true;

        /// <summary>
        /// Backing fields written by the Process methods from incoming data and by the property
        /// setters from user edits.
        /// </summary>
        protected DFHardware.AntennaOrientationType _dfAntennaOrientation;
        protected DFHardware.ReceiverModeType _dfReceiverMode;
        protected double _gpsAltitude;
        protected GeoCoordinate.Format _gpsFormat;
        protected double _gpsHeading;
        protected double _gpsLatitude;
        protected double _gpsLongitude;
        protected double _gpsSpeed;
        protected int _rxRFSquelchSetting;
        protected int _rxVolume;
        protected int _saAttenuation;
        protected SAHardware.PowerUnitType _saPowerUnits;
        protected bool _saPreAmp;
        protected SAHardware.OnOffToggleType _saPreAmp_t;
        protected int _saReferenceLevel;
        protected int _saTraceAveragingCount;
        protected SAHardware.TraceType _saTraceType;
        protected NodeObjectMaster Host;
        private int _dfSquelch;
        /// <summary>
        /// Each FrequencyClass is created here because the FrequencyClass UpdateCell overload reads
        /// and writes prop.Value, which would throw on null.
        /// </summary>
        protected FrequencyClass _dfFrequency = new FrequencyClass(0.0);
        /// <summary>
        /// These defaults stand until the first message of the matching kind reports something
        /// else.
        /// </summary>
        protected DFHardware.IntegrationTimeType _dfIntegrationTime = DFHardware.IntegrationTimeType.MS1000;
        protected RXHardware.DemodModeType _rxReceiverMode = RXHardware.DemodModeType.AM;
        protected FrequencyClass _rxTunedFrequency = new FrequencyClass(0.0);
        protected RXHardware.BandwidthType _rxBandwidth = RXHardware.BandwidthType.Fixed;
        protected String _saAttenuationSetting = String.Empty;
        protected FrequencyClass _saCenterFrequency = new FrequencyClass(0.0);
        protected SAHardware.DetectionModeType _saDetectionMode = SAHardware.DetectionModeType.PositivePeak;
        protected FrequencyClass _saRBW = new FrequencyClass(0.0);
        protected Boolean _saRunContinuous = true;
        protected FrequencyClass _saSpanFrequency = new FrequencyClass(0.0);
        protected SAHardware.TraceType _saTrace2Type = SAHardware.TraceType.Off;
        protected String _saVerticalPosition_s = String.Empty;
        protected Boolean _dmmLockSetting = true;

        /// <summary>
        /// The actual data in the nodesettings class never changes until you change it.
        /// The main data view...spectrum analyzer, df, etc...contain controls that generally
        /// just mirror what the setting does.
        /// </summary>
        [ReadOnly(false)]
        [Editor(typeof(SliderTypeEditor), typeof(UITypeEditor))]
        [DisplayName("Squelch")]
        [Description("Signal level squelch which prevents bearings from being used in the heatmap calculation (range 0 to 100)")]
        [Category("\t\t\tDirection Finder")]
        [PropertyOrder(214)]
        public int dfSquelch
        {
            get { return _dfSquelch; }
            set
            {
                // The old value is kept so the chat message below is sent only for a real change.
                int oldval = _dfSquelch;
                // Clamp to 0 to 100: -5 stores 0, 150 stores 100, and 42 stores 42.
                if (value <= 0)
                {
                    _dfSquelch = 0;
                }
                else if (value > 100)
                {
                    _dfSquelch = 100;
                }
                else
                {
                    _dfSquelch = value;
                }
                // Invoke runs the delegate on the view panel's UI thread and waits for it, so the
                // setter can be called from other threads. The dial and map receive the squelch on
                // every call, even when it did not change.
                Host.ViewPanel.Invoke((MethodInvoker)delegate () 
                {
                    Host.ViewPanel.DFDial.PrivateSignalSquelch = _dfSquelch;
                    Host.MapInterface.SignalSquelch = _dfSquelch; 
                    // The grid is refreshed only while this node's host is the selected one.
                    if (Host.Selected)
                    {
                        Host.ViewPanel.RefreshPropertyGrid(false);
                    }
                });
                // Example: with 42 stored, setting 150 sends DF_SQ with 100; setting 150 again
                // clamps to 100, which equals the old value, so nothing is sent.
                if (oldval != _dfSquelch)
                {
                    Host.SendChatMessage("DF_SQ", _dfSquelch);
                }
            }
        }

        /// <summary>
        /// The GPS readings are read-only and hidden from the grid; they change only through
        /// ProcessGPSMessage.
        /// </summary>
        [Category("\tGPS")]
        [PropertyOrder(312)]
        [DisplayName("Altitude")]
        [ReadOnly(true)]
        [Browsable(false)]
        public double gpsAltitude
        {
            get { return _gpsAltitude; }
        }

        [ReadOnly(true)]
        [Description("The heading of the antenna (corrected to reference true north)")]
        [PropertyOrder(313)]
        [Category("\tGPS")]
        [DisplayName("Heading")]
        [Browsable(false)]
        public double gpsHeading
        {
            get { return _gpsHeading; }
        }

        [Category("\tGPS")]
        [Browsable(false)]
        [ReadOnly(true)]
        [DisplayName("Latitude")]
        [PropertyOrder(310)]
        public string gpsLatitude
        {
            // Converts the stored double into text in the format held by GPSType, so changing
            // GPSType changes this string without touching the stored value.
            get { return (GeoCoordinate.Convert(_gpsLatitude, this.GPSType)); }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [DisplayName("Longitude")]
        [PropertyOrder(311)]
        [Category("\tGPS")]
        public string gpsLongitude
        {
            get { return (GeoCoordinate.Convert(_gpsLongitude, this.GPSType)); }
        }

        [DisplayName("Speed")]
        [PropertyOrder(314)]
        [Description("The speed at which the node is moving (mobile nodes only)")]
        [ReadOnly(true)]
        [Browsable(false)]
        [Category("\tGPS")]
        public double gpsSpeed
        {
            get { return _gpsSpeed; }
        }

        [Browsable(false)]
        public DFTools.DirectionFinder.Classes.GeoCoordinate.Format GPSType
        {
            get { return this._gpsFormat; }
            set
            {
                // Assigning the same format again does nothing. A real change refreshes the grid
                // directly, whether or not the host is selected.
                if (value != this._gpsFormat)
                {
                    this._gpsFormat = value;
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        [Description("The IP endpoint and port number of the node")]
        [ReadOnly(true)]
        [PropertyOrder(7)]
        [Category("\t\t\t\tGeneral Node Information")]
        [DisplayName("Address")]
        public string nodeAddress
        {
            // Built from the host's data row: the Address column, a space-colon-space separator,
            // then the DataPort column.
            get { return (Host.DataSetRow["Address"].ToString() + " : " + Host.DataSetRow["DataPort"]);}
        }

        [Category("\t\t\t\tGeneral Node Information")]
        [PropertyOrder(6)]
        [DisplayName("Description")]
        [Description("The user-defined description for this node site")]
        [ReadOnly(true)]
        public string nodeDescription
        {
            // Read from the host's DataSetRow on every get, so a change to that row shows on the
            // next grid refresh.
            get { return (Host.DataSetRow["Description"].ToString()); }
        }

        [ReadOnly(true)]
        [Category("\t\t\t\tGeneral Node Information")]
        [PropertyOrder(5)]
        [Description("This node's current identification number")]
        [DisplayName("ID")]
        public string nodeID
        {
            get { return (Host.DataSetRow["Node ID"].ToString()); }
        }

        /// <summary>
        /// Null makes AttenuationTypeEditor show the keypad. Any list, even an empty one, makes it
        /// show a list box of the labels.
        /// </summary>
        [Browsable(false)]
        public List<ValueLabelPair> SA_ValidAttenuationSettings
        {
            set;
            get;
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [PropertyOrder(124)]
        [ReadOnly(false)]
        [Description("The trace mode being measured")]
        [DisplayName("Trace 2 Mode")]
        public SAHardware.TraceType saTrace2Type
        {
            get { return this._saTrace2Type; }
            set
            {
                // idle is stored as Off, so the stored trace 2 type is never idle.
                if (value == SAHardware.TraceType.idle)
                    value = SAHardware.TraceType.Off;
                _saTrace2Type = value;
                // For Average, the current averaging count is pushed to the analyzer display
                // before the trace type is assigned to it.
                if (_saTrace2Type == SAHardware.TraceType.Average)
                    Host.ViewPanel.SpecAn.TraceAveragingCount = _saTraceAveragingCount;
                // Always forwarded to the display, with no change check and no chat message.
                Host.ViewPanel.SpecAn.Trace2Type = _saTrace2Type;
            }
        }

        [Editor(typeof(NumberTypeEditor), typeof(UITypeEditor))]
        [Description("The vertical position of the display in the units specified by the \"Power Units\" property")]
        [Category("\t\t\t\tSpectrum Analyzer")]
        [PropertyOrder(115)]
        [DisplayName("Vertical Position")]
        [ReadOnly(false)]
        public string saVerticalPosition_s
        {
            // Reads the live position from the analyzer display rather than the stored string,
            // then appends a space and the name of _saPowerUnits; a position of 5 shows as "5"
            // followed by that name.
            get { return (Host.ViewPanel.SpecAn.VerticalPosition + " " + this._saPowerUnits.ToString()); }
            set
            {
                // The new text is compared with the integer read back out of the last stored
                // string. With "-20" stored, setting "-20" is ignored and "-30" goes through;
                // NumberTypeEditor returns bare integers in exactly this form.
                if (value != StringUtils.ExtractIntFromString(this._saVerticalPosition_s).ToString())
                {
                    this._saVerticalPosition_s = value;       //_s means it's formatted as a string with units suffix
                    int val = StringUtils.ExtractIntFromString(value);
                    // The node receives the new integer under SA_VP before the local display is
                    // moved.
                    Host.SendChatMessage("SA_VP", val);
                    Host.ViewPanel.SpecAn.VerticalPosition = val;
                }
            }
        }

        [Editor(typeof(SliderTypeEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        [DisplayName("Volume")]
        [PropertyOrder(413)]
        [Category("\t\tRadio Receiver")]
        [Description("The integer based volume setting (0-100)")]
        public int rxVolumePosition
        {
            get { return (_rxVolume); }
            set
            {
                // The old value is kept so RX_Vol is sent only when the clamped volume differs.
                int oldval = _rxVolume;
                // Same 0 to 100 clamp as dfSquelch: 120 stores 100 and -3 stores 0.
                if (value <= 0)
                {
                    _rxVolume = 0;
                }
                else if (value > 100)
                {
                    _rxVolume = 100;
                }
                else
                {
                    _rxVolume = value;
                }
                // The receiver control gets the volume through Invoke on every call, changed or
                // not.
                Host.ViewPanel.Invoke((MethodInvoker)delegate () 
                {
                    Host.ViewPanel.RadioReceiver.PrivateVolume = _rxVolume;
                    //Calling RefreshPropertyGrid(false) adjusts the value of all the gauges also.
                    if (Host.Selected)
                    {
                        Host.ViewPanel.RefreshPropertyGrid(false);
                    }
                });
                if (oldval != _rxVolume)
                {
                    Host.SendChatMessage("RX_Vol", _rxVolume);
                }
            }
        }

        /// <summary>
        /// Processes all DF Configs and changes.
        /// </summary>
        /// <param name="dfD">A DF Data object</param>
        public void ProcessDFMessage(DFData dfD)
        {
            // redraw gathers whether any of the four fields changed. Every UpdateCell call still
            // runs after the first change, because each one also stores its own new value.
            bool redraw = false;

            // Stored before any comparison, so LastDF always holds the newest message even when
            // nothing differs.
            LastDF = dfD;

            // Uses the FrequencyClass overload, which writes into the existing object's Value.
            if (UpdateCell(ref _dfFrequency, dfD.CenterFreq))
                redraw = true;

            // The enum overloads parse a string. The type argument must equal the field's enum
            // type, or the call returns false and the field keeps its value.
            if (UpdateCell<DFHardware.ReceiverModeType>(ref this._dfReceiverMode, dfD.ReceiverMode))
                redraw = true;

            if (UpdateCell<DFHardware.IntegrationTimeType>(ref this._dfIntegrationTime, dfD.IntegrationTime))
                redraw = true;

            if (this.UpdateCell<DFHardware.AntennaOrientationType>(ref this._dfAntennaOrientation, dfD.AntennaOrientation))
                redraw = true;

            if (redraw)
            {
                // Other nodes' settings are still updated, just without a redraw.
                if (Host.Selected)
                {
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        /// <summary>
        /// Processes all GPS Config Messages and process any changes to GPS data.
        /// </summary>
        /// <param name="gpsD">GPS Data</param>
        public void ProcessGPSMessage(GPSData gpsD)
        {
            bool redraw = false;

            // Each reading is copied into its backing field; this overload leaves the grid as it
            // is.
            if (this.UpdateCell(ref this._gpsLatitude, gpsD.Latitude))
                redraw = false; //Always false, unless user change it, not updating iServer

            if (this.UpdateCell(ref this._gpsLongitude, gpsD.Longitude))
                redraw = false; //Always false, unless user change it, not updating iServer

            if (this.UpdateCell(ref this._gpsAltitude, gpsD.Altitude))
                redraw = false; //Always false, unless user change it, not updating iServer

            if (this.UpdateCell(ref this._gpsHeading, gpsD.Heading))
                redraw = false; //Always false, unless user change it, not updating iServer

            if (this.UpdateCell(ref this._gpsSpeed, gpsD.Speed))
                redraw = false; //Always false, unless user change it, not updating iServer

            if (redraw)
            {
                if (Host.Selected)
                {
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        /// <summary>
        /// Similar to process GPS Message, but overloaded.
        /// </summary>
        /// <param name="latitude">latitude value</param>
        /// <param name="longitude">longitude value</param>
        public void ProcessGPSMessage(double latitude, double longitude)
        {
            // Unlike the GPSData overload, a change to either coordinate here refreshes the
            // selected node's grid.
            bool redraw = false;

            if (this.UpdateCell(ref this._gpsLatitude, latitude))
                redraw = true;

            if (this.UpdateCell(ref this._gpsLongitude, longitude))
                redraw = true;

            if (redraw)
            {
                if (Host.Selected)
                {
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        /// <summary>
        /// Processes all RX messages and makes persistent changes that need to be stored. 
        /// </summary>
        /// <param name="rxD">An RX Data Object</param>
        public void ProcessRXMessage(RXData rxD)
        {
            bool redraw = false;

            // Replaced before comparing, as LastDF is in ProcessDFMessage.
            LastRX = rxD;

            if (UpdateCell(ref this._rxTunedFrequency, rxD.Frequency))
                redraw = true;

            if (this.UpdateCell<RXHardware.DemodModeType>(ref this._rxReceiverMode, rxD.DemodMode))
                redraw = true;

            if (this.UpdateCell<RXHardware.BandwidthType>(ref this._rxBandwidth, rxD.Bandwidth))
                redraw = true;

            // RF squelch uses the int overload, an exact integer comparison.
            if (UpdateCell(ref this._rxRFSquelchSetting, rxD.RFSquelchSetting))
                redraw = true;

            if (redraw)
            {
                if (Host.Selected)
                {
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        public void ProcessDMMMessage(DMMData dmmD)
        {
            // The DMM message is only kept; no settings field or grid refresh depends on it here.
            LastDMM = dmmD;
        }

        /// <summary>
        /// Processes all Spectrum Analyzer Config messages and detects changes that need to be stored.
        /// </summary>
        /// <param name="saD">Spectrum Analyzer Data Object</param>
        public void ProcessSAMessage(SAData saD)
        {
            bool redraw = false;

            LastSA = saD;

            if (this.UpdateCell(ref this._saCenterFrequency, saD.CenterFreq))
                redraw = true;

            if (this.UpdateCell(ref this._saSpanFrequency, saD.Span))
                redraw = true;

            if (this.UpdateCell(ref this._saRBW, saD.RBW))
                redraw = true;

            // Power units arrive as text and are parsed into SAHardware.PowerUnitType; an
            // unparseable string leaves the units unchanged.
            if (this.UpdateCell<SAHardware.PowerUnitType>(ref this._saPowerUnits, saD.Units))
                redraw = true;

            if (this.UpdateCell(ref this._saReferenceLevel, saD.RefLevel))
                redraw = true;

            if (this.UpdateCell(ref this._saAttenuation, saD.Attenuation))
                redraw = true;

            if (this.UpdateCell(ref this._saPreAmp, saD.PreAmp))
                redraw = true;

            if (this.UpdateCell<SAHardware.TraceType>(ref this._saTraceType, saD.TraceType))
                redraw = true;

            if (this.UpdateCell<SAHardware.DetectionModeType>(ref this._saDetectionMode, saD.DetectionMode))
                redraw = true;


            // The averaging count is set to the constant 10 rather than read from the message, so
            // this reports a change only when the field held something other than 10.
            if (this.UpdateCell(ref this._saTraceAveragingCount, 10))
                redraw = true;

            if (redraw)
            {
                if (Host.Selected)
                {
                    Host.ViewPanel.RefreshPropertyGrid(false);
                }
            }
        }

        /// <summary>
        /// Stores nothing. It refreshes the selected node's grid with true, where the Process
        /// methods pass false.
        /// </summary>
        public void ProcessSAVerticalPostion()
        {
            if (Host.Selected)
            {
                Host.ViewPanel.RefreshPropertyGrid(true);
            }
        }

        /// <summary>
        /// Each UpdateCell overload assigns val to the referenced field only when the two differ,
        /// and returns whether it did, so callers can OR the results into a redraw flag.
        /// </summary>
        protected bool UpdateCell(ref string prop, string val)
        {
            // String == compares contents ordinally, and two nulls count as equal.
            if (prop == val)
                return (false);
            else
            {
                prop = val;
                return (true);
            }
        }

        protected bool UpdateCell(ref double prop, double val)
        {
            // Exact double equality: 1.0 against 1.0000001 counts as a change and is stored.
            if (prop == val)
                return (false);
            else
            {
                prop = val;
                return (true);
            }
        }

        protected bool UpdateCell(ref int prop, int val)
        {
            if (prop == val)
                return (false);
            else
            {
                prop = val;
                return (true);
            }
        }

        protected bool UpdateCell(ref bool prop, bool val)
        {
            if (prop == val)
                return (false);
            else
            {
                prop = val;
                return (true);
            }
        }

        protected bool UpdateCell(ref FrequencyClass prop, double val)
        {
            // prop must be non-null; its Value is compared and written in place.
            if (prop.Value == val)
                return false;
            else
            {
                prop.Value = val;
                return true;
            }
        }

        /// <summary>
        /// Treats val as megahertz and converts it into prop's unit before comparing. With val 2.5,
        /// Hz gives 2500000, KHz gives 2500 and GHz gives 0.0025; units not listed keep 2.5.
        /// </summary>
        protected bool UpdateCell(ref FrequencyUnitClass prop, double val)
        {
            double value = val;

            switch (prop.Unit)
            {
                case FrequencyUnitClass.FrequencyUnits.Hz:
                    value = val * 1000000;
                    break;
                case FrequencyUnitClass.FrequencyUnits.KHz:
                    value = val * 1000;
                    break;
                case FrequencyUnitClass.FrequencyUnits.GHz:
                    value = val / 1000;
                    break;
            }

            if (prop.Frequency == value)
                return false;
            else
            {
                prop.Frequency = value;
                return true;
            }
        }

        /// <summary>
        /// Parses input as enum T and stores the result only when its name differs from the current
        /// one.
        /// </summary>
        protected bool UpdateCell<T>(ref SAHardware.PowerUnitType prop, string input)
            where T : struct
        {
            // Both guards return false silently: T must be an enum and exactly this field's type,
            // so UpdateCell<SAHardware.TraceType>(ref _saPowerUnits, s) never updates.
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                // Any exception while parsing or reading Value is swallowed and reported as no
                // change.
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            // Compared by enum name, so two values count as equal exactly when ToString gives the
            // same text.
            if (prop.ToString() == value.ToString()) { return false; }

            // value holds a boxed T, which the guard above showed is this field's type, so the
            // unboxing cast succeeds.
            prop = (SAHardware.PowerUnitType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to SAHardware.TraceType.
        /// </summary>
        protected bool UpdateCell<T>(ref SAHardware.TraceType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (SAHardware.TraceType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to SAHardware.DetectionModeType.
        /// </summary>
        protected bool UpdateCell<T>(ref SAHardware.DetectionModeType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (SAHardware.DetectionModeType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to DFHardware.ReceiverModeType.
        /// </summary>
        protected bool UpdateCell<T>(ref DFHardware.ReceiverModeType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (DFHardware.ReceiverModeType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to DFHardware.IntegrationTimeType.
        /// </summary>
        protected bool UpdateCell<T>(ref DFHardware.IntegrationTimeType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (DFHardware.IntegrationTimeType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to DFHardware.AntennaOrientationType.
        /// </summary>
        protected bool UpdateCell<T>(ref DFHardware.AntennaOrientationType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (DFHardware.AntennaOrientationType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to RXHardware.DemodModeType.
        /// </summary>
        protected bool UpdateCell<T>(ref RXHardware.DemodModeType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (RXHardware.DemodModeType)value;
            return (true);
        }

        /// <summary>
        /// Same steps as the PowerUnitType overload, applied to RXHardware.BandwidthType.
        /// </summary>
        protected bool UpdateCell<T>(ref RXHardware.BandwidthType prop, string input)
            where T : struct
        {
            if (!typeof(T).IsEnum) { return false; }
            if (prop.GetType() != typeof(T)) { return false; }

            object value;
            try
            {
                value = EnumUtils.Parse<T>(input).Value;
            }
            catch
            {
                return false;
            }

            if (prop.ToString() == value.ToString()) { return false; }

            prop = (RXHardware.BandwidthType)value;
            return (true);
        }
    }
}
