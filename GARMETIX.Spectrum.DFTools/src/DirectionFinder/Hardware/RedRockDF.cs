/*
 * Adapts a networked direction-finding receiver to the DFHardware base class. Property setters
 * turn settings into text commands or RedRockInterface properties. Getters either read back from
 * RedRockInterface, or send a "?" query and wait on an AutoResetEvent that
 * RedRockInterface_QueryResponseReceived sets once it has parsed the reply into a cached field.
 * Connect hooks the interface events through setupInterface, which also pushes a default mode,
 * integration time and DFT counts; Close unhooks them. DF lines pass through
 * RedRockInterface_DFMessageReceived into ParseDFMessage, which buffers bearing vectors until the
 * clear-to-send flag is raised, then averages them into one DFData and raises DFReady.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using GARMETIX.Spectrum.DFTools.AllInOne.RedRock;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.GPS;
using log4net;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    public class RedRockDF : DFHardware
    {
        /// <summary>
        /// Paired point by point with squelchRangeLin, so a 0–100 squelch maps to dB through
        /// lagrange in the SignalSquelch setter; for example 20 gives -100 and 100 gives 0.
        /// </summary>
        private static readonly double[] squelchRangedB = { -150, -125, -100, -75, -50, -25, 0 };
        private static readonly double[] squelchRangeLin = { 0, 10, 20, 40, 60, 80, 100 };
        /// <summary>
        /// _NumDST and _NumLOB are only sent as the two counts in the DFT command built by
        /// setupInterface.
        /// </summary>
        private readonly int _NumDST = 2;
        private readonly int _NumLOB = 800;
        private readonly AutoResetEvent BandwidthQuery = new AutoResetEvent(false);
        private readonly List<double> DFTraceBuffer = new List<double>();
        private readonly AutoResetEvent FrequencyQuery = new AutoResetEvent(false);
        /// <summary>
        /// Taken with Monitor.TryEnter in RedRockInterface_DFMessageReceived, so a DF line arriving
        /// while another thread holds it is dropped, not queued.
        /// </summary>
        private readonly object ProcessDataLock = new object();
        /// <summary>
        /// Milliseconds a query getter waits for its reply; after a timeout the getter returns
        /// whatever the cached field already held.
        /// </summary>
        private readonly int QUERY_TIMEOUT = 500;
        private string _address;
        private double _altitude;
        private AutoResetEvent AltitudeQuery = new AutoResetEvent(false);
        private double _attenuator;
        private AutoResetEvent AttenuatorQuery = new AutoResetEvent(false);
        private double _Bandwidth;
        /// <summary>
        /// Sine (I) and cosine (J) of each bearing received since the last report; averaging
        /// components avoids the wrap at north, so 350 and 10 average to 0, not 180.
        /// </summary>
        private List<double> BearingIBuffer = new List<double>();
        private List<double> BearingJBuffer = new List<double>();

        /// <summary>
        /// Raised by the interface's ClearToSendEvent and cleared after each report, so it paces
        /// how often DFReady fires.
        /// </summary>
        private bool ClearToSend;
        /// <summary>
        /// One instance is reused, so every DFReady call passes the same object with its fields
        /// overwritten.
        /// </summary>
        private DFData dfData = new DFData();
        private double _frequency;
        private IntegrationTimeType _integrationTime;
        private AutoResetEvent IntegrationTimeQuery = new AutoResetEvent(false);
        private bool _parsingDFMessage;
        private int _qualitySquelch;
        private ReceiverModeType _receiverMode;
        private AutoResetEvent ReceiverModeQuery = new AutoResetEvent(false);
        private int _signalSquelch;
        private AutoResetEvent SignalSquelchQuery = new AutoResetEvent(false);
        private double _signalStrength;
        private AutoResetEvent SignalStrengthQuery = new AutoResetEvent(false);
        /// <summary>
        /// Allowed spans in Hz; the Bandwidth setter snaps to the nearest of these.
        /// </summary>
        private List<double> validFrequencySpanList = new List<double>() { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000};
        private static ILog Logger = LogManager.GetLogger("RedRockDF");

        public RedRockDF()
        {
            // Default address used by Connect unless Address is set first.
            _address = "172.16.10.1";
        }

        public override event EventHandler DFReady;
        public override event ErrorHandler ErrorOccured;

        internal override string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        internal override AntennaOrientationType AntennaOrientation
        {
            get
            {
                // Orientation is fixed at Normal and the setter discards its value.
                return AntennaOrientationType.Normal;
            }
            set
            {
            }
        }

        internal override double Bandwidth
        {
            get
            {
                // Also refreshes the cached _Bandwidth that ParseDFMessage and the DET reply
                // handler read.
                _Bandwidth = RedRockInterface.Bandwidth;
                return _Bandwidth;
            }
            set
            {               
                // Value is in MHz and is snapped in Hz: 0.015 MHz gives 15000, which is equally
                // far from 10000 and 20000; OrderBy is stable, so 10000 (earlier in the list) wins
                // and 0.01 MHz is sent. Anything above 0.2 MHz becomes 200000.
                double desiredBW = value * 1e6;
                double nearestValidBW = validFrequencySpanList.OrderBy(x => Math.Abs(x - desiredBW)).First();                    
                _Bandwidth = nearestValidBW / 1e6;
                RedRockInterface.Bandwidth = _Bandwidth;
            }
        }

        internal override double Frequency
        {
            get
            {
                // Refreshes the cached frequency that ParseDFMessage copies into each report.
                _frequency = RedRockInterface.CenterFrequency;
                return _frequency;
            }
            set
            {              
                _frequency = value;
                RedRockInterface.CenterFrequency = _frequency;
            }
        }

        internal override IntegrationTimeType IntegrationTime
        {
            get
            {
                return _integrationTime;
            }
            set
            {
                _integrationTime = value;
                // Unknown enum values send 200 ms, yet _integrationTime keeps the value given, so
                // the getter and reports show it unchanged.
                switch (_integrationTime)
                {
                    case IntegrationTimeType.MS200:
                        RedRockInterface.DFRefreshInterval = 200;
                        break;
                    case IntegrationTimeType.MS400:
                        RedRockInterface.DFRefreshInterval = 400;
                        break;
                    case IntegrationTimeType.MS600:
                        RedRockInterface.DFRefreshInterval = 600;
                        break;
                    case IntegrationTimeType.MS800:
                        RedRockInterface.DFRefreshInterval = 800;
                        break;
                    case IntegrationTimeType.MS1000:
                        RedRockInterface.DFRefreshInterval = 1000;
                        break;
                    default:
                        RedRockInterface.DFRefreshInterval = 200;
                        break;
                }               
            }
        }

        internal override int QualitySquelch
        {
            get
            {
                // Always reports 0; the setter ignores its value.
                _qualitySquelch = 0;
                return _qualitySquelch;
            }
            set
            {
            }
        }

        internal override ReceiverModeType ReceiverMode
        {
            get
            {
                // Bandwidth is refreshed first because the DET reply handler uses _Bandwidth ==
                // 0.2 to tell FMW from FMN.
                _Bandwidth = RedRockInterface.Bandwidth;
                Thread.Sleep(200); //Sometimes DET query gets spoofed by bandwidth resolution change MinimumBWResolutionEnum.

                string cmd = "DET" + "?\r\n";
                RedRockInterface.Send(cmd, true);

                // Returns the cached mode whether or not the reply arrived in time.
                ReceiverModeQuery.WaitOne(QUERY_TIMEOUT);
                return _receiverMode;
            }
            set
            {
                _receiverMode = value;
                string sMode = string.Empty;
                string sBandwidth = string.Empty;
                // Wide and narrow FM share detector code 2 and differ only in the bandwidth sent;
                // unknown modes fall back to AM.
                switch (value)
                {
                    case ReceiverModeType.FMW:
                        sMode = "2";
                        sBandwidth = "0.200";
                        break;
                    case ReceiverModeType.FMN:
                        sMode = "2";
                        sBandwidth = "0.02";
                        break;
                    case ReceiverModeType.CW:
                        sMode = "3";
                        sBandwidth = "0.005";
                        break;
                    case ReceiverModeType.AM:
                        sMode = "1";
                        sBandwidth = "0.010";
                        break;
                    default:
                        _receiverMode = ReceiverModeType.AM;
                        sMode = "1";
                        sBandwidth = "0.010";
                        break;
                }
                // Invariant culture keeps "0.200" parsing as 0.2 under any locale, which is the
                // exact value the DET reply handler compares against.
                _Bandwidth = Convert.ToDouble(sBandwidth, CultureInfo.InvariantCulture);
                sMode = string.Format("{0} {1}\r\n", "DET", sMode);
                RedRockInterface.Send(sMode, false);
                RedRockInterface.Bandwidth = _Bandwidth;
                Thread.Sleep(100); //Let things settle
            }
        }

        internal override int SignalSquelch
        {
            get
            {
                // The reply handler overwrites _signalSquelch with the device's integer, replacing
                // the 0–100 value the setter stored.
                string cmd = "SQL" + "?\r\n";
                RedRockInterface.Send(cmd, true);
                SignalSquelchQuery.WaitOne(QUERY_TIMEOUT);
                return _signalSquelch;
            }
            set
            {
                this._signalSquelch = value;
                // Cubic-or-higher interpolation through the table nodes: 40 gives exactly -75,
                // values between nodes follow the polynomial, and the cast truncates toward zero.
                int redRockSignalSquelch = (int) lagrange(this._signalSquelch, squelchRangeLin, squelchRangedB);
                string cmd = "SQL" + " " + redRockSignalSquelch + "\r";
                RedRockInterface.Send(cmd, false);
            }
        }


        /// <summary>
        /// Evaluates the Lagrange polynomial through the (xd, yd) points at x, returning yd[i]
        /// directly when x hits a node and skipping factors for duplicate xd values. Unequal
        /// lengths throw, empty arrays give 0, and x outside the node range extrapolates.
        /// </summary>
        public static double lagrange(double x, double[] xd, double[] yd)
        {
            if (xd.Length != yd.Length)
            {
                throw new ArgumentException("Arrays must be of equal length.");
            }

            double rs = 0;
            for (int i = 0, c = xd.Length; i < c; i++)
            {
                if (x - xd[i] == 0.0)
                {
                    return yd[i];
                }

                double num = yd[i];

                for (int j = 0; j < c; j++)
                {
                    if (i != j && xd[i] - xd[j] != 0)
                    {
                        num *= (x - xd[j]) / (xd[i] - xd[j]);
                    }
                }

                rs += num;
            }

            return rs;
        }
        /// <summary>
        /// Maps value into [min, max): Wrap(-30, 360) gives -30 % 360 = -30, then +360 = 330;
        /// Wrap(370, 360) gives 10. When max equals min it returns min.
        /// </summary>
        public static double Wrap(double value, double max, double min = 0)
        {
            value -= min;
            max -= min;

            if (max == 0)
            {
                return min;
            }

            value %= max;
            value += min;

            while (value < min) value += max;

            return value;
        }

        /// <summary>
        /// Handlers are removed before shutdown so no callbacks reach this object afterwards;
        /// Connected becomes false even when the link was already down.
        /// </summary>
        internal override void Close()
        {
            RedRockInterface.Error -= tcp_Error;
            RedRockInterface.QueryResponseReceived -= RedRockInterface_QueryResponseReceived;
            RedRockInterface.DFMessageReceived -= RedRockInterface_DFMessageReceived;
            RedRockInterface.ClearToSendEvent -= RedRockInterface_ClearToSendEvent;
            if (RedRockInterface.Connected)
            {
                RedRockInterface.ShutdownRedrock();
                RedRockInterface.Close();
            }
            Connected = false;
        }

        /// <summary>
        /// Either path ends in setupInterface, so handlers are hooked and defaults pushed each time
        /// Connect succeeds; the result is the interface's own connected state.
        /// </summary>
        internal override bool Connect()
        {
            if (!RedRockInterface.Connected)
            {
                if (RedRockInterface.Connect(_address))
                {
                    setupInterface();
                }
            }
            else
            {
                setupInterface();
            }

            return RedRockInterface.Connected;
        }

        /// <summary>
        /// Sample standard deviation (divides by n - 1); empty input gives 0, and a single value
        /// gives 0/0.
        /// </summary>
        double CalculateStdDev(IEnumerable<double> values)
        {
            double ret = 0;
            if (values.Count() > 0)
            {
                //Compute the Average      
                double avg = values.Average();
                //Perform the Sum of (value-avg)_2_2      
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                //Put it all together      
                ret = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return ret;
        }

        /// <summary>
        /// Drops the first four characters and splits on commas; token 0 is read as the bearing in
        /// degrees and token 1 as the quality figure.
        /// </summary>
        private void ParseDFMessage(string msg)
        {
            // Every exception is swallowed, so a malformed line is dropped; if it fails after
            // buffering its bearing but before reporting, the samples stay buffered and
            // ClearToSend stays set for the next line.
            try
            {                
                //HEAD,QUAL,BRG,SERR,CERR,LAT,LON,SOG,COG,SATS,TCK,MAG_VAR,HT
                string[] tokens = msg.Remove(0,4).Split(',');
                double bearing = Double.Parse(tokens[0], CultureInfo.InvariantCulture);              
                // Wrapped to 0–360 before converting to radians so buffered components are
                // consistent.
                bearing = Wrap(bearing,360) *Math.PI / 180;
                BearingJBuffer.Add(Math.Cos(bearing));
                BearingIBuffer.Add(Math.Sin(bearing));
                

                // Without a subscriber or clear-to-send, bearings keep accumulating for the next
                // report.
                if (DFReady != null && ClearToSend) // waits for rate based on units
                {
                    dfData.UpdateTime();
                    dfData.CenterFreq = this._frequency;
                    dfData.ReceiverMode = _receiverMode.ToString();
                    dfData.SignalSquelch = this._signalSquelch;
                    dfData.IntegrationTime = this._integrationTime.ToString();
                    dfData.AntennaOrientation = AntennaOrientationType.Normal.ToString();

                    // Y_Av averages cosines and X_Av sines, so Atan2 yields 90° minus the bearing
                    // and the next lines undo that: bearing 270 gives Atan2(0, -1) = 180, then 90
                    // - 180 = -90, then +360 = 270.
                    double Y_Av = BearingJBuffer.Average();
                    double X_Av = BearingIBuffer.Average();

                    double BearingRad = Math.Atan2(Y_Av, X_Av);
                    double avgVectorLen = Math.Pow(Math.Pow(Y_Av, 2) + Math.Pow(X_Av, 2), 0.5);
                    double BearingDeg = 90 - (BearingRad * 180 / Math.PI);
                    if (BearingDeg < 0)
                    {
                        BearingDeg += 360;
                    }

                    dfData.RelativeBearing = BearingDeg;


                    double rss = RedRockInterface.SignalStrength;
                    // Maps strength from the interface's noise floor up to -50 onto 0–100,
                    // clamped; with a floor of -110, a reading of -80 gives 50.
                    int signalLevelPercentage = (int) Scale(rss, RedRockInterface.IdealNoiseFloor, -50, 0, 100);
                    dfData.SignalLevel = signalLevelPercentage;                  
                    dfData.SignalLevel = signalLevelPercentage;

                    double quality = Double.Parse(tokens[1], CultureInfo.InvariantCulture);
                    // Min 50 and max 0 invert the scale: 0 gives 100, 25 gives 50, and 50 or more
                    // gives 0.
                    quality = Scale(quality,50,0,0,100);
                    // No measurable signal forces quality to zero regardless of the reported
                    // figure.
                    if (signalLevelPercentage == 0)
                    {
                        quality = 0;
                    }                  
       

                    dfData.Quality = (int) (quality);

                    int satellites = 0;
                    // "*" in token 9 means no count, leaving satellites at 0 so GPS handling is
                    // skipped.
                    if (tokens[9] != "*")
                    {
                        satellites = int.Parse(tokens[9]);
                    }


                    dfData.Bandwidth = _Bandwidth;
                    if (ReportGPS && (satellites > 0))
                    {
                        //HEAD,QUAL,BRG,SERR,CERR,LAT,LON,SOG,COG,SATS,TCK,MAG_VAR,HT
                        double latitude = Double.Parse(tokens[5], CultureInfo.InvariantCulture);
                        double longitude = Double.Parse(tokens[6], CultureInfo.InvariantCulture);
                        // Tokens 5 and 6 are latitude and longitude; declination from the model is
                        // only used in the stationary branch.
                        double magdec = DeclinationModel.Declination(latitude, longitude);

                        // When stationary, magnetic declination for the fix plus token 11 is
                        // passed as the heading in place of the course (token 8).
                        if (GPSInterface.IsMoving)
                        {
                            // While moving, token 8 is passed as heading and token 7 as speed,
                            // with altitude cached from the last GPS query reply.
                            GPSInterface.NewGPSPoint(latitude, longitude, _altitude, Double.Parse(tokens[8], CultureInfo.InvariantCulture), Double.Parse(tokens[7], CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            GPSInterface.NewGPSPoint(latitude, longitude, _altitude, magdec + Double.Parse(tokens[11], CultureInfo.InvariantCulture), Double.Parse(tokens[7], CultureInfo.InvariantCulture));
                        }
                    }

                    // Cleared after each report so the next average covers only bearings received
                    // since.
                    BearingJBuffer.Clear();
                    BearingIBuffer.Clear();

                    // DFReady runs on the thread delivering DF lines while ProcessDataLock is
                    // held, and ClearToSend is reset only after it returns, so the next report
                    // waits for the next clear-to-send event.
                    this.DFReady(this, dfData);
                    ClearToSend = false;
                }
            }
            catch (NullReferenceException ex)
            {

            }
            catch (ObjectDisposedException ex)
            {

            }
            catch (Exception ex)
            {

            }
        }

        private void RedRockInterface_ClearToSendEvent()
        {
            ClearToSend = true; 
        }

        private void RedRockInterface_DFMessageReceived(string data)
        {
            // Monitor is re-entrant, so TryEnter succeeds for the same thread; the flag check
            // below then catches a DF line delivered back into this method during processing, such
            // as from inside a DFReady handler.
            if (Monitor.TryEnter(ProcessDataLock))
            {
                try
                {
                    if (!_parsingDFMessage)
                    {
                        _parsingDFMessage = true;
                        ParseDFMessage(data);
                        _parsingDFMessage = false;
                    }
                    else
                    {
                        Logger.Warn("ParseDFMessage() was blocked due to poor system performance.");
                    }
                }
                finally
                {
                    Monitor.Exit(ProcessDataLock);
                }               
            }
        }

        private void RedRockInterface_QueryResponseReceived(string msg)
        {
            // The first three characters pick the reply type; a reply shorter than three
            // characters makes Substring throw.
            string cmd = msg.Substring(0, 3);
            switch (cmd)
            {
                case "DET":
                    // Removes the command name and its separator, then parses the rest as the
                    // detector code.
                    msg = msg.Remove(0, "DET".Length + 1); //DET 2, 0.2
                    int index = Convert.ToInt16(msg);
                    switch (index)
                    {
                        case 1:
                            _receiverMode = ReceiverModeType.AM;
                            break;
                        case 2:
                            // Detector 2 is FM; the exact 0.2 bandwidth cached by the mode setter
                            // or getter selects wide, anything else narrow.
                            if(_Bandwidth == 0.2)
                            {
                                _receiverMode = ReceiverModeType.FMW;
                            }
                            else
                            {
                                _receiverMode = ReceiverModeType.FMN;
                            }                            
                            break;
                        case 3:
                            _receiverMode = ReceiverModeType.CW;
                            break;
                        // Unknown codes leave the mode unchanged but still release the waiting
                        // getter.
                        default:
                            break;
                    }
                    ReceiverModeQuery.Set();
                    break;
                case "SQL":
                    msg = msg.Remove(0, "SQL".Length + 1);
                    this._signalSquelch = Convert.ToInt16(msg);
                    SignalSquelchQuery.Set();
                    break;
                case "SGS":
                    msg = msg.Remove(0, "SGS".Length + 1);
                    double rss = Convert.ToDouble(msg, CultureInfo.InvariantCulture);
                    if (rss != _signalStrength)
                    {
                        _signalStrength = rss;
                    }
                    SignalStrengthQuery.Set();
                    break;
                case "ATR":
                    msg = msg.Remove(0, "ATR".Length + 1);
                    double att = Convert.ToDouble(msg, CultureInfo.InvariantCulture);
                    this._attenuator = att;
                    AttenuatorQuery.Set();
                    break;
                case "GPS":
                    // Removes four characters, the same length as "GPS "; token 4 is cached as the
                    // altitude passed to NewGPSPoint in ParseDFMessage.
                    msg = msg.Remove(0, "ATR".Length + 1);
                    var tokens = msg.Split(',');
                    this._altitude = Convert.ToDouble(tokens[4], CultureInfo.InvariantCulture);
                    AltitudeQuery.Set();
                    break;                
                case "DFT":
                    // The DFT reply is not parsed; it only signals that the command was answered.
                    IntegrationTimeQuery.Set();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keeps cached fields in step with changes the interface reports; both bandwidth and span
        /// updates land in _Bandwidth.
        /// </summary>
        private void RedRockInterface_SettingChangedEvent(SettingChangedEventArgs e)
        {

            if (e.property == AllInOne.RedRock.Properties.CenterFrequency)
            {
                _frequency = e.value;
            }
            if (e.property == AllInOne.RedRock.Properties.Bandwidth)
            {
                _Bandwidth = e.value;
            }
            if (e.property == AllInOne.RedRock.Properties.SpanFrequency)
            {
                _Bandwidth = e.value;
            }
        }

        /// <summary>
        /// Linear map from [min, max] onto [minScale, maxScale], clamped; min may exceed max to
        /// invert the direction. Equal min and max divide by zero, and a resulting NaN passes both
        /// clamps unchanged.
        /// </summary>
        private double Scale(double value, double min, double max, int minScale, int maxScale)
        {
            double scaled = minScale + ((double)(value - min) / (max - min)) * ((maxScale - minScale));
            if (scaled < minScale)
            {
                scaled = minScale;
            }
            else if (scaled > maxScale)
            {
                scaled = maxScale;
            }
            return scaled;

        }

        /// <summary>
        /// Connected is set before handlers are hooked; the ReceiverMode and IntegrationTime
        /// setters then push FMW at 0.2 MHz and 200 ms, and the final command reads "DFT 2; $DFT
        /// 800".
        /// </summary>
        private void setupInterface()
        {
            Connected = true;
            RedRockInterface.QueryResponseReceived += RedRockInterface_QueryResponseReceived;
            RedRockInterface.DFMessageReceived += RedRockInterface_DFMessageReceived;
            RedRockInterface.SettingChangedEvent += RedRockInterface_SettingChangedEvent;
            RedRockInterface.Error += tcp_Error;
            RedRockInterface.ClearToSendEvent += RedRockInterface_ClearToSendEvent;
            ReceiverMode = ReceiverModeType.FMW;
            IntegrationTime = IntegrationTimeType.MS200;
            string cmd = string.Format("{0} {1}; {2} {3}\r\n", "DFT", _NumDST, "$DFT", _NumLOB);
            RedRockInterface.Send(cmd, false); //Set the number of DFT values 
        }

        /// <summary>
        /// Unsubscribes itself, so only the first error after each setupInterface is reported, as a
        /// minor fault carrying the property name.
        /// </summary>
        private void tcp_Error(object sender, PropertyChangedEventArgs e)
        {
            RedRockInterface.Error -= tcp_Error;
            if(ErrorOccured != null)
            {
                ErrorOccured(this, new FaultEventArgs(FaultConditions.Minor, e.PropertyName));
            }
        }
    }
}
