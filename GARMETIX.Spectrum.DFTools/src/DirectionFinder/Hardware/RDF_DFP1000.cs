/*
 * Drives a direction-finding receiver over a serial line: it opens and checks the port, configures
 * the unit, and turns its streamed bearing lines into bearing events. A serial data handler sorts
 * incoming lines into two synchronized queues: one for bearing lines starting with "B", the other
 * for command replies and status. A 200–1000 ms timer drains the bearing queue, averages each
 * batch into a relative bearing and signal figures, and raises DFReady. A 5 s timer feeds a second
 * meter reading back into the FT setting. Settings changes follow a fixed order: the command is
 * written, the code sleeps a per-command delay, then reads the reply queue. Because of that, a
 * reply arriving late is read by whichever query runs next.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    using GARMETIX.Spectrum.DFTools.DirectionFinder;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
    using log4net;
    using MathNet.Numerics.Statistics;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;
    using System.Timers;

    public class RDF_DFP1000 : DFHardware
    {
        private static readonly ILog Logger = LogManager.GetLogger("DFP-1000B");
        private SerialPort port;
        private DFData myDFData = new DFData();
        /// <summary>
        /// Filled on the serial event thread and drained on timer or caller threads, hence the
        /// synchronized wrapper. Holds raw bearing lines until ParseStringType_B consumes them.
        /// </summary>
        private Queue bStringQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Holds non-bearing replies (OK, A-, S- and V-lines and the model string). Query methods
        /// usually clear it, send a command, sleep, then dequeue the head.
        /// </summary>
        private Queue messageQueue = Queue.Synchronized(new Queue());
        private List<int> lob = new List<int>();
        /// <summary>
        /// xxxx, yyyy, xNorm, yNorm and sMeter are cleared at the start of each ParseStringType_B
        /// pass, so they hold one batch only.
        /// </summary>
        private List<int> xxxx = new List<int>();
        private List<int> yyyy = new List<int>();
        private List<int> sMeter = new List<int>();
        /// <summary>
        /// Unlike the other meter lists, this one is not cleared per batch. It accumulates across
        /// timer passes until AdjustTuneMeter averages and clears it every 5 s.
        /// </summary>
        private List<int> tMeter = new List<int>();
        private List<double> xNorm = new List<double>();
        private List<double> yNorm = new List<double>();
        private System.Timers.Timer intTimer = new System.Timers.Timer();
        private System.Timers.Timer tuneTimer = new System.Timers.Timer();
        /// <summary>
        /// Set while the port is being closed so DataReceived stops reading; OpenPort resets it.
        /// </summary>
        private bool disposing;

        // Values read from the device on startup and when settings changed
        private double frequency;
        private bool attenuation;
        private int bint;
        private int doff;
        private int ifbw;
        private int band;
        private int gain;
        private int mode;
        private int mute;
        private int thld;
        private int tone;
        private int ft;
        private int vatn;
        /// <summary>
        /// Cached copy of the integration time. The setter also moves intTimer's interval, which is
        /// what actually sets how long B-strings accumulate per batch.
        /// </summary>
        private DFHardware.IntegrationTimeType integrationTime = DFHardware.IntegrationTimeType.MS200;

        public override event DFHardware.EventHandler DFReady;

        public override event DFHardware.ErrorHandler ErrorOccured;

        /// <summary>
        /// Wires both timers but starts neither; Connect starts them after a successful handshake.
        /// </summary>
        public RDF_DFP1000()
        {
            this.SignalSquelch = 1;
            this.QualitySquelch = 0;
            this.AntennaOrientation = DFHardware.AntennaOrientationType.Normal;
            this.intTimer.Elapsed += new ElapsedEventHandler(this.IntTimer_Elapsed);
            this.intTimer.Interval = 200.0;
            this.tuneTimer.Elapsed += new ElapsedEventHandler(this.TuneTimer_Elapsed);
            this.tuneTimer.Interval = 5000.0;
        }

        private void IntTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ParseStringType_B();
        }

        private void TuneTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            AdjustTuneMeter();
        }

        /// <summary>
        /// Averages the meter readings collected since the last run and shifts ft by a linear
        /// correction, clamped to 50..150. Example with ft=100: tAvg=60 gives
        /// (0.2313*60-11.302)/0.1 = 25.76, truncated to 25, so newFT=75. tAvg=48 gives -1.996,
        /// truncated to -1, so newFT=101. Any failure is only logged.
        /// </summary>
        private void AdjustTuneMeter()
        {
            try
            {
                if (tMeter.Count > 0)
                {
                    // Cast truncates the average toward zero before it enters the correction
                    // formula.
                    int tAvg = (int)tMeter.Average();
                    tMeter.Clear();
                    int newFT = ft - (int)(((0.2313 * tAvg - 11.302) / 0.1));
                    if (newFT < 50)
                        newFT = 50;
                    else if (newFT > 150)
                        newFT = 150;

                    // Do not adjust FT values if FT is already adjusted to the correct value
                    // changing FT values causes frequency jitter.
                    if (newFT != ft)
                    {
                        // Do not adjust FT values while processing a strong signal
                        if (tAvg > 47 && tAvg < 51)
                        {
                            //do nothing
                        }
                        else
                        {
                            // Sending FT ends with START so bearing collection resumes; ft is
                            // cached only after both commands, whether or not the unit confirmed.
                            SendCMDandConfirm("FT", newFT, false);
                            SendCommand("START");
                            this.ft = newFT;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Couldn't set FT", ex);
            }
        }

        /// <summary>
        /// Unclamped manual counterpart of AdjustTuneMeter. The value is sent zero-padded to four
        /// digits, so 75 becomes "FT=0075".
        /// </summary>
        public void ChangeFT(int val)
        {
            SendCMDandConfirm("FT", val, false);
            SendCommand("START");
            this.ft = val;
        }
        
        #region Lab Check Section

        // normalizes returned magnitudes between different gain and VATN settings
        private readonly double att_vatn = 12.27597; // scaled attenuation relative to Gain=8
        /// <summary>
        /// Indexed directly by gain 0..16, so it needs 17 entries; NormalizeMagnitude rejects gains
        /// outside that range before indexing.
        /// </summary>
        private readonly double[] att_gain = new double[] {   38.65776, 
                                                                    29.69077, 
                                                                    25.30152, 
                                                                    22.39949, 
                                                                    20.12853, 
                                                                    18.44328, 
                                                                    16.99101, 
                                                                    15.77106, 
                                                                    14.61722, 
                                                                    13.6832, 
                                                                    12.81434,
                                                                    12.04012,
                                                                    11.2863,
                                                                    10.6324,
                                                                    10.01812,
                                                                    9.456,
                                                                    0.0}; // scaled attenuation relative to Gain=8 and VATN=1

        /// <summary>
        /// this function normalizes magnitude input to a common value with different gain and VATN values
        /// value returned can be compared to other normalized magnitude values
        /// CAVEAT: normalization only works on 1 magnitude as long as gain and VATN values
        ///         are between 0 and 16 and 0 and 1 respectively.
        /// </summary>
        private double NormalizeMagnitude(double magnitude, int gain_in, int vatn_in, int gain_out, int vatn_out)
        {
            // value sanity checks
            if (gain_in < 0 || gain_in > 16 || vatn_in < 0 || vatn_in > 1 ||
                gain_out < 0 || gain_out > 16 || vatn_out < 0 || vatn_out > 1)
                return 0.0;

            // check for different VATN values to apply attenuation difference
            bool diff_vatn = ((vatn_in == vatn_out) ? false : true);

            // normalize relative to gain=8, vatn=1
            double vatn_dif = 0.0;
            // A VATN difference adds or subtracts one fixed step: +12.27597 when the input had
            // VATN=1 and the output wants 0, the negative when the reverse.
            if (diff_vatn)
                vatn_dif = (vatn_in == 1) ? att_vatn : -1.0 * att_vatn;
            // The difference is applied as decibels of amplitude, so every 20 units multiplies the
            // magnitude by 10. Example: gain_in=0 and vatn_in=0 normalized to gain 8 and VATN 1.
            // That is 38.65776-14.61722-12.27597 = 11.76457, a factor of about 3.88. Equal
            // settings give 0 and return the magnitude unchanged.
            double attenuation = att_gain[gain_in] - att_gain[gain_out] + vatn_dif;

            // calculate normalized magnitude
            return magnitude / Math.Pow(10, -1.0 * attenuation / 20);

        }
        #endregion
        internal override double Frequency
        {
            get
            {
                // Bearing collection must be halted and the B-queue empty before the command pair
                // is sent. Otherwise the RX reply could be mixed with bearing traffic; if the stop
                // fails, the cached frequency is returned unchanged.
                if (StopCollectingBearings())
                {
                    SendCommand("Q6X3Y9Z4B7");
                    Thread.Sleep((int)DELAY.PASSTHRU_ON);
                    QueryFrequency();
                    SendCommand("7B4Z9Y3X6Q");
                    Thread.Sleep((int)DELAY.PASSTHRU_OFF);
                }

                return frequency;
            }
            set
            {
                if (StopCollectingBearings())
                {
                    SendCommand("Q6X3Y9Z4B7");
                    Thread.Sleep((int)DELAY.PASSTHRU_ON);

                    // Formats with four decimals in invariant culture, left-pads to nine
                    // characters and appends "0". 37.75 becomes "37.7500", then "0037.7500",
                    // giving "RF0037.75000".
                    string cmnd = $"RF{value.ToString("F4", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9, '0')}0";
                    SendCommand(cmnd);
                    Thread.Sleep((int)DELAY.RF_SET);

                    // Re-reads the frequency after setting it, so the cached value reflects what
                    // the unit reports rather than the requested value.
                    QueryFrequency();
                    SendCommand("7B4Z9Y3X6Q");
                    Thread.Sleep((int)DELAY.PASSTHRU_OFF);
                }
            }
        }

        internal override bool RxAttenuation
        {
            get
            {
                if (StopCollectingBearings())
                {
                    SendCommand("Q6X3Y9Z4B7");
                    Thread.Sleep((int)DELAY.PASSTHRU_ON);

                    // Same stop-then-query pattern as Frequency; the cached attenuation changes
                    // only if the AT reply parses.
                    QueryAttenuation();
                    SendCommand("7B4Z9Y3X6Q");
                    Thread.Sleep((int)DELAY.PASSTHRU_OFF);
                }

                return attenuation;
            }
            set
            {
                if (StopCollectingBearings())
                {
                    SendCommand("Q6X3Y9Z4B7");
                    Thread.Sleep((int)DELAY.PASSTHRU_ON);

                    string cmnd = $"AT{((value) ? "1" : "0")}";
                    SendCommand(cmnd);
                    Thread.Sleep((int)DELAY.RF_SET);

                    QueryAttenuation();
                    SendCommand("7B4Z9Y3X6Q");
                    Thread.Sleep((int)DELAY.PASSTHRU_OFF);
                }
            }
        }

        internal override DFHardware.ReceiverModeType ReceiverMode
        {
            get
            {
                // Refreshes the cached mode and IFBW from a fresh S-string and restarts
                // collection. ParseModeAndIFBW may then send corrective IFBW or MODE commands.
                QueryStatus(true);
                return ParseModeAndIFBW();
            }
            set
            {
                // Each receiver mode maps to one device MODE and IFBW pair. FMN and FMW share
                // FM_Med and differ only in bandwidth, which is how ParseModeAndIFBW tells them
                // apart. Unknown values fall back to the AM pair.
                switch (value)
                {
                    case DFHardware.ReceiverModeType.AM:
                        SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                        break;
                    case DFHardware.ReceiverModeType.CW:
                        SendCMDandConfirm("MODE", (int)MODE.CW_Med, false);
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                        break;
                    case DFHardware.ReceiverModeType.FMN:
                        SendCMDandConfirm("MODE", (int)MODE.FM_Med, false);
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                        break;
                    case DFHardware.ReceiverModeType.FMW:
                        SendCMDandConfirm("MODE", (int)MODE.FM_Med, false);
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz200, false);
                        break;
                    default:
                        SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                        break;
                }

                // Re-reads status and restarts B-strings, since the MODE and IFBW commands do not
                // send START themselves.
                QueryStatus(true);
            }
        }

        internal override DFHardware.IntegrationTimeType IntegrationTime
        {
            get
            {
                return this.integrationTime;
            }
            set
            {
                // Only the five listed steps are accepted; any other value is coerced to 200 ms
                // and stored as MS200, so the getter never returns an unsupported value.
                switch (value)
                {
                    case DFHardware.IntegrationTimeType.MS200: this.intTimer.Interval = 200; break;
                    case DFHardware.IntegrationTimeType.MS400: this.intTimer.Interval = 400; break;
                    case DFHardware.IntegrationTimeType.MS600: this.intTimer.Interval = 600; break;
                    case DFHardware.IntegrationTimeType.MS800: this.intTimer.Interval = 800; break;
                    case DFHardware.IntegrationTimeType.MS1000: this.intTimer.Interval = 1000; break;
                    default: this.intTimer.Interval = 200; value = DFHardware.IntegrationTimeType.MS200; break;
                }

                this.integrationTime = value;
            }
        }

        internal override int GainValue
        {
            get
            {
                QueryStatus(true);
                return this.gain;
            }
            set
            {
                // Clamped to 0..16 to match the range NormalizeMagnitude can index. The cache is
                // updated even if the GAIN command is not confirmed.
                if (value < 0)
                    value = 0;
                else if (value > 16)
                    value = 16;

                SendCMDandConfirm("GAIN", value, true);

                this.gain = value;
            }
        }

        internal override int VATNValue
        {
            get
            {
                QueryStatus(true);
                return this.vatn;
            }
            set
            {
                // Values other than 0 and 1 are silently ignored, leaving both the device and the
                // cache unchanged.
                if (value == (int)VATN.HI_GAIN || value == (int)VATN.LO_GAIN)
                {
                    SendCMDandConfirm("VATN", value, true);
                    this.vatn = value;
                }
            }
        }

        #region Commands

        //stop requesting data from DF hardware...B-Strings are provided after successful StopCollecting
        private bool StopCollectingBearings()
        {
            // Two rounds are used because B-strings already in flight can arrive after the first
            // STOP. Each parse pass drains the queue and may raise DFReady with the last batch.
            if (this.port != null)
            {
                SendCommand("STOP");
                Thread.Sleep((int)DELAY.STOP);

                ParseStringType_B();
                Thread.Sleep((int)DELAY.STOP);

                if (this.bStringQueue.Count > 0)
                {
                    SendCommand("STOP");
                    Thread.Sleep((int)DELAY.STOP);
                    ParseStringType_B();
                }
            }

            // Success means no bearing lines are waiting. With no port this depends only on what
            // is already queued.
            return this.bStringQueue.Count == 0;
        }

        //Query Current Status and if startBstrings is true,  restart collection after Query
        //Status changes:  new Frequency, Bandwidth...
        private bool QueryStatus(bool startBstrings)
        {
            // The queue is cleared first so the head of the queue after the 400 ms wait is the
            // reply to this STATUS request. Only that one message is examined.
            this.messageQueue.Clear();
            SendCommand("STATUS");
            Thread.Sleep((int)DELAY.STATUS);

            bool parsedSType = false;
            if (this.messageQueue.Count > 0)
            {
                string reply = this.messageQueue.Dequeue() as string;
                parsedSType = ParseStringType_S(reply);
            }

            // Pass false when the caller will send START itself (as Connect does after the
            // handshake) or will issue further commands first.
            if (startBstrings)
                SendCommand("START");

            return parsedSType;
        }

        private bool SendCMDandConfirm(string cmd, int value, bool hasAString)
        {
            messageQueue.Clear();
            // FT takes a four-digit argument and all others take two, so GAIN 8 is sent as
            // "GAIN=08".
            int buffSize = ((cmd == "FT") ? 4 : 2);
            SendCommand($"{cmd}={value.ToString().PadLeft(buffSize, '0')}");
            // The wait is looked up by command name in DELAY, so every cmd passed here must match
            // a DELAY member exactly. An unknown name throws.
            Thread.Sleep((int)Enum.Parse(typeof(DELAY), cmd));

            bool ok = false;
            if (this.messageQueue.Count > 0)
            {
                // The first reply must start with "OK". With hasAString, a second reply starting
                // with "A" must follow after a further short wait; a missing second reply counts
                // as failure.
                ok = (this.messageQueue.Dequeue() as string).StartsWith("OK");
            }

            if (ok & hasAString)
            {
                Thread.Sleep((int)DELAY.OK_TO_ASTRING);
                if (this.messageQueue.Count > 0)
                {
                    ok = (this.messageQueue.Dequeue() as string).StartsWith("A");
                }
                else
                {
                    ok = false;
                }
            }
            return ok;
        }

        private bool QueryFrequency()
        {
            bool parsedFreq = false;

            // The queue is not cleared before RX, so the head of the queue is taken as the reply.
            SendCommand("RX");
            Thread.Sleep((int)DELAY.RX_QUERY);

            if (this.messageQueue.Count > 0)	//Message Format: "VFO1 037.7500 MHz\r\n" where VFO1 can be VFO1, VFO2, or VFO3
            {
                var msg = this.messageQueue.Dequeue() as string;
                if (msg.StartsWith("V"))
                {	
                    // Reads eight characters after the five-character VFO prefix in invariant
                    // culture, then divides by 10000. A reply shorter than 13 characters throws
                    // from Substring rather than returning false.
                    if (Double.TryParse(msg.Substring(5, 8), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out this.frequency))
                    {
                        this.frequency /= 10000.0;
                        parsedFreq = true;
                    }
                    else
                    {
                        Logger.Warn("Couldn't Parse Freq from MSG: " + msg);
                        parsedFreq = false;
                    }
                }
                else
                {
                    Logger.Warn("Couldn't Parse Freq from MSG: " + msg);
                    parsedFreq = false;
                }
            }
            else
            {
                Logger.Warn("No message came from RX to parse freq");
                parsedFreq = false;
            }
            return parsedFreq;
        }

        private bool QueryAttenuation()
        {
            bool parsedATT = false;
            SendCommand("AT");
            Thread.Sleep((int)DELAY.RX_QUERY);

            if (this.messageQueue.Count > 0)//Message Format: "ATTN 0\r\n"
            {
                var msg = this.messageQueue.Dequeue() as string;	
                if (msg.StartsWith("A"))
                {
                    // The digit sits at index 5, after the four-letter tag and a space; anything
                    // other than 0 or 1 leaves the cached attenuation unchanged.
                    string ch = msg.Substring(5, 1);

                    switch (ch)	// Extract ATTN value from ch of "ATNN x" where x = 0 or 1
                    {
                        case "0":
                            this.attenuation = false;
                            parsedATT = true;
                            break;

                        case "1":
                            this.attenuation = true;
                            parsedATT = true;
                            break;

                        default:
                            Logger.Warn("Couldn't Parse ATT from MSG: " + msg);
                            parsedATT = false;
                            break;
                    }
                }
                else
                {
                    Logger.Warn("Couldn't Parse ATT from MSG: " + msg);
                    parsedATT = false;
                }
            }
            else
            {
                Logger.Warn("No message came from RX to parse ATT");
                parsedATT = false;
            }
            return parsedATT;
        }

        /// <summary>
        /// Maps the mode and ifbw cached by the last S-string to a receiver mode. Where the
        /// bandwidth does not suit the mode, it sends IFBW (or MODE) commands plus START to bring
        /// the device into line. This runs on every bearing emission, so a mismatched setting is
        /// pushed again until a status read shows it fixed.
        /// </summary>
        private DFHardware.ReceiverModeType ParseModeAndIFBW()
        {
            switch (mode)
            {
                case (int)MODE.AM_Med: //AM_Med
                case (int)MODE.AM_Slow: //AM_Slow
                    if (ifbw != (int)IFBW.kHz15)
                    {
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                        SendCommand("START");
                    }
                    return DFHardware.ReceiverModeType.AM;

                case (int)MODE.CW_Ultra:
                case (int)MODE.CW_Very:
                case (int)MODE.CW_Fast:
                case (int)MODE.CW_Med:
                case (int)MODE.CW_Slow:

                    if (ifbw != (int)IFBW.kHz6)
                    {
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                        SendCommand("START");
                    }
                    return DFHardware.ReceiverModeType.CW;
                
                case (int)MODE.FM_Med:
                case (int)MODE.FM_Slow:
                    // FM is the only family whose bandwidth decides the result; any IFBW other
                    // than 200 kHz or 15 kHz is forced to 15 kHz and reported as FMN.
                    if (ifbw == (int)IFBW.kHz200)//FMW
                        return DFHardware.ReceiverModeType.FMW;
                    else if (ifbw == (int)IFBW.kHz15) //FMN
                        return DFHardware.ReceiverModeType.FMN;
                    else
                    {
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                        SendCommand("START");
                        return DFHardware.ReceiverModeType.FMN;
                    }
                default:
                    // Unknown mode codes reset the unit to AM_Med with 6 kHz IFBW, unlike the AM
                    // case above, which expects 15 kHz.
                    SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                    if (ifbw != (int)IFBW.kHz6)
                        SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                    SendCommand("START");
                    return DFHardware.ReceiverModeType.AM; //am_med by default
            }
        }
        #endregion

        #region Data Parsing

        private double CalculateAzimuth(double x, double y)	//a line is formed from point 0,0 to x,y.	This funtion returns the angle of the line
        {												//and will return 0-360 with north being zero.
            // Without the nudge, y=0 would produce an infinite ratio. With it, x>0 gives close to
            // 90 and x<0 close to 270.
            if (y == 0)		//if y is zero, then the function will return a DivideByZero error when computing Atan
                y = 0.0001;

            double azimuth;

            // Inverted mounting mirrors the bearing by negating x before the arctangent.
            if (this.AntennaOrientation == DFHardware.AntennaOrientationType.Normal)
                azimuth = (Math.Atan(x / y) * 57.29578);	//57.29578 being 180/Pi, degrees per radian
            else
                azimuth = (Math.Atan((-1.0 * x) / y) * 57.29578);	//57.29578 being 180/Pi, degrees per radian

            // Atan only returns -90..90, so a negative y moves the angle into the other
            // half-plane. Examples: (100,100) gives 45; (100,-100) gives -45+180=135; (-100,100)
            // gives -45, wrapped to 315.
            if (y < 0)	//Atan(x/y) only results in Quadrants 1 and 4 without this test below.
                azimuth = azimuth + 180.0;

            if (azimuth >= 360)
                azimuth = azimuth - 360;
            else if (azimuth < 0)
                azimuth = azimuth + 360;

            return azimuth;
        }

        /// <summary>
        /// Runs on each intTimer tick (a thread-pool thread) and also from StopCollectingBearings
        /// on the caller's thread. It drains every queued B-string, pushes each per-line bearing
        /// into the shared Averaging window, then builds one averaged DFData from the batch.
        /// </summary>
        private void ParseStringType_B()
        {
            this.xxxx.Clear();
            this.yyyy.Clear();
            this.xNorm.Clear();
            this.yNorm.Clear();
            this.sMeter.Clear();

            while (this.bStringQueue.Count > 0)		// B-Strings: collect them all
            {							// format is: \r\nB%04d%04d %c%02dmVоQ\r\n
                string msg = this.bStringQueue.Dequeue() as string;	// where:  Bxxxx, Byyyy, [SM]zz, optional Q

                if (msg == null)
                    continue;

                // ReadLine has already removed the CRLF, so a valid B-string is exactly 16
                // characters: the tag, two four-digit axes, a meter letter at index 9 and two
                // strength digits.
                if (msg.Length != 16)	//  Throw out messages that do not match the length of a B-String
                    continue;

                int x = 0, y = 0, mvStrength = 0;
                try
                {
                    if (!Int32.TryParse(msg.Substring(1, 4), out x))// Extract x value from msg
                        throw new Exception("B String XXXX Parse: ");
                    if (!Int32.TryParse(msg.Substring(5, 4), out y))// Extract y value from msg
                        throw new Exception("B String YYYY Parse: ");
                    if (!Int32.TryParse(msg.Substring(10, 2), out mvStrength))// Extract strength value from msg
                        throw new Exception("B String mVoltage Parse: ");
                }
                catch (Exception)
                {
                    continue;   // don't queue these values if we can't parse
                }

                this.xxxx.Add(x);
                this.yyyy.Add(y);
                // An "S" at index 9 files the reading as signal strength for this batch; any other
                // letter goes to tMeter for the FT correction.
                if (msg.Substring(9, 1).StartsWith("S"))
                    this.sMeter.Add(mvStrength);
                else
                    this.tMeter.Add(mvStrength);

                // Raw axes are centred on 2048, so 2048/2048 is the origin and a line of 2148/2148
                // gives a 45 degree bearing.
                double az = this.CalculateAzimuth(x - 2048, y - 2048);
                this.xNorm.Add(Math.Cos(az / 57.29578));
                this.yNorm.Add(Math.Sin(az / 57.29578));

                // Accumulate bearing values
                Averaging.Bearing.Push(az);
                // Averaging is static, so these running figures are shared by every instance and
                // cover the last 667 pushed bearings, not just this batch.
                Averaging.BearingSTD = Averaging.Bearing.StandardDeviation;
                Averaging.BearingAVG = Averaging.Bearing.Mean;
            }

            #region if not connected, exit processing
            // A batch containing only non-S meter lines still updates Averaging and tMeter but
            // emits no DFData.
            if (!this.Connected || 
                this.xxxx.Count == 0 || this.yyyy.Count == 0 || this.sMeter.Count == 0)
                return;
            #endregion

            #region Calculate Metrics to pass on to DFData struct

            // first convert to 1m with attenuation and other removed
            int _xxxx = (int)this.xxxx.Average();
            // The bearing is taken from the averaged axes, not from the per-line azimuths, so
            // opposite readings partly cancel instead of averaging angles.
            int _yyyy = (int)this.yyyy.Average();
            int strength = (int)this.sMeter.Average();

            double dx = _xxxx - 2048;
            double dy = _yyyy - 2048;

            double result = CalculateAzimuth(dx, dy);
            // Vector length from the centre. For dx=300 and dy=400 it is 500, before normalization
            // to gain 8 and VATN 1.
            double magnitude = Math.Pow((Math.Pow(dx, 2) + Math.Pow(dy, 2)), 0.5);
            double normMag = NormalizeMagnitude(magnitude, gain, vatn, 8, 1);
            // Normalized magnitude 0..700 maps linearly to 0..100 and is clamped, so 350 gives 50
            // and 900 gives 100.
            int finalSignal = (int)Math.Round(Scale(normMag, 0, 700, 0, 100));

            #endregion

            #region Update and Send DFData struct
            this.myDFData.UpdateTime();

            this.myDFData.CenterFreq = this.frequency;
            // Calling this here can send IFBW or MODE commands from the timer thread in the middle
            // of bearing processing.
            this.myDFData.ReceiverMode = ParseModeAndIFBW().ToString();

            this.myDFData.SignalSquelch = 0;
            this.myDFData.IntegrationTime = this.integrationTime.ToString();
            this.myDFData.AntennaOrientation = this.AntennaOrientation.ToString();
            this.myDFData.RelativeBearing = result;
            this.myDFData.Quality = BearingQualityResolver.BuildComplexQuality(finalSignal, finalSignal);
            this.myDFData.SignalLevel = strength;

            if (this.DFReady != null)
                this.DFReady(this, this.myDFData);
            #endregion
        }

        private double Scale(double value, double min, double max, int minScale, int maxScale)
        {
            // Linear map from [min,max] to [minScale,maxScale], clamped to the target range; with
            // max equal to min the division yields a non-finite value.
            double result = (double)minScale + ((value - min) / (max - min)) * (double)(maxScale - minScale);

            if (result < minScale)
                result = (double)minScale;
            else if (result > maxScale)
                result = (double)maxScale;

            return result;
        }
        #endregion

        #region DF Interface Implementation

        /// <summary>
        /// If already connected, it returns true without touching the port. Otherwise it opens the
        /// port and attaches the reader before the handshake, because the handshake depends on
        /// replies arriving in messageQueue. Timers and START follow only after it succeeds.
        /// </summary>
        internal override bool Connect()
        {
            if (!Connected)
            {
                bool connected = OpenPort();
                if (connected)
                {
                    // Register the event handler.
                    port.DataReceived += DataReceived;

                    if (!HardwareHandshake())
                    {
                        FaultEventArgs fea = new FaultEventArgs(FaultConditions.Minor, "Unable RS-232 DF: HardwareHandshake Failed...");
                        if (ErrorOccured != null)
                            this.ErrorOccured(this, fea);

                        ClosePort();
                        return false;
                    }

                    intTimer.Start();
                    tuneTimer.Start();
                    SendCommand("START");

                    connected = true;
                    Connected = true;
                }
                else
                {
                    FaultEventArgs fea = new FaultEventArgs(FaultConditions.Minor, "Unable RS-232 DF: OpenPort Failed...");
                    if (ErrorOccured != null)
                        this.ErrorOccured(this, fea);
                }

                // Covers the open-failure path so a partly opened port is released; the
                // handshake-failure path closes and returns earlier.
                if (!connected)
                    ClosePort();

                return connected;
            }
            return true;
        }

        internal override void Close()
        {
            // Set first so DataReceived stops reading while the unit is being stopped and the
            // buffers are flushed.
            disposing = true;

            // If we are connected then stop the gathering of bearings, remove event handler, and close the port
            // else, just close the port.
            if (this.port != null && this.port.IsOpen)
            {
                // Stopping the bearing timer before STOP keeps a tick from parsing while the port
                // is being torn down.
                intTimer.Stop();
                // tell DF unit to stop gathering and sending data
                SendCommand("STOP");
                Thread.Sleep((int)DELAY.STOP);

                // Remove the event handler, flush input and output queues and close the port.
                port.DataReceived -= DataReceived;
                this.port.DiscardInBuffer();
                this.port.DiscardOutBuffer();
            }

            ClosePort();

            Connected = false;
        }
        #endregion

        #region Misc

        // returns a BOOL indicating if the DF box is doing something sensible
        private bool HardwareHandshake()
        {
            try
            {
                // Up to two rounds of STOP plus MODEL. Between rounds GORMT is sent with a 10 s
                // wait, so a failed match can take well over 10 s.
                bool modelMatched = false;
                // Clear out the buffers twice...
                for (int i = 0; i < 2; i++)
                {
                    // Tell the DF Unit to stop sending data...
                    SendCommand("STOP");
                    Thread.Sleep((int)DELAY.STOP);

                    // Check the correct DF Unit is connected...
                    SendCommand("MODEL");
                    Thread.Sleep((int)DELAY.MODEL);

                    // Parse the Model Number to make sure we should be talking with this unit
                    while (messageQueue.Count > 0)
                    {
                        string msg = messageQueue.Dequeue() as string;
                        // Every queued reply is scanned until one starts with an accepted model
                        // prefix; non-matching replies are discarded.
                        modelMatched = (msg.StartsWith("DFP-1000B") || msg.StartsWith("DFP-1010B"));
                        if (modelMatched)
                            break;
                    }

                    if (modelMatched)
                        break;

                    // Exercise the DF Unit in-case it is hung on the wrong mode...
                    SendCommand("GORMT");
                    Thread.Sleep((int)DELAY.GORMT);
                }

                // Only one "Model No Match..." error was being sent when this unit was connected to something else.
                // If we got here, and modelMatched is still false, return false.
                if (!modelMatched)
                    return false;

                // Start with a fresh queue...
                messageQueue.Clear();

                // Send some basic commands...
                // having a string back suggests no error...
                if (!SendCMDandConfirm("MODE", (int)MODE.AM_Med, true))
                    return false;

                // MODE, IFBW and GAIN must each return OK plus an A-string, whereas VATN needs
                // only OK. The first failure aborts the handshake.
                if (!SendCMDandConfirm("IFBW", (int)IFBW.kHz15, true))
                    return false;

                if (!SendCMDandConfirm("GAIN", 8, true))
                    return false;

                if (!SendCMDandConfirm("VATN", (int)VATN.LO_GAIN, false))
                    return false;

                // Loads the cached settings (gain, vatn, ft and the rest) without restarting
                // B-strings; Connect sends START afterwards.
                if (!QueryStatus(false))
                    return false;
            }
            catch (Exception ex)
            {
                FaultEventArgs fea = new FaultEventArgs(FaultConditions.Minor, "DataReceived: RS-232 DF HS Error: " + ex.Message);
                if (this.ErrorOccured != null)
                    this.ErrorOccured(this, fea);
                return false;
            }
            return true;
        }

        public bool OpenPort()
        {
            try
            {
                // break off a worker thread to always close a port before attempting to open
                if (this.port != null && this.port.IsOpen)
                {
                    // Closing runs on a separate thread and a fixed 500 ms sleep stands in for
                    // waiting on it. The new port replaces the field, possibly while that thread
                    // still refers to it.
                    Thread closeThread = new Thread(new ThreadStart(CloseSerialPortCleanly));
                    closeThread.Start();
                    Thread.Sleep(500);
                }

                disposing = false;
                // 19200 baud, 8 data bits, no parity, one stop bit, no flow control.
                port = new SerialPort(Address, 19200, Parity.None, 8, StopBits.One);
                port.Handshake = Handshake.None;
                port.DtrEnable = true;
                port.RtsEnable = true;
                // WriteLine appends CRLF to each command and ReadLine splits replies on CRLF. A
                // partial line can block ReadLine for up to the 6 s read timeout.
                port.NewLine = "\r\n";
                port.ReadTimeout = 6000;
                port.WriteTimeout = 6000;
                port.Open();
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs fea = new FaultEventArgs(FaultConditions.Major, "RS-232 DF OpenPort Error: " + ex.Message);
                if (this.ErrorOccured != null)
                    this.ErrorOccured(this, fea);
                return false;
            }
        }

        public bool ClosePort()
        {
            try
            {
                // break off a worker thread to close the port cleanly
                if (this.port != null && this.port.IsOpen)
                {
                    // Returns true when no port is open. A close failure inside the worker is
                    // swallowed there, so only a failure to start the thread reaches the Critical
                    // fault.
                    Thread closeThread = new Thread(new ThreadStart(CloseSerialPortCleanly));
                    closeThread.Start();
                    Thread.Sleep(1000);
                }

                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs fea = new FaultEventArgs(FaultConditions.Critical, "RS-232 DF ClosePort Error: " + ex.Message);
                if (this.ErrorOccured != null)
                    this.ErrorOccured(this, fea);
                return false;
            }
        }

        private void CloseSerialPortCleanly()
        {
            try
            {
                // disposing is set before the handler is removed so an in-flight DataReceived call
                // stops reading; the field is then nulled so SendCommand becomes a no-op.
                disposing = true;
                if (this.port != null && this.port.IsOpen)
                {
                    port.DataReceived -= DataReceived;
                    this.port.DiscardInBuffer();
                    this.port.DiscardOutBuffer();
                    this.port.Close();
                    this.port.Dispose();
                    this.port = null;
                }
            }
            catch { }
        }
        
        private bool SendCommand(string message)
        {
            if (this.port == null)
                return false;

            bool success;
            if (this.port.IsOpen)
            {
                try
                {
                    // Every command costs at least 130 ms on top of any caller delay; write errors
                    // are reported only as a false return.
                    this.port.WriteLine(message);
                    Thread.Sleep(130);
                    success = true;
                }
                catch { success = false; }
            }
            else
            {
                return false; // fail... port is not open
            }

            return success;
        }
        
        // callback for when a character arrives on the rs-232 stream...
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the serial port's event thread. It loops while bytes remain, so several
            // lines arriving together are queued in one call.
            if (this.port != null && this.port.IsOpen && !disposing)
            {
                try
                {
                    while (this.port.BytesToRead != 0)
                    {
                        string message = this.port.ReadLine();	//	Read a line of text from the stream.  line(s) end with a \r\n

                        // Lines starting with "B" go to the bearing queue. A, O, S and V lines and
                        // model strings go to the reply queue, and any other line is dropped.
                        if (message.StartsWith("B"))		//	Queue for processing B-String
                            this.bStringQueue.Enqueue(message);
                        else if (message.StartsWith("A") ||		//  Queue for C-String processing
                            message.StartsWith("O") ||
                            message.StartsWith("S") ||
                            message.StartsWith("V") ||
                            (message.Length > 3 && message.StartsWith("DFP")))
                            this.messageQueue.Enqueue(message);

                    }
                }
                catch (Exception ex)
                {
                    FaultEventArgs fea = new FaultEventArgs(FaultConditions.Minor, "RS-232 DF DR Error: " + ex.Message);
                    if (this.ErrorOccured != null)
                        this.ErrorOccured(this, fea);
                    Logger.Error("Data RX", ex);
                }
            }
        }
        #endregion

        #region ParseStringType_S - Builds status information from S-String

        /// <summary>
        /// The S-string is read at fixed columns: two-digit fields every eight characters from 7 to
        /// 71, then four-digit FT at 93 and VATN at 103. A reply shorter than 105 characters
        /// throws. A failed TryParse stores 0 in that field, yet the method still returns true once
        /// the prefix matches.
        /// </summary>
        private bool ParseStringType_S(string msg)
        {
            if (!msg.StartsWith("S")) return false;

            // parse the S-String for the current settings...
            if (!Int32.TryParse(msg.Substring(7, 2), out this.mode)) 
                Logger.Info("S_Parse MODE Fail, MSG=" + msg.Substring(7, 2));
            if (!Int32.TryParse(msg.Substring(15, 2), out this.ifbw))
                Logger.Info("S_Parse IFBW Fail, MSG=" + msg.Substring(15, 2));
            if (!Int32.TryParse(msg.Substring(23, 2), out this.band))
                Logger.Info("S_Parse BAND Fail, MSG=" + msg.Substring(23, 2));
            if (!Int32.TryParse(msg.Substring(31, 2), out this.gain))
                Logger.Info("S_Parse GAIN Fail, MSG=" + msg.Substring(31, 2));
            if (!Int32.TryParse(msg.Substring(39, 2), out this.thld))
                Logger.Info("S_Parse THLD Fail, MSG=" + msg.Substring(39, 2));
            if (!Int32.TryParse(msg.Substring(47, 2), out this.mute))
                Logger.Info("S_Parse MUTE Fail, MSG=" + msg.Substring(47, 2));
            if (!Int32.TryParse(msg.Substring(55, 2), out this.doff))
                Logger.Info("S_Parse DOFF Fail, MSG=" + msg.Substring(55, 2));
            if (!Int32.TryParse(msg.Substring(63, 2), out this.tone))
                Logger.Info("S_Parse TONE Fail, MSG=" + msg.Substring(63, 2));
            if (!Int32.TryParse(msg.Substring(71, 2), out this.bint))
                Logger.Info("S_Parse BINT Fail, MSG=" + msg.Substring(71, 2));
            if (!Int32.TryParse(msg.Substring(93, 4), out this.ft))
                Logger.Info("S_Parse FT Fail, MSG=" + msg.Substring(93, 2));
            if (!Int32.TryParse(msg.Substring(103, 2), out this.vatn))
                Logger.Info("S_Parse VATN Fail, MSG=" + msg.Substring(103, 2));
            return true;
        }
        #endregion

        #region Types

        public struct Averaging
        {
            /// <summary>
            /// A window of the last 667 bearings, static and shared across instances; BearingSTD
            /// and BearingAVG are refreshed after every push.
            /// </summary>
            public static MovingStatistics Bearing = new MovingStatistics(667);
            public static double BearingSTD = 0.0;
            public static double BearingAVG = 0.0;
        }

        private enum BINT : int
        {
            ms35 = 0,
            ms50 = 1,
            ms80 = 2,
            ms100 = 3,
            ms160 = 4,
            ms200 = 5,
            ms275 = 6,
            ms400 = 7,
        }

        /// <summary>
        /// Waits in milliseconds. Members are looked up by command name via Enum.Parse in
        /// SendCMDandConfirm, so renaming one breaks the matching command.
        /// </summary>
        private enum DELAY : int
        {
            GORMT = 10000,
            BAND = 300,
            DOFF = 300,
            GAIN = 300,
            MODE = 300,
            MUTE = 100,
            START = 200,
            STOP = 100,
            TONE = 100,
            BINT = 100,
            FT = 100,
            IFBW = 300,
            MODEL = 200,
            SQUIRT = 400,
            STATUS = 400,
            THLD = 100,
            VATN = 200,
            PASSTHRU_ON = 100,
            PASSTHRU_OFF = 100,
            RX_QUERY = 150,
            RF_SET = 150,
            OK_TO_ASTRING = 100,
        }

        private enum DOFF : int
        {
            ON = 0,
            OFF = 1,
        }

        /// <summary>
        /// Numeric codes sent with IFBW= and compared against the parsed ifbw.
        /// </summary>
        private enum IFBW : int
        {
            kHz6 = 0,
            kHz15 = 1,
            kHz30 = 2,
            kHz200 = 3,
        }

        /// <summary>
        /// Numeric codes sent with MODE= and compared in ParseModeAndIFBW; codes outside the AM, CW
        /// and FM groups there fall to the default reset.
        /// </summary>
        private enum MODE : int
        {
            SSB_Med = 0,
            SSB_Slow = 1,
            CW_Ultra = 2,
            CW_Very = 3,
            CW_Fast = 4,
            S2 = 5,
            S1 = 6,
            CW_Med = 7,
            CW_Slow = 8,
            AM_Med = 9,
            AM_Slow = 10,
            FM_Med = 11,
            FM_Slow = 12,
            S3 = 13,
            S4 = 14,
        }

        private enum MUTE : int
        {
            enableAudio = 0,
            disableAudio = 1,
        }

        private enum RXATT : int
        {
            OFF = 0,
            ON = 1,
        }

        private enum THLD : int
        {
            disable = 0,
            enable = 1,
        }

        private enum TONE : int
        {
            low_axis = 0,
            med_axis = 1,
            high_axis = 2,
            super_high_axis = 3,
        }

        /// <summary>
        /// Only these two values pass the VATNValue setter and NormalizeMagnitude's range check.
        /// </summary>
        private enum VATN : int
        {
            HI_GAIN = 0,
            LO_GAIN = 1,
        }
        #endregion
    }
}
