using System;
using System.Reflection;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using GARMETIX.Spectrum.UI;
using System.ComponentModel;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using System.Drawing;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
	public partial class DirectionFinderCompass : DirectionFinderControl
	{

		/// <summary>
		/// the potential size of the entire control in "Normal" form
		/// </summary>
		public Size NormalSize = new Size(382, 270);
		/// <summary>
		/// the potential size of the entire control in "smallest" form.  Note that just the IQAvg is not shown to keep us "small" X direction and still big enough Y for DialStatistics
		/// </summary>
		public Size SmallestSize = new Size(298, 270);

		/// <summary>
		/// the floating number pad
		/// </summary>
		private NumPad numPad1 = new NumPad("Title = ");
		/// <summary>
		/// the container for the floating number pad, so it can "pop" out of the control
		/// </summary>
		PoperContainer numPadContainer;
		/// <summary>
		/// indicates any Equipment faults / data request errors
		/// </summary>
		public Classes.FaultConditions _currentErrorCondition = Classes.FaultConditions.None;
		/// <summary>
		/// just a logger for debug purposes
		/// </summary>
		static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("DF Dial");
		/// <summary>
		/// just a picturebox to indicate we are doing something to the hardware like connecting
		/// </summary>
		private System.Windows.Forms.PictureBox loadingImage;
		/// <summary>
		/// data class to actually store settings of the hardware, regardless of what class the hardware is
		/// </summary>
		private Classes.DFSettings _df = new Classes.DFSettings();
		/// <summary>
		/// the type of DF hardware this control represents
		/// </summary>
		private DFHardware.HardwareType _directionFinderHardware = DFHardware.HardwareType.None;
		[Browsable(true)]
		[Category("DF Hardware")]
		public override DFHardware.HardwareType Hardware
		{
			get { return _directionFinderHardware; }
			// Reset before the switch so only the RedRock branch leaves UpdateSettingsFromDFData
			// true; switching away from RedRock must not keep it set.
			set { //Set the control to be a specific type of hardware (should be all)
				//Set the hardware to a Subscriber to the interface
				//Interface holds the DFHardware object and couples it to this control's "UpdateDF"
				HardwareInterface.UpdateSettingsFromDFData = false;
				switch (value)
				{
					// If the none, then just use the base DFHardware object
					case DFHardware.HardwareType.None:
						HardwareInterface.Hardware = new DFHardware();
						break;
					// If a CDF9200 then create that object
					case DFHardware.HardwareType.CDF9200:
						CDF9200 cdf9200 = new CDF9200();
						cdf9200.DFReady += HardwareInterface.UpdateDF;
						cdf9200.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = cdf9200;
						break;
					// Cubic4400 model 
					case DFHardware.HardwareType.Cubic4400:
						CubicDRS cubic4400 = new CubicDRS { Type = DFHardware.HardwareType.Cubic4400 };
						cubic4400.DFReady += HardwareInterface.UpdateDF;
						cubic4400.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = cubic4400;
						break;
					// Cubic4006 model
					case DFHardware.HardwareType.Cubic4006:
						CubicDRS cubic4006 = new CubicDRS { Type = DFHardware.HardwareType.Cubic4006 };
						cubic4006.DFReady += HardwareInterface.UpdateDF;
						cubic4006.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = cubic4006;
						break;
					case DFHardware.HardwareType.CDF9200s:
						CubicDRS cdf9200s = new CubicDRS { Type = DFHardware.HardwareType.CDF9200s };
						cdf9200s.DFReady += HardwareInterface.UpdateDF;
						cdf9200s.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = cdf9200s;
						break;
					case DFHardware.HardwareType.RedRock:
						RedRockDF redrock = new RedRockDF();
						redrock.DFReady += HardwareInterface.UpdateDF;
						redrock.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = redrock;
						HardwareInterface.UpdateSettingsFromDFData = true;
						break;
					case DFHardware.HardwareType.RDFDF1000:
						RDF_DFP1000 rdfdf1000 = new RDF_DFP1000();
						rdfdf1000.DFReady += HardwareInterface.UpdateDF;
						rdfdf1000.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = rdfdf1000;
						break;
					case DFHardware.HardwareType.RDFDF1000IR:
						RDF_DFP1000_IR rdfdf1000ir = new RDF_DFP1000_IR();
						rdfdf1000ir.DFReady += HardwareInterface.UpdateDF;
						rdfdf1000ir.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = rdfdf1000ir;
						break;
					case DFHardware.HardwareType.Mk4GARMETIX:
						Mk4GARMETIX mk4 = new Mk4GARMETIX();
						mk4.DFReady += HardwareInterface.UpdateDF;
						mk4.ErrorOccured += Hardware_ErrorOccured;
						HardwareInterface.Hardware = mk4;
						break;
					default:
						// Unknown types are stored as None so that the stored type matches the
						// plain DFHardware object.
						value = DFHardware.HardwareType.None;
						HardwareInterface.Hardware = new DFHardware();
						break;
				}

				// Called after Hardware is assigned, so the type is set against the new object.
				HardwareInterface.SetHardwareType(value);
				_directionFinderHardware = value;
			}
		}
		/// <summary>
		/// interally uses the Hardware type to just grey out / disable hardware settings that the DF does not have 
		/// </summary>
		internal override DFHardware.HardwareType InternalHardware
		{
			set
			{
				// The receiver page is fetched before the switch because every branch sets its
				// buttons. Returning to DialMain leaves no settings page open.
				DialReceiverMain dfReceiverMain1 = (DialReceiverMain)buttonPanel1.FindPage("DialReceiverMain");
				buttonPanel1.SetActivePage("DialMain");
				
				switch (value)
				{
					case DFHardware.HardwareType.RedRock:
						dfDial.RxAtt = false;
						dfDial.GainSettingsVisible = false;
						_df.ForceBandwidthOnReceiverModeChange = false;
						dfReceiverMain1.ShowGainSettings = false;
						dfReceiverMain1.button1.Enabled = true;
						dfReceiverMain1.button2.Enabled = true;
						dfReceiverMain1.button4.Enabled = false;
						break;
					case DFHardware.HardwareType.RDFDF1000:
					case DFHardware.HardwareType.RDFDF1000IR:
						dfDial.RxAtt = false;
						dfDial.GainSettingsVisible = false;
						_df.ForceBandwidthOnReceiverModeChange = true;
						dfReceiverMain1.button1.Enabled = true;
						dfReceiverMain1.ShowGainSettings = false;
						dfReceiverMain1.button2.Enabled = false;
						break;
					case DFHardware.HardwareType.Mk4GARMETIX:
						dfDial.RxAtt = false;
						dfDial.GainSettingsVisible = false;
						_df.ForceBandwidthOnReceiverModeChange = true;
						dfReceiverMain1.ShowGainSettings = false;
						dfReceiverMain1.button1.Enabled = false;
						dfReceiverMain1.button2.Enabled = false;
						dfReceiverMain1.button4.Enabled = true;
						break;
					default:
						dfDial.RxAtt = false;
						dfDial.GainSettingsVisible = false;
						_df.ForceBandwidthOnReceiverModeChange = true;
						dfReceiverMain1.ShowGainSettings = false;
						dfReceiverMain1.button1.Enabled = true;
						dfReceiverMain1.button2.Enabled = false;
						dfReceiverMain1.button4.Enabled = true;
						break;
				}
			}
		}
		/// <summary>
		/// interally take a DF data object and tell the Dial to show the values in the DFData object
		/// as well as calculate the "Relative" DF value given the heading this is tied to and also 
		/// show some signal metrics in the dial Text area
		/// </summary>
		internal override DFData ReceivedDFData
		{
			set
			{
				//if the signallevel is below SQUELCH then we allow the dial to clear out otherwise just set settings
				if (value.SignalLevel < InternalSignalSquelch)
					dfDial.BearingVisible = false; //Too weak of signal
				else
				{
					// The absolute bearing is relative bearing plus the last GPS heading, passed
					// on as is. For example, 350 + 20 gives 370.
					this.Bearing = value.RelativeBearing + Heading;
					this.RelativeBearing = value.RelativeBearing;
					// In true-north mode the bearing depends on the GPS heading, so it stays
					// hidden while GPS reports the vehicle as not moving.
					if (CompassTrueNorth && !GPS.GPSInterface.IsMoving)
						dfDial.BearingVisible = false; //Not moving and compass in use
					else
						dfDial.BearingVisible = true;
				}
				SignalLevel = value.SignalLevel;
				Quality = value.Quality;
				// A bandwidth of -1 means the data carries no bandwidth, so the current one is
				// kept.
				if (value.Bandwidth != -1)
					InternalBandwidth = value.Bandwidth;
			}
		}
		
		[Browsable(true)]
		[Category("DF Receiver")]
		public override double Frequency
		{ 
			get { return InternalFrequency; }
			// Public setters never change state themselves. They only raise SettingsChanged, and
			// the matching Internal property applies the value once it comes back.
			set { PropertyChangedEventPop("Frequency", value); }
		}
		/// <summary>
		/// Sets this internal value, updates the dial with the correct value, and clears out anything that should be stored with the current frequency
		/// </summary>
		internal override double InternalFrequency
		{
			get { return _df.Frequency; }
			set
			{
				if (_df.Frequency != value)
				{
					_df.Frequency = value;
					dfDial.Frequency = new GARMETIX.Spectrum.DFTools.Classes.FrequencyClass(_df.Frequency);
					//Changed Frequency, Clear Histogram
					ClearHistogram();
				}
			}
		}
		[Browsable(true)]
		[Category("DF Receiver")]
		internal override int SignalLevel
		{ 
			get { return _df.SignalLevel; }
			set { 
				_df.SignalLevel = value;
				dfDial.SignalLevel = _df.SignalLevel;
			}
		}
		[Browsable(true)]
		[Category("DF Receiver")]
		public override int SignalSquelch
		{ 
			get { return InternalSignalSquelch; }
			set
			{

				PropertyChangedEventPop("Signal Squelch", value);
			}
		}
		public int PrivateSignalSquelch
		{ 
			set { InternalSignalSquelch = value; }
		}
		internal override int InternalSignalSquelch
		{
			
			get { return _df.SignalSquelch; }
			set {
				if (_df.SignalSquelch != value)
				{
					// The clamp runs after the change check. With 100 stored, a request of 150
					// passes the check, is clamped to 100 and rewritten.
					if (value < 0)
						value = 0;
					else if (value > 100)
						value = 100;

					_df.SignalSquelch = value;
					dfDial.SignalSquelch = _df.SignalSquelch;

					// Bearing visibility is worked out again because the threshold moved while the
					// last signal level stayed the same.
					if (this.SignalLevel < this.InternalSignalSquelch)
						dfDial.BearingVisible = false;
					else
						dfDial.BearingVisible = true;
				}
			}
		}
		[Browsable(true)]
		[Category("DF Receiver")]
		public override DFHardware.ReceiverModeType ReceiverMode
		{ 
			get { return InternalReceiverMode; }
			set
			{
				PropertyChangedEventPop("Receiver Mode", value.ToString());
			}
		}
		internal override DFHardware.ReceiverModeType InternalReceiverMode
		{
			get { return _df.ReceiverMode; }

			set
			{
				// Error is used as a reset value and maps to AM.
				if (value == DFHardware.ReceiverModeType.Error)
					value = DFHardware.ReceiverModeType.AM;
				
				_df.ReceiverMode = value;
				dfDial.ReceiverMode = _df.ReceiverMode;
				// The dial shows the stored bandwidth again together with the new mode.
				dfDial.Bandwidth = new GARMETIX.Spectrum.DFTools.Classes.FrequencyClass(_df.Bandwidth);


				DialReceiverMode dfDial1 = (DialReceiverMode)buttonPanel1.FindPage("DialReceiverMode");
				// Modes other than these four leave the mode buttons as they are.
				switch (_df.ReceiverMode)
				{
					case DFHardware.ReceiverModeType.AM:
						dfDial1.button0.Checked = true;
						break;
					case DFHardware.ReceiverModeType.CW:
						dfDial1.button1.Checked = true;
						break;
					case DFHardware.ReceiverModeType.FMN:
						dfDial1.button2.Checked = true;
						break;
					case DFHardware.ReceiverModeType.FMW:
						dfDial1.button3.Checked = true;
						break;
				}
			}
		}

		[Browsable(true)]
		[Category("DF Receiver")]
		public override double Bandwidth
		{ 
			get { return InternalBandwidth; }
			set { PropertyChangedEventPop("Bandwidth", value); }
		}
		
		internal override double InternalBandwidth
		{
			get { return _df.Bandwidth; }
			set
			{
				if (_df.Bandwidth != value)
				{
					_df.Bandwidth = value;

					DialBandwidth1 dfDial1 = (DialBandwidth1)buttonPanel1.FindPage("DialBandwidth1");
					DialBandwidth2 dfDial2 = (DialBandwidth2)buttonPanel1.FindPage("DialBandwidth2");
					// Exact double comparison matches only the literals raised by the BW buttons.
					// Any other value leaves both bandwidth pages unchanged.
					if (_df.Bandwidth == 0.001)
					{
						// The bandwidth buttons are split across two pages: 1 to 10 kHz on
						// DialBandwidth1 and 20 to 200 kHz on DialBandwidth2. Checking one clears
						// all four on the other page.
						dfDial1.button0.Checked = true;
						dfDial2.button0.Checked = dfDial2.button1.Checked = dfDial2.button2.Checked = dfDial2.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.002)
					{
						dfDial1.button1.Checked = true;
						dfDial2.button0.Checked = dfDial2.button1.Checked = dfDial2.button2.Checked = dfDial2.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.005)
					{
						dfDial1.button2.Checked = true;
						dfDial2.button0.Checked = dfDial2.button1.Checked = dfDial2.button2.Checked = dfDial2.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.01)
					{
						dfDial1.button3.Checked = true;
						dfDial2.button0.Checked = dfDial2.button1.Checked = dfDial2.button2.Checked = dfDial2.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.02)
					{
						dfDial2.button0.Checked = true;
						dfDial1.button0.Checked = dfDial1.button1.Checked = dfDial1.button2.Checked = dfDial1.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.05)
					{
						dfDial2.button1.Checked = true;
						dfDial1.button0.Checked = dfDial1.button1.Checked = dfDial1.button2.Checked = dfDial1.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.1)
					{
						dfDial2.button2.Checked = true;
						dfDial1.button0.Checked = dfDial1.button1.Checked = dfDial1.button2.Checked = dfDial1.button3.Checked = false;
					}
					else if (_df.Bandwidth == 0.2)
					{
						dfDial2.button3.Checked = true;
						dfDial1.button0.Checked = dfDial1.button1.Checked = dfDial1.button2.Checked = dfDial1.button3.Checked = false;
					}
				}
				// The dial is refreshed even when the value did not change.
				dfDial.Bandwidth = new GARMETIX.Spectrum.DFTools.Classes.FrequencyClass(_df.Bandwidth);
			}
		}
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double RelativeBearing
		{ 
			get { return _df.RelativeBearing; }
			set
			{
				// The first value ever given only moves the dial needle and is not stored in _df.
				// Later values are stored and shown only in relative mode.
				if (_initRelative)
				{
					dfDial.Bearing = value;
					_initRelative = false;
					return;
				}

				_df.RelativeBearing = value;
				if (!CompassTrueNorth)
				{
					dfDial.Bearing = _df.RelativeBearing;
					// In relative mode the histogram builds only while stationary. Moving clears
					// it.
					DialHistogramEnabled = !GPS.GPSInterface.IsMoving;
					if(DialHistogramEnabled)
						dfDial.Histogram = _df.HistogramRelative;
					else
						ClearHistogram();
				}
			}
		}
		private bool _initBearing = true;
		private bool _initRelative = true;

		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double Bearing
		{ 
			get { return _df.Bearing; }
			set
			{
				// As with RelativeBearing, the first value only moves the needle and leaves
				// _df.Bearing unchanged.
				if(_initBearing)
				{
					dfDial.Bearing = value;
					_initBearing = false;
					return;
				}

				// Both bearings are always stored so that switching compass mode can redisplay the
				// right one at once.
				_df.Bearing = value; // To store the bearing as a metric independant of being in absolute mode or relative I made it go ahead and store it in the class, then set the dial to display it as needed. 
				if(CompassTrueNorth)
					dfDial.Bearing = _df.Bearing;
			}
		}
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double Heading { get; set; }
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override int Quality
		{ 
			get { return _df.BearingQuality; }
			set
			{
				_df.BearingQuality = value;
				dfDial.BearingQuality = _df.BearingQuality;
			}
		}
		[Browsable(true)]
		[Category("DF Bearing")]
		public bool CompassTrueNorth
		{ 
			get { return _compassTrueNorth;  }
			set
			{
				_compassTrueNorth = value;
				dfDial.TrueNorthMode = _compassTrueNorth;
				// Switching mode redisplays the stored bearing for the new frame. The histogram is
				// cleared because it was built in the other frame.
				dfDial.Bearing = _compassTrueNorth ? Bearing : RelativeBearing;
				
				if (CompassTrueNorth && !GPS.GPSInterface.IsMoving)
					dfDial.BearingVisible = false; //Not moving and compass in use
				else
					dfDial.BearingVisible = true;
				ClearHistogram();
			}
		}
		private bool _compassTrueNorth = true;

		[Browsable(true)]
		[Category("DF Processor")]
		public override DFHardware.IntegrationTimeType IntegrationTime
		{ 
			get { return InternalIntegrationTime; }
			set
			{
				PropertyChangedEventPop("Integration Time", value.ToString());
			}
		}
		internal override DFHardware.IntegrationTimeType InternalIntegrationTime
		{
			get { return _df.IntegrationTime; }
			set
			{
				if (_df.IntegrationTime != value)
				{
					// Error maps to MS200, but only if the stored value is not already Error.
					if (value == DFHardware.IntegrationTimeType.Error)
						value = DFHardware.IntegrationTimeType.MS200;
					
					_df.IntegrationTime = value;
					dfDial.IntegrationTime = _df.IntegrationTime;
				}
			}
		}

		[Browsable(true)]
		[Category("DF Processor")]
		public override DFHardware.AntennaOrientationType AntennaOrientation
		{ 
			get { return InternalAntennaOrientation; }
			set
			{
				PropertyChangedEventPop("Antenna Orientation", value.ToString());
			}
		}
		internal override DFHardware.AntennaOrientationType InternalAntennaOrientation
		{
			get { return _df.AntennaOrientation; }
			set
			{
				if (_df.AntennaOrientation != value)
				{
					// Error maps to Normal, and the same applies: only if the stored value
					// differs.
					if (value == DFHardware.AntennaOrientationType.Error)
						value = DFHardware.AntennaOrientationType.Normal;
					
					_df.AntennaOrientation = value;
					dfDial.Orientation = value;
					//Changed orientation, Clear Histogram
					ClearHistogram();
				}
			}
		}
		[Browsable(true)]
		[Category("DF Processor")]
		public override int Gain
		{ 
			get { return InternalGain; }
			set
			{
				PropertyChangedEventPop("GAIN", value);
			}
		}
		internal override int InternalGain
		{
			get { return _df.Gain; }
			set
			{
				_df.Gain = value;
				dfDial.Gain = _df.Gain;
			}
		}
		[Browsable(true)]
		[Category("DF Processor")]
		public override int VATN
		{ 
			get { return InternalVATN; }
			set{PropertyChangedEventPop("VATN", value);}
		}
		internal override int InternalVATN
		{
			get { return _df.VATN; }
			set
			{
				_df.VATN = value;
				dfDial.VATN = _df.VATN;
			}
		}
		[Browsable(true)]
		[Category("DF Processor")]
		public override bool RxAttenuation
		{ 
			get { return InternalRxAttenuation;  }
			set
			{
				PropertyChangedEventPop("RX ATT", value ? 1 : 0);
			}
		}
		internal override bool InternalRxAttenuation
		{
			get { return _df.RxATT; }
			set
			{
				_df.RxATT = value;
				dfDial.RxAtt = _df.RxATT;
			}
		}
		private bool _buttonsEnabled = false;
		[Browsable(true)]
		[Category("DF Appearance")]
		public bool ButtonsEnabled
		{
			set
			{
				if (_buttonsEnabled != value)
				{
					_buttonsEnabled = value;
					// The button column is shown or hidden by setting its absolute width to 80 or
					// 0.
					if (_buttonsEnabled)
						tableLayoutPanel1.ColumnStyles[1].Width = 80;
					else
						tableLayoutPanel1.ColumnStyles[1].Width = 0;
				}
			}
			get { return _buttonsEnabled; }
		}
		private bool _dialHistogramEnabled = false;
		[Browsable(true)]
		[Category("DF Appearance Dial")]
		public bool DialHistogramEnabled
		{
			set
			{
				if(_dialHistogramEnabled != value)
				{
					_dialHistogramEnabled = value;
				}
			}
			get { return _dialHistogramEnabled; }
		}

		public override event EventHandler SettingsChanged;
		private void PropertyChangedEventPop(string propertyTitle)
		{ if (SettingsChanged != null) SettingsChanged(this, new Classes.ChangeSettingsEventArgs(propertyTitle)); }
		private void PropertyChangedEventPop(string propertyTitle, int numInt)
		{ if (SettingsChanged != null) SettingsChanged(this, new Classes.ChangeSettingsEventArgs(propertyTitle, numInt)); }
		private void PropertyChangedEventPop(string propertyTitle, double numDouble)
		{ if (SettingsChanged != null) SettingsChanged(this, new Classes.ChangeSettingsEventArgs(propertyTitle, numDouble)); }
		private void PropertyChangedEventPop(string propertyTitle, string enumString)
		{ if (SettingsChanged != null) SettingsChanged(this, new Classes.ChangeSettingsEventArgs(propertyTitle, enumString)); }
		private void PropertyChangedEventPop(string propertyTitle, int numInt, double numDouble, string enumString)
		{ if (SettingsChanged != null) SettingsChanged(this, new Classes.ChangeSettingsEventArgs(propertyTitle, numInt, numDouble, enumString)); }

		public DirectionFinderCompass()
		{
			InitializeComponent();

			numPadContainer = new PoperContainer(numPad1);
			numPad1.BackColor = Color.White;
			loadingImage = new System.Windows.Forms.PictureBox();
			loadingImage.Image = Properties.Resources.loading;
			loadingImage.BackColor = Color.White;
			loadingImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			loadingImage.Location = new System.Drawing.Point(0, 0);
			loadingImage.Size = new System.Drawing.Size(10, 10);
			loadingImage.Dock = DockStyle.Fill;
			loadingImage.Visible = false;
			this.Controls.Add(loadingImage);
			loadingImage.BringToFront();

			// Registers this control with HardwareInterface before any hardware type is set.
			HardwareInterface.AddControl(this);
			EnableHardwareButtons(false);
			// Every page's button presses are routed through Event_PageChanged.
			foreach (ButtonPage p in buttonPanel1.Pages)
			{
				p.InputButtonPressed += Event_PageChanged;
			}
			numPad1.Input += new NumPad.NumPadEventHandler(Event_NumPadChanged);

			//Get Heading
			GPS.GPSInterface.GPSPointAdded += GPSPointAdded; // Event when a GPS point is reported

			//Get settings to Defaults


			InternalFrequency = 0;
			SignalLevel = 0;
			// The squelch setter does nothing when the value equals the stored one, so it is first
			// set to 1 to make the following 0 actually reach the dial and the bearing-visibility
			// check.
			InternalSignalSquelch = 1;
			InternalSignalSquelch = 0;
			InternalReceiverMode = DFHardware.ReceiverModeType.Error;
			Heading = 0;
			Quality = 0;
			CompassTrueNorth = false;
			InternalIntegrationTime = DFHardware.IntegrationTimeType.Error;
			InternalAntennaOrientation = DFHardware.AntennaOrientationType.Error;
			// _buttonsEnabled starts false, so this passes the change check and sets the column to
			// 80.
			ButtonsEnabled = true;
			DialHistogramEnabled = false;
		}

		/// <summary>
		/// FOR ALL INTENTS AND PURPOSES, RESETS EVERYTHING ON THE DIRECTION FINDER
		/// </summary>
		public override void InitialPropertyReset()
		{
			Hardware = DFHardware.HardwareType.None;
			InternalFrequency = 0;
			SignalLevel = 0;
			InternalSignalSquelch = 0;
			InternalReceiverMode = DFHardware.ReceiverModeType.Error;
			// If no bearing has arrived yet, this 0 only moves the needle.
			Bearing = 0;
			Heading = 0;
			Quality = 0;
			InternalIntegrationTime = DFHardware.IntegrationTimeType.Error;
			InternalAntennaOrientation = DFHardware.AntennaOrientationType.Error;
			ClearHistogram();
			EnableHardwareButtons(false);
		}
		/// <summary>
		/// disables the buttons h on the right side of the control
		/// </summary>
		/// <param name="value"></param>
		internal override void EnableHardwareButtons(bool value)
		{
			DialMain dfMain1 = (DialMain)buttonPanel1.FindPage("DialMain");
			// Hardware events can call this from a non-UI thread, so the change is marshalled onto
			// the page's thread.
			if (dfMain1.InvokeRequired)
			{
				dfMain1.Invoke((MethodInvoker)(() =>
				{
					dfMain1.button0.Enabled = value;
					if (!value)
						buttonPanel1.SetActivePage("DialMain");
				}));
			}
			else
			{
				dfMain1.button0.Enabled = value;
				if (!value)
					buttonPanel1.SetActivePage("DialMain");
			}
		}
		/// <summary>
		/// actually connects to the DF mentioned give the "name" in the ActiveDevices list
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public override bool Connect(string name)
		{
			// DoEvents lets the loading image paint before Connect blocks the UI thread.
			loadingImage.Visible = true;
			Application.DoEvents();
			bool value = HardwareInterface.Connect(name); 
			if (value)
			{
				_df.ReceiverMode = InternalReceiverMode;
				// This goes through the public setter, so it raises SettingsChanged with the
				// stored bandwidth once connected.
				Bandwidth = _df.Bandwidth;
			}
			loadingImage.Visible = false;
			return value;
		}
		/// <summary>
		/// disconnects the device
		/// </summary>
		public override void Disconnect()
		{
			HardwareInterface.Disconnect();
		}
		/// <summary>
		/// artifically feeds a DF data result into the dial
		/// </summary>
		/// <param name="d"></param>
		public void ForceFeedData(DFData d)
		{
			// Invoke blocks the caller until the UI thread has applied the data, and it needs the
			// control's handle to exist.
			this.Invoke((MethodInvoker)(() =>
			{
				DFHardware.ReceiverModeType m = DFHardware.ReceiverModeType.Error;
				DFHardware.IntegrationTimeType i = DFHardware.IntegrationTimeType.Error;
				DFHardware.AntennaOrientationType a = DFHardware.AntennaOrientationType.Error;
				// If any of the three strings fails to parse, the whole packet is dropped and
				// nothing below is applied.
				try
				{
					m = (DFHardware.ReceiverModeType)Enum.Parse(typeof(DFHardware.ReceiverModeType), d.ReceiverMode, true);
					i = (DFHardware.IntegrationTimeType)Enum.Parse(typeof(DFHardware.IntegrationTimeType), d.IntegrationTime, true);
					a = (DFHardware.AntennaOrientationType)Enum.Parse(typeof(DFHardware.AntennaOrientationType), d.AntennaOrientation, true);
				}
				catch { return; }


				// Each value is compared first because InternalReceiverMode has no change check of
				// its own and would redo its page updates on every packet.
				if (InternalFrequency != d.CenterFreq) InternalFrequency = d.CenterFreq;
				if (InternalReceiverMode != m) InternalReceiverMode = m;
				if (InternalIntegrationTime != i) InternalIntegrationTime = i;
				if (InternalAntennaOrientation != a) InternalAntennaOrientation = a;
				// Settings go first so that a frequency or orientation change clears the histogram
				// before the new bearing is drawn.
				ReceivedDFData = d;
			}));
		}
		/// <summary>
		/// clears any visible historgram on the compass and any information stored in the class that builds the histrogram
		/// </summary>
		public void ClearHistogram()
		{
			_df.ClearHistogram();
			dfDial.ClearHistogram();
		}
		/// <summary>
		/// clears the histogram when it is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Histogram_Click(object sender, EventArgs e)
		{
			ClearHistogram();
		}
		/// <summary>
		/// handles an error in hardware reporting
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Hardware_ErrorOccured(object sender, Classes.FaultEventArgs e)
		{
			if (e.fault != Classes.FaultConditions.None && _currentErrorCondition != e.fault)
			{ //There is an issue that isn't the one associated with this control or it is now fixed
				// Only Critical faults disconnect. Other faults are logged.
				if (e.fault == Classes.FaultConditions.Critical)
					Disconnect();
				_currentErrorCondition = e.fault;//Mark it as one I can deal with
				_currentErrorCondition = Classes.FaultConditions.None;
				Logger.Warn("Equipment Error: " + e.fault.ToString() + " | " + e.message);
			}
		}
		/// <summary>
		/// responds to new GPS data to calculate things derived from the current receiver's GPS
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GPSPointAdded(object sender, GPSData e)
		{
			// Heading is only stored here. It takes effect with the next DF data.
			Heading = e.Heading;
		}
		/// <summary>
		/// handles the button presses from the unit and adjustes the values of the control accordingly (or shows a numpad)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Event_PageChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any open number pad closes on every button press, including ones that open it again.
			numPadContainer.Hide();

			bool showNumpad = false;
			string defaultValue = " ";
			NumPad.NumPadType type = NumPad.NumPadType.Integer;
			string title = e.PropertyName + " =";

			switch (e.PropertyName)
			{
				case "Frequency":
					showNumpad = true;
					defaultValue = this.InternalFrequency.ToString();
					type = NumPad.NumPadType.Float;
					break;
				case "ReceiverMode AM":
					PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.AM.ToString());
					break;
				case "ReceiverMode CW":
					PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.CW.ToString());
					break;
				case "ReceiverMode FMN":
					PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.FMN.ToString());
					break;
				case "ReceiverMode FMW":
					PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.FMW.ToString());
					break;
				case "BW 1kHz":
					PropertyChangedEventPop(e.PropertyName, 0.001);
					break;
				case "BW 2kHz":
					PropertyChangedEventPop(e.PropertyName, 0.002);
					break;
				case "BW 5kHz":
					PropertyChangedEventPop(e.PropertyName, 0.005);
					break;
				case "BW 10kHz":
					PropertyChangedEventPop(e.PropertyName, 0.01);
					break;
				case "BW 20kHz":
					PropertyChangedEventPop(e.PropertyName, 0.02);
					break;
				case "BW 50kHz":
					PropertyChangedEventPop(e.PropertyName, 0.05);
					break;
				case "BW 100kHz":
					PropertyChangedEventPop(e.PropertyName, 0.1);
					break;
				case "BW 200kHz":
					PropertyChangedEventPop(e.PropertyName, 0.2);
					break;
				case "Signal Squelch":
					showNumpad = true;
					defaultValue = this.InternalSignalSquelch.ToString();
					type = NumPad.NumPadType.Integer;
					break;
				case "Integration Time":
					DFHardware.IntegrationTimeType newIntegrationTime;
					// Integration time steps by 200 in its numeric value and wraps. For example,
					// 800 becomes 1000, and 1000 goes back to MS200.
					if ((int)this.InternalIntegrationTime < 1000)
						newIntegrationTime = (DFHardware.IntegrationTimeType)((int)this.InternalIntegrationTime + 200);
					else
						newIntegrationTime = DFHardware.IntegrationTimeType.MS200;
					PropertyChangedEventPop(e.PropertyName, newIntegrationTime.ToString());
					break;
				case "Antenna Orientation":
					// Any value other than Normal goes to Normal, so the result is always one of
					// the two.
					if (this.InternalAntennaOrientation == DFHardware.AntennaOrientationType.Normal)
						PropertyChangedEventPop(e.PropertyName, DFHardware.AntennaOrientationType.Inverted.ToString());
					else
						PropertyChangedEventPop(e.PropertyName, DFHardware.AntennaOrientationType.Normal.ToString());
					break;
				case "Clear Histogram":
					ClearHistogram();
					break;
				case "Compass Mode":
					if (CompassTrueNorth)
						CompassTrueNorth = false;
					else
						CompassTrueNorth = true;
					break;
				case "BEARING STATS":
					// Rows 1 and 2 start at height 0 in the designer, and these buttons toggle
					// them between 0 and 53.
					if (tableDialAndStats.RowStyles[1].Height == 0)
						tableDialAndStats.RowStyles[1].Height = 53;
					else
						tableDialAndStats.RowStyles[1].Height = 0;
					break;
				case "DEBUG STRING":
					if (tableDialAndStats.RowStyles[2].Height == 0)
						tableDialAndStats.RowStyles[2].Height = 53;
					else
						tableDialAndStats.RowStyles[2].Height = 0;
					break;
				case "GAIN +1":
					// Gain is clamped to 0 through 16 before it is raised.
					int newGain = _df.Gain + 1; if (newGain > 16) newGain = 16;
					PropertyChangedEventPop("GAIN", newGain);
					break;
				case "GAIN -1":
					int gain = _df.Gain - 1; if (gain < 0) gain = 0;
					PropertyChangedEventPop("GAIN", gain);
					break;
				case "VATN":
					// VATN of 0 and 1 swap.
					PropertyChangedEventPop(e.PropertyName, 1 - _df.VATN);
					break;
				case "RX ATT":
					// Sent as 1 or 0, the same as the public RxAttenuation setter.
					PropertyChangedEventPop(e.PropertyName, _df.RxATT ? 0 : 1);
					break;
				case "Modulate Indicator":
					dfDial.ModulateIndicator = !dfDial.ModulateIndicator;
					break;
				case "NONE":
					break;
			}

			if (showNumpad)
			{
				numPad1.Default = defaultValue;
				numPad1.Type = type;
				numPad1.Title = title;
				// The pad pops up 300 pixels left of the button panel and one panel height above
				// it.
				numPadContainer.Show(this.buttonPanel1, -300, -1 * this.buttonPanel1.Height);
			}
		}
		/// <summary>
		/// handles an updated number given to the inputted ButtonPage
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Event_NumPadChanged(object sender, DisplayEventArgs e)
		{
			numPadContainer.Hide();

			// Only OK raises a change. Any other button just closes the pad.
			switch (e.Button)
			{
				case DisplayEventArgs.ButtonType.OK:
					// Both int and double outputs are passed, and the handler takes whichever the
					// property needs.
					PropertyChangedEventPop(e.Message, numPad1.OutputInt, numPad1.OutputDouble, string.Empty);
					break;
			}
		}
	}
}
