/*
 * Drives a direction-finder unit over an asynchronous TCP client with short
 * carriage-return-terminated text commands. Property setters cache the new value and send a
 * command. Most getters first refresh the cache from the unit: by query (CompleteDFStatus,
 * GetDialSettings, or a dedicated "?" query), and they fall back to the cached value when the
 * reply is missing or unparsable. Connect wires the client's Ready and Error events and pushes
 * initial settings. tcp_Ready then turns each incoming sentence into the single shared DFData
 * object and raises DFReady. Cached settings that the sentence does not carry, such as squelch,
 * integration time and orientation, are copied into it.
 */
using System;
using System.ComponentModel;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    public class CDF9200 : DFHardware
    {
        private DFHardware.AntennaOrientationType _antennaOrientation ;
        private int _channelInUse ;
        private double _frequency ;
        private DFHardware.IntegrationTimeType _integrationTime ;
        private string _ip ;
        private bool _knobLockOut ;
        private int _qualitySquelch ;
        private DFHardware.ReceiverModeType _receiverMode ;
        private int _signalSquelch ;
        private bool _testBedUpdates ;
        /// <summary>
        /// Shared by every command and query; its Ready and Error events are subscribed in Connect
        /// and removed in Close or on the first error.
        /// </summary>
        private AsynchronousTcpClient tcp ;
        /// <summary>
        /// One instance reused for every sentence, so DFReady listeners always receive the same
        /// object with its fields overwritten.
        /// </summary>
        private DFData dfData = new DFData();

        public CDF9200()
        {
            this._ip = "192.168.0.0";
            // The "TB " header is handed to the client at construction, before any Connect.
            this.tcp = new AsynchronousTcpClient {ContinousSentenceHeader = "TB "};
        }

        public override event DFHardware.EventHandler DFReady;

        public override event DFHardware.ErrorHandler ErrorOccured;

        internal override string Address
        {
            get { return this._ip; }
            set { this._ip = value; }
        }

        internal override DFHardware.AntennaOrientationType AntennaOrientation
        {
            get
            {
                // Refreshes both integration time and orientation from one status query; on no
                // usable reply the last cached value is returned.
                this.CompleteDFStatus();
                return this._antennaOrientation;
            }
            set
            {
                var command = string.Empty;
                switch (value)
                {
                    case AntennaOrientationType.Normal:
                        command = "L0\r";
                        break;
                    case AntennaOrientationType.Inverted:
                        command = "L1\r";
                        break;
                    // Any other value (e.g. Error) is stored and sent as Normal, so the cache
                    // never holds a value the unit was not told.
                    default:
                        value = AntennaOrientationType.Normal;
                        command = "L0\r";
                        break;
                }
                this._antennaOrientation = value;
                // The send result is ignored, so the field keeps the new value even when the send
                // fails.
                this.Command(command);
            }
        }

        internal override double Frequency
        {
            get
            {
                this.GetDialSettings();
                return this._frequency;
            }
            set
            {
                this._frequency = value;
                // Invariant culture keeps a dot decimal separator, e.g. 145.5 is sent as "145.5\r"
                // whatever the machine locale.
                var command = this._frequency.ToString(CultureInfo.InvariantCulture) + "\r";
                this.Command(command);
            }
        }

        internal override DFHardware.IntegrationTimeType IntegrationTime
        {
            get
            {
                this.CompleteDFStatus();
                return this._integrationTime;
            }
            set
            {
                int command;
                switch (value)
                {
                    case IntegrationTimeType.MS200:
                        command = 0; // Actual: 200 mSec
                        break;
                    case IntegrationTimeType.MS400:
                        command = 1; // Actual: 400 mSec
                        break;
                    case IntegrationTimeType.MS600:
                        command = 2; // Actual: 600 mSec
                        break;
                    case IntegrationTimeType.MS800:
                        command = 3; // Actual: 800 mSec
                        break;
                    case IntegrationTimeType.MS1000:
                        command = 4; // Actual: 1000 mSec
                        break;
                    default:
                        // Unlisted values are coerced to MS200 and sent as "I0".
                        value = IntegrationTimeType.MS200;
                        command = 0; // Actual: 200 mSec
                        break;
                }
                this._integrationTime = value;
                var sqmd = string.Format("I{0}\r", command);
                // Sent through Query rather than Command, expecting a reply starting with "PINT ";
                // the reply itself is discarded.
                this.Query(sqmd, "PINT ");
            }
        }


        internal override int QualitySquelch
        {
            get
            {

                // Query returns an empty string on failure, and "".Split() gives a single element,
                // so the Length check keeps the cached value.
                var answer = this.Query("SQB?\r", "SQB ").Split();
                int quality;
                if (answer.Length >= 2)
                {
                    // A reply like "SQB 5" splits to ["SQB","5"] and updates the cache to 5; a
                    // non-numeric second field leaves it unchanged.
                    if (int.TryParse(answer[1], out quality))
                    {
                        this._qualitySquelch = quality;
                    }
                }
                return this._qualitySquelch;
            }
            set
            {
                this._qualitySquelch = value;
                var sqmd = string.Format("SQB {0}\r", this._qualitySquelch);
                this.Command(sqmd);
            }
        }

        internal override DFHardware.ReceiverModeType ReceiverMode
        {
            get
            {
                this.GetDialSettings();
                return this._receiverMode;
            }
            set
            {
                var command = string.Empty;
                switch (value)
                {
                    case ReceiverModeType.FMN:
                        command = "N\r";
                        break;
                    case ReceiverModeType.FMW:
                        command = "W\r";
                        break;
                    case ReceiverModeType.CW:
                        command = "C\r";
                        break;
                    case ReceiverModeType.AM:
                        command = "A\r";
                        break;
                    default:
                        // Unlisted modes fall back to AM and send "A\r".
                        value = ReceiverModeType.AM;
                        command = "A\r";
                        break;
                }
                this._receiverMode = value;
                this.Command(command);
            }
        }

        internal override int SignalSquelch
        {
            get
            {
                var answer = this.Query("SQ?\r", "SQ ").Split();
                int squelch;
                if (answer.Length >= 2)
                {
                    if (int.TryParse(answer[1], out squelch))
                    {
                        this._signalSquelch = squelch;
                    }
                }
                return this._signalSquelch;
            }
            set
            {
                this._signalSquelch = value;
                var sqmd = string.Format("SQ {0}\r", this._signalSquelch);
                this.Command(sqmd);
            }
        }

        private int ChannelInUse
        {
            get
            {
                // Same reply handling as the squelch getters: "CH 3" yields 3, anything shorter or
                // non-numeric returns the cached channel.
                var answer = this.Query("CH?\r", "CH ").Split();
                int channel;
                if (answer.Length >= 2)
                {
                    if (int.TryParse(answer[1], out channel))
                    {
                        this._channelInUse = channel;
                    }
                }
                return this._channelInUse;
            }
            set
            {
                this._channelInUse = value;
                // No space between CH and the number, unlike the SQ/SQB commands; -1 from Connect
                // becomes "CH-1\r".
                var command = string.Format("CH{0}\r", this._channelInUse);
                this.Command(command);
            }
        }

        private bool KnobLockOut
        {
            get { return this._knobLockOut; }
            set
            {
                this._knobLockOut = value;
                string command;
                if (this._knobLockOut)
                {
                    command = "LK 1\r";
                }
                else
                {
                    command = "LK 0\r";
                }
                this.Command(command);
            }
        }

        private bool TestBedUpdates
        {
            get { return this._testBedUpdates; }
            set
            {
                this._testBedUpdates = value;
                string command;
                if (this._testBedUpdates)
                {
                    command = "UT 1\r";
                }
                else
                {
                    command = "UT 0\r";
                }
                this.Command(command);
            }
        }

        internal override void Close()
        {
            // Handlers are removed before closing so no Ready or Error events reach this object
            // after Close.
            this.tcp.Ready -= this.tcp_Ready;
            this.tcp.Error -= this.tcp_Error;
            this.tcp.Close();
            this.Connected = false;
        }

        internal override bool Connect()
        {
            // Subscribed before connecting so sentences arriving right after the link opens are
            // handled.
            this.tcp.Ready += this.tcp_Ready;
            this.tcp.Error += this.tcp_Error;

            var connected = this.tcp.Connect(this._ip, 3000);
            if (connected)
            {
                // Initial settings are pushed only on a successful connect, and each goes out as a
                // separate command whose result is not checked.
                this.SignalSquelch = 1;
                this.QualitySquelch = 0;
                this.ChannelInUse = -1;
                // Goes through the property setters, so the cached fields match what was sent.
                this.KnobLockOut = true;
                this.TestBedUpdates = true;
            }
            this.Connected = connected;
            return connected;
        }


        private bool Command(string message)
        {
            try
            {
                return this.tcp.Send(message);
            }
            catch
            {
                return false;
            }
        }

        private void CompleteDFStatus()
        {
            // A reply such as "A I2 L1" splits on whitespace into ["A","I2","L1"], giving MS600
            // and Inverted; fewer than three fields leaves both caches unchanged.
            var answer = this.Query("?\r", "A").Split();
            if (answer.Length < 3)
            {
                return;
            }
            switch (answer[1])
            {
                case "I0":
                    this._integrationTime = IntegrationTimeType.MS200;
                    break;
                case "I1":
                    this._integrationTime = IntegrationTimeType.MS400;
                    break;
                case "I2":
                    this._integrationTime = IntegrationTimeType.MS600;
                    break;
                case "I3":
                    this._integrationTime = IntegrationTimeType.MS800;
                    break;
                case "I4":
                    this._integrationTime = IntegrationTimeType.MS1000;
                    break;
                default:
                    // An unrecognised token stores the Error value rather than keeping the
                    // previous setting.
                    this._integrationTime = IntegrationTimeType.Error;
                    break;
            }
            switch (answer[2])
            {
                case "L0":
                    this._antennaOrientation = AntennaOrientationType.Normal;
                    break;
                case "L1":
                    this._antennaOrientation = AntennaOrientationType.Inverted;
                    break;
                default:
                    this._antennaOrientation = AntennaOrientationType.Error;
                    break;
            }
        }

        private void GetDialSettings()
        {
            // Splits on colon, comma and space, so a reply like "D:145.5,N" becomes
            // ["D","145.5","N"]: frequency 145.5, mode FMN.
            var answer = this.Query("D?\r", "D:").Split(new[] {':', ',', ' '});
            if (answer.Length < 3)
            {
                return;
            }
            double frequency;
            // An unparsable frequency keeps the cached one, but the mode switch below still runs
            // and can set Error.
            if (double.TryParse(answer[1], NumberStyles.Float, CultureInfo.InvariantCulture, out frequency))
            {
                this._frequency = frequency;
            }
            switch (answer[2])
            {
                case "N":
                    this._receiverMode = ReceiverModeType.FMN;
                    break;
                case "W":
                    this._receiverMode = ReceiverModeType.FMW;
                    break;
                case "C":
                    this._receiverMode = ReceiverModeType.CW;
                    break;
                case "A":
                    this._receiverMode = ReceiverModeType.AM;
                    break;
                default:
                    this._receiverMode = ReceiverModeType.Error;
                    break;
            }
        }

        private string Query(string message, string responseExpected)
        {

            try
            {
                return this.tcp.Query(message, responseExpected);
            }
            catch
            {
                // Failure yields an empty string, which every caller treats as "no reply" through
                // its field-count check.
                return string.Empty;
            }
        }

        private void tcp_Error(object sender, PropertyChangedEventArgs e)
        {
            // After an error both handlers are detached, so no further sentences are processed
            // until Connect subscribes again.
            this.tcp.Ready -= this.tcp_Ready;
            this.tcp.Error -= this.tcp_Error;
            if (this.ErrorOccured != null)
            {
                // The client's message travels in PropertyName and is reported as a minor fault.
                this.ErrorOccured(this, new FaultEventArgs(FaultConditions.Minor, e.PropertyName));
            }
        }

        private void tcp_Ready(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The sentence arrives in PropertyName and is read by whitespace-separated
                // position: 1 bearing, 4 quality, 7 centre frequency, 10 signal level, 11 mode
                // letter, 12 to 15 position data.
                var inputs = e.PropertyName.Split();
                // Stamped before parsing, so the shared object's time changes even when the
                // sentence later fails to parse.
                this.dfData.UpdateTime();
                // Dividing by 1,000,000 turns a field of 145500000 into 145.5, and that value also
                // replaces the cached frequency.
                this.dfData.CenterFreq = double.Parse(inputs[7], CultureInfo.InvariantCulture)/1000000.0; //megahertz
                this._frequency = this.dfData.CenterFreq;
                switch (inputs[11])
                {
                    case "N":
                        this.dfData.ReceiverMode = "FMN";
                        break;
                    case "W":
                        this.dfData.ReceiverMode = "FMW";
                        break;
                    case "C":
                        this.dfData.ReceiverMode = "CW";
                        break;
                    case "A":
                        this.dfData.ReceiverMode = "AM";
                        break;
                    default:
                        this.dfData.ReceiverMode = "AM";
                        break;
                }
                // The mode string is mirrored back into the cached enum so the ReceiverMode
                // property stays in step with streamed data.
                Enum.TryParse(dfData.ReceiverMode, out this._receiverMode);
                // Squelch, integration time and orientation are not in the sentence; they come
                // from the last cached values.
                this.dfData.SignalSquelch = this._signalSquelch;
                this.dfData.IntegrationTime = this._integrationTime.ToString();
                this.dfData.AntennaOrientation = this._antennaOrientation.ToString();
                this.dfData.RelativeBearing = double.Parse(inputs[1], CultureInfo.InvariantCulture);
                this.dfData.Quality = int.Parse(inputs[4]);
                this.dfData.SignalLevel = int.Parse(inputs[10]);
                if (this.ReportGPS)
                {
                    var latitude = double.Parse(inputs[12], CultureInfo.InvariantCulture);
                    var longitude = double.Parse(inputs[13], CultureInfo.InvariantCulture);
                    // Declination is computed from the parsed latitude and longitude and added to
                    // field 15 before it is passed on.
                    double declination = DeclinationModel.Declination(latitude, longitude);
                    GPS.GPSInterface.NewGPSPoint(latitude, longitude,
                                                      double.Parse(inputs[14], CultureInfo.InvariantCulture),
                                                      declination + double.Parse(inputs[15], CultureInfo.InvariantCulture));
                }
                // delegate to the hardware interface class for final processing
                if (this.DFReady != null)
                {
                    // Raised only after every field has parsed; any exception above, including a
                    // too-short sentence, skips the event for that sentence.
                    this.DFReady(this, this.dfData);
                }
            }
            catch
            {
                // do nothing as we will be getting these things every second.
            }
        }
    }
}
