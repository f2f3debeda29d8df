/*
 * Drives a handheld scope-meter over an RS-232 serial link as a DMMHardware device, covering
 * connection, baud-rate negotiation, remote locking, reading the instrument's setup and polling
 * readings on a background thread. Connect opens the port at 1200 baud, confirms the instrument
 * with ID (scanning rates if needed), raises the rate with PC, takes remote control with GR and
 * then calls GetSetup. GetSetup sends QS and QM to learn the meter mode and the active reading
 * definitions. Those SetupChannel records back AvailableChannels, ChannelStd and the QM query that
 * GetQMReading sends on every polling pass while RunContinuousState is on. Each reply starts with
 * an acknowledge line that ReadAck interprets, and Close hands the meter back to local control at
 * 1200 baud.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using System.Threading;
using log4net;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DMM.Hardware
{
    /// <summary>
    /// Keeps one serial port, the last parsed setup and the polling thread. The port is opened,
    /// used and closed only through the methods below, and polling reads the setup lists that
    /// GetSetup replaces.
    /// </summary>
    public class Fluke19xx : DMMHardware
    {
        // Variables
        protected readonly object _heartbeatLocker = new object();

        /// <summary>
        /// Milliseconds slept after each poll while the lock is held, so one polling pass takes at
        /// least 250 ms plus the serial round trip.
        /// </summary>
        protected readonly int _heartbeatTimerInterval = 250;

        private readonly object ChangeSettingLock = new object();

        #region ---- Enum and Structs ----

        /// <summary>
        /// Set by UpdateSetupString from the mode text in setup node 0x82, with Error used for any
        /// unrecognised text. DMMTranslate reads it to decide what reading code 11 means.
        /// </summary>
        private enum MeterModes
        {
            Meter = 0x00,
            MeterTrend = 0x01,
            Scope = 0x02,
            ScopeTrend = 0x03,
            Error = 0x04
        }

        /// <summary>
        /// One active reading as reported by QM: the raw codes for channel, source, unit, type and
        /// presentation plus the resolution text. The string properties turn the codes into labels
        /// through the static tables near the end of the class.
        /// </summary>
        private sealed class SetupChannel
        {
            #region ----- Internal Values -----

            internal DMMHardware.DMMChannels DMMChannel { get; }
            /// <summary>
            /// Example: presentation 0, unit 1 and type 2 give "ABS V RMS".
            /// </summary>
            internal string dataShort => Presentation + " " + Unit + " " + Type;
            /// <summary>
            /// Example: channel 21 with source 1 and the short text above gives "Reading 2 (Scope
            /// A) ABS V RMS ± " followed by the resolution field exactly as the meter sent it.
            /// </summary>
            internal string DataDesc => Channel + " (" + Source + ") " + dataShort + " ± " + Resolution;
            internal string Resolution { get; }
            internal int _channel { get; }
            internal int _source { get; }
            internal int _unit { get; }
            internal int _type { get; }
            internal int _pres { get; }

            #endregion ----- Internal Values -----

            /// <summary>
            /// Code 11 has no entry in dmmChans, so its label follows the translated DMMChannel:
            /// "Absolute" when DMMTranslate mapped it in a meter mode, otherwise "Reading 1".
            /// </summary>
            public string Channel
            {
                get
                {
                    if (_channel == 11)
                    {
                        if (DMMChannel == DMMHardware.DMMChannels.Absolute)
                        {
                            return "Absolute";
                        }

                        return "Reading 1";
                    }
                    // Codes missing from the table produce fallback text instead of a
                    // KeyNotFoundException. The other label properties follow the same pattern.
                    if (!dmmChans.ContainsKey(_channel))
                    {
                        return "Unknown Channel";
                    }
                    return dmmChans[_channel];
                }
            }

            public string Source
            {
                get
                {
                    if (!dmmSources.ContainsKey(_source))
                    {
                        return "Unknown Source";
                    }
                    return dmmSources[_source];
                }
            }

            public string Unit
            {
                get
                {
                    if (!dmmUnits.ContainsKey(_unit))
                    {
                        return "?";
                    }
                    return dmmUnits[_unit];
                }
            }

            public string Type
            {
                get
                {
                    if (!dmmTypes.ContainsKey(_type))
                    {
                        return "Unknown Type";
                    }
                    return dmmTypes[_type];
                }
            }

            public string Presentation
            {
                get
                {
                    if (!dmmPrez.ContainsKey(_pres))
                    {
                        return "UNK";
                    }
                    return dmmPrez[_pres];
                }
            }

            public SetupChannel(DMMHardware.DMMChannels _chan, int inChan, int inSrc, int inUni, int inType, int inPres, string inResolution)
            {
                // DMM State Variables
                DMMChannel = _chan;
                this._channel = inChan;
                this._source = inSrc;
                this._unit = inUni;
                this._type = inType;
                this._pres = inPres;
                this.Resolution = inResolution;
            }
        }

        /// <summary>
        /// Maps the instrument's reading codes onto DMMChannels. Code 11 becomes Absolute in Meter
        /// and MeterTrend and R1 in every other mode, 19 becomes Relative, 21 becomes R2, and
        /// anything else becomes None. Because it reads _SetupMode, the mode has to be parsed
        /// before ProcessQM runs, and GetSetup keeps that order.
        /// </summary>
        private DMMHardware.DMMChannels DMMTranslate(int internalChannel)
        {
            switch (internalChannel)
            {
                case 11:
                    if (_SetupMode == MeterModes.Meter || _SetupMode == MeterModes.MeterTrend)
                    {
                        return DMMChannels.Absolute;
                    }

                    return DMMChannels.R1;
                case 19:
                    return DMMChannels.Relative;
                case 21:
                    return DMMChannels.R2;
                default:
                    return DMMChannels.None;
            }
        }

        /// <summary>
        /// One node of the QS setup dump, holding its node number, its payload and whether the
        /// payload's checksum matched. The first three constructors copy the given data, so later
        /// changes to the caller's array do not affect RawData.
        /// </summary>
        public class SetupNode
        {
            internal int NodeNum { get; }
            internal byte[] RawData { get; }
            internal bool Valid { get; }

            public SetupNode(int _node)
            {
                NodeNum = _node;
                RawData = new byte[0];
                Valid = false;
            }

            public SetupNode(int _node, byte[] _data)
            {
                NodeNum = _node;
                RawData = new byte[_data.Length];
                _data.CopyTo(RawData, 0);
                Valid = false;
            }

            public SetupNode(int _node, byte[] _data, bool _valid)
            {
                NodeNum = _node;
                RawData = new byte[_data.Length];
                _data.CopyTo(RawData, 0);
                Valid = _valid;
            }

            /// <summary>
            /// Reads the node number from byte 0 and a 16-bit length from bytes 2–3 in machine byte
            /// order. It then copies that many bytes starting at index 3 and takes the checksum
            /// from the byte right after them. The sum is kept in a byte, so it wraps modulo 256:
            /// payload 0x80, 0x90 sums to 0x110 and is compared as 0x10.
            /// </summary>
            public SetupNode(byte[] _rawData)
            {
                NodeNum = _rawData[0];
                UInt16 len = BitConverter.ToUInt16(_rawData, 2);
                RawData = new byte[len];
                Array.Copy(_rawData, 3, RawData, 0, (int)len);
                byte Checksum = _rawData[3 + len];
                byte Sum = 0;

                foreach (byte data in RawData)
                {
                    Sum += data;
                }
                if (Sum == Checksum)
                {
                    Valid = true;
                }
                else
                {
                    Valid = false;
                }
            }
        }

        private enum CommunicationType
        {
            Command = 0x00,
            Set = 0x01,
            Get = 0x02
        }

        /// <summary>
        /// Bit flags decoded from the ST reply. ReadAck appends the name of every set flag except
        /// None to its error text.
        /// </summary>
        [Flags]
        private enum CommandErrorStatus : ushort
        {
            None = 0x0000,
            IllegalCommand = 0x0001,
            WrongDataFormat = 0x0002,
            ParameterOutOfRange = 0x0004,
            NotValidInCurrentState = 0x0008,
            NotImplemented = 0x0010,
            InvalidNumOfParameters = 0x0020,
            WrongNumberOfDataBits = 0x0040,
            FlashROMNotPresent = 0x0080,
            InvalidFlashSoftware = 0x0100,
            ConflictingSettings = 0x0200,
            UserRequest = 0x0400,
            FlashROMNotProgrammable = 0x0800,
            WrongProgrammingVoltage = 0x1000,
            InvalidKeystring = 0x2000,
            ChecksumError = 0x4000,
            NextStatus = 0x8000
        }

        /// <summary>
        /// Bit flags from the IS reply, which GetStatus stores in _status.
        /// </summary>
        [Flags]
        private enum FlukeStatus : ushort
        {
            None = 0x0000,
            Maintenance = 0x0001,
            Charging = 0x0002,
            Recording = 0x0004,
            AutoRanging = 0x0008,
            Remote = 0x0010,
            BatteryConnected = 0x0020,
            PowerConnected = 0x0040,
            CalibrationNeeded = 0x0080,
            InstrumentInHold = 0x0100,
            PrecalibrationBusy = 0x0200,
            PrecalibrationValid = 0x0400,
            ReplayBufferFull = 0x0800,
            Triggered = 0x1000,
            InstrumentOn = 0x2000,
            ResetOccured = 0x4000,
            NextStatus = 0x8000
        }

        #endregion ---- Enum and Structs ----

        public override event DMMHardware.ErrorHandler ErrorOccured;

        public override event DMMHardware.EventHandler DataReady;

        private List<Fluke19xx.SetupChannel> _SetupChannels;//These parameters need to be collected every time the window opens to make sure that the software is aware of what is the current semantic meaning for the channels.

        /// <summary>
        /// Filled from the second to sixth NUL-separated blocks of setup node 0x82 by
        /// UpdateSetupString. The first block is the mode text.
        /// </summary>
        private string _aSetup, _bSetup, _tSetup, _setupDate, _setupTime;

        private MeterModes _SetupMode;

        private SerialPort _port;

        private string _portName;

        /// <summary>
        /// Nodes from the last QS dump, keyed by node number. Null when the dump did not start with
        /// "#0".
        /// </summary>
        private Dictionary<byte, SetupNode> _querySetup;

        public DMMHardware.HardwareType Type { get => _type; set => _type = value; }

        private bool _RunContinuousState;

        private List<DMMHardware.DMMChannels> _EnabledChannels;

        /// <summary>
        /// Kept in ascending order: FindCurrentBaud probes from the lowest rate upward, and
        /// SetMaxBaudRate tries from the highest downward.
        /// </summary>
        private static int[] validBaudrates = { 1200, 2400, 4800, 9600, 19200, 38400 };

        private DMMHardware.HardwareType _type;

        private FlukeStatus _status;

        private bool _lockState;

        /// <summary>
        /// Set by Close. After that, Connect returns false without touching the port.
        /// </summary>
        private bool Disposing;

        /// <summary>
        /// Starts with Absolute enabled and Meter mode, which agrees with DMMTranslate mapping code
        /// 11 to Absolute before any setup has been read.
        /// </summary>
        public Fluke19xx()
        {
            _EnabledChannels = new List<DMMHardware.DMMChannels>();
            _EnabledChannels.Add(DMMChannels.Absolute);
            _SetupMode = MeterModes.Meter;
        }

        /// <summary>
        /// Built fresh on each call from _SetupChannels. Before a successful GetSetup that list is
        /// null, and the foreach throws NullReferenceException.
        /// </summary>
        internal override List<DMMChannels> AvailableChannels
        {
            get
            {
                List<DMMChannels> output = new List<DMMChannels>();
                foreach (SetupChannel setup in _SetupChannels)
                {
                    output.Add(setup.DMMChannel);
                }
                return output;
            }
        }

        /// <summary>
        /// Builds a chart configuration for each parsed channel: name, a unit/presentation/type
        /// abbreviation, the source as its config text, a colour chosen by source and a dash style
        /// chosen by the channel's role. Add throws if two setup entries translate to the same
        /// DMMChannel, for example two codes that both become None.
        /// </summary>
        public override Dictionary<DMMChannels, DMMChanConfig> ChannelStd
        {
            get
            {
                Dictionary<DMMChannels, DMMChanConfig> temp = new Dictionary<DMMChannels, DMMChanConfig>();
                foreach (var elem in _SetupChannels)
                {
                    string _Name = elem.Channel;
                    string _Abbr = elem.Unit + " " + elem.Presentation + " " + elem.Type;
                    string _Config = elem.Source;
                    Color line = Color.Black;
                    // Source 1 is drawn red, source 2 blue, and sources 12 and 21 green. Any other
                    // source, such as 3, stays black.
                    switch (elem._source)
                    {
                        case 0x01://Scope A
                            {
                                line = Color.Red;
                                break;
                            }
                        case 0x02://Scope B
                            {
                                line = Color.Blue;
                                break;
                            }
                        case 0x0C://Scope A - B (Func)
                            {
                                line = Color.Green;
                                break;
                            }
                        case 0x15://Scope B - A
                            {
                                line = Color.Green;
                                break;
                            }
                    }

                    // Code 0x0B (Reading 1 or Absolute) is dashed when a Relative channel is also
                    // present and solid otherwise.
                    if ((elem._channel == 0x0B && _SetupChannels.Exists(x => x.DMMChannel == DMMChannels.Relative)))
                    {
                        temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line, ChartDashStyle.Dash));
                    }
                    else if (elem._channel == 0x0B)
                    {
                        temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line));
                    }
                    else if (elem._channel == 0x13)
                    {
                        temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line));
                    }
                    else if (elem._channel == 0x15)
                    {
                        if (elem.Source != _SetupChannels.Find(x => x.DMMChannel == DMMChannels.R1).Source)
                        {
                            temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line));
                        }
                        else
                        {
                            temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line, ChartDashStyle.Dash));
                        }
                    }
                    else
                    {
                        temp.Add(elem.DMMChannel, new DMMChanConfig(_Name, _Abbr, _Config, line, ChartDashStyle.Dash));
                    }
                }
                return temp;
            }
        }

        /// <summary>
        /// Re-runs the full QS then QM exchange, so the mode and channel list are re-read from the
        /// instrument and not taken from cache.
        /// </summary>
        internal override bool UpdateAvailableChannels()
        {
            return GetSetup();
        }

        internal override string Address {
            get {
                return _portName;
            }
            set {
                _portName = value;
            }
        }

        /// <summary>
        /// Every requested channel is checked against AvailableChannels before anything changes, so
        /// a rejected list leaves the previous selection in place. The accepted list is copied, so
        /// the caller's later edits have no effect.
        /// </summary>
        internal override List<DMMHardware.DMMChannels> EnabledChannels
        {
            get {
                return _EnabledChannels;
            }
            set {
                foreach (DMMChannels check in value)
                {
                    if (!this.AvailableChannels.Contains(check))
                    {
                        throw new InvalidOperationException("Channel " + DMMChannelNames(check) + " not valid for this device in this state.");
                    }
                }
                _EnabledChannels = new List<DMMChannels>(value);
            }
        }

        private DMMData _dmmData = new DMMData();

        /// <summary>
        /// Setting true starts the polling thread and restarts it if one is already running.
        /// Setting false clears the loop flag and waits for the thread.
        /// </summary>
        internal override bool RunContinuousState {
            get {
                return _RunContinuousState;
            }
            set {
                _RunContinuousState = value;
                if (_RunContinuousState)
                {
                    StartGettingData();
                }
                else
                {
                    StopGettingData();
                }
            }
        }

        /// <summary>
        /// Sends a query and reads the acknowledge line. Only when ReadAck reports acknowledge 0
        /// does it read the data line into reply and return true. A closed or null port, a non-zero
        /// acknowledge, or any exception gives false. Exceptions are reported only when a polling
        /// thread exists and has not been asked to abort.
        /// </summary>
        private bool QueryInstrument(string query, out string reply)
        {
            reply = string.Empty;
            if (_port == null)
            {
                return false;
            }
            if (_port.IsOpen)
            {
                try
                {
                    string ackMessage = string.Empty;
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();
                    _port.WriteLine(query);
                    reply = _port.ReadLine();
                    if (!ReadAck(reply, out ackMessage))
                    {
                        reply = _port.ReadLine();
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    if (DataThread == null)
                    {
                        return false;
                    }
                    if (DataThread.ThreadState != ThreadState.AbortRequested)
                    {
                        FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Unable to complete query. " + ex.Message);
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, FE);
                        }
                    }
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Static, so this stop flag is shared by every instance of the class. Volatile makes a
        /// change from StopGettingData visible to the polling loop on its next check.
        /// </summary>
        private static volatile bool GetDataWorker = false;

        private Thread DataThread;

        /// <summary>
        /// Each pass tries the heartbeat lock and, if it gets it, sends one QM query and raises
        /// DataReady. It then sleeps 250 ms and releases the lock. The loop ends after the first
        /// pass that finds GetDataWorker false, followed by a further 500 ms sleep.
        /// </summary>
        private void ReadData()
        {
            do
            {
                if (Monitor.TryEnter(_heartbeatLocker))
                {
                    try
                    {
                        // GetQMReading returns null when the reply could not be read, and that
                        // null is passed on to DataReady unchanged.
                        DMMData data = GetQMReading();
                        this.DataReady(this, data);
                    }
                    catch (ThreadAbortException)
                    {
                        GetDataWorker = false;
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Other failures, such as a reply with fewer fields than enabled channels,
                        // are reported as minor faults, and polling continues.
                        FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Heartbeat Error " + ex.Message);
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, FE);
                        }
                    }
                    finally
                    {
                        // The sleep is inside the lock, so the lock stays taken for the whole
                        // interval and each pass still waits even after an error.
                        Thread.Sleep(_heartbeatTimerInterval);
                        Monitor.Exit(_heartbeatLocker);
                    }
                }
            }
            while (GetDataWorker);
            Thread.Sleep(500);
        }

        /// <summary>
        /// A running thread is stopped first and the reference is dropped. The flag must be true
        /// before Start, because ReadData's do-while checks it after its first pass and would
        /// otherwise exit at once.
        /// </summary>
        private void StartGettingData()
        {
            if (DataThread != null)
            {
                if (DataThread.ThreadState == ThreadState.Running)
                {
                    StopGettingData();
                }
                DataThread = null;
            }
            GetDataWorker = true;
            DataThread = new Thread(() => {
                ReadData();
                return;
            });
            DataThread.Start();
        }

        // Stops the background thread to collect heartbeat messages
        private void StopGettingData()
        {
            if (GetDataWorker)
            {
                GetDataWorker = false;
                DataThread.Join(3000);
            }
        }

        /// <summary>
        /// Sends IS and parses the decimal reply into FlukeStatus flags. A non-numeric reply makes
        /// Convert.ToUInt16 throw to the caller.
        /// </summary>
        private bool GetStatus()
        {
            if (_port != null)
            {
                SendCommand("IS ");
                string status_s;
                if (!ReadResponse(out status_s))
                {
                    return false;
                }
                _status = (FlukeStatus)Convert.ToUInt16(status_s);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The order matters: QS returns a binary dump whose node 0x82 gives the mode and setup
        /// strings, and only then is QM parsed, because DMMTranslate depends on the mode. It stops
        /// at the first failed read and returns false, leaving fields updated up to that point.
        /// </summary>
        private bool GetSetup()
        {
            if (_port != null)
            {
                SendCommand("QS ");
                byte[] results;
                if (!ReadResponse(out results))
                {
                    return false;
                }
                // ProcessQS returns null for a dump that does not begin with "#0".
                // UpdateSetupString needs a non-null dictionary, because it calls ContainsKey on
                // it.
                this._querySetup = ProcessQS(results);
                if (!UpdateSetupString())
                {
                    return false;
                }
                Thread.Sleep(5);
                SendCommand("QM ");
                string results_Text;
                if (!ReadResponse(out results_Text))
                {
                    return false;
                }
                this._SetupChannels = ProcessQM(results_Text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one QM command from the instrument codes of the enabled channels, in enabled
        /// order, and reads the comma-separated reply back in that same order. Example: enabling R1
        /// and R2 in Scope mode builds "QM 11, 21, ", which the trim turns into "QM 11, 21".
        /// </summary>
        private DMMData GetQMReading()
        {
            int SampleLength = this.EnabledChannels.Count;
            DMMDataValue[] data_New = new DMMDataValue[SampleLength];
            List<SetupChannel> activeChannels = new List<SetupChannel>();
            string Command = "QM ";

            foreach (DMMChannels enabledChannel in this.EnabledChannels)
            {
                // Find returns null for an enabled channel that is not in the current setup, and
                // reading _channel then throws. The EnabledChannels setter prevents this only
                // while the setup is the one it validated against.
                SetupChannel selectedChan = this._SetupChannels.Find(x => x.DMMChannel == enabledChannel);
                Command += selectedChan._channel + ", ";
                activeChannels.Add(selectedChan);
            }

            SendCommand(Command.TrimEnd(' ', ','));
            string results_Text;
            if (!ReadResponse(out results_Text))
            {
                return null;
            }

            string[] SerialResult = results_Text.Split(',');

            for (int x = 0; x < SampleLength; x++)
            {
                double temp;
                // These overflow texts are matched exactly and become NaN. Any other spelling goes
                // to double.Parse.
                if (SerialResult[x] == "9.91E+37" || SerialResult[x] == "-9.9E+37" || SerialResult[x] == "9.9E+37")
                {
                    temp = double.NaN;
                }
                else
                {
                    // A field that will not parse is recorded as 0, not raised as an error, so the
                    // reading still carries its channel and description.
                    try
                    {
                        temp = double.Parse(SerialResult[x], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        temp = 0;
                    }
                }
                data_New[x] = new DMMDataValue(activeChannels[x].DMMChannel, temp, activeChannels[x].DataDesc);
            }

            return new DMMData(SampleLength, data_New);
        }

        /// <summary>
        /// The first four bytes must decode to text starting with "#0", so a reply shorter than
        /// four bytes throws. From index 2, every byte other than a space or 0xA0 is skipped. At a
        /// separator, the next byte is the node number, followed by a big-endian length (high byte
        /// first), the payload and one checksum byte. Example: separator, node 0x82, 0x00, 0x05,
        /// five payload bytes and the checksum move i forward by 10, to the byte after the
        /// checksum.
        /// </summary>
        private Dictionary<byte, SetupNode> ProcessQS(byte[] response)
        {
            if (Encoding.UTF8.GetString(response, 0, 4).StartsWith("#0"))
            {
                Dictionary<byte, SetupNode> Dump = new Dictionary<byte, SetupNode>();
                bool Found = true;
                int i = 2;
                while (Found && i < response.Length)
                {
                    if (response[i] != ' ' && response[i] != 0xA0)
                    {
                        i++;
                        continue;
                    }
                    byte node = response[i + 1];
                    UInt16 Highbyte = (UInt16)((response[i + 2] & 255U) << 8);
                    UInt16 len = (UInt16)((response[i + 3] & 255U) + Highbyte);
                    byte[] data = new byte[len];
                    Array.Copy(response, i + 4, data, 0, len);
                    byte Checksum = response[i + 4 + len];
                    // The checksum is the byte sum of the payload, wrapping modulo 256 as in
                    // SetupNode's raw-data constructor.
                    byte Sum = 0;
                    foreach (byte Val in data)
                    {
                        Sum += Val;
                    }
                    bool TestResult = (Sum == Checksum);
                    // A repeated node number still reaches Dictionary.Add below, which throws
                    // ArgumentException for a duplicate key.
                    if (Dump.ContainsKey(node))
                    {
                        Thread.Sleep(5);
                    }
                    Dump.Add(node, new SetupNode(node, data, TestResult));
                    i += 5 + len;
                }
                return Dump;
            }
            return null;
        }

        /// <summary>
        /// Turns node 0x82's bytes into text. Byte 0x00 becomes a separator symbol, a few
        /// instrument codes become display symbols, and every other byte becomes the character with
        /// the same code point. The text is then split into mode, A, B and T setups, date and time.
        /// Fewer than six blocks make the indexing throw. When the node is absent it returns false
        /// and leaves _SetupMode unchanged.
        /// </summary>
        private bool UpdateSetupString()
        {
            if (this._querySetup.ContainsKey(0x82))
            {
                string result = string.Empty;
                foreach (byte chan in _querySetup[0x82].RawData)
                {
                    switch (chan)
                    {
                        case 0x00:
                            {
                                result += "␀";
                                break;
                            }
                        case 0x86:
                            {
                                result += "⎓";
                                break;
                            }
                        case 0x87:
                            {
                                result += "⏦";
                                break;
                            }
                        case 0x95:
                            {
                                result += " ";
                                break;
                            }
                        case 0xB5:
                            {
                                result += "µ";
                                break;
                            }
                        default:
                            {
                                try
                                {
                                    result += ((char)chan).ToString();
                                }
                                catch
                                {
                                    result += String.Format("[{0,2:X}]", chan);
                                }
                                break;
                            }
                    }
                }
                string[] Blocks = result.Split('␀');
                string x_Mode = Blocks[0];
                _aSetup = Blocks[1];
                _bSetup = Blocks[2];
                _tSetup = Blocks[3];
                _setupDate = Blocks[4];
                _setupTime = Blocks[5];

                // The mode text must match exactly. Anything else sets Error, and in that mode
                // DMMTranslate treats code 11 as R1, not Absolute.
                switch (x_Mode)
                {
                    case "METER":
                        {
                            _SetupMode = MeterModes.Meter;
                            break;
                        }
                    case "METER TREND":
                        {
                            _SetupMode = MeterModes.MeterTrend;
                            break;
                        }
                    case "SCOPE":
                        {
                            _SetupMode = MeterModes.Scope;

                            break;
                        }
                    case "SCOPE TREND":
                        {
                            _SetupMode = MeterModes.ScopeTrend;
                            break;
                        }
                    default:
                        {
                            _SetupMode = MeterModes.Error;
                            break;
                        }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// The reply is read in groups of seven fields: channel code, on flag, source, unit, type,
        /// presentation and resolution. Integer division drops any incomplete trailing group.
        /// Example: 14 fields make two groups; if the second group's flag is "0", only the first
        /// reading is returned. A non-numeric code field makes int.Parse throw.
        /// </summary>
        private List<SetupChannel> ProcessQM(string QMText)
        {
            string[] block = QMText.Split(',');//0-6 Reading 1, 7-13 Reading 2
            int blockSelections = block.Length / 7;
            List<SetupChannel> dump = new List<SetupChannel>();

            for (int iter = 0; iter < blockSelections; iter++)
            {
                if (block[7 * iter + 1] == "1") // Check to see if this channel is active.
                {
                    int inChan = int.Parse(block[7 * iter]);
                    int inSrc = int.Parse(block[7 * iter + 2]);
                    int inUni = int.Parse(block[7 * iter + 3]);
                    int inType = int.Parse(block[7 * iter + 4]);
                    int inPres = int.Parse(block[7 * iter + 5]);
                    string inResolution = block[7 * iter + 6];

                    DMMChannels _chan = DMMTranslate(inChan); // Translates the Fluke's numeric values into Enum values

                    dump.Add(new SetupChannel(_chan, inChan, inSrc, inUni, inType, inPres, inResolution));
                }
            }

            return dump;
        }

        /// <summary>
        /// Labels for reading codes other than 11. DMMTranslate handles only 11, 19 and 21, so the
        /// cursor codes listed here translate to None.
        /// </summary>
        private static Dictionary<int, string> dmmChans = new Dictionary<int, string>() { { 19, "Relative" }, { 21, "Reading 2" }, { 31, "Crsr 1 Abs." }, { 41, "Crsr 2 Abs." }, { 53, "Crsr Max" }, { 54, "Crsr Avg" }, { 55, "Crsr Min" }, { 61, "Crsr Δ" }, { 71, "Crsr ΔT" } };

        private static Dictionary<int, string> dmmSources = new Dictionary<int, string>() { { 1, "Scope A" }, { 2, "Scope B" }, { 3, "Meter COM" }, { 12, "Scope A>B / Math" }, { 21, "Scope B>A" } };

        private static Dictionary<int, string> dmmUnits = new Dictionary<int, string>() { { 0, " " }, { 1, "V" }, { 2, "A" }, { 3, "Ω" }, { 4, "W" }, { 5, "F" }, { 6, "°K" }, { 7, "s" }, { 8, "Hr" }, { 9, "Days" }, { 10, "Hz" }, { 11, "°" }, { 12, "°C" }, { 13, "°F" }, { 14, "%" }, { 15, "dBm 50Ω" }, { 16, "dBm 600Ω" }, { 17, "dBV" }, { 18, "dBA" }, { 19, "dBW" }, { 20, "VAR" }, { 21, "VA" } };

        /// <summary>
        /// Code 17 has no entry, so a reading of that type is labelled "Unknown Type".
        /// </summary>
        private static Dictionary<int, string> dmmTypes = new Dictionary<int, string>() { { 0, "" }, { 1, "Mean" }, { 2, "RMS" }, { 3, "True RMS" }, { 4, "Pk-Pk" }, { 5, "Max Pk" }, { 6, "Min Pk" }, { 7, "Crest Fctr" }, { 8, "Period" }, { 9, "Duty Cyc -" }, { 10, "Duty Cyc +" }, { 11, "Freq" }, { 12, "Pls Wdth -" }, { 13, "Pls Wdth +" }, { 14, "Phase" }, { 15, "Diode" }, { 16, "Cty." }, { 18, "Reactive Pwr" }, { 19, "Apparent Pwr" }, { 20, "Real Pwr" }, { 21, "Harm. Reactive Pwr" }, { 22, "Harm. Apparent Pwr" }, { 23, "Harm. Real Pwer" }, { 24, "Harm. RMS" }, { 25, "Disp. Pwr Fctr" }, { 26, "Total Pwr Fctr" }, { 27, "Total Harm. Dist." }, { 28, "Total Harm. Dist. v. Fund." }, { 29, "K Fctr (EU)" }, { 30, "K Fctr (US)" }, { 31, "Line Freq." }, { 32, "Vac PWM or Vac+dc PWM" }, { 33, "Rise Time" }, { 34, "Fall Time" } };

        private static Dictionary<int, string> dmmPrez = new Dictionary<int, string>() { { 0, "ABS" }, { 1, "REL" }, { 2, "LOG" }, { 3, "LIN" }, { 4, "° F" }, { 5, "° C" } };

        #region ---- Communication Functions ----

        /// <summary>
        /// Sequence: open at 1200 baud, confirm with ID, scan the rates if that fails, send SO and
        /// read its acknowledge, wait 1 s, then negotiate the fastest rate, go remote and read the
        /// setup. Any step that leaves Connected false ends with the port closed. Exceptions are
        /// reported as critical faults.
        /// </summary>
        internal override bool Connect()
        {
            if (Disposing)
            {
                return false;
            }
            try
            {
                if (OpenPort())
                {
                    if (!ValidConnection())
                    {
                        FindCurrentBaud();
                        if (!ValidConnection())
                        {
                            ClosePort();
                            return false;
                        }
                    }
                    SendCommand("SO ");
                    ReadResponse();

                    Thread.Sleep(1000);
                    // Set before SetMaxBaudRate so that ReadAck asks for ST details on any
                    // acknowledge error during the rate change. It is set false again below if
                    // that fails.
                    Connected = true;
                    if(SetMaxBaudRate())
                    {
                        Connected = true;
                    }
                    else
                    {
                        Connected = false;
                    }
                    // The result of GoRemote is not checked here. Whether the connection stands is
                    // decided by GetSetup, which the remote lock has to precede.
                    GoRemote();
                    if(!GetSetup()) //Can only make this call after the remote lock is established.
                    {
                        Connected = false;
                    }
                }
                else
                {
                    Connected = false;
                    FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Unable establish RS-232 connection with DMM.");
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, FE);
                    }
                }
            }
            catch (Exception e)
            {
                FaultEventArgs FE = new FaultEventArgs(FaultConditions.Critical, e.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, FE);
                }
                this.Connected = false;
            }
            if (!Connected)
            {
                ClosePort();
            }
            return Connected;
        }

        /// <summary>
        /// Disposing is set first so that no later Connect reopens the port. The meter is returned
        /// to 1200 baud so the next Connect's initial 1200-baud ID check can reach it without a
        /// scan. The acknowledge for PC is read at the old rate, as in SetMaxBaudRate.
        /// </summary>
        internal override void Close()
        {
            this.Disposing = true;
            this.RunContinuousState = false;
            this.GoLocal();
            SendCommand("PC 1200");
            ReadResponse();
            ClosePort();
            Connected = false;
        }
        #endregion ---- Communication Functions ----

        /// <summary>
        /// The stored state changes only when connected and when the GR or GL command is
        /// acknowledged. Otherwise the old value stays, and no error is returned to the caller.
        /// </summary>
        internal override bool LockState {
            get {
                return _lockState;
            }
            set {
                if(Connected)
                {
                    if (value)
                    {
                        if (GoRemote())
                        {
                            _lockState = true;
                        }
                    }
                    else
                    {
                        if(GoLocal())
                        {
                            _lockState = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends GR. It returns true only for a zero acknowledge, and ReadResponse has already
        /// reported any error.
        /// </summary>
        public bool GoRemote()
        {
            SendCommand("GR ");
            if (!ReadResponse())
            {
                return false;
            }
            return true;
        }

        public bool GoLocal()
        {
            SendCommand("GL ");
            if (!ReadResponse())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An already open port is closed on a helper thread, with a 500 ms wait, before the field
        /// is replaced. The new port runs at 1200 baud, 8N1, with no handshake, a carriage return
        /// as line terminator and 10 s read and write timeouts, and any bytes already buffered are
        /// discarded.
        /// </summary>
        public bool OpenPort()
        {
            try
            {
                if (_port != null && _port.IsOpen)
                {
                    Thread CloseSerial = new Thread(CloseSerialPortCleanly);
                    CloseSerial.Start();
                    Thread.Sleep(500);
                }
                _port = new SerialPort
                {
                    PortName = this._portName,
                    BaudRate = 1200,
                    Parity = Parity.None,
                    DataBits = 8,
                    StopBits = StopBits.One,
                    Handshake = Handshake.None,
                    DtrEnable = true,
                    RtsEnable = true,
                    NewLine = "\r",
                    ReadTimeout = 10000,
                    WriteTimeout = 10000
                };
                _port.Open();
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                return true;
            }
            catch (Exception e)
            {
                FaultEventArgs FE = new FaultEventArgs(FaultConditions.Critical, "Unable establish RS-232 connection with the DMM. " + e.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, FE);
                }
                return false;
            }
        }

        /// <summary>
        /// Closing runs on a helper thread under the static _locker, and the caller waits 1 s. True
        /// is returned once that wait ends, whether or not the helper has finished.
        /// </summary>
        public bool ClosePort()
        {
            try
            {
                if (_port != null && _port.IsOpen)
                {
                    lock (_locker)
                    {
                        Thread CloseSerial = new Thread(CloseSerialPortCleanly);
                        CloseSerial.Start();
                        Thread.Sleep(1000);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                FaultEventArgs FE = new FaultEventArgs(FaultConditions.Critical, "The DMM's RS-232 port did not close properly. \r\n\r\n" + e.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, FE);
                }
                return false;
            }
        }

        /// <summary>
        /// Lowers the read timeout to 2 s and tries each rate from 1200 upward, restoring 10 s at
        /// the first rate where ID answers. If none answers, it raises a fault and leaves the port
        /// at 38400 baud with the 2 s timeout.
        /// </summary>
        private void FindCurrentBaud()
        {
            if (_port != null)
            {
                _port.ReadTimeout = 2000;
                for (int i = 0; i < validBaudrates.Length; i++)
                {
                    _port.BaudRate = validBaudrates[i];
                    Thread.Sleep(250);
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();
                    if (ValidConnection())
                    {
                        _port.ReadTimeout = 10000;
                        return;
                    }
                }
                FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Unable to connect to serial. Try Power Cycle.");
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, FE);
                }
            }
        }

        /// <summary>
        /// Tries the rates from 38400 downward. When a PC command is acknowledged, it waits 500 ms,
        /// switches the local port to match and checks ID. If that check fails, FindCurrentBaud
        /// relocates the meter and the loop moves to the next lower rate. Example: 38400
        /// acknowledged and ID answering gives true at once. It returns false if no rate passes the
        /// check.
        /// </summary>
        private bool SetMaxBaudRate()
        {
            if (_port != null)
            {
                for (int x = validBaudrates.Length - 1; x >= 0; x--)
                {
                    SendCommand("PC " + validBaudrates[x].ToString());
                    if (ReadResponse())
                    {
                        Thread.Sleep(500);
                        _port.BaudRate = validBaudrates[x];
                        if (ValidConnection())
                        {
                            return true;
                        }
                        else
                        {
                            FindCurrentBaud();
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A lone space is sent and one line is read and thrown away, so that stale data or a
        /// pending reply does not pollute the next exchange. After flushing, it sends ID and
        /// accepts the link only if the identification text contains the expected maker string.
        /// </summary>
        private bool ValidConnection()
        {
            if (_port != null)
            {
                SendCommand(" ");
                try { _port.ReadLine(); }
                catch { }
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                SendCommand("ID ");
                Thread.Sleep(250);
                string _value;
                if (!ReadResponse(out _value))
                {
                    return false;
                }
                if (_value.Contains("FLUKE"))
                {
                    return true;
                }
            }
            return false;
        }

        private bool InitializeVars()
        {
            return !GetStatus();
        }

        /// <summary>
        /// Runs on the helper threads started by OpenPort and ClosePort and swallows any exception.
        /// Setting _port to null makes later SendCommand and QueryInstrument calls return false.
        /// </summary>
        private void CloseSerialPortCleanly()
        {
            try
            {
                if (_port != null && _port.IsOpen)
                {
                    _port.Close();
                    _port.Dispose();
                    _port = null;
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// The input buffer is cleared first so that leftover bytes are not read as this command's
        /// acknowledge. WriteLine appends the carriage return, and the loop waits until the driver
        /// has sent every byte. Failures are reported only while a polling thread reference exists,
        /// and false is returned either way.
        /// </summary>
        private bool SendCommand(string cmd)
        {
            if (_port == null)
            {
                return false;
            }
            if (_port.IsOpen)
            {
                try
                {
                    _port.DiscardInBuffer();
                    _port.WriteLine(cmd);
                    while (_port.BytesToWrite > 0)
                    {
                        Thread.Sleep(5);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    if (DataThread == null)
                    {
                        return false;
                    }
                    FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Unable to complete serial Transmit. " + ex.Message);
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, FE);
                    }
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads one acknowledge line and returns true only for "0". A non-zero code raises a minor
        /// fault carrying ReadAck's text. Any exception, such as a read timeout or non-numeric
        /// text, gives false with nothing reported.
        /// </summary>
        private bool ReadResponse()
        {
            try
            {
                string ack = _port.ReadLine();
                string ack2 = string.Empty;
                if (!ReadAck(ack, out ack2))
                {
                    return true;
                }
                else
                {
                    FaultEventArgs FE = new FaultEventArgs(FaultConditions.Minor, "Unable to complete query. " + ack2);
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, FE);
                    }
                    return false;
                }
            }
            catch
            {
                //Exception caught!
                return false;
            }
        }

        /// <summary>
        /// After a good acknowledge, it polls every 500 ms until more than 500 bytes are buffered,
        /// with no timeout. It then takes whatever is buffered at that moment as the whole binary
        /// reply.
        /// </summary>
        private bool ReadResponse(out byte[] response)
        {
            if (!ReadResponse())
            {
                response = null;
                return false;
            }
            while (_port.BytesToRead <= 500)
            {
                Thread.Sleep(500);
            }
            byte[] vals = new byte[_port.BytesToRead];
            _port.Read(vals, 0, _port.BytesToRead);
            response = vals;
            return true;
        }

        /// <summary>
        /// After a good acknowledge, the next line is the data reply.
        /// </summary>
        private bool ReadResponse(out string response)
        {
            if (!ReadResponse())
            {
                response = null;
                return false;
            }
            response = _port.ReadLine();
            return true;
        }

        /// <summary>
        /// Returns false for acknowledge 0 and true for any error code, so true means failure.
        /// Example: "2" gives "Execution Error", and if ST then answers "4", the text becomes
        /// "Execution ErrorParameterOutOfRange", with no separator. Non-numeric input makes
        /// Convert.ToInt32 throw, which ReadResponse catches.
        /// </summary>
        private bool ReadAck(string ack_s, out string response)
        {
            int ack = Convert.ToInt32(ack_s);
            response = "No Error";
            if (ack == 0)
            {
                return false;
            }
            
            switch (ack)
            {
                case 1:
                    {
                        response = "Syntax Error";
                        break;
                    }
                case 2:
                    {
                        response = "Execution Error";
                        break;
                    }
                case 3:
                    {
                        response = "Synchronization Error";
                        break;
                    }
                case 4:
                    {
                        response = "Communication Error";
                        break;
                    }
                default:
                    {
                        response = "Unknown Acknowledge";
                        break;
                    }
            }
            // The detail query runs only when connected. It goes through ReadResponse, which calls
            // ReadAck again, so an error acknowledge on ST starts a nested ST query.
            if (Connected)
            {
                SendCommand("ST ");
                string status2_s;
                if (!ReadResponse(out status2_s))
                {
                    return true; // An error code is already available to report.
                }
                CommandErrorStatus status2 = (CommandErrorStatus)Convert.ToUInt16(status2_s);
                if ((ushort)status2 == 0) {
                    return true;
                }
                // Every defined flag except None is tested, including NextStatus when bit 15 is
                // set. Names are appended in the enum's value order.
                foreach (CommandErrorStatus status in Enum.GetValues(typeof(CommandErrorStatus))) {
                    if ((ushort)status != 0x0000 && status2.HasFlag(status)) {
                        response = response + status.ToString();
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Static, so ClosePort calls from all instances of the class take turns under this one
        /// lock.
        /// </summary>
        private static readonly object _locker = new object();
    }
}
