/*
 * Drives a direction-finding instrument over RS-232 and turns its serial output into DFData
 * events. It supports two message layouts, chosen by Type: the CDF9200s, or the Cubic 4006 and
 * 4400. Connect picks the layout with setDFType, then opens and probes the port and hooks
 * port_DataReceived. It then waits for a settings reply, sets both squelch values and starts
 * continuous output, which a Windows Forms timer watches. Every command goes through SendCommand,
 * which records the text so its echo can be skipped and stamps lastMessage for the watchdog.
 * Measurement lines go to DFDataReceived and all others to DFQueryResponseReceived, which
 * refreshes the cached settings that the property getters return.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using GARMETIX.Spectrum.Utilities;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    public class CubicDRS : DFHardware
    {
        /// <summary>
        /// Command prefixes; SendCommand is given the prefix plus the argument text, so
        /// CMD_INTEGRATION_TIME with code 2 is sent as "I2" and CMD_SIGNAL_SQUELCH with 1 as "SQ
        /// 1".
        /// </summary>
        private const string CMD_ANTENNA_ORIENTATION = "L";
        private const string CMD_INTEGRATION_TIME = "I";
        private const string CMD_QUALITY_SQUELCH = "SQB ";
        /// <summary>
        /// Indexed by ReceiverModeType: AM=0 gives 'A', CW=1 'C', FMW=2 'W' and FMN=3 'N'. The dial
        /// reply is mapped back with IndexOf, so the letter order must stay in step with the enum.
        /// </summary>
        private const string CMD_RECEIVER_MODE = "ACWNLU";
        private const string CMD_REFRESH_RATE = "U";
        private const string CMD_SIGNAL_SQUELCH = "SQ ";
        private const string DF_SETTINGS_HEADER = "D,";
        private const string QRY_DF_MEASUREMENTS = "FM";
        private const string QRY_DF_SETTINGS = "FD";
        /// <summary>
        /// Milliseconds; used as the serial read and write timeout and as the silence limit checked
        /// by WatchdogTimer_Tick.
        /// </summary>
        private const int WATCHDOG_TIMEOUT = 6000;

        private readonly object _locker = new object();

        //RS232 details
        private readonly int DF_SETTINGS_LENGTH = 11;
        /// <summary>
        /// Row i pairs the integration code i carried by the DF settings reply with a time in
        /// milliseconds. Column 1 is cast to IntegrationTimeType, so code 2 becomes 600, which is
        /// MS600.
        /// </summary>
        private readonly int[,] integrationTimes = new int[,]{{0, 200},{1, 400},{2, 600},{3, 800},{4, 1000}};
        private readonly object responseSignal = new object();
        /// <summary>
        /// Tick period of the watchdog, so silence is checked once a second against
        /// WATCHDOG_TIMEOUT.
        /// </summary>
        private int _WatchdogTimerInterval = 1000;
        private DFHardware.AntennaOrientationType _antennaOrientation;
        private double _frequency;
        private DFHardware.IntegrationTimeType _integrationTime;
        private int _qualitySquelch;
        private DFHardware.ReceiverModeType _receiverMode;
        private bool _runContinuousState;
        private int _signalSquelch;
        private DFHardware.HardwareType _type;
        private EventWaitHandle _waitHandle;

        /// <summary>
        /// Field positions and headers used to parse replies; setDFType overwrites these defaults
        /// for the selected instrument before the port is opened.
        /// </summary>
        private int ANTENNA_ORIENTATION_INDEX = 3;
        private int BEARING_INDEX = 1;
        private int CONTINUOUS_MESSAGE_LENGTH = 17;
        /// <summary>
        /// Set by Connect from TestConnection; port_DataReceived drops lines while it is false.
        /// </summary>
        private bool ComPortVerified = false;
        //Variables
        private bool Disposing = false;
        private int DF_FREQUENCY_INDEX = 3;
        private string DF_MEASUREMENTS_HEADER = "TB";
        private int DF_RECEIVERMODE_INDEX = 5;
        private DFData dfData = new DFData();
        private string DIAL_SETTINGS_HEADER = "D:";
        private int DIAL_SETTINGS_LENGTH = 5;

        private int FREQUENCY_INDEX = 1;
        private int INTEGRATION_TIME_INDEX = 1;
        /// <summary>
        /// Time of the last command sent or measurement parsed; the watchdog measures silence from
        /// this moment.
        /// </summary>
        private DateTime lastMessage = new DateTime();
        /// <summary>
        /// Last command text, compared with each received line so that the instrument's echo of the
        /// command is skipped.
        /// </summary>
        private string lastMessageSent = string.Empty;
        private string QRY_DIAL_SETTINGS = "D?";
        private int QUALITY_INDEX = 4;
        private int QUALITY_SQUELCH_INDEX = 10;
        private int RECEIVER_MODE_INDEX = 2;
        private int SIGNAL_INDEX = 10;
        private int SIGNAL_SQUELCH_INDEX = 7;
        private SerialPort port;
        private string portName;
        private System.Windows.Forms.Timer WatchdogTimer;

        public CubicDRS()
        {
        }

        public override event DFHardware.EventHandler DFReady;

        public override event DFHardware.ErrorHandler ErrorOccured;

        #region Constructors & Properties

        public DFHardware.HardwareType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        //RS232 Configuration Properties
        
        internal override string Address
        {
            get
            {
                return portName;
            }
            set
            {
                portName = value;
            }
        }

        internal override DFHardware.AntennaOrientationType AntennaOrientation
        {
            get
            {
                // Sends the DF settings query and returns at once. The reply is parsed on the
                // serial event thread, so the value returned is whatever the field holds at this
                // moment.
                GetDFSettings();
                return _antennaOrientation;
            }
            set
            {
                // The cached value changes only when the command was written; for example,
                // Inverted (1) sends "L1".
                if (SendCommand(CMD_ANTENNA_ORIENTATION + ((int)value).ToString()))
                    _antennaOrientation = value;
            }
        }

        internal override double Frequency
        {
            get
            {
                // Queries the dial settings; _frequency is updated later, either by the reply or
                // by each measurement line.
                GetReceiverSettings();
                return _frequency;
            }
            set
            {
                _frequency = value;
                // Invariant culture keeps '.' as the decimal separator, so 145.5 is sent as the
                // bare text "145.5" with no prefix. The cache is set before sending, so it holds
                // the new value even if the write fails.
                string message = _frequency.ToString(CultureInfo.InvariantCulture);
                SendCommand(message);
            }
        }

       
        internal override DFHardware.IntegrationTimeType IntegrationTime
        {
            get
            {
                GetDFSettings();
                // On the Cubic models, reading this property also sends a refresh-rate command
                // that matches the cached integration time.
                if (this._type != DFHardware.HardwareType.CDF9200s)
                    SetRefreshRate(_integrationTime);
                return _integrationTime;
            }
            set
            {
                string command;
                // Maps the value to the code used in integrationTimes; Slow, Medium, Fast and
                // Error fall back to code 0.
                if (value == DFHardware.IntegrationTimeType.MS200)
                    command = "0";
                else if (value == DFHardware.IntegrationTimeType.MS400)
                    command = "1";
                else if (value == DFHardware.IntegrationTimeType.MS600)
                    command = "2";
                else if (value == DFHardware.IntegrationTimeType.MS800)
                    command = "3";
                else if (value == DFHardware.IntegrationTimeType.MS1000)
                    command = "4";
                else
                    command = "0";

                if (SendCommand(CMD_INTEGRATION_TIME + command))
                    _integrationTime = value;

                // The refresh rate is sent even when the integration command could not be written.
                if (this._type != DFHardware.HardwareType.CDF9200s)
                    SetRefreshRate(value);
            }
        }

        internal override int QualitySquelch
        {
            get
            {
                GetDFSettings();
                return _qualitySquelch;
            }
            set
            {
                if (SendCommand(CMD_QUALITY_SQUELCH + value.ToString()))
                    _qualitySquelch = value;
            }
        }

        internal override DFHardware.ReceiverModeType ReceiverMode
        {
            get
            {
                GetReceiverSettings();
                return _receiverMode;
            }
            set
            {
                // Sends one letter from CMD_RECEIVER_MODE; for example, FMN sends "N".
                if (SendCommand(CMD_RECEIVER_MODE.ElementAt<char>((int)value).ToString()))
                {
                    _receiverMode = value;

                    // On the CDF9200s, wide FM switches continuous output off, and any other mode
                    // that was set switches it on. WatchdogTimer_Tick also ignores silence while
                    // in FMW.
                    if (_type == DFHardware.HardwareType.CDF9200s && _receiverMode == DFHardware.ReceiverModeType.FMW)
                        RunContinuousState = false;
                    else
                        RunContinuousState = true;
                }
            }
        }

        /// <summary>
        /// The CDF9200s uses "UT 1"/"UT 0" and the Cubic models use "UMA"/"UR". WatchdogTimer must
        /// already exist (see initWatchdogTimer) when continuous output is turned on.
        /// </summary>
        internal bool RunContinuousState
        {
            get
            {
                return _runContinuousState;
            }
            set
            {
                string command;
                if (_type == DFHardware.HardwareType.CDF9200s)
                {
                    if (value)
                        command = "UT 1";
                    else
                        command = "UT 0";
                }
                else
                {
                    if (value)
                        command = "UMA";
                    else 
                        command = "UR";
                }

                // The timer and the cached flag change only when the command was written.
                if (SendCommand(command))
                {
                    if (value)
                    {
                        // Restarting the silence clock first keeps the watchdog from firing on the
                        // age of an earlier message.
                        this.resetTimer();
                        this.WatchdogTimer.Enabled = true;
                    }
                    else
                    {
                        if (this.WatchdogTimer != null)
                            this.WatchdogTimer.Enabled = false;
                    }

                    _runContinuousState = value;
                }
            }
        }

        internal override int SignalSquelch
        {
            get
            {
                GetDFSettings();
                return _signalSquelch;
            }
            set
            {
                if (SendCommand(CMD_SIGNAL_SQUELCH + value.ToString()))
                    _signalSquelch = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Closing runs on a separate thread while this thread holds _locker and waits one second.
        /// True is returned after that wait, whether or not the close has finished. Only an
        /// exception thrown here yields false and a Critical error event.
        /// </summary>
        public bool ClosePort()
        {
            try
            {
                if (port != null && port.IsOpen)
                {

                    lock (_locker)
                    {
                        // Close port cleanly
                        new System.Threading.
                        Thread(new ThreadStart(CloseSerialPortCleanly)).
                                    Start();
                        Thread.Sleep(1000);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs f = new FaultEventArgs(FaultConditions.Critical,
                    "The RS-232 port did not close properly: " + ex.Message);
                if (ErrorOccured != null)
                    ErrorOccured.Invoke(this, f);
                return false;
            }
        }

        /// <summary>
        /// Creates a new timer on each call and leaves it disabled; RunContinuousState turns it on.
        /// A Windows Forms timer raises Tick through the message loop of the thread that created
        /// it.
        /// </summary>
        public void initWatchdogTimer()
        {
            WatchdogTimer = new System.Windows.Forms.Timer();
            WatchdogTimer.Interval = this._WatchdogTimerInterval;
            WatchdogTimer.Tick += WatchdogTimer_Tick;
        }

        public bool OpenPort()
        {
            try
            {
                // A port that is already open is first closed on a separate thread, with a fixed
                // half-second wait for it.
                if (port != null && port.IsOpen)
                {
                    new System.Threading.
                        Thread(new ThreadStart(CloseSerialPortCleanly)).Start();

                    Thread.Sleep(500);
                }

                // 38400 baud, no handshake, DTR and RTS raised; NewLine is the terminator used by
                // both ReadLine and WriteLine.
                port = new SerialPort(portName, 38400);

                port.Handshake = Handshake.None;
                port.DtrEnable = true;
                port.RtsEnable = true;
                port.NewLine = "\r\n";
                port.ReadTimeout = WATCHDOG_TIMEOUT;
                port.WriteTimeout = WATCHDOG_TIMEOUT;
                port.Open();

                // Drops any bytes left from before the open, so the first line parsed is a fresh
                // one.
                port.DiscardInBuffer();
                port.DiscardOutBuffer();

                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs f = new FaultEventArgs(FaultConditions.Major,
                    "Unable establish RS-232 connection with the DF instrument: " + ex.Message);
                if (ErrorOccured != null)
                    ErrorOccured.Invoke(this, f);
                return false;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Setting Disposing first makes port_DataReceived ignore further events. Continuous output
        /// is stopped while the port is still open, and 250 ms then pass before the handler is
        /// removed and the buffers are cleared.
        /// </summary>
        internal override void Close()
        {
            Disposing = true;

            if (port != null)
            {
                if (port.IsOpen)
                {
                    RunContinuousState = false;
                    Thread.Sleep(250);
                    port.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived);
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                }
            }

            // Connect creates a new wait handle on the next attempt.
            if (this._waitHandle != null)
                this._waitHandle.Dispose();

            this.ClosePort();
            Connected = false;
        }

        internal override bool Connect()
        {
            if (!Connected)
            {

                // Only CDF9200s, Cubic4006 and Cubic4400 have a layout. Any other Type ends the
                // attempt with false before a port is opened, and no error event is raised.
                if (setDFType() == false)
                    return false;

                #region Open Port
                bool retValue = OpenPort();
                if (retValue)
                {
                    Disposing = false;

                    // TestConnection shows only that the query could be written; it does not wait
                    // for a reply.
                    ComPortVerified = TestConnection();

                    if (!ComPortVerified)
                        return false;

                    // Subscribe to incoming data
                    port.DataReceived +=
                        new SerialDataReceivedEventHandler(port_DataReceived);

                    Thread.Sleep(500);

                    // If the DF is running continuous then stop it
                    if (this._runContinuousState)
                        this.RunContinuousState = false;

                    // Created before the first query so that the reply parser has something to
                    // signal; either a DF settings reply or a dial settings reply sets it.
                    _waitHandle = new AutoResetEvent(false);

                    // Basic commands
                    this.GetReceiverSettings();

                    // Waits up to five seconds for that reply; a timeout, or a frequency still at
                    // 0, marks the attempt as failed.
                    retValue = this._waitHandle.WaitOne(5000, true);

                    if (_frequency != 0 && retValue)
                    {
                        // Bring the signal squelch back up
                        this.SignalSquelch = 1;

                        QualitySquelch = 0;

                        // The timer must exist before continuous output starts, because
                        // RunContinuousState enables WatchdogTimer.
                        this.initWatchdogTimer();

                        RunContinuousState = true;

                        retValue = true;
                    }
                    else
                    {
                        retValue = false;
                    }
                }

                // Connected follows the outcome. Any failure that reaches this point, including a
                // missed reply, raises a Minor error.
                Connected = retValue;

                if (!Connected)
                {
                    FaultEventArgs f = new FaultEventArgs(FaultConditions.Minor,
                        "Unable establish RS-232 connection with the DF instrument.");
                    if (ErrorOccured != null)
                        ErrorOccured.Invoke(this, f);
                }

                #endregion

                return retValue;
            }
            else return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on its own thread, started by OpenPort or ClosePort. It sets Disposing so the
        /// receive path stops, and it swallows any exception so the thread ends quietly. Disposing
        /// stays true until Connect clears it after the next successful open.
        /// </summary>
        private void CloseSerialPortCleanly()
        {
            try
            {
                Disposing = true;

                if (port != null)
                {
                    if (port.IsOpen)
                    {
                        port.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived);

                        port.DiscardInBuffer();
                        port.DiscardOutBuffer();

                        port.Close();
                        port.Dispose();
                        port = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parses one measurement line and raises DFReady with the shared dfData instance, which
        /// the next line overwrites.
        /// </summary>
        private void DFDataReceived(string msg)
        {
            if (Disposing == false)
            {
                try
                {
                    //Parse Data
                    string[] dfArr;
                    // A null separator splits on whitespace, and RemoveEmptyEntries drops the gaps
                    // left by repeated spaces; the Cubic lines are split on commas.
                    if (this._type == DFHardware.HardwareType.CDF9200s)
                        dfArr = msg.Split(null as char[], StringSplitOptions.RemoveEmptyEntries);
                    else
                        dfArr = msg.Split(new char[] { ',' });

                    // Expected length of the message is 17 for the CDF9200s and 11 for Cubic
                    if (dfArr.Length == this.CONTINUOUS_MESSAGE_LENGTH)
                    {
                        // Reached only when the field count matches; lines with any other count
                        // are dropped without an error event.
                        dfData.UpdateTime();
                        dfData.CenterFreq = double.Parse(dfArr[this.DF_FREQUENCY_INDEX], CultureInfo.InvariantCulture);
                        // The CDF9200s value is divided by 1,000,000, so 145500000 becomes 145.5.
                        if (this._type == DFHardware.HardwareType.CDF9200s)
                            dfData.CenterFreq = dfData.CenterFreq / 1000000;
                        _frequency = dfData.CenterFreq;
                        // Mode letters become enum names, and any letter other than N, W, C or A
                        // is reported as AM. TryParse then updates _receiverMode from that name.
                        switch (dfArr[this.DF_RECEIVERMODE_INDEX])
                        {
                            case "N":
                                dfData.ReceiverMode = "FMN";
                                break;
                            case "W":
                                dfData.ReceiverMode = "FMW";
                                break;
                            case "C":
                                dfData.ReceiverMode = "CW";
                                break;
                            case "A":
                                dfData.ReceiverMode = "AM";
                                break;
                            default:
                                dfData.ReceiverMode = "AM";
                                break;
                        }
                        Enum.TryParse(dfData.ReceiverMode, out this._receiverMode);

                        // Squelch, integration time and orientation come from the cached settings,
                        // not from this line.
                        dfData.SignalSquelch = this._signalSquelch;

                        dfData.IntegrationTime = _integrationTime.ToString();

                        dfData.AntennaOrientation = this._antennaOrientation.ToString();

                        dfData.RelativeBearing = double.Parse(dfArr[this.BEARING_INDEX], CultureInfo.InvariantCulture);
                        dfData.Quality = int.Parse(dfArr[this.QUALITY_INDEX]);
                        dfData.SignalLevel = int.Parse(dfArr[this.SIGNAL_INDEX]);
                        // Negative signal levels are clamped to 0.
                        if (dfData.SignalLevel < 0)
                            dfData.SignalLevel = 0;

                        // Only the CDF9200s line is read for a position. Fields 12 and 13 are read
                        // as latitude and longitude, and field 14 is passed through. Field 15 is
                        // added to the declination model's value for that position before it goes
                        // to the GPS interface.
                        if (this._type == DFHardware.HardwareType.CDF9200s && this.ReportGPS) 
                        {
                            double lat = double.Parse(dfArr[12], CultureInfo.InvariantCulture);
                            double lon = double.Parse(dfArr[13], CultureInfo.InvariantCulture);
                            double declination = this.DeclinationModel.Declination(lat, lon);
                            
                            GPS.GPSInterface.NewGPSPoint(
                                lat,
                                lon,
                                double.Parse(dfArr[14], CultureInfo.InvariantCulture),
                                declination + double.Parse(dfArr[15], CultureInfo.InvariantCulture)
                            );
                        }
                        

        // Each parsed measurement restarts the silence clock, which keeps the watchdog quiet while
        // data flows.
        resetTimer();
                        if (DFReady != null)
                            DFReady.Invoke(this, dfData);
                    }

                }
                catch (Exception ex)
                {
                    // A parse failure, such as a malformed number, raises a Minor error unless
                    // closing is under way.
                    if (Disposing == false)
                    {
                        FaultEventArgs f = new FaultEventArgs(FaultConditions.Minor,
                            "Unrecognized message received from the DF: " + ex.Message);
                        if (ErrorOccured != null)
                            ErrorOccured.Invoke(this, f);
                    }
                }
            }
            else
            {
                // While closing, each line that reaches this method raises a Minor error with the
                // text "Disposing".
                FaultEventArgs f = new FaultEventArgs(FaultConditions.Minor,
                    "Disposing");
                if (ErrorOccured != null)
                    ErrorOccured.Invoke(this, f);
            }

        }

        /// <summary>
        /// Parses the replies to the two settings queries. A reply with the expected field count
        /// updates the cached fields and releases the wait in Connect.
        /// </summary>
        private void DFQueryResponseReceived(string message)
        {
            try
            {

                if (message.StartsWith(DF_SETTINGS_HEADER))
                {
                    //Parse Data
                    string[] dfArr = message.Split(new char[] { ',' });

                    // Both layouts expect 11 fields here, but the quality squelch is taken from
                    // this reply only on the CDF9200s.
                    if (dfArr.Length == DF_SETTINGS_LENGTH)
                    {
                        _signalSquelch = Convert.ToInt32(dfArr[SIGNAL_SQUELCH_INDEX]);

                        if (this._type == DFHardware.HardwareType.CDF9200s)
                            _qualitySquelch = Convert.ToInt32(dfArr[QUALITY_SQUELCH_INDEX]);

                        _antennaOrientation = (DFHardware.AntennaOrientationType)Convert.ToInt32(dfArr[ANTENNA_ORIENTATION_INDEX]);
                        // The integration code indexes integrationTimes, so code 3 gives 800,
                        // which is MS800. A code outside 0 to 4 throws and is reported as a Minor
                        // error.
                        _integrationTime = (DFHardware.IntegrationTimeType)integrationTimes[Convert.ToInt32(dfArr[INTEGRATION_TIME_INDEX]), 1];

                        _waitHandle.Set();
                    }
                }

                if (message.StartsWith(DIAL_SETTINGS_HEADER))
                {
                    //Parse Data
                    string[] dfArr;
                    // Splitting the CDF9200s reply on ':' as well makes the "D:" header a field of
                    // its own. The Cubic "R," header splits the same way, so FREQUENCY_INDEX 1
                    // works for both layouts.
                    if (this._type == DFHardware.HardwareType.CDF9200s)
                        dfArr = message.Split(new char[] { ':', ',' });
                    else
                        dfArr = message.Split(new char[] { ',' });

                    if (dfArr.Length == DIAL_SETTINGS_LENGTH)
                    {
                        _frequency = Convert.ToDouble(dfArr[FREQUENCY_INDEX], CultureInfo.InvariantCulture);

                        // On the Cubic models the quality squelch comes from this reply instead,
                        // at index 5 on the 4006 and index 6 on the 4400.
                        if (this._type != DFHardware.HardwareType.CDF9200s)
                            _qualitySquelch = Convert.ToInt32(dfArr[QUALITY_SQUELCH_INDEX]);

                        // IndexOf maps the mode letter back to the enum, so "W" gives 2, which is
                        // FMW; a letter that is not found gives -1.
                        _receiverMode = (DFHardware.ReceiverModeType)CMD_RECEIVER_MODE.IndexOf(dfArr[RECEIVER_MODE_INDEX]);

                        // Connect creates _waitHandle before its first query, so the handle
                        // already exists when a reply is parsed.
                        _waitHandle.Set();
                    }
                }


            }
            catch (Exception ex)
            {
                if (Disposing == false)
                {
                    FaultEventArgs f = new FaultEventArgs(FaultConditions.Minor,
                        "Unrecognized message received from the DF: " + ex.Message);
                    if (ErrorOccured != null)
                        ErrorOccured.Invoke(this, f);
                }
            }
        }

        /// <summary>
        /// Sends the query and returns at once; DFQueryResponseReceived handles the reply.
        /// </summary>
        private void GetDFSettings()
        {

            SendCommand(QRY_DF_SETTINGS);

        }

        private void GetReceiverSettings()
        {
            SendCommand(QRY_DIAL_SETTINGS);
        }

        /// <summary>
        /// Runs on the serial port's event thread and reads one line per event. The read blocks up
        /// to WATCHDOG_TIMEOUT for the terminator, and a timeout or other read fault raises a Minor
        /// error.
        /// </summary>
        private void port_DataReceived(object sender,
            SerialDataReceivedEventArgs e)
        {

            if (port != null && port.IsOpen && Disposing == false)
            {
                try
                {
                    string message = port.ReadLine();

                    if (!ComPortVerified)
                    {
                        // Before verification, any line is dropped and taken as a sign that
                        // continuous output is on.
                        this._runContinuousState = true;
                        return;
                    }

                    // Ignore clear to send
                    if (message == lastMessageSent)
                    {
                        // When the line matches the last command sent, the following lines are
                        // read until a non-empty one arrives, and that line is routed instead.
                        do
                        {
                            message = port.ReadLine();
                        }
                        while (message == string.Empty);
                    }

                    // Lines that start with the measurement header go to the measurement parser;
                    // anything else is tried as a query reply.
                    if (message.StartsWith(this.DF_MEASUREMENTS_HEADER))
                    {
                        DFDataReceived(message);
                    }
                    else
                    {
                        DFQueryResponseReceived(message);
                    }

                }
                catch (Exception ex)
                {
                    FaultEventArgs f = new FaultEventArgs(FaultConditions.Minor,
                        "DataReceived: The RS-232 connection timed out during a read operation: "
                        + ex.Message);

                    if (ErrorOccured != null)
                        ErrorOccured.Invoke(this, f);
                }
            }
        }

        private void resetTimer()
        {
            lastMessage = DateTime.Now;
        }

        /// <summary>
        /// Writes one line and then waits 250 ms, which paces back-to-back commands such as the two
        /// sent by the IntegrationTime setter. Returns false if the port is missing or closed, or
        /// if the write throws, including on a write timeout. True means only that the line was
        /// written, not that the instrument accepted it.
        /// </summary>
        private bool SendCommand(string message)
        {
            if (port == null)
                return false;

            if (port.IsOpen)
            {
                try
                {
                    resetTimer();
                    
                    // Recorded before writing so that port_DataReceived can recognise the echo.
                    lastMessageSent = message;
                    
                    port.WriteLine(message);
                    
                    Thread.Sleep(250);

                    return true;
                }
                catch
                {
                    return false;

                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Selects the reply layout for the current Type; it must run before any parsing, because
        /// every index field is set here. On the Cubic4400, subValue 1 moves the signal squelch
        /// field from 8 to 7 and the quality squelch field from 5 to 6. Any other Type returns
        /// false.
        /// </summary>
        private bool setDFType() 
        {
            bool continuedState = true;
            if (this._type == DFHardware.HardwareType.CDF9200s)
            {
                    QRY_DIAL_SETTINGS = "D?";
					DIAL_SETTINGS_HEADER = "D:";
					DIAL_SETTINGS_LENGTH = 5;
					DF_MEASUREMENTS_HEADER = "TB";
					CONTINUOUS_MESSAGE_LENGTH = 17;
					DF_FREQUENCY_INDEX = 7;
					DF_RECEIVERMODE_INDEX = 11;
					BEARING_INDEX = 1;
					QUALITY_INDEX = 4;
					SIGNAL_INDEX = 10;
					SIGNAL_SQUELCH_INDEX = 7;
					QUALITY_SQUELCH_INDEX = 10;
					ANTENNA_ORIENTATION_INDEX = 3;
					INTEGRATION_TIME_INDEX = 1;
					FREQUENCY_INDEX = 1;
					RECEIVER_MODE_INDEX = 2;
            }
            else if (this._type == DFHardware.HardwareType.Cubic4006 || this._type == DFHardware.HardwareType.Cubic4400)
            {
                int subValue = 0;
                if (this._type == DFHardware.HardwareType.Cubic4006)
                    subValue = 0;
                if (this._type == DFHardware.HardwareType.Cubic4400)
                    subValue = 1;
                QRY_DIAL_SETTINGS = "FRX";
                DIAL_SETTINGS_HEADER = "R,";
                DIAL_SETTINGS_LENGTH = 8;
                DF_MEASUREMENTS_HEADER = "M,";
                CONTINUOUS_MESSAGE_LENGTH = 11;
                DF_FREQUENCY_INDEX = 3;
                DF_RECEIVERMODE_INDEX = 5;
                BEARING_INDEX = 7;
                QUALITY_INDEX = 8;
                SIGNAL_INDEX = 6;
                SIGNAL_SQUELCH_INDEX = 8 - subValue;
                QUALITY_SQUELCH_INDEX = 5 + subValue;
                ANTENNA_ORIENTATION_INDEX = 3;
                INTEGRATION_TIME_INDEX = 1;
                FREQUENCY_INDEX = 1;
                RECEIVER_MODE_INDEX = 3;
            }
            else
            {
                continuedState = false;
            }

            return continuedState;
        }
        /// <summary>
        /// Maps integration time to the refresh command, so MS600 sends "U6" and MS1000 sends
        /// "U10"; Slow, Medium, Fast and Error send "U0".
        /// </summary>
        private void SetRefreshRate(DFHardware.IntegrationTimeType itime)
        {
            string refreshRate;
            if (itime == DFHardware.IntegrationTimeType.MS200)
                refreshRate = "2";
            else if (itime == DFHardware.IntegrationTimeType.MS400)
                refreshRate = "4";
            else if (itime == DFHardware.IntegrationTimeType.MS600)
                refreshRate = "6";
            else if (itime == DFHardware.IntegrationTimeType.MS800)
                refreshRate = "8";
            else if (itime == DFHardware.IntegrationTimeType.MS1000)
                refreshRate = "10";
            else
                refreshRate = "0";

            SendCommand(CMD_REFRESH_RATE + refreshRate);
        }

        /// <summary>
        /// Success means only that the DF settings query was written. Both buffers are then
        /// cleared, so a reply that has already arrived is discarded.
        /// </summary>
        private bool TestConnection()
        {
            bool connectionSuccess = SendCommand(QRY_DF_SETTINGS);
            port.DiscardInBuffer();
            port.DiscardOutBuffer();

            return connectionSuccess;
        }

        /// <summary>
        /// Skipped in FMW mode. Otherwise, once 6000 ms pass with no command or measurement, the
        /// handler detaches itself and stops the timer, so the Critical error is raised only once.
        /// </summary>
        private void WatchdogTimer_Tick(object sender, EventArgs e)
        {
            if (this._receiverMode != DFHardware.ReceiverModeType.FMW)
            {
                if (((TimeSpan)(DateTime.Now - lastMessage)).TotalMilliseconds >=
                        Convert.ToInt32(WATCHDOG_TIMEOUT))
                {
                    WatchdogTimer.Tick -= new System.EventHandler(WatchdogTimer_Tick);
                    WatchdogTimer.Enabled = false;

                    FaultEventArgs f = new FaultEventArgs(FaultConditions.Critical,
                        "The RS-232 connection to the DF instrument has timed out.");
                    if (ErrorOccured != null)
                        ErrorOccured.Invoke(this, f);
                }
            }
        }

        #endregion
    }
}
