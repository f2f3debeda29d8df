/*
 * Shows a serial NMEA receiver on a dashboard and forwards its position and attitude to
 * GPSInterface. The receiver sends standard GNSS sentences plus several custom inertial sentences.
 * Connect tries a port at successive baud rates and wraps the first working one in a
 * SerialPortDevice, with a raw message handler and a GnssMonitor attached. OnNMEAMessageReceived
 * keeps the latest heading and pitch/roll in fields, passes time-matched pairs to
 * GPSInterface.NewPRYPoint, and queues display changes with BeginInvoke. The monitor's
 * LocationChanged drives NewGnssLocationReceived, which sends fused points. The nested message
 * classes are registered in the constructor so parsing produces them, and the navigation column
 * picks which of three stacked views is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NmeaParser;
using NmeaParser.Gnss;
using NmeaParser.Messages;
using log4net;
using log4net.Config;
using System.Collections.Generic;
using UnitsNet;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls
{
    /// <summary>
    /// User control for Dashboard GPS position
    /// </summary>
    public class GPSViewControl : UserControl
    {
        /// <summary>
        /// Shared with the nested message classes, which log correlation parsing failures through
        /// it at Debug level.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("External GPS");

        /// <summary>
        /// Initializes a new instance of the <see cref="GPSViewControl"/>
        /// class.
        /// </summary>
        public GPSViewControl()
        {
            // Registers the nested sentence classes with NmeaParser so parsing maps their
            // NmeaMessageTypeAttribute sentence types to these classes. This applies to both the
            // baud probe and the live device, so it has to happen before Connect is used.
            NmeaMessage.RegisterNmeaMessage(typeof(HeadingMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(PitchRollYawMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(AccelGMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(EventMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(FluxMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(CalibrationMessage).GetTypeInfo(), "", false);
            NmeaMessage.RegisterNmeaMessage(typeof(DevStatusMessage).GetTypeInfo(), "", false);

            // The child views and gpsViewMain1 are created inside InitializeComponent, so the
            // event hookup and the visibility settings below must come after it.
            InitializeComponent();

            //Add event for the DFInputPanel when a button is pressed
            this.gpsViewMain1.InputButtonPressed += new GARMETIX.Spectrum.DFTools.GPS.Controls.NavigationPages.ButtonPage.EventHandler(this.gpsViewMain1_InputButtonPressed);

            //setup main lists
            this.gpsDevices = new List<NmeaDevice>();

            // Same starting state that InitialPropertyReset restores: only the satellite list is
            // shown of the three stacked views.
            this.satelliteView.Visible = true;
            this.gpsInfo.Visible = false;
            this.gpsPitchRollYawControl.Visible = false;
        }

        private string _portName = string.Empty;
        private AutoResetEvent connectionEvent = new AutoResetEvent(false);
        private GARMETIX.Spectrum.DFTools.DeclinationToolbox.DeclinationModel DeclinationModel
            = new GARMETIX.Spectrum.DFTools.DeclinationToolbox.DeclinationModel();

        // Handle disconnection event
        private AutoResetEvent disconnectEvent = new AutoResetEvent(false);

        //Initialize GPS Data to base values, will be updated with live data
        public NmeaDevice gpsDevice;
        /// <summary>
        /// Connect adds every device it opens here so CloseDevices can dispose it later; gpsDevice
        /// refers to the most recently opened one.
        /// </summary>
        public List<NmeaDevice> gpsDevices;
        /// <summary>
        /// Created on each successful Connect; OnNMEAMessageReceived and NewGnssLocationReceived
        /// both read IsFixValid from it.
        /// </summary>
        public GnssMonitor gpsPos;
        /// <summary>
        /// Holds feet, computed from the monitor's altitude plus geoid height in metres.
        /// </summary>
        double _altitude = 0;
        bool _connected = false;
        /// <summary>
        /// Degrees in 0–360 from the latest HDG sum, replaced by the GNSS course while speed is at
        /// or above GPSInterface.SPEED_THRESHOLD; this is the heading sent with each fuse point.
        /// </summary>
        double _heading = 0;
        double _timestamp = 0;
        /// <summary>
        /// _fixTime holds local time for display; _pryTime and _hdgTime hold sentence timecodes and
        /// are compared to pair PRY with HDG.
        /// </summary>
        private DateTimeOffset _fixTime = (DateTimeOffset)DateTime.Now;
        private DateTimeOffset _pryTime = (DateTimeOffset)DateTime.Now;
        private DateTimeOffset _hdgTime = (DateTimeOffset)DateTime.Now;
        double _latitude = 0;
        double _longitude = 0;
        /// <summary>
        /// Miles per hour; set to 0 when the reported speed is under 0.5 knots.
        /// </summary>
        double _speed = 0;
        double _pitch = 0;
        double _roll = 0;
        /// <summary>
        /// Raw heading, deviation and variation from the last HDG sentence, with west values
        /// already negative; passed separately to NewPRYPoint.
        /// </summary>
        double _hdg  = 0;
        double _dec = 0;
        double _cor = 0;
        /// <summary>
        /// 'X' maps to "Invalid" in INSCorrelationType, so that is what an unpaired mode reads as
        /// before any sentence arrives.
        /// </summary>
        char _pryMode = 'X';
        char _hdgMode = 'X';

        private System.ComponentModel.IContainer components = null;
        private GARMETIX.Spectrum.DFTools.GPS.Controls.NavigationPages.GPSViewMain gpsViewMain1;
        public SatelliteControl satelliteView;
        public GPSInfoControl gpsInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GPSPitchRollYawControl gpsPitchRollYawControl;

        /// <summary>
        /// Returns the Connected
        /// </summary>
        public bool Connected
        {
            // Becomes true only after Connect(portname, baudrate) finishes all its setup, and is
            // cleared by InitialPropertyReset.
            get
            {
                return _connected;
            }
        }

        /// <summary>
        /// Close open devices
        /// </summary>
        public void CloseDevices()
        {
            // Loops over a ToList copy because removing from gpsDevices while enumerating it
            // directly would throw InvalidOperationException. Devices that are not open stay in
            // the list.
            foreach (NmeaDevice device in this.gpsDevices.ToList())
            {
                if (device.IsOpen)
                {
                    device.Dispose();

                    gpsDevices.Remove(device);
                }
            }
        }

        /// <summary>
        /// Create GPS connection on the default serial port.
        /// </summary>
        /// <returns>
        /// True if a baud rate connected and no exception was raised.
        /// </returns>
        public Boolean Connect()
        {
            try
            {
                // Reverses the overload's failure flag, so this method returns true on success. It
                // tries COM2 only, and any exception is logged and reported as false.
                return !this.Connect("COM2");
            }
            catch (System.Exception ex)
            {
                Logger.Warn("GPS Serial Exception - " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Create portname specific GPS connection using old serial protocol,
        /// trying 9600, 4800 and 38400 baud in turn.
        /// </summary>
        /// <param name="portname">e.g. "COM2"</param>
        /// <returns>True if no baud rate connected</returns>
        public Boolean Connect(String portname)
        {
            // Because && short-circuits, a rate is tried only if the one before it failed: 9600
            // first, then 4800, then 38400. The result is true only when all three fail, and false
            // as soon as one connects.
            if (this.Connect(portname, 9600) && this.Connect(portname, 4800) && this.Connect(portname, 38400)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Create GPS connection using old serial protocol
        /// </summary>
        /// <returns>True if the connection attempt failed</returns>
        public Boolean Connect(String portname, Int32 baudrate)
        {
            // Each attempt builds a new port set to 8 data bits, no parity, one stop bit, no
            // handshake and CRLF line endings, so the port name can be reused on the next rate.
            _portName = portname;
            SerialPort serialPort = new SerialPort(portname, baudrate)
            {
                DataBits = 8,
                DtrEnable = true,
                Parity = Parity.None,
                StopBits = StopBits.One,
                Handshake = Handshake.None,
                NewLine = "\r\n",
                ReadTimeout = 2000  // 2 second wait for connection
            };

            // atest is reached only after three lines were read within the 2 s timeout each. Parse
            // errors on those lines are only logged, so any device that emits lines at this rate
            // passes. A timeout or open error jumps to the outer catch.
            bool atest = false;
            try
            {
                serialPort.Open();
                for (int i = 0; i < 3; i++)
                {
                    string data = serialPort.ReadLine();
                    try
                    {
                        NmeaMessage.Parse(data);
                    } catch(System.Exception err)
                    {
                        Logger.Warn("GPS Parse Exception - " + err.Message);
                    }
                    
                    atest = true; 
                }
            }
            catch (System.Exception err)
            {
                // The port is closed on failure so the next baud rate can open the same port name
                // again.
                Logger.Warn("GPS Serial Exception - " + err.Message);
                serialPort.Close();
                return true;
            }
            if (!atest)
            {
                serialPort.Close();
                return true;
            }
            // The probe used 2 s; the live stream gets 10 s between lines.
            serialPort.ReadTimeout = 10000;

            // The port passed to SerialPortDevice is the one already opened by the probe; the raw
            // handler is attached before OpenAsync starts delivery.
            this.gpsDevice = new SerialPortDevice(serialPort);
            this.gpsDevice.MessageReceived += OnNMEAMessageReceived;

            try {
                // After opening, the device is tracked for CloseDevices, and a GnssMonitor is
                // built over the same device. Its LocationChanged event feeds
                // NewGnssLocationReceived.
                this.gpsDevice.OpenAsync();
                this.gpsDevices.Add(this.gpsDevice);
                this.gpsPos = new GnssMonitor(this.gpsDevice);
                this.gpsPos.LocationChanged += new EventHandler(NewGnssLocationReceived);
            }
            catch (System.Exception ex)
            {
                Logger.Warn("GPS Serial Exception - " + ex.Message);
                return true;
            }
            // The success path returns false, which the baud-rate chain reads as a signal to stop
            // trying.
            this._connected = true;
            Logger.Info("Connected to GPS - Port " + portname + " @" + baudrate.ToString());
            return false;
        }

        /// <summary>
        /// Disconnect from serial devices and event threads.
        /// </summary>
        public void Disconnect()
        {
            // Any exception is logged instead of thrown; if CloseDevices throws, the reset is
            // skipped and Connected keeps its value.
            try
            {
                this.CloseDevices();
                this.InitialPropertyReset();
            }
            catch (System.Exception ex)
            {
                Logger.Warn("GPS Serial Exception - " + ex.Message);
            }
        }

        /// <summary>
        /// Restores the starting display: satellite view shown, both child views cleared, and
        /// Connected set to false.
        /// </summary>
        public void InitialPropertyReset()
        {
            this.selectVisibleControl("Satellite");
            this.gpsInfo.Reset();
            this.satelliteView.Reset();
            this._connected = false;
        }

        // New Serial NMEA Message Received
        private void OnNMEAMessageReceived(object sender, NmeaMessageReceivedEventArgs args)
        {

            // GGA and RMC are only logged, and only while the monitor reports a valid fix.
            // Position values reach this control through NewGnssLocationReceived instead. The
            // backslashes in the time format make T and the dot print literally.
            if (args.Message is Gga gga && this.gpsPos.IsFixValid)
            {
                string GgaFTime = "FTime"; try { GgaFTime = gga.FixTime.ToString(@"\Thhmmss\.ff"); } catch (Exception ex) { Logger.Debug("GGA - Ftime String Processing Failed: " + ex.Message); }
                Logger.Debug("GGA Received: " + GgaFTime + " " + gga.Latitude + " " + gga.Longitude + " A:" + gga.Altitude + gga.AltitudeUnits + " Q:" + gga.Quality + " GS:" + gga.GeoidalSeparation + gga.GeoidalSeparationUnits + " HDOP:" + gga.Hdop);
            }
            else if (args.Message is Rmc rmc && this.gpsPos.IsFixValid)
            {
                string RmcFTime = "FTime"; try { RmcFTime = rmc.FixTime.ToString(@"\THHmmss\.ff"); } catch (Exception ex) { Logger.Debug("RMC - Ftime String Processing Failed: " + ex.Message); }
                Logger.Debug("RMC Received: " + RmcFTime + " " + rmc.Latitude + " " + rmc.Longitude + " S:" + rmc.Speed + " C:" + rmc.Course + "MV:" + rmc.MagneticVariation);
            }
            else if (args.Message is HeadingMessage hdg)
            {
                // Timecode was parsed with AssumeUniversal, which yields local time, so
                // ToUniversalTime turns it back into UTC for the log.
                Logger.Info("HDG Received: " + hdg.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff") + " H:" + hdg.Heading + " D:" + hdg.Deviation + " V:" + hdg.Variation + " M:" + hdg.Correlation);

                // Adds signed deviation and variation to the heading, then wraps the total into
                // 0–360. For example, 350 + 5 + 12 = 367 gives 7, and 355 + (-3) + (-12) = 340 is
                // kept as is. The view below gets the unwrapped hdgy.
                var hdgy = hdg.Heading + hdg.Deviation + hdg.Variation;
                this._heading = ((hdgy < 0) ? hdgy + 360 : hdgy) % 360;
                // The raw parts are stored because NewPRYPoint takes raw heading, variation and
                // deviation rather than the summed value.
                this._hdg = hdg.Heading;
                this._dec = hdg.Deviation;
                this._cor = hdg.Variation;
                this._hdgMode = hdg.Correlation;
                this._hdgTime = (DateTimeOffset)(hdg.Timecode);

                // Display changes are queued onto the control's thread with BeginInvoke. The
                // lambda uses the captured hdg and hdgy, not the fields, which later sentences may
                // overwrite.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.gpsPitchRollYawControl.RawHeading = hdg.Heading;
                    this.gpsPitchRollYawControl.Heading = hdgy;
                    this.gpsPitchRollYawControl.Declination = hdg.Deviation;
                    this.gpsPitchRollYawControl.Correction = hdg.Variation;
                    this.gpsPitchRollYawControl.DataStatus = hdg.CorrelationText;
                }));
                //This is here since there is an assumption someone will have GPS
                if (Math.Abs(this._pryTime.ToUnixTimeMilliseconds() - this._hdgTime.ToUnixTimeMilliseconds()) <= 5 )
                {
                    // A point is sent only when the latest PRY and HDG timecodes are at most 5 ms
                    // apart. Timecodes have hundredths resolution, so in practice only equal
                    // values match: .20 and .20 pair, but .20 and .30 do not. Whichever sentence
                    // of the pair arrives second sends the point; this one carries the HDG mode
                    // and time.
                    GPSInterface.NewPRYPoint(_pitch, _roll, _hdg, _cor, _dec, _hdgMode, _hdgTime);
                }

            }
            else if (args.Message is AccelGMessage accGs)
            {
                // XLG accelerations and gravity are only logged; nothing is stored or forwarded.
                Logger.Debug("XLG Received: " + accGs.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff"));
                Logger.Info("XLG Received: " + "AX:" + accGs.AccelX + " AY:" + accGs.AccelY + " AZ:" + accGs.AccelZ + " | GX:" + accGs.GravX + " GY:" + accGs.GravY + " GZ:" + accGs.GravZ);
            }
            else if (args.Message is PitchRollYawMessage pry)
            {
                Logger.Info("PRY Received: " + pry.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff") + " Pitch:" + pry.Pitch + " Roll:" + pry.Roll + " Yaw:" + pry.Yaw + " M:" + pry.Correlation);

                // Stores the latest attitude for pairing. Yaw is logged but not stored, because
                // heading comes from HDG.
                this._pitch = pry.Pitch;
                this._roll = pry.Roll;
                this._pryMode = pry.Correlation;
                this._pryTime = (DateTimeOffset)(pry.Timecode);

                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.gpsPitchRollYawControl.Pitch = pry.Pitch;
                    this.gpsPitchRollYawControl.Roll = pry.Roll;
                }));

                //This is here since there is an assumption someone will have GPS
                if (Math.Abs(this._pryTime.ToUnixTimeMilliseconds() - this._hdgTime.ToUnixTimeMilliseconds()) <= 5)
                {
                    // Same 5 ms pairing as the HDG branch, but this call carries the PRY mode and
                    // time.
                    GPSInterface.NewPRYPoint(this._pitch, this._roll, this._hdg, this._cor, this._dec, this._pryMode, this._pryTime);
                }


            }
            else if (args.Message is EventMessage eve)
            {
                // Event sentences are only logged.
                Logger.Info("EVE Received: " + eve.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff") + " Src:" + eve.EventSender + " T:" + eve.EventType + "  Det:" + eve.Details);
            }
            else if (args.Message is CalibrationMessage cal)
            {
                // Value in this log is the midpoint that CalibrationMessage derives from the
                // minimum and maximum.
                Logger.Debug("CAL Received: " + cal.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff") + " " + cal.Sensor.ToString() + cal.Axis.ToString() + ": " + cal.Minimum + "-" + cal.Maximum + " = " + cal.Value + " | " + "O:" + cal.ODR + " F:" + cal.FullScale + " S:" + cal.Samples);
            }
            else if (args.Message is DevStatusMessage stat)
            {

                // Form 0, meaning neither layout matched, is logged as an invalid form. Every case
                // returns from the handler.
                switch (stat.msgType)
                {
                    case 1:
                        Logger.Warn("ADS Received: " + stat.Hardware.ToString() + " | F " + stat.Firmware.ToString() + " | SN: " + stat.Serial.ToString());
                        return;
                    case 2:
                        Logger.Warn("ADS Received: " + "r" + stat.Software.ToString() + " | GSN: " + stat.GPSSerial.ToString() + " | " + stat.Details.ToString());
                        return;
                    default:
                        Logger.Warn("ADS Received: " + stat.Timecode.ToUniversalTime().ToString(@"THHmmss\.ff") + " Invalid Form");
                        return;
                }

            }
            else if (args.Message is Gsv Gsv)
            {
                // The whole satellite table update runs on the control's thread, because it
                // changes ListView items.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    foreach (var sat in Gsv.SVs)
                    {
                        // Satellites are matched by comparing their ToString with that of the
                        // SatelliteVehicle in each row's Tag. Every row therefore needs a
                        // SatelliteVehicle Tag, or the cast throws.
                        var s = sat.ToString();
                        ListViewItem itemX;
                        var present = false;
                        foreach (ListViewItem item in satelliteView.satellitesListView.Items)
                        {
                            if (s == ((SatelliteVehicle)item.Tag).ToString())
                            {
                                // A matching row gets new SNR, azimuth and elevation, plus the
                                // last GNSS fix time in local "G" format. Its Tag keeps the
                                // SatelliteVehicle it was first added with.
                                itemX = item;
                                itemX.SubItems[1].Text = sat.SignalToNoiseRatio.ToString();
                                itemX.SubItems[2].Text = sat.Azimuth.ToString();
                                itemX.SubItems[3].Text = sat.Elevation.ToString();
                                itemX.SubItems[4].Text = this._fixTime.ToString("G");
                                present = true;
                            }
                        }
                        if (!present ) //add satellites not yet listed
                        {
                            // New rows are stamped with the GSV message's own Timestamp rather
                            // than the GNSS fix time.
                            itemX = new ListViewItem(s);
                            itemX.SubItems.Add(sat.SignalToNoiseRatio.ToString());
                            itemX.SubItems.Add(sat.Azimuth.ToString());
                            itemX.SubItems.Add(sat.Elevation.ToString());
                            itemX.SubItems.Add(Gsv.Timestamp.ToString());
                            itemX.Tag = sat;
                            satelliteView.satellitesListView.Items.Add(itemX);
                        }
                        // The list is sorted again after each satellite is processed, not once per
                        // sentence.
                        satelliteView.satellitesListView.Sort();
                    }
                }));


            }

        }

        private void devicesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Shows the selected item's Tag in the info grid. TypeDescriptor adds a ReadOnly
            // attribute to that object so the grid shows its properties as read-only; the Tag must
            // not be null for AddAttributes.
            this.gpsInfo.propertyGrid1.SelectedObject = e.Item.Tag;
            TypeDescriptor.AddAttributes(this.gpsInfo.propertyGrid1.SelectedObject, new Attribute[] { new ReadOnlyAttribute(true) });
            gpsInfo.propertyGrid1.Refresh();
        }

        /// <summary>
        /// Maps the one-character correlation field of HDG and PRY sentences to display text. Both
        /// constructors index it directly, so an unlisted character throws KeyNotFoundException
        /// during construction. A blank or missing field becomes ' ', which shows as "No Data".
        /// </summary>
        public static Dictionary<char, string> INSCorrelationType = new Dictionary<char, string>
            {
                { 'X', "Invalid" },     // Invalid
                { 'V', "GPS Coasting" },
                { 'R', "GPS Course (DR)" },
                { 'G', "Gyro Only" },   // Gyro Only
                { 'S', "Gyro Coasting" },
                { 'C', "GPS + Gyro" },  // GPS + Gyro
                { 'M', "Mag Only" },    // Mag Only
                { 'A', "Mag Coasting"},
                { 'D', "GPS + Mag" },   // GPS + Mag
                { 'F', "Gyro + Mag" },  // Mag + Gyro
                { 'H', "GyroMag Coast" },
                { 'T', "Total Solution" },  // Total Solution
                { ' ', "No Data" }
            };

        private void NewGnssLocationReceived(object sender, EventArgs e)
        {
            // Acts only on events from a GnssMonitor with a valid fix. Each value is read in its
            // own try and skipped when NaN, so one bad field keeps its previous value and leaves
            // the others unaffected.
            if (sender is GnssMonitor && this.gpsPos.IsFixValid)
            {
                //Convert new position object
                try
                {
                    if (!double.IsNaN(this.gpsPos.Latitude)) this._latitude = this.gpsPos.Latitude;
                }
                catch (System.Exception ex) { Logger.Debug("GNSS - Lat Processing Failed " + ex.Message); }
                try
                {
                    if (!double.IsNaN(this.gpsPos.Longitude)) this._longitude = this.gpsPos.Longitude;
                }
                catch (System.Exception ex) { Logger.Debug("GNSS - Lon Processing Failed " + ex.Message); }
                try
                {
                    // Adds geoid height to altitude in metres, then converts to feet; for example,
                    // 100 m + (-30 m) = 70 m ≈ 229.7 ft. It is skipped if either value is NaN.
                    if (!double.IsNaN(this.gpsPos.Altitude) && !double.IsNaN(this.gpsPos.GeoidHeight))
                        this._altitude = UnitsNet.Length.FromMeters((this.gpsPos.Altitude + this.gpsPos.GeoidHeight)).Feet;
                }
                catch (System.Exception ex) { Logger.Debug("GNSS - Alt Processing Failed " + ex.Message); }
                try
                {
                    // Converts knots to mph, so 10 kn gives about 11.51 mph, while 0.4 kn is
                    // reported as 0.
                    if (!double.IsNaN(this.gpsPos.Speed))
                        if (this.gpsPos.Speed >= 0.5 ) this._speed = UnitsNet.Speed.FromKnots((this.gpsPos.Speed)).MilesPerHour;
                        else this._speed = 0;
                }
                catch (System.Exception ex) { Logger.Debug("GNSS - GPSSpd Processing Failed " + ex.Message); }
                try
                {
                    // The threshold is checked against the mph speed just computed. Below it, the
                    // HDG-derived heading set in OnNMEAMessageReceived is kept.
                    if (!double.IsNaN(this.gpsPos.Course) && this._speed >= GPSInterface.SPEED_THRESHOLD) this._heading = this.gpsPos.Course;
                }
                catch (System.Exception ex) { Logger.Debug("GNSS - Crs Processing Failed " + ex.Message); }

                // The UTC date comes from the last RMC fix time (or today's UTC date before any
                // RMC) and the UTC time of day from the monitor's fix time.
                DateTime gposFixTime = (this.gpsPos.Rmc?.FixTime.UtcDateTime.Date ?? DateTime.UtcNow.Date)
                    + this.gpsPos.FixTime.Value;
                // FixTime.Value needs the monitor to hold a fix time. The combined UTC value is
                // turned into local time, and its local DateTime is what NewFusePoint receives.
                this._fixTime = ((DateTimeOffset)gposFixTime).ToLocalTime();
                // The logged stamp is the UTC value, while the fuse point below gets the local
                // one.
                Logger.Debug("GNSS Gpos Update:" + gposFixTime.ToString("yyyyMMdd\\THHmmss\\.ff") + " " + this._latitude + " " + this._longitude + " A:" + this._altitude + " ft. H:" + this._heading + " S:" + this._speed + " m.p.h.");
                //Pass new positon along
                GPSInterface.NewFusePoint(this._latitude, this._longitude, this._altitude, this._heading, this._speed, this._fixTime.DateTime);
            }
        }

        /// <summary>
        /// The navigation page reports the chosen view name through PropertyName.
        /// </summary>
        private void gpsViewMain1_InputButtonPressed(object sender, PropertyChangedEventArgs e)
        {
            //Hide all controls
            this.selectVisibleControl(e.PropertyName);
        }

        /// <summary>
        /// Hides all three stacked views and shows only the named one. Names other than
        /// "Satellite", "DFInfo" and "GyroComp" leave all three hidden.
        /// </summary>
        private void selectVisibleControl(string ctrl)
        {
            // All hidden - force one belolw
            this.satelliteView.Visible = false;
            this.gpsInfo.Visible = false;
            this.gpsPitchRollYawControl.Visible = false;

            switch (ctrl)
            {
                case "Satellite":
                    this.satelliteView.Visible = true;
                    break;
                case "DFInfo":
                    this.gpsInfo.Visible = true;
                    break;
                //This is the name that gets passed when the switched is used
                case "GyroComp":
                    this.gpsPitchRollYawControl.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-row, two-column table. The left column is a percentage-width cell holding
        /// panel1, where the three views sit on top of each other with Dock Fill, so only
        /// visibility decides which one shows. The right column is a fixed 80-pixel cell for
        /// gpsViewMain1. SuspendLayout and ResumeLayout bracket the setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpsInfo = new GPSInfoControl();
            this.satelliteView = new SatelliteControl();
            this.gpsViewMain1 = new GARMETIX.Spectrum.DFTools.GPS.Controls.NavigationPages.GPSViewMain();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gpsPitchRollYawControl = new GPSPitchRollYawControl();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpsInfo
            // 
            this.gpsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsInfo.Location = new System.Drawing.Point(0, 0);
            this.gpsInfo.Name = "gpsInfo";
            this.gpsInfo.Size = new System.Drawing.Size(270, 270);
            this.gpsInfo.TabIndex = 3;
            // 
            // satelliteView
            // 
            this.satelliteView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.satelliteView.Location = new System.Drawing.Point(0, 0);
            this.satelliteView.Name = "satelliteView";
            this.satelliteView.Size = new System.Drawing.Size(270, 270);
            this.satelliteView.TabIndex = 2;
            // 
            // gpsViewMain1
            // 
            this.gpsViewMain1.BackColor = System.Drawing.Color.White;
            this.gpsViewMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsViewMain1.Location = new System.Drawing.Point(271, 1);
            this.gpsViewMain1.Margin = new System.Windows.Forms.Padding(1);
            this.gpsViewMain1.Name = "gpsViewMain1";
            this.gpsViewMain1.Size = new System.Drawing.Size(78, 268);
            this.gpsViewMain1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.satelliteView);
            this.panel1.Controls.Add(this.gpsInfo);
            this.panel1.Controls.Add(this.gpsPitchRollYawControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 270);
            this.panel1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.gpsViewMain1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(350, 270);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // gpsPitchRollYawControl
            // 
            this.gpsPitchRollYawControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsPitchRollYawControl.Location = new System.Drawing.Point(0, 0);
            this.gpsPitchRollYawControl.Name = "gpsPitchRollYawControl";
            this.gpsPitchRollYawControl.Size = new System.Drawing.Size(270, 270);
            this.gpsPitchRollYawControl.TabIndex = 4;
            this.gpsPitchRollYawControl.Visible = false;
            // 
            // GPSViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GPSViewControl";
            this.Size = new System.Drawing.Size(350, 270);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //GPS Messages
        [NmeaMessageTypeAttribute("--HDG")]
        public class HeadingMessage : NmeaMessage
        {
            /// <summary>
            /// Fields in order: heading, deviation, E/W, variation, E/W, timecode, correlation
            /// character. A blank or non-numeric heading makes double.Parse throw from the
            /// constructor.
            /// </summary>
            public HeadingMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                // The timecode is an eight-digit date, a literal T, six time digits, a dot and two
                // fractional digits. If parsing fails, Timecode keeps the default DateTime.
                if (DateTime.TryParseExact(parameters[5], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                this.Heading = double.Parse(parameters[0], CultureInfo.InvariantCulture);
                if (parameters[1] != "")
                {
                    // A "W" direction makes the value negative, so "3.5","W" becomes -3.5. An
                    // empty magnitude leaves the value at 0.
                    this.Deviation = double.Parse(parameters[1], CultureInfo.InvariantCulture) * ((parameters[2] == "W") ? -1 : 1);
                }
                if (parameters[3] != "")
                {
                    this.Variation = double.Parse(parameters[3], CultureInfo.InvariantCulture) * ((parameters[4] == "W") ? -1 : 1);
                }
                this.Correlation = ' ';
                try
                {
                    // A sentence too short to have this field throws IndexOutOfRangeException,
                    // which is caught and logged, so Correlation stays ' '.
                    if (parameters[6] != "")
                    {
                        this.Correlation = parameters[6][0];
                    } else { this.Correlation = ' '; }
                } catch (Exception ex) { Logger.Debug("HDG - Correlation Failed -  " + ex.Message); }
                this.CorrelationText = GPSViewControl.INSCorrelationType[this.Correlation];
            }

            public DateTime Timecode { get; }
            public double Heading { get; }
            public double Deviation { get; }
            public double Variation { get; }
            public char Correlation { get; }
            public string CorrelationText { get; }
        }

        /// <summary>
        /// Parses XLG sentences: timecode, then three acceleration and three gravity axes. All six
        /// are parsed strictly, so a blank value throws.
        /// </summary>
        [NmeaMessageTypeAttribute("INXLG")]
        public class AccelGMessage : NmeaMessage
        {
            public AccelGMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                this.AccelX = double.Parse(parameters[1], CultureInfo.InvariantCulture);
                this.AccelY = double.Parse(parameters[2], CultureInfo.InvariantCulture);
                this.AccelZ = double.Parse(parameters[3], CultureInfo.InvariantCulture);
                this.GravX = double.Parse(parameters[4], CultureInfo.InvariantCulture);
                this.GravY = double.Parse(parameters[5], CultureInfo.InvariantCulture);
                this.GravZ = double.Parse(parameters[6], CultureInfo.InvariantCulture);

            }

            public DateTime Timecode { get; }
            public double AccelX { get; }
            public double AccelY { get; }
            public double AccelZ { get; }
            public double GravX { get; }
            public double GravY { get; }
            public double GravZ { get; }
        }

        /// <summary>
        /// Parses FLX sentences: timecode, then three flux axes, each required to be numeric.
        /// </summary>
        [NmeaMessageTypeAttribute("INFLX")]
        public class FluxMessage : NmeaMessage
        {
            public FluxMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                this.FluxX = double.Parse(parameters[1], CultureInfo.InvariantCulture);
                this.FluxY = double.Parse(parameters[2], CultureInfo.InvariantCulture);
                this.FluxZ = double.Parse(parameters[3], CultureInfo.InvariantCulture);
            }

            public DateTime Timecode { get; }
            public double FluxX { get; }
            public double FluxY { get; }
            public double FluxZ { get; }
        }

        /// <summary>
        /// Parses PRY sentences: timecode, pitch, roll, yaw and an optional correlation character,
        /// whose missing or blank field becomes ' '.
        /// </summary>
        [NmeaMessageTypeAttribute("INPRY")]
        public class PitchRollYawMessage : NmeaMessage
        {
            public PitchRollYawMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                this.Pitch = double.Parse(parameters[1], CultureInfo.InvariantCulture);
                this.Roll = double.Parse(parameters[2], CultureInfo.InvariantCulture);
                this.Yaw = double.Parse(parameters[3], CultureInfo.InvariantCulture);
                this.Correlation = ' ';
                try
                {
                    if (parameters[4] != "")
                    {
                        this.Correlation = parameters[4][0];
                    } else { this.Correlation = ' '; }
                } catch (System.Exception ex) { Logger.Debug("PRY - Correlation Failed -  " + ex.Message); }
                this.CorrelationText = GPSViewControl.INSCorrelationType[this.Correlation];
            }

            public DateTime Timecode { get; }
            public double Pitch { get; }
            public double Roll { get; }
            public double Yaw { get; }
            public char Correlation { get; }
            public string CorrelationText { get; }
        }

        /// <summary>
        /// Parses EVE sentences: timecode, sender, event type, then details.
        /// </summary>
        [NmeaMessageTypeAttribute("INEVE")]
        public class EventMessage : NmeaMessage
        {
            public EventMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                // Sender and type are kept as raw strings; no field is parsed as a number.
                this.EventSender = parameters[1];
                this.EventType = parameters[2];
                this.Details = parameters[3];
                for (int i = 3; i + 1 < parameters.Length; i++)
                {
                    this.Details += "," + parameters[i];
                }


            }

            public DateTime Timecode { get; }
            public string EventSender { get; }
            public string EventType { get; }
            public string Details { get; }
        }

        /// <summary>
        /// Parses ADS sentences, whose second field selects one of two layouts.
        /// </summary>
        [NmeaMessageTypeAttribute("INADS")]
        public class DevStatusMessage : NmeaMessage
        {
            public DevStatusMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                // Form 1 carries hardware, serial and firmware; fields of the other form are set
                // to empty strings so none is null.
                if (parameters[1] == "1")
                {
                    this.msgType = 1;
                    this.Hardware = parameters[2];
                    this.Serial = parameters[3];
                    this.Firmware = parameters[4];
                    //parameters[5] is checksum
                    this.Software = "";
                    this.GPSSerial = "";
                    this.Details = "";
                } else if (parameters[1] == "2")
                {
                    // Form 2 carries software, GPS serial and details.
                    this.msgType = 2;
                    this.Hardware = "";
                    this.Serial = "";
                    this.Firmware = "";
                    this.Software = parameters[2];
                    this.GPSSerial = parameters[3];
                    this.Details = parameters[4];
                    //parameters[5] is checksum
                } else
                {
                    // Any other selector value gives msgType 0 with all strings empty, which the
                    // handler logs as an invalid form.
                    this.msgType = 0;
                    this.Hardware = "";
                    this.Serial = "";
                    this.Firmware = "";
                    this.Software = "";
                    this.GPSSerial = "";
                    this.Details = "";
                }


            }

            public DateTime Timecode { get; }
            public int msgType { get; }
            public string Hardware { get; }
            public string Firmware { get; }
            public string Software { get; }
            public string Details { get; }
            public string Serial { get; }
            public string GPSSerial { get; }
        }

        /// <summary>
        /// Parses CAL sentences: timecode, sensor, axis, minimum, maximum, sample count, null time,
        /// and optionally full scale and ODR.
        /// </summary>
        [NmeaMessageTypeAttribute("INCAL")]
        public class CalibrationMessage : NmeaMessage
        {
            public CalibrationMessage(string type, string[] parameters)
            : base(type, parameters)
            {
                if (DateTime.TryParseExact(parameters[0], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime dt))
                {
                    this.Timecode = dt;
                }
                this.Sensor = parameters[1];
                this.Axis = parameters[2];
                this.Minimum = double.Parse(parameters[3], CultureInfo.InvariantCulture);
                this.Maximum = double.Parse(parameters[4], CultureInfo.InvariantCulture);
                // Range and Value are derived from the limits: a minimum of -20 and maximum of 40
                // give Range 60 and Value 60 / 2 + (-20) = 10.
                this.Range = this.Maximum - this.Minimum;
                this.Value = this.Range / 2 + this.Minimum;
                this.Samples = int.Parse(parameters[5]);
                // Full scale and ODR are optional: a missing index or unparsable value is
                // swallowed and leaves 0.
                try
                {
                    this.FullScale = double.Parse(parameters[7], CultureInfo.InvariantCulture);
                }
                catch { }
                try
                {
                    this.ODR = double.Parse(parameters[8], CultureInfo.InvariantCulture);
                } catch { }
                // The null time uses the same timecode format as field 0 and keeps the default
                // DateTime if parsing fails.
                if (DateTime.TryParseExact(parameters[6], @"yyyyMMdd\THHmmss.ff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime ft))
                {
                    this.NullTime = ft;
                }
            }

            public DateTime Timecode { get; }
            public string Sensor { get; }
            public string Axis { get; }
            public double Value { get; }
            public double Minimum { get; }
            public double Maximum { get; }
            public double Range { get; }
            public int Samples { get; }
            public double ODR { get; }
            public double FullScale { get; }
            public DateTime NullTime { get; }
        }

    }



}
