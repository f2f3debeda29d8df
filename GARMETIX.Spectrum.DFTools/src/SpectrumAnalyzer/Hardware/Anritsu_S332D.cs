/*
 * Drives a serial-port spectrum analyzer by sending a one-byte command header followed by
 * big-endian data bytes, and passes each received sweep trace to listeners through TraceReady.
 * Every property setter first sends the new value to the instrument and then caches it. Most
 * setters go through PerformCompleteInstruction, which stops the background trace reader, sends
 * the command in an enter/exit remote session, resends the sweep mode and restarts the reader.
 * Connect opens the port, loads the cached fields from the status block with
 * GetAllHardwareSettings, and starts the GetTraceData thread. That thread hands each received
 * block to a new thread running ProcessIncomingTrace.
 */
using System;
using System.Linq;
using System.Text;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using System.IO.Ports;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Getters only read the backing fields and never query the instrument. GetAllHardwareSettings
    /// fills those fields at connect, and ProcessIncomingTrace refreshes most of them on every
    /// decoded trace.
    /// </summary>
    public class Anritsu_S332D : SAHardware
    {
        #region COMMAND BYTES
        // FOR DETAILED BREAKDOWN OF SINGLE BYTE, VISIT URL: http://en.wikipedia.org/wiki/Bit_numbering#Bit_significance_and_indexing
        // READ:  http://stackoverflow.com/questions/3058410/how-to-convert-binary-string-to-hex-in-csharp
        // ENTER REMOTE COMMAND MODE
        static readonly byte HEADEREnterRemoteModeImmediately = 0x46;  // Pay attention on this line. This byte has to be manually edited to say the EXECUTION is immediate!!! This can be accomplished by changing the INDEX BIT (bit #7) of header command to a 1
        // EXIT REMOTE COMMAND MODE
        static readonly byte HEADERExitRemoteMode = 0xff;  // Returns the system to normal execution of the front panel
        // SET PREAMP ON/OFF
        static readonly byte HEADERPreampState = 0x88; // Turns the preamp ON or OFF. Data = 0x00: OFF. Data = 0x01: ON 
        // QUERY SWEEP TRACE
        static readonly byte HEADERRecallSweepTrace = 0x21; // The sweep trace is specified with byte 2 (0x00 = Trace A; 0x01 = Trace B)
        // QUERY SYSTEM STATUS
        static readonly byte HEADERQuerySystemStatus = 0x1d;
        // SET ATTENUATION VALUE
        static readonly byte HEADERSetAttenuation = 0x8f;  // Sets the attenuation value. Attenuation = Data * 10dB 
        // SET BAUDRATE
        static readonly byte HEADERSetBaudRate = 0xc5; // Data = 0x00: 9600 baud. Data = 0x04: 115200 bauds.
        // SET HORIZONTAL SCALE - CENTER AND SPAN FREQUENCY
        static readonly byte HEADERSetCenterSpanFrequency = 0x64; // Data: Order is center frequency then span frequency. Frequency (freq) specified in HZ.
        // SET WHICH TRACE HOLDS PEAK OR MIN VALUES
        static readonly byte HEADERSetPeakHold = 0x69; // Sets which trace is doing the peak or min hold. 0 == off. 1 == A Trace. 2 == B Trace
        // SET RBW
        static readonly byte HEADERSetRBW = 0x8d; // Sets RBW in Hz (1 MHz to 5 Hz).
        // SET SCALE - REFERNCE LEVEL AND SPAN SCALE
        static readonly byte HEADERSetScale = 0x65; // Data: Order is Reference Level then Span Scale. Reference Level and Span Scale are specified in 1E-3 dB RBW in Hz 
        // SET HORIZONTAL SCALE - START AND STOP FREQUENCY
        static readonly byte HEADERSetStartStopFrequency = 0x63; // Data: Order is start frequency then stop frequency. Frequency (freq) specified in HZ.
        // SET TRACE AVERAGING AMOUNT (SWEEPS)
        static readonly byte HEADERSetSweepAveraging = 0x76; // Data: Trace A then Trace B. Valid values are 1 (OFF), 4, 16, 256, 65535
        // SET CONTINUOUS/SINGLE SWEEP MODE
        static readonly byte HEADERSetSweepMode = 0x6c; // Set sweep mode. Data = 0x01: Free run. Data = 0x00: Single sweep.
        // SET POWER UNIT TYPE
        static readonly byte HEADERSetUnits = 0x8C; // Set the display units (based on powerdBm type). Data = 0x00: dBm. Data = 0x01: dBV. Data = 0x10: dBmV. Data = 0x11: dBuV
        // SETUP OF SYSTEM
        static readonly byte HEADERSetupSystem = 0x01; // Data: Amplitude Scale (linear or log), Detection (pos, min, avg), Unit, Mixer#, RBW Coupling (auto or mannual), IF gain gear range, 
        // SWEEP DATA ECHO
        static readonly byte HEADERSweepDataEcho = 0x31; // Data: Byte 1: REMOTE I/O DATA TYPE (0x01: Sweep data. 0x00: Other data). Byte 2: TRACE (0x00: Trace A. 0x01: Trace B)



        #endregion

        #region FIELDS
        private int _attenuation;
        private bool _autoRBWState;
        private double _centerFrequency;
        private SAHardware.DetectionModeType _detectionMode;
        private bool _freeRunMode;
        private SAHardware.PowerUnitType _powerUnits;
        private bool _preAmpState;
        private double _rbw;
        /// <summary>
        /// Holds the level as decoded from the instrument. The ReferenceLevel getter converts it to
        /// the current power unit on every read.
        /// </summary>
        private int _referenceLevel;
        private double _spanFrequency;
        private double _startFrequency;
        private double _stopFrequency;
        private SAHardware.TraceType _trace1Type;
        /// <summary>
        /// int.MaxValue means no position has been set, and VerticalPosition then falls back to
        /// ReferenceLevel. The constructor starts it at that value.
        /// </summary>
        private int _verticalPosition;
        private int _verticalScale;
        /// <summary>
        /// The setter path and the reader thread share this port. Setter paths call
        /// StopGettingTraceData before they write commands on it.
        /// </summary>
        private SerialConnection Connection;
        /// <summary>
        /// comPort_Error sets this flag. Connect clears it before opening the port and checks it
        /// after each setup step.
        /// </summary>
        private bool ErrorState;
        /// <summary>
        /// Marked volatile because the caller's thread writes it and the GetTraceData thread reads
        /// it at the end of each loop pass.
        /// </summary>
        private volatile bool GetTraceDataWorker;
        /// <summary>
        /// A single instance is reused for every trace. ProcessIncomingTrace overwrites its fields
        /// and passes this same object to TraceReady, so a listener holding it sees it change when
        /// the next trace is decoded.
        /// </summary>
        private SAData SpectrumData;
        /// <summary>
        /// Static, so every instance of this class shares it. GetTraceData sets it when its loop
        /// exits, and StopGettingTraceData and Close wait on it. As an AutoResetEvent it releases
        /// one waiter and then resets.
        /// </summary>
        private static AutoResetEvent DoneTraces = new AutoResetEvent(false);

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Defaults to 9600 baud, no parity, one stop bit, 8 data bits on COM1. Set Address before
        /// Connect to use another port.
        /// </summary>
        public Anritsu_S332D()
        {
            Connection = new SerialConnection(9600, Parity.None, StopBits.One, 8, "COM1");
            _verticalPosition = int.MaxValue;
            SpectrumData = new SAData();
        }

        #endregion

        #region EVENTS

        public override event ErrorHandler ErrorOccured;

        /// <summary>
        /// Raised on a ProcessIncomingTrace worker thread, not on the caller's thread. SpectrumData
        /// is passed as the second argument.
        /// </summary>
        public override event EventHandler TraceReady;

        #endregion

        #region PROPERTIES
        internal override String Address
        {
            get { return Connection.PortName; }
            set { Connection.PortName = value; }
        }

        /// <summary>
        /// SetInt sends the value as a single data byte. Values outside 0 to 255 make
        /// Convert.ToByte throw OverflowException, and the cached value then stays unchanged.
        /// </summary>
        internal override int Attenuation
        {
            get { return _attenuation; }
            set
            {
                SetInt(HEADERSetAttenuation, value);
                _attenuation = value;
            }
        }

        /// <summary>
        /// Always reports 1000, and assignments are ignored.
        /// </summary>
        internal override int AutoRBWRatio
        {
            get { return 1000; }
            set { ;}
        }

        /// <summary>
        /// Auto RBW, power units and detection mode share one setup byte. Each of these three
        /// setters therefore resends all three values, taking the other two from the cache.
        /// </summary>
        internal override bool AutoRBWState
        {
            get { return _autoRBWState; }
            set
            {
                SetAutoRBWandDetectionMode(value, _powerUnits, _detectionMode);
                _autoRBWState = value;
            }
        }

        /// <summary>
        /// Center and span go out together in one command, so changing either one resends the
        /// cached value of the other. Values are held in MHz, and SetFrequency scales them to Hz.
        /// </summary>
        internal override double CenterFrequency
        {
            get { return _centerFrequency; }
            set
            {
                SetFrequency(HEADERSetCenterSpanFrequency, value, _spanFrequency);
                _centerFrequency = value;
            }
        }

        internal override SAHardware.DetectionModeType DetectionMode
        {
            get { return _detectionMode; }
            set
            {
                SetAutoRBWandDetectionMode(_autoRBWState, _powerUnits, value);
                _detectionMode = value;
            }
        }

        internal override SAHardware.PowerUnitType PowerUnits
        {
            get { return _powerUnits; }
            set
            {
                SetAutoRBWandDetectionMode(_autoRBWState, value, _detectionMode);
                _powerUnits = value;
            }
        }

        /// <summary>
        /// Sent as data byte 0x00 for false or 0x01 for true.
        /// </summary>
        internal override bool PreAmpState
        {
            get { return _preAmpState; }
            set
            {
                SetBoolean(HEADERPreampState, value);
                _preAmpState = value;
            }
        }

        /// <summary>
        /// Sent alone as four bytes in Hz. For example, 0.003 MHz goes out as 3000.
        /// </summary>
        internal override double RBW
        {
            get { return _rbw; }
            set
            {
                SetFrequency(HEADERSetRBW, value);
                _rbw = value;
            }
        }

        /// <summary>
        /// Example: a cached level of -20 reads back as 87 when the unit is dBuV. The setter passes
        /// the value straight to SetScale together with the cached vertical scale.
        /// </summary>
        internal override int ReferenceLevel
        {
            get { return ConvertPowerUnits(_referenceLevel, _powerUnits); }
            set
            {
                SetScale(value, _verticalScale);
                _referenceLevel = value;
            }
        }

        internal override double SpanFrequency
        {
            get { return _spanFrequency; }
            set
            {
                SetFrequency(HEADERSetCenterSpanFrequency, _centerFrequency, value);
                _spanFrequency = value;
            }
        }

        /// <summary>
        /// Start and stop go out together in one command, the same way as center and span.
        /// </summary>
        internal override double StartFrequency
        {
            get { return _startFrequency; }
            set
            {
                SetFrequency(HEADERSetStartStopFrequency, value, _stopFrequency);
                _startFrequency = value;
            }
        }

        internal override double StopFrequency
        {
            get { return _stopFrequency; }
            set
            {
                SetFrequency(HEADERSetStartStopFrequency, _startFrequency, value);
                _stopFrequency = value;
            }
        }

        /// <summary>
        /// Stops the reader, then sends the peak-hold and sweep-averaging commands in one remote
        /// session. The reader is restarted after ExitRemote.
        /// </summary>
        internal override SAHardware.TraceType Trace1Type
        {
            get { return _trace1Type; }
            set
            {
                byte[] cmdstr = new byte[2];
                byte[] resp;
                StopGettingTraceData();
                EnterRemote();
                // Each case turns the other feature off before switching its own on. Averaging
                // goes back to 1 before a hold is set, and the hold is cleared to 0 before
                // averaging is set.
                switch (value)
                {
                    case SAHardware.TraceType.Normal:
                        cmdstr[0] = HEADERSetPeakHold;
                        cmdstr[1] = 0x00;
                        SimpleQuery(cmdstr, out resp, 1);
                        cmdstr[0] = HEADERSetSweepAveraging;
                        cmdstr[1] = 0x01;
                        SimpleQuery(cmdstr, out resp, 1);
                        break;
                    case SAHardware.TraceType.Average:
                        cmdstr[0] = HEADERSetPeakHold;
                        cmdstr[1] = 0x00;
                        SimpleQuery(cmdstr, out resp, 1);
                        cmdstr[0] = HEADERSetSweepAveraging;
                        // Counts above 255 make Convert.ToByte throw OverflowException before
                        // ExitRemote runs.
                        cmdstr[1] = System.Convert.ToByte(this.TraceAveragingCount);
                        SimpleQuery(cmdstr, out resp, 1);
                        break;
                    case SAHardware.TraceType.MaxHold:
                        cmdstr[0] = HEADERSetSweepAveraging;
                        cmdstr[1] = 0x01;
                        SimpleQuery(cmdstr, out resp, 1);
                        cmdstr[0] = HEADERSetPeakHold;
                        cmdstr[1] = 0x01;
                        SimpleQuery(cmdstr, out resp, 1);
                        break;
                    case SAHardware.TraceType.MinHold:
                        cmdstr[0] = HEADERSetSweepAveraging;
                        cmdstr[1] = 0x01;
                        SimpleQuery(cmdstr, out resp, 1);
                        cmdstr[0] = HEADERSetPeakHold;
                        cmdstr[1] = 0x02;
                        SimpleQuery(cmdstr, out resp, 1);
                        break;
                    // Returns before ExitRemote and StartGettingTraceData are reached, and the
                    // cached trace type keeps its old value.
                    default:
                        return;

                }
                _trace1Type = value;
                ExitRemote();
                // FreeRunMode opens and closes its own remote session, so it runs after
                // ExitRemote.
                FreeRunMode = true;
                StartGettingTraceData();
            }
        }

        /// <summary>
        /// Setting this sends nothing to the instrument. Trace1Type reads it when switching to
        /// Average, and GetAllHardwareSettings loads it from the status block.
        /// </summary>
        internal override Int32 TraceAveragingCount { get; set; }

        internal override int VerticalPosition
        {
            get
            {
                if (_verticalPosition != int.MaxValue)
                {
                    return _verticalPosition;
                }
                else
                {
                    return ReferenceLevel;
                }
            }
            // Assigning int.MaxValue restores the fallback to ReferenceLevel.
            set { _verticalPosition = value; }
        }

        /// <summary>
        /// Sent in one scale command together with the cached reference level. SetScale shows how
        /// both values are encoded.
        /// </summary>
        internal override int VerticalScale
        {
            get { return _verticalScale; }
            set
            {
                SetScale(_referenceLevel, value);
                _verticalScale = value;
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Any value other than 115200 is replaced by 9600 and sent as data 0x00. The local port
        /// rate changes right after the command is written and before the one-byte reply is read,
        /// so the reply is read at the new rate.
        /// </summary>
        private int BaudRate
        {
            get { return Connection.BaudRate; }
            set
            {
                byte[] cmdstr = new byte[2];
                cmdstr[0] = HEADERSetBaudRate;

                if (value == 115200)
                {
                    cmdstr[1] = 0x04;
                }
                else
                {
                    value = 9600;
                    cmdstr[1] = 0x00;
                }

                EnterRemote();
                if (Connection.WriteData(cmdstr))
                {
                    Connection.BaudRate = value;
                    byte[] resp = new byte[1];
                    Connection.ReadData(resp);
                }
                ExitRemote();


            }
        }

        /// <summary>
        /// The setter sends the sweep-mode command through ComplexQuery, which opens its own remote
        /// session. Callers therefore use this setter outside an open session.
        /// </summary>
        private bool FreeRunMode
        {
            get { return _freeRunMode; }
            set
            {
                byte[] cmdstr = new byte[2] { HEADERSetSweepMode, 0x01 };
                byte[] resp;


                ComplexQuery(cmdstr, out resp, 1);
                _freeRunMode = value;
            }
        }

        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Asks the reader loop to stop and waits up to 5 seconds on DoneTraces. The wait result is
        /// discarded, so the port closes whether or not the loop has finished.
        /// </summary>
        internal override void Close()
        {
            GetTraceDataWorker = false;
            _ = DoneTraces.WaitOne(5000); // wait for done trace to be processed
            Connection.ClosePort();
            Connected = false;
        }

        /// <summary>
        /// Returns true at once if already connected. The Error handler is removed before it is
        /// added, so repeated calls never attach it twice.
        /// </summary>
        internal override bool Connect()
        {
            if (!Connected)
            {
                Connection.Error -= new SerialConnection.EventHandler(comPort_Error);
                Connection.Error += new SerialConnection.EventHandler(comPort_Error);
                ErrorState = false;
                bool connectresult = Connection.OpenPort();
                if (connectresult)
                {
                    // comPort_Error can set ErrorState during any of these calls. Each later step
                    // runs only if no error has been raised so far.
                    GetAllHardwareSettings();
                    if (!ErrorState)
                    {
                        FreeRunMode = true;
                    }
                    if (!ErrorState)
                    {
                        StartGettingTraceData();
                    }
                }

                // Connected is true only if the port opened and no error was raised during setup.
                Connected = (connectresult && !ErrorState);
                return Connected;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Does nothing unless a max or min hold is active. It clears the hold and then turns the
        /// same hold back on. For example, MaxHold sends peak-hold data 0x00 and then 0x01.
        /// </summary>
        internal override void DoTraceResetHolds()
        {
            if (this.Trace1Type == SAHardware.TraceType.MaxHold || this.Trace1Type == SAHardware.TraceType.MinHold)
            {
                byte TraceResetValue = this.Trace1Type == SAHardware.TraceType.MaxHold ? Convert.ToByte(0x01) : Convert.ToByte(0x02);
                StopGettingTraceData();
                EnterRemote();
                byte[] resp;
                SimpleQuery(new byte[2] { HEADERSetPeakHold, 0x00 }, out resp, 1); // Turn off any holds
                SimpleQuery(new byte[2] { HEADERSetPeakHold, TraceResetValue }, out resp, 1); // Turn on peak or min hold
                ExitRemote();
                FreeRunMode = true;
                StartGettingTraceData();
            }
        }

        /// <summary>
        /// Reads the status reply in one remote session and decodes it into the cached fields
        /// without sending any setting back. Values are big-endian at fixed offsets. Frequencies
        /// and RBW arrive in Hz and are stored in MHz.
        /// </summary>
        internal void GetAllHardwareSettings()
        {
            byte[] response;
            // SimpleQuery always allocates 400 bytes, so the fixed indexes below, up to 301, stay
            // in range whatever the read returns.
            ComplexQuery(new byte[1] { HEADERQuerySystemStatus }, out response, 400);
            _startFrequency = GetUlongFrom4Bytes(response[27], response[28], response[29], response[30]) / 1000000.000;
            _stopFrequency = GetUlongFrom4Bytes(response[31], response[32], response[33], response[34]) / 1000000.000;
            _centerFrequency = GetUlongFrom4Bytes(response[35], response[36], response[37], response[38]) / 1000000.000;
            _spanFrequency = GetUlongFrom4Bytes(response[39], response[40], response[41], response[42]) / 1000000.000;
            // Example: raw 260000 minus 270000 wraps around as a ulong. The Int32 cast recovers
            // -10000, and dividing by 1000 gives -10.
            _referenceLevel = (Int32)(GetUlongFrom4Bytes(response[47], response[48], response[49], response[50]) - 270000) / 1000;
            _verticalScale = (Int32)GetUlongFrom4Bytes(response[51], response[52], response[53], response[54]) / 1000;
            _rbw = GetUlongFrom4Bytes(response[231], response[232], response[233], response[234]) / 1000000.000;
            _attenuation = (Int32)GetUlongFrom4Bytes(response[248], response[249], response[250], response[251]);

            // Get Preamp state

            string preamp = GetBinaryFromByte(response[270]);
            //Bit 2 #1 : Preamp - OFF (0) ON (1)
            string displayUnits = GetBinaryFromByte(response[274]);
            // Bit 7-6 #9-8 :  Detection Mode - (00) +peak (01) AVERAGE (10) -PEAK (11) ERROR
            //bit 1-0 #2-1 : Display Unit - 00 dBm 01 dBV 10 dBm/V 11 dBuV
            string rbwInfo = GetBinaryFromByte(response[275]);
            //bit 5: Auto RBW OFF(0) ON(1)
            byte freeRunTrace = response[285];
            //00 - Intigration Execution 01 - Free Run Execution
            TraceAveragingCount = (Int32)Convert.ToUInt64( response[300]);
            // GetBinaryFromByte writes bit 7 first, so string index i is bit 7 - i. For example,
            // preamp index 2 is bit 5 (0x20), and rbwInfo index 5 is bit 2 (0x04).
            string traceMode = GetBinaryFromByte(response[301]);
            // Bit 5: MAX HOLD 0-Clear 1-Set
            //Bit 4: MIN HOLD 0-Clear 1-Set

            if (preamp.ElementAt(2).Equals('1'))
            {
                _preAmpState = true;
            }
            else
            {
                _preAmpState = false;
            }

            // Substring(3, 2) reads bits 4 and 3. For example, 0x08 becomes "00001000", giving
            // "01", which is dBV.
            switch (displayUnits.Substring(3, 2))
            {
                case "00":
                    _powerUnits = SAHardware.PowerUnitType.dBm;
                    break;
                case "01":
                    _powerUnits = SAHardware.PowerUnitType.dBV;
                    break;
                case "10":
                    _powerUnits = SAHardware.PowerUnitType.dBmV;
                    break;
                case "11":
                    _powerUnits = SAHardware.PowerUnitType.dBuV;
                    break;
            }
            // Index 0 is bit 7. When it is set, it overrides the unit decoded above with Error.
            if (displayUnits.ElementAt(0).Equals('1'))
            {
                _powerUnits = SAHardware.PowerUnitType.Error;
            }

            switch (displayUnits.Substring(1, 2))
            {
                case "00":
                    _detectionMode = SAHardware.DetectionModeType.PositivePeak;
                    break;
                case "01":
                    _detectionMode = SAHardware.DetectionModeType.Average;
                    break;
                case "10":
                    _detectionMode = SAHardware.DetectionModeType.NegativePeak;
                    break;
                case "11":
                    _detectionMode = SAHardware.DetectionModeType.Error;
                    break;
            }

            if (rbwInfo.ElementAt(5).Equals('1'))
            {
                _autoRBWState = true;
            }
            else
            {
                _autoRBWState = false;
            }

            if (freeRunTrace.Equals(Convert.ToByte(0x01)))
            {
                _freeRunMode = true;
            }
            else
            {
                _freeRunMode = false;
            }

            // Later checks win. A min hold flag beats a max hold flag, and either hold beats
            // averaging, which applies only when the count is above 1.
            _trace1Type = TraceType.Normal;
            if (this.TraceAveragingCount > 1)
            {
                _trace1Type = TraceType.Average;
            }
            if (traceMode.ElementAt(5).Equals('1'))
            {
                _trace1Type = TraceType.MaxHold;
            }
            if (traceMode.ElementAt(4).Equals('1'))
            {
                _trace1Type = TraceType.MinHold;
            }

        }


        #endregion

        #region PRIVATE METHODS


        /// <summary>
        /// Wraps one command in its own remote session. To send several commands in one session,
        /// callers use EnterRemote, SimpleQuery and ExitRemote directly, as Trace1Type does.
        /// </summary>
        private void ComplexQuery(Byte[] CommandString, out Byte[] responseBytes, int bytesExpected)
        {
            EnterRemote();
            SimpleQuery(CommandString, out responseBytes, bytesExpected);
            ExitRemote();
        }

        /// <summary>
        /// Unsubscribes itself, so further port errors are not reported until Connect subscribes it
        /// again. The port's message is passed on as a critical connection error.
        /// </summary>
        private void comPort_Error(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ErrorState = true;
            Connection.Error -= new SerialConnection.EventHandler(comPort_Error);
            if (ErrorOccured != null)
            {
                ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, e.PropertyName));
            }
        }

        /// <summary>
        /// Adds a fixed offset for the target unit. For example, -20 becomes 27 in dBmV, 87 in dBuV
        /// and -33 in dBV. dBm, Error and any other value pass through unchanged.
        /// </summary>
        private int ConvertPowerUnits(int power, SAHardware.PowerUnitType toUnit)
        {
            int retPower;

            switch (toUnit)
            {
                case SAHardware.PowerUnitType.dBmV:
                    retPower = power + 47;
                    break;
                case SAHardware.PowerUnitType.dBuV:
                    retPower = power + 107;
                    break;
                case SAHardware.PowerUnitType.dBV:
                    retPower = power - 13;
                    break;
                case SAHardware.PowerUnitType.dBm:
                default:
                    retPower = power;
                    break;
            }

            return retPower;
        }

        /// <summary>
        /// Uses the same offsets on doubles, except 46.99 for dBmV. Trace points and the integer
        /// reference level can therefore differ by 0.01 in dBmV.
        /// </summary>
        private double ConvertPowerUnits(double power, SAHardware.PowerUnitType toUnit)
        {
            double retPower;

            switch (toUnit)
            {
                case SAHardware.PowerUnitType.dBmV:
                    retPower = power+46.99;
                    break;
                case SAHardware.PowerUnitType.dBuV:
                    retPower = power + 107.0;
                    break;
                case SAHardware.PowerUnitType.dBV:
                    retPower = power - 13.0;
                    break;
                case SAHardware.PowerUnitType.dBm:
                default:
                    retPower = power;
                    break;
            }

            return retPower;
        }

        /// <summary>
        /// Reads and discards a 13-byte reply.
        /// </summary>
        private void EnterRemote()
        {
            byte[] resp;
            SimpleQuery(new byte[1] { HEADEREnterRemoteModeImmediately }, out resp, 13);
        }

        /// <summary>
        /// Reads and discards a one-byte reply.
        /// </summary>
        private void ExitRemote()
        {
            byte[] resp;
            SimpleQuery(new byte[1] { HEADERExitRemoteMode }, out resp, 1);
        }

        /// <summary>
        /// Big-endian, keeping only the low 32 bits. For example, 1,000,000 becomes 00 0F 42 40.
        /// </summary>
        private Byte[] Get4Bytes(ulong parm1)
        {
            Byte[] ret = new Byte[4];
            ret[0] = (byte)((parm1 >> 24) & 0xff);
            ret[1] = (byte)((parm1 >> 16) & 0xff);
            ret[2] = (byte)((parm1 >> 8) & 0xff);
            ret[3] = (byte)(parm1 & 0xff);
            return ret;
        }

        /// <summary>
        /// The first value fills bytes 0 to 3 and the second fills bytes 4 to 7.
        /// </summary>
        private Byte[] Get8Bytes(ulong parm1, ulong parm2)
        {
            Byte[] ret = new Byte[8];
            Byte[] fourparm1 = Get4Bytes(parm1);
            Byte[] fourparm2 = Get4Bytes(parm2);
            Array.Copy(fourparm1, 0, ret, 0, 4);
            Array.Copy(fourparm2, 0, ret, 4, 4);
            return ret;
        }

        /// <summary>
        /// Pads to eight characters, bit 7 first. For example, 5 becomes "00000101".
        /// </summary>
        private string GetBinaryFromByte(byte b)
        {
            return (Convert.ToString(b, 2).PadLeft(8, '0'));
        }

        /// <summary>
        /// Runs on its own thread. Each pass waits for one byte, requests trace A with data 0x00,
        /// reads a fixed-size block and starts a new thread to decode it. The flag is tested only
        /// after a full pass, so stopping waits for the blocking reads in progress. DoneTraces is
        /// set once the loop exits.
        /// </summary>
        private void GetTraceData()
        {
            byte[] startByte = new byte[1];
            byte[] goByte = new byte[2] { HEADERRecallSweepTrace, 0x00 };
            // 431 + 1601 + 3 gives 2035 bytes, and every pass reads into this same array.
            byte[] responseBytes = new byte[431 + 1601 + 3];
            do
            {
                Connection.ReadData(startByte);
                Connection.WriteData(goByte);
                Connection.ReadData(responseBytes);
                new Thread(ProcessIncomingTrace).Start(responseBytes);
                Thread.Sleep(100);

            } while (GetTraceDataWorker);
            Thread.Sleep(100);
            DoneTraces.Set();
        }

        /// <summary>
        /// Example: 0x01 and 0x91 give 401.
        /// </summary>
        private UInt64 GetUlongFrom2Bytes(byte MSB, byte LSB)
        {
            return ((UInt64)((MSB << 8) + LSB));
        }

        /// <summary>
        /// Each byte is widened to UInt64 before shifting. A top byte of 0x80 or more therefore
        /// gives a value above Int32.MaxValue, not a negative one.
        /// </summary>
        private UInt64 GetUlongFrom4Bytes(byte MSB, byte msb, byte lsb, byte LSB)
        {
            return ((UInt64)MSB << 24) + ((UInt64)msb << 16) + ((UInt64)lsb << 8) + (UInt64)LSB;
        }

        /// <summary>
        /// Common path for single-setting commands. It stops the reader, sends the command in its
        /// own remote session and reads a one-byte reply, resends the sweep mode, then restarts the
        /// reader.
        /// </summary>
        private void PerformCompleteInstruction(byte[] Instruction, out byte[] Response, int bytesExpected)
        {
            StopGettingTraceData();
            ComplexQuery(Instruction, out Response, 0x01);
            FreeRunMode = true;
            StartGettingTraceData();
        }

        /// <summary>
        /// Decodes one block at fixed offsets into the shared SpectrumData, then copies the
        /// settings into the cache. Any exception, such as an index out of range, returns without
        /// raising TraceReady. Fields already written to SpectrumData keep their new values.
        /// </summary>
        private void ProcessIncomingTrace(object data)
        {
            try
            {
                byte[] traceBytes = data as byte[];
                SpectrumData.NumberOfRecords = Convert.ToInt32(GetUlongFrom2Bytes(traceBytes[54], traceBytes[55]));
                SpectrumData.StartFreq = Convert.ToDouble(GetUlongFrom4Bytes(traceBytes[56], traceBytes[57], traceBytes[58], traceBytes[59]) / 1000000.000);
                SpectrumData.StopFreq = Convert.ToDouble(GetUlongFrom4Bytes(traceBytes[60], traceBytes[61], traceBytes[62], traceBytes[63]) / 1000000.000);
                SpectrumData.CenterFreq = Convert.ToDouble(GetUlongFrom4Bytes(traceBytes[64], traceBytes[65], traceBytes[66], traceBytes[67]) / 1000000.000);
                SpectrumData.Span = Convert.ToDouble(GetUlongFrom4Bytes(traceBytes[68], traceBytes[69], traceBytes[70], traceBytes[71]) / 1000000.000);
                SpectrumData.RBW = Convert.ToDouble(GetUlongFrom4Bytes(traceBytes[260], traceBytes[261], traceBytes[262], traceBytes[263]) / 1000000.000);
                // The offset is removed after converting to Int32. For example, raw 250000 gives
                // (250000 - 270000) / 1000 = -20.
                int refLevelDbm = (Convert.ToInt32(GetUlongFrom4Bytes(traceBytes[76], traceBytes[77], traceBytes[78], traceBytes[79])) - 270000) / 1000;
                SpectrumData.RefLevel = ConvertPowerUnits(refLevelDbm, this.PowerUnits);
                // Divided by 1000 here. For example, raw 10000 gives 10.
                SpectrumData.Attenuation = Convert.ToInt32(GetUlongFrom4Bytes(traceBytes[271], traceBytes[272], traceBytes[273], traceBytes[274]) / 1000UL);

                // Get Preamp state
                string preamp = GetBinaryFromByte(traceBytes[292]);
                //Bit 2 #1 : Preamp - OFF (0) ON (1)
                if (preamp.ElementAt(2).Equals('1'))
                {
                    SpectrumData.PreAmp = true;
                }
                else
                {
                    SpectrumData.PreAmp = false;
                }

                // Get DisplayUnits
                string displayUnits = GetBinaryFromByte(traceBytes[293]);

                // Bit 7-6 #9-8 :  Detection Mode - (00) +peak (01) AVERAGE (10) -PEAK (11) ERROR
                switch (displayUnits.Substring(1, 2))
                {
                    case "00":
                        SpectrumData.DetectionMode = SAHardware.DetectionModeType.PositivePeak.ToString();
                        break;
                    case "01":
                        SpectrumData.DetectionMode = SAHardware.DetectionModeType.Average.ToString();
                        break;
                    case "10":
                        SpectrumData.DetectionMode = SAHardware.DetectionModeType.NegativePeak.ToString();
                        break;
                    case "11":
                        SpectrumData.DetectionMode = SAHardware.DetectionModeType.Error.ToString();
                        break;
                }

                // Bit 1-0 #2-1 : Display Unit - 00 dBm 01 dBV 10 dBm/V 11 dBuV
                switch (displayUnits.Substring(3, 2))
                {
                    case "00":
                        SpectrumData.Units = SAHardware.PowerUnitType.dBm.ToString();
                        break;
                    case "01":
                        SpectrumData.Units = SAHardware.PowerUnitType.dBV.ToString();
                        break;
                    case "10":
                        SpectrumData.Units = SAHardware.PowerUnitType.dBmV.ToString();
                        break;
                    case "11":
                        SpectrumData.Units = SAHardware.PowerUnitType.dBuV.ToString();
                        break;
                }

                // Other info
                SpectrumData.TraceNumber = 1;
                SpectrumData.TraceType = _trace1Type.ToString();

                // Trace Data
                SpectrumData.Trace = new double[SpectrumData.NumberOfRecords];
                // i runs from 431 to 2031 in steps of 4, giving 401 points with k from 0 to 400.
                // For example, raw 250000 becomes -20 before unit conversion. A NumberOfRecords
                // below 401 throws IndexOutOfRangeException, and the catch drops the trace.
                for (int i = 431, k = 0; i < (431 + 1601 + 3); i = i + 4, k++)
                {
                    SpectrumData.Trace[k] = ConvertPowerUnits(((GetUlongFrom4Bytes(traceBytes[i], traceBytes[i + 1], traceBytes[i + 2], traceBytes[i + 3]) - 270000.000) / 1000.000), this.PowerUnits);
                }

                // Keep the cached settings in step with the instrument
                _startFrequency = SpectrumData.StartFreq;
                _stopFrequency = SpectrumData.StopFreq;
                _centerFrequency = SpectrumData.CenterFreq;
                _spanFrequency = SpectrumData.Span;
                _rbw = SpectrumData.RBW;
                _referenceLevel = refLevelDbm;
                _attenuation = SpectrumData.Attenuation;
                _preAmpState = SpectrumData.PreAmp;
                // Parses back the enum names written above. If a parse fails, the out field is set
                // to the enum's default value.
                Enum.TryParse<SAHardware.DetectionModeType>(SpectrumData.DetectionMode, out _detectionMode);
                Enum.TryParse<SAHardware.PowerUnitType>(SpectrumData.Units, out _powerUnits);
            }
            catch
            {
                return;
            }
            // Tested after decoding, so traces that arrive once Close has cleared Connected are
            // decoded but not reported.
            if (Connected)
            {
                if (TraceReady != null)
                {
                    TraceReady(this, SpectrumData);
                }
            }
        }

        /// <summary>
        /// Builds the setup data byte as a bit string, most significant bit first. The order is a 0
        /// bit, two detection bits, two unit bits, two mixer bits "11", then the auto-RBW bit. For
        /// example, Average, dBV and auto on give 00101111, which is 0x2F.
        /// </summary>
        private void SetAutoRBWandDetectionMode(bool AutoRBW, PowerUnitType Units, DetectionModeType DetMode)
        {
            byte[] cmdstr = new byte[3];
            cmdstr[0] = HEADERSetupSystem;
            cmdstr[1] = 0x00;
            StringBuilder sb = new StringBuilder();

            sb.Append("0"); // RBW is always Log so the beginning bit is always 0
            switch (DetMode)
            {
                case DetectionModeType.PositivePeak:
                    sb.Append("00");
                    break;
                case DetectionModeType.Average:
                    sb.Append("01");
                    break;
                case DetectionModeType.NegativePeak:
                    sb.Append("10");
                    break;
                default:
                    sb.Append("00");
                    break;
            }
            switch (Units)
            {
                case PowerUnitType.dBm:
                    sb.Append("00");
                    break;
                case PowerUnitType.dBV:
                    sb.Append("01");
                    break;
                case PowerUnitType.dBmV:
                    sb.Append("10");
                    break;
                case PowerUnitType.dBuV:
                    sb.Append("11");
                    break;
            }
            sb.Append("11"); // Mixer number is always 3
            if (AutoRBW)
            {
                sb.Append("1");
            }
            else
            {
                sb.Append("0");
            }

            cmdstr[2] = (Byte)Convert.ToInt64(sb.ToString(), 2);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);

        }

        /// <summary>
        /// false is sent as 0x00 and true as 0x01.
        /// </summary>
        private void SetBoolean(Byte Header, bool Boolean)
        {

            Byte[] cmdstr = new Byte[2];
            cmdstr[0] = Header;
            cmdstr[1] = Convert.ToByte(Boolean);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        private void SetBoolean(Byte Header, bool Boolean1, bool Boolean2)
        {

            Byte[] cmdstr = new Byte[3];
            cmdstr[0] = Header;
            cmdstr[1] = Convert.ToByte(Boolean1);
            cmdstr[2] = Convert.ToByte(Boolean2);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        private void SetByte(Byte Header, Byte Byte)
        {

            Byte[] cmdstr = new Byte[2];
            cmdstr[0] = Header;
            cmdstr[1] = Byte;
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        private void SetByte(Byte Header, Byte Byte1, Byte Byte2)
        {
            Byte[] cmdstr = new Byte[3];
            cmdstr[0] = Header;
            cmdstr[1] = Byte1;
            cmdstr[2] = Byte2;
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        /// <summary>
        /// Freq is in MHz and is rounded to whole Hz. For example, 100 becomes 100,000,000, sent as
        /// 05 F5 E1 00. A negative value throws OverflowException. Only the low 32 bits are sent,
        /// so values must stay below 4294.967296 MHz.
        /// </summary>
        private void SetFrequency(Byte Header, double Freq)
        {
            Byte[] cmdstr = new Byte[5];
            cmdstr[0] = Header;
            Array.Copy(Get4Bytes(Convert.ToUInt64(Freq * 1000000)), 0, cmdstr, 1, 4);
            byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        /// <summary>
        /// Freq1 fills data bytes 1 to 4 and Freq2 fills bytes 5 to 8, each encoded as in the
        /// single-value overload.
        /// </summary>
        private void SetFrequency(Byte Header, double Freq1, double Freq2)
        {
            Byte[] cmdstr = new Byte[9];
            cmdstr[0] = Header;
            Array.Copy(Get8Bytes(Convert.ToUInt64(Freq1 * 1000000), Convert.ToUInt64(Freq2 * 1000000)), 0, cmdstr, 1, 8);
            byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        /// <summary>
        /// Values outside 0 to 255 throw OverflowException before anything is sent.
        /// </summary>
        private void SetInt(Byte Header, Int32 Num)
        {

            Byte[] cmdstr = new Byte[2];
            cmdstr[0] = Header;
            cmdstr[1] = Convert.ToByte(Num);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);

        }

        private void SetInt(Byte Header, Int32 Num1, Int32 Num2)
        {
            Byte[] cmdstr = new Byte[3];
            cmdstr[0] = Header;
            cmdstr[1] = Convert.ToByte(Num1);
            cmdstr[2] = Convert.ToByte(Num2);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        /// <summary>
        /// Encodes the reference level as RefLevel * 1000 + 270000 and the scale as dBScale * 1000.
        /// This is the inverse of the decoding in GetAllHardwareSettings. For example, -10 and 10
        /// give 260000 and 10000. Levels below -270 throw OverflowException.
        /// </summary>
        private void SetScale(Int32 RefLevel, Int32 dBScale)
        {
            Byte[] cmdstr = new Byte[9];
            cmdstr[0] = HEADERSetScale;
            Array.Copy(Get8Bytes(Convert.ToUInt64(RefLevel * 1000 + 270000), Convert.ToUInt64(dBScale * 1000)), 0, cmdstr, 1, 8);
            Byte[] resp;
            PerformCompleteInstruction(cmdstr, out resp, 1);
        }

        /// <summary>
        /// The reply array always has bytesExpected bytes. Any exception from the write or the read
        /// is swallowed, and the caller gets the array as it stands.
        /// </summary>
        private void SimpleQuery(Byte[] CommandString, out Byte[] responseBytes, int bytesExpected)
        {
            responseBytes = new Byte[bytesExpected];
            try
            {
                Connection.WriteData(CommandString);
                Connection.ReadData(responseBytes);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Turns sweep data echo on with data 0x01, 0x01 in its own remote session. The worker flag
        /// is set before the thread starts, because the loop tests the flag after its first pass.
        /// </summary>
        private void StartGettingTraceData()
        {
            EnterRemote();
            byte[] resp;
            SimpleQuery(new byte[3] { HEADERSweepDataEcho, 0x01, 0x01 }, out resp, 1);
            ExitRemote();
            GetTraceDataWorker = true;
            new Thread(GetTraceData).Start();
        }

        /// <summary>
        /// Waits up to 15 seconds for the loop to exit. The result is ignored, so the remaining
        /// steps run even if the loop has not finished. Echo is then turned off with data 0x00,
        /// 0x00.
        /// </summary>
        private void StopGettingTraceData()
        {
            GetTraceDataWorker = false; // ask thread to self terminate.
            _ = DoneTraces.WaitOne(15000); // wait for done trace to be processed
            byte[] resp = new byte[1];
            Connection.ReadData(resp); // Be extra safe, and use a second dummy read trace bytes to make sure the set of bytes we care about is in the appropriate order
            EnterRemote();
            SimpleQuery(new byte[3] { HEADERSweepDataEcho, 0x00, 0x00 }, out resp, 1);
            ExitRemote();
        }

        #endregion

    }
}
