/*
 * Drives an AOR-family receiver over an RS-232 serial link with short ASCII commands such as RX,
 * RF, MD, BW, LM and DB, and publishes periodic readings as RXData objects. Connect picks a
 * mode-code table from Type, opens the port at 9600 baud, then steps through faster rates until an
 * RX query answers. Property getters and setters go through PerformCompleteInstruction, which
 * stops the background polling thread, performs one serial exchange and then restarts it, so the
 * poller's LM queries and foreground commands don't interleave on the port. While
 * RunContinuousState is true, that thread reads the signal meter, sleeps 250 ms and raises
 * RxDataReady with cached frequency, mode and bandwidth values. RXData carries protobuf field tags
 * and can also be filled from a DataRow.
 */
using GARMETIX.Spectrum.DFTools.RadioReceiver.Classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware
{
    /// <summary>
    /// Handles two receiver families selected by Type, AOR8200 and AOR5xxx; any other value makes
    /// Connect fail. Frequencies are held internally as the receiver's nine-digit integer field and
    /// converted by multiplying or dividing by 100000.
    /// </summary>
    public class AORxxxx : RXHardware
    {
        /// <summary>
        /// Static, so one lock is shared by every instance; ClosePort holds it across its
        /// one-second wait, so closes on different receivers run one after another.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Taken with TryEnter by the polling loop for each tick and released only after the
        /// post-tick sleep.
        /// </summary>
        private readonly object _heartbeatLocker = new object();
        /// <summary>
        /// Milliseconds slept after each poll, before the heartbeat lock is released.
        /// </summary>
        private readonly int _heartbeatTimerInterval = 250;
        private readonly object ChangeSettingLock = new object();
        /// <summary>
        /// This flag belongs to each instance, so stopping or starting polling on one receiver
        /// does not change the loop condition seen by any other instance's polling thread.
        /// </summary>
        private volatile bool GetRxDataWorker = false;
        /// <summary>
        /// Position of the space-separated token in the RX reply that carries the mode digit;
        /// setRxType sets it to 5 for AOR5xxx and 4 for AOR8200.
        /// </summary>
        private int _demodIndex;
        private RXHardware.DemodModeType _demodMode;
        private RXHardware.BandwidthType _bandwidth;
        /// <summary>
        /// Lower and upper clamp applied by the Frequency setter, in the same units the Frequency
        /// property uses.
        /// </summary>
        private double[] _frequencyRange = new[] { 0.005, 3000 };
        /// <summary>
        /// Raw value in receiver units; the Frequency getter and sendRXData divide it by 100000.
        /// </summary>
        private double _frequency;
        private int _memoryBank;
        private SerialPort _port;
        private string _portName;
        private RXHardware.ReceiverModes _ReceiverMode;
        /// <summary>
        /// Starts true, so any reading published before the first meter read reports RFSquelchBreak
        /// as true.
        /// </summary>
        private bool _RFSquelchBreak = true;
        private int _RFSquelchSetting;
        private bool _RunContinuousState;
        private RXData _rxData = new RXData();
        private bool _SearchingState;
        private int _signalMeter;
        private HardwareType _type;
        private double _vfoFrequencyA;
        private double _vfoFrequencyB;
        private double _vfoFrequencyStepSize;
        private bool Disposing;
        /// <summary>
        /// Receiver mode codes in the order FM, AM, LSB, USB, CW; filled by setRxType and looked up
        /// by position in DemodMode.
        /// </summary>
        private List<int> RXMode = new List<int>();
        private List<int> BWMode = new List<int>();
        /// <summary>
        /// Background poller running ReadRxData; replaced each time StartGettingRxData runs.
        /// </summary>
        private Thread RxDataThread;

        /// <summary>
        /// Raised with Critical faults for port open and close failures and with Minor faults for
        /// query and polling errors.
        /// </summary>
        public override event RXHardware.ErrorHandler ErrorOccured;
        /// <summary>
        /// Raised on the polling thread, not on the thread that set RunContinuousState.
        /// </summary>
        public override event RXHardware.EventHandler RxDataReady;

        /// <summary>
        /// Must be AOR8200 or AOR5xxx before Connect; Volume, Bandwidth and the meter parser all
        /// branch on it.
        /// </summary>
        public HardwareType Type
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

        /// <summary>
        /// Serial port name read by the next OpenPort; changing it does not reopen an open port.
        /// </summary>
        internal override string Address
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
            }
        }

        /// <summary>
        /// On AOR8200 only the cached base value is read and written and no VL command is sent.
        /// Otherwise the getter parses three digits after the VL prefix, so a reply of VL045 gives
        /// 45; a reply without VL, or with non-numeric digits, leaves the previous value.
        /// </summary>
        internal override int Volume
        {
            get
            {
                if (Type == HardwareType.AOR8200) return base.Volume;

                string Response = string.Empty;
                var Instruction = string.Format("VL");
                PerformCompleteInstruction(CommunicationType.Get, Instruction, out Response);
                if ((Response != string.Empty) && (Response.Contains("VL")))
                {
                    if (int.TryParse(Response.Substring(2, 3), out int Index)) base.Volume = Index;
                }
                return base.Volume;
            }
            set
            {
                if (Type == HardwareType.AOR8200)
                {
                    base.Volume = value;
                    return;
                }

                // Zero-pads to three digits, so 7 becomes VL007.
                string tInstruction = string.Format("VL{0}", value.ToString("000"));
                PerformCompleteInstruction(CommunicationType.Set, tInstruction, out _);
                base.Volume = value;
            }
        }

        internal override RXHardware.DemodModeType DemodMode
        {
            get
            {
                string Response = string.Empty;
                string Instruction = string.Format("RX");
                int Index = 0;

                PerformCompleteInstruction(CommunicationType.Get, Instruction, out Response);
                // On an empty reply the cached mode from the last read or write is returned
                // unchanged.
                if (Response != string.Empty)
                {
                   // Takes the digit at offset 2 of the token chosen by _demodIndex and finds its
                   // position in RXMode; with the AOR8200 table {0,2,4,3,5} a digit 4 maps to LSB,
                   // while a digit 1 matches nothing and yields Error.
                   if(int.TryParse(Response.Split(' ')[_demodIndex].Substring(2, 1), out Index))
                    {
                        if (Index == RXMode[0])
                        { _demodMode = DemodModeType.FM; }
                        else if (Index == RXMode[1])
                        { _demodMode = DemodModeType.AM; }
                        else if (Index == RXMode[2])
                        { _demodMode = DemodModeType.LSB; }
                        else if (Index == RXMode[3])
                        { _demodMode = DemodModeType.USB; }
                        else if (Index == RXMode[4])
                        { _demodMode = DemodModeType.CW; }
                        else
                        { _demodMode = DemodModeType.Error; }
                    }
                    else
                    { _demodMode = DemodModeType.Error; }
                }
                return _demodMode;
            }
            set
            {
                // The mode is cached before sending, so sendRXData reports it even if the write
                // fails.
                _demodMode = value;
                int Mode = 0;

                // Error and any unlisted value leave Mode at 0, so MD0 is sent.
                switch (_demodMode)
                {
                    case DemodModeType.FM:
                        Mode = RXMode[0];
                        break;

                    case DemodModeType.AM:
                        Mode = RXMode[1];
                        break;

                    case DemodModeType.LSB:
                        Mode = RXMode[2];
                        break;

                    case DemodModeType.USB:
                        Mode = RXMode[3];
                        break;

                    case DemodModeType.CW:
                        Mode = RXMode[4];
                        break;
                }

                // The code sent depends on the family table: LSB reads RXMode[2], which is 4 on
                // AOR8200 (MD4) and 2 on AOR5xxx (MD2).
                string Instruction = string.Format("MD{0}", Mode.ToString());
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        internal override RXHardware.BandwidthType Bandwidth
        {
            get
            {

                // Only AOR5xxx queries BW; every other type reports Fixed without touching the
                // port.
                if (_type == HardwareType.AOR5xxx)
                {
                    string Response = string.Empty;
                    string Instruction = string.Format("BW");
                    int Index = 0;

                    PerformCompleteInstruction(CommunicationType.Get, Instruction, out Response);
                    if (Response != string.Empty)
                    {
                        // Reads the digit at offset 2 of the first token; 1, 3, 4, 5 and 6 map to
                        // the five widths, and any other digit, including 0 or 2, gives Error.
                        if (int.TryParse(Response.Split(' ')[0].Substring(2, 1), out Index))
                        {
                            if (Index == 1)
                            { _bandwidth = BandwidthType.kHz3; }
                            else if (Index == 3)
                            { _bandwidth = BandwidthType.kHz15; }
                            else if (Index == 4)
                            { _bandwidth = BandwidthType.kHz30; }
                            else if (Index == 5)
                            { _bandwidth = BandwidthType.kHz110; }
                            else if (Index == 6)
                            { _bandwidth = BandwidthType.kHz220; }
                            else
                            { _bandwidth = BandwidthType.Error; }
                        }
                        else
                        { _bandwidth = BandwidthType.Error; }
                    }
                    // An empty reply returns the last cached width.
                    return _bandwidth;
                }
                return BandwidthType.Fixed;
            }
            set
            {
                if (_type == HardwareType.AOR5xxx)
                {
                    // Fixed is ignored, as is any write on a non-AOR5xxx type, so nothing is sent
                    // in those cases.
                    if (value != BandwidthType.Fixed)
                    {
                        _bandwidth = value;
                        int Mode = 3;

                        switch (_bandwidth)
                        {
                            case BandwidthType.kHz3:
                                Mode = 1;
                                break;

                            case BandwidthType.kHz15:
                                Mode = 3;
                                break;

                            case BandwidthType.kHz30:
                                Mode = 4;
                                break;

                            case BandwidthType.kHz110:
                                Mode = 5;
                                break;

                            case BandwidthType.kHz220:
                                Mode = 6;
                                break;

                            // Error or any other unlisted width falls back to code 3, and the
                            // cache is set to kHz15 to match what was sent.
                            default:
                                Mode = 3;
                                _bandwidth = BandwidthType.kHz15;
                                break;
                        }

                        string Instruction = string.Format("BW{0}", Mode.ToString());
                        PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
                    }
                }
            }
        }

        internal override double Frequency
        {
            get
            {
                string Response = string.Empty;
                string Instruction = string.Format("RX");
                PerformCompleteInstruction(CommunicationType.Get, Instruction, out Response);

                // The second token of the RX reply holds the frequency as nine digits after a
                // two-character prefix; an empty reply keeps the previous value.
                if (Response != string.Empty)
                {
                    var tData = Response.Split(' ');
                    var HzResponse = tData[1].Substring(2, 9);
                    var tDemodModeResponse = Convert.ToInt16(tData[1].Substring(11, 1));
                    _frequency = double.Parse(HzResponse, NumberStyles.Float);
                }
                // Converts receiver units back, so a field of 10000000 gives 100.
                return (_frequency / 100000);
            }
            set
            {
                string Response = string.Empty;
                double f = value;
                // Clamps to FrequencyRange before scaling; with the default range, 5000 becomes
                // 3000 and 0.001 becomes 0.005.
                if (value < FrequencyRange[0]) f = FrequencyRange[0];
                if (value > FrequencyRange[1]) f = FrequencyRange[1];

                // Values below 0.003 are scaled by 1000 rather than 100000; with the default lower
                // bound of 0.005, the clamp keeps f above that threshold.
                if (f < 0.003) { _frequency = f * 1000; }
                else { _frequency = f * 100000; }
                // F0 rounds to a whole number, PadLeft gives nine digits and a trailing 0 is
                // appended: 100 becomes 10000000, then 010000000, then RF0100000000.
                var Hz = _frequency.ToString("F0", CultureInfo.InvariantCulture).PadLeft(9, '0');
                var Instruction = string.Format("RF{0}0", Hz);
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        internal override double[] FrequencyRange
        {
            get
            {
                return _frequencyRange;
            }
            set
            {
                _frequencyRange = value;
            }
        }

        /// <summary>
        /// Only cached here; it selects which bank PresetFrequencies asks for.
        /// </summary>
        internal override int MemoryBank
        {
            get
            {
                return _memoryBank;
            }
            set
            {
                _memoryBank = value;
            }
        }

        internal override string PresetFrequencies
        {
            get
            {
                string Response = string.Empty;
                // MA followed by the bank number, so bank 2 sends MA2; ten reply lines are
                // collected by mQueryInstrument.
                var Instruction = string.Format("MA{0}", _memoryBank);
                var sbPresets = new System.Text.StringBuilder();
                PerformCompletemInstruction(Instruction, 10, out Response);

                if (Response != string.Empty)
                {
                    // Splitting on both line endings and dropping empty entries leaves one entry
                    // per memory line.
                    var tLines = Response.Split(new[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < 10; i++)
                    {
                        double Preset;
                        var tData = tLines[i].Split(' ');
                        // Only lines whose second token starts with RF carry a frequency; any
                        // other line yields 0, so each of the ten positions still gets a value.
                        if (tData[1].Substring(0, 2) == "RF")
                            Preset = double.Parse(tData[1].Substring(2, 9), NumberStyles.Float);
                        else
                            Preset = 0;

                        // Each value is written in raw receiver units with three decimals in
                        // invariant culture, and commas separate the ten values, giving nine
                        // commas.
                        sbPresets.Append(Preset.ToString("F3", CultureInfo.InvariantCulture));
                        if (i < 9) sbPresets.Append(',');
                    }
                }
                // An empty reply stores and returns an empty string.
                base.PresetFrequencies = sbPresets.ToString();
                return base.PresetFrequencies;
            }
            set
            {
                base.PresetFrequencies = value;
            }
        }
    
        internal override ReceiverModes ReceiverMode
        {
            get
            {
                return _ReceiverMode;
            }
            
            set
            {
                _ReceiverMode = value;
                var Instruction = string.Empty;
                var Response = string.Empty;

                // Monitor sends VF and Search sends VA; Scan only updates the cached mode and
                // sends nothing.
                switch (_ReceiverMode)
                {
                    case ReceiverModes.Monitor:
                        Instruction = string.Format("VF", _RFSquelchSetting);
                        Response = string.Empty;
                        PerformCompleteInstruction(CommunicationType.Set, Instruction, out Response);
                        break;

                    case ReceiverModes.Search:
                        Instruction = string.Format("VA", _RFSquelchSetting);
                        Response = string.Empty;
                        PerformCompleteInstruction(CommunicationType.Set, Instruction, out Response);
                        break;

                    case ReceiverModes.Scan:
                        break;
                }
            }
        }

        internal override int RFSquelchSetting
        {
            get
            {
                return _RFSquelchSetting;
            }
            
            set
            {

                string Response = string.Empty;
                // Clamps to 0–100 before rescaling, so -5 stores 0 and 150 stores 100.
                if (value < 0) _RFSquelchSetting = 0;
                else if (value > 100) _RFSquelchSetting = 100;
                else _RFSquelchSetting = value;

                // The stored percentage is rescaled to the receiver's 0–255 range with
                // MathHelper.Interpolate and rounded away from zero before being sent after the DB
                // prefix.
                int FormatedValue = (int)Math.Round(DFTools.Classes.MathHelper.Interpolate(_RFSquelchSetting, 0, 100, 0, 255), MidpointRounding.AwayFromZero);
                var Instruction = string.Format("DB{0}", FormatedValue);
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        internal override bool RunContinuousState
        {
            get
            {
                return _RunContinuousState;
            }
            
            set
            {
                // The flag is set before starting or stopping because PerformCompleteInstruction
                // reads _RunContinuousState to decide whether to restart polling after each
                // exchange.
                _RunContinuousState = value;

                if (_RunContinuousState)
                    StartGettingRxData();
                else
                    StopGettingRxData();
            }
        }

        internal override bool SearchingState
        {
            get
            {
                return _SearchingState;
            }
            set
            {
                _SearchingState = value;
                var Instruction = string.Empty;
                var Response = string.Empty;

                // True sends VS; false sends VA, the same command the Search receiver mode uses.
                if (_SearchingState)
                {
                    Instruction = string.Format("VS", _RFSquelchSetting);
                    Response = string.Empty;
                    PerformCompleteInstruction(CommunicationType.Set, Instruction, out Response);
                }
                else
                {
                    Instruction = string.Format("VA", _RFSquelchSetting);
                    Response = string.Empty;
                    PerformCompleteInstruction(CommunicationType.Set, Instruction, out Response);
                }
            }
        }

        internal override double VFOFrequencyA
        {
            get
            {
                // Returns the cached value only; the receiver is not queried.
                return (_vfoFrequencyA / 100000);
            }
            set
            {
                string Response = string.Empty;

                // Same scaling and nine-digit encoding as the Frequency setter, but without
                // clamping to FrequencyRange, and sent with the VA prefix.
                if (value < 0.003) { _vfoFrequencyA = value * 1000; }
                else { _vfoFrequencyA = value * 100000; }

                var Hz = _vfoFrequencyA.ToString("F0", CultureInfo.InvariantCulture).PadLeft(9, '0');
                var Instruction = string.Format("VA{0}0", Hz);
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        internal override double VFOFrequencyB
        {
            get
            {
                return (_vfoFrequencyB / 100000);
            }
            set
            {
                string Response = string.Empty;

                // Same encoding as VFOFrequencyA, sent with the VB prefix and also unclamped.
                if (value < 0.003) { _vfoFrequencyB = value * 1000; }
                else { _vfoFrequencyB = value * 100000; }

                var Hz = _vfoFrequencyB.ToString("F0", CultureInfo.InvariantCulture).PadLeft(9, '0');
                var Instruction = string.Format("VB{0}0", Hz);
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        internal override double VFOFrequencyStepSize
        {
            get
            {
                string Response = string.Empty;
                string Instruction = string.Format("RX");
                PerformCompleteInstruction(CommunicationType.Get, Instruction, out Response);

                if (Response != string.Empty)
                {
                    var tData = Response.Split(' ');
                    var HzResponse = tData[1].Substring(2, 9);
                    var tDemodModeResponse = Convert.ToInt16(tData[1].Substring(11, 1));
                    _vfoFrequencyStepSize = double.Parse(HzResponse, NumberStyles.Float);
                }
                return (_vfoFrequencyStepSize / 100000);
            }
            set
            {
                string Response = string.Empty;

                if (value < 0.003) { _vfoFrequencyStepSize = value * 1000; }
                else { _vfoFrequencyStepSize = value * 100000; }
                var Hz = _frequency.ToString("F0", CultureInfo.InvariantCulture).PadLeft(9, '0');
                var Instruction = string.Format("RF{0}0", Hz);
                PerformCompleteInstruction(CommunicationType.Set, Instruction, out _);
            }
        }

        /// <summary>
        /// Closing runs on a separate thread and the caller waits a fixed second instead of joining
        /// it. Any exception raises a Critical fault and returns false, and true is returned even
        /// when the port was already closed.
        /// </summary>
        public bool ClosePort()
        {
            try
            {
                if (_port.IsOpen)
                {
                    lock (_locker)
                    {
                        new Thread(CloseSerialPortCleanly).Start();
                        Thread.Sleep(1000);
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs Fault = new FaultEventArgs(FaultConditions.Critical, "The RS-232 port did not close properly. \r\n\r\n" + ex.Message);
                ErrorOccured?.Invoke(this, Fault);
                return false;
            }
        }

        public bool OpenPort()
        {
            try
            {
                // Any open port is closed on a background thread with a half-second wait before a
                // new SerialPort replaces the field.
                if (_port != null)
                {
                    if (_port.IsOpen)
                    {
                        new Thread(CloseSerialPortCleanly).Start();
                        Thread.Sleep(500);
                    }
                }

                //Initialise SerialPort and port settings
                _port = new SerialPort(_portName, 9600, Parity.None, 8, StopBits.One)
                {
                    Handshake = Handshake.XOnXOff,
                    NewLine = "\r\n",
                    ReadBufferSize = 4800,
                    ReadTimeout = 4000,
                    WriteTimeout = 4000
                };
                // XOnXOff handshake and a CRLF NewLine mean WriteLine ends each command with CRLF
                // and ReadLine returns one reply line, and the 4-second timeouts bound each read
                // and write. Discarding both buffers right after opening drops bytes left from an
                // earlier session.
                _port.Open();
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                return true;
            }
            catch (Exception ex)
            {
                // Failures raise a Critical fault and return false; Connect then raises its own
                // Minor fault as well.
                FaultEventArgs Fault = new FaultEventArgs(FaultConditions.Critical, "Unable establish RS-232 connection with the Receiver. " + ex.Message);
                ErrorOccured?.Invoke(this, Fault);
                return false;
            }
        }

        internal override void Close()
        {
            // Disposing is set first so later Connect calls return false at once; turning
            // RunContinuousState off stops and joins the poller before the port is closed
            // underneath it.
            Disposing = true;
            RunContinuousState = false;

            ClosePort();
            Connected = false;
        }

        internal override bool Connect()
        {
            if (!Disposing)
            {
                try
                {
                    // setRxType runs before the port is opened, so an unset Type fails without
                    // touching the port or raising a fault.
                    if (!setRxType()) return false;
                    if (OpenPort())
                    {
                        // SetMaxBaud must get an answer to RX at some rate; otherwise the port is
                        // closed and false is returned with Connected left as it was.
                        if (!SetMaxBaud())
                        {
                            ClosePort();
                            return false;
                        }
                        
                        // Squelch is reset to 0 on every successful connect, which sends DB with
                        // the rescaled zero.
                        RFSquelchSetting = 0;
                        Connected = true;
                    }
                    else
                    {
                        Connected = false;
                        FaultEventArgs Fault = new FaultEventArgs(FaultConditions.Minor, "Unable establish RS-232 connection with the Receiver.");
                        ErrorOccured?.Invoke(this, Fault);
                    }
                }
                catch (Exception ex)
                {
                    FaultEventArgs Fault = new FaultEventArgs(FaultConditions.Critical, ex.Message);
                    ErrorOccured?.Invoke(this, Fault);
                    Connected = false;
                }
                return Connected;
            }
            else
                return false;
        }

        /// <summary>
        /// Exceptions from Close or Dispose are swallowed; this runs on its own thread, where an
        /// unhandled exception would end the process.
        /// </summary>
        private void CloseSerialPortCleanly()
        {
            try
            {
                if ((_port != null) && (_port.IsOpen))
                {
                    _port.Close();
                    _port.Dispose();
                    // Clearing the field makes later helpers see no port and return false.
                    _port = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes without waiting or reading, for Command exchanges. A null or closed port, or any
        /// exception, gives false.
        /// </summary>
        private bool CommandInstrument(string command)
        {
            try
            {
                if (_port == null) return false;
                if (_port.IsOpen)
                {
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();
                    _port.WriteLine(command);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads count lines after one query and joins them with CRLF, with no separator after the
        /// last; each read retries once on a blank line. A timeout on any line ends the whole read
        /// and leaves reply empty.
        /// </summary>
        private bool mQueryInstrument(string query, int count, out string reply)
        {
            var sbStringBuilder = new System.Text.StringBuilder();
            reply = string.Empty;
            if (_port == null) return false;
            try
            {
                if (_port.IsOpen)
                {
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();
                    _port.WriteLine(query);
                    // The 100 ms pause gives the receiver time to start answering before the first
                    // ReadLine.
                    System.Threading.Thread.Sleep(100);
                    for (int i = 0; i < count; i++)
                    {
                        var tReply = _port.ReadLine();
                        if (tReply == string.Empty) tReply = _port.ReadLine();
                        sbStringBuilder.Append(tReply);
                        if (i < count - 1) sbStringBuilder.Append("\r\n");
                    }
                    reply = sbStringBuilder.ToString();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors are not reported while the poller thread is being aborted.
                if (RxDataThread == null || RxDataThread.ThreadState != ThreadState.AbortRequested)
                {
                    Classes.FaultEventArgs Fault = new Classes.FaultEventArgs(
                        Classes.FaultConditions.Minor,
                        "Unable to complete query. " + ex.Message);
                    ErrorOccured?.Invoke(this, Fault);
                }
                return false;
            }
        }

        /// <summary>
        /// Pauses the poller around one exchange so its LM query and this command never use the
        /// port at the same time, then restarts it. Response stays empty for Command and Set.
        /// </summary>
        private void PerformCompleteInstruction(CommunicationType type, string Instruction, out string Response)
        {
            Response = string.Empty;

            if (_RunContinuousState)
                StopGettingRxData();

            switch (type)
            {
                case CommunicationType.Command:
                    CommandInstrument(Instruction);
                    break;

                case CommunicationType.Set:
                    SetInstrument(Instruction);
                    break;

                case CommunicationType.Get:
                    // Only Get fills Response; a failed query leaves it empty, which the getters
                    // treat as no new data.
                    QueryInstrument(Instruction, out Response);
                    break;
            }

            if (_RunContinuousState)
                StartGettingRxData();
        }

        /// <summary>
        /// Same stop-and-restart wrapping, for the ten-line query used by PresetFrequencies.
        /// </summary>
        private void PerformCompletemInstruction(string Instruction, int count, out string Response)
        {
            Response = string.Empty;

            if (_RunContinuousState)
                StopGettingRxData();

            mQueryInstrument(Instruction, count, out Response);

            if (_RunContinuousState)
                StartGettingRxData();
        }

        /// <summary>
        /// Discarding both buffers before writing drops any leftover reply, so the ReadLine that
        /// follows sees only the answer to this query. One blank line is skipped; a second blank
        /// returns an empty reply with true.
        /// </summary>
        private bool QueryInstrument(string query, out string reply)
        {
            reply = string.Empty;
            if (_port == null) return false;
            try
            {
                if (_port.IsOpen)
                {
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();
                    _port.WriteLine(query);
                    System.Threading.Thread.Sleep(100);
                    reply = _port.ReadLine();
                    if (reply == string.Empty) reply = _port.ReadLine();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                if (RxDataThread == null || RxDataThread.ThreadState != ThreadState.AbortRequested)
                {
                    Classes.FaultEventArgs Fault = new Classes.FaultEventArgs(
                        Classes.FaultConditions.Minor,
                        "Unable to complete query. " + ex.Message);
                    ErrorOccured?.Invoke(this, Fault);
                }
                return false;
            }
        }
        /// <summary>
        /// Runs on RxDataThread until GetRxDataWorker is cleared; the flag is checked only at the
        /// end of each pass, so a stop takes effect after the current tick and its 250 ms sleep.
        /// TryEnter skips the tick instead of waiting when the heartbeat lock is already held.
        /// </summary>
        private void ReadRxData()
        {
            do
            {
                if (Monitor.TryEnter(_heartbeatLocker))
                {
                    try
                    {
                        // Uses QueryInstrument directly; going through PerformCompleteInstruction
                        // would make this thread call StopGettingRxData and join itself.
                        readSignalMeter();

                        sendRXData();
                    }
                    catch (ThreadAbortException)
                    {
                        // An abort clears the flag so the loop cannot be re-entered.
                        GetRxDataWorker = false;
                        break;
                    }
                    catch (Exception ex)
                    {
                        Classes.FaultEventArgs Fault = new Classes.FaultEventArgs(
                            Classes.FaultConditions.Minor,
                            "Heartbeat Error " + ex.Message);
                        ErrorOccured?.Invoke(this, Fault);
                        // continue jumps to the loop condition, so a failed tick still sleeps and
                        // releases the lock in finally before the next pass.
                        continue;
                    }
                    finally
                    {
                        Thread.Sleep(_heartbeatTimerInterval);
                        Monitor.Exit(_heartbeatLocker);
                    }
                }
            } while (GetRxDataWorker);

            Thread.Sleep(200);
        }

        private void readSignalMeter()
        {
            string Response = string.Empty;
            var Instruction = string.Format("LM");
            QueryInstrument(Instruction, out Response);

            if (Response != string.Empty)
            {
                var ControlChar = Response.Substring(2, 1);
                // AOR8200 replies carry three decimal digits at offset 3; AOR5xxx replies carry
                // two hex digits there, so FF reads as 255.
                if (_type == HardwareType.AOR8200)
                {
                    var SignalMeterRaw = Response.Substring(3, 3);
                    _signalMeter = Convert.ToInt32(SignalMeterRaw);
                }
                else if (_type == HardwareType.AOR5xxx)
                {
                    var SignalMeterRaw = Response.Substring(3, 2);
                    _signalMeter = Int32.Parse(SignalMeterRaw, NumberStyles.AllowHexSpecifier);
                }
                else
                { Classes.FaultEventArgs Fault = new Classes.FaultEventArgs(
                        Classes.FaultConditions.Minor,
                        "Receiver Type Not Set."); ErrorOccured?.Invoke(this, Fault);
                }
            }

            // The 0–255 reading is rescaled to 0–100 so it can be compared with the squelch
            // percentage.
            _signalMeter = (int)Math.Round(DFTools.Classes.MathHelper.Interpolate(_signalMeter, 0, 255, 0, 100), MidpointRounding.AwayFromZero);
            // Squelch counts as broken unless the setting exceeds the meter by more than 4:
            // setting 30 with meter 25 gives 30 > 29, so false; with meter 26, 30 > 30 fails, so
            // true.
            if (_RFSquelchSetting > _signalMeter + 4)
            {
                _RFSquelchBreak = false;
            }
            else
            {
                _RFSquelchBreak = true;
            }
        }

        /// <summary>
        /// Fills the one shared _rxData instance and raises RxDataReady with it, so handlers
        /// receive the same object on every tick and see it change on the next. Frequency, mode and
        /// bandwidth come from cached fields last set or read by the properties; only the signal
        /// meter and squelch break are fresh, and the VFO fields are not filled.
        /// </summary>
        private void sendRXData()
        {
            _rxData.UpdateTime();
            _rxData.Frequency = _frequency / 100000;
            _rxData.DemodMode = _demodMode.ToString();
            _rxData.RFSquelchSetting = _RFSquelchSetting;
            _rxData.SignalMeter = _signalMeter;
            _rxData.RFSquelchBreak = _RFSquelchBreak;
            if(_type == HardwareType.AOR5xxx)
            { _rxData.Bandwidth = _bandwidth.ToString(); }
            else
            { _rxData.Bandwidth = "Fixed"; }

            //Send data out
            RxDataReady?.Invoke(this, _rxData);
        }

        /// <summary>
        /// Writes and waits 100 ms without reading any reply. Unlike CommandInstrument and the
        /// query helpers, it catches no port exceptions, so they reach the caller.
        /// </summary>
        private bool SetInstrument(string message)
        {
            if (_port == null) return false;
            if (_port.IsOpen)
            {
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                _port.WriteLine(message);
                System.Threading.Thread.Sleep(100);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Tries RX at the current rate, and each failure sets the next rate from the table,
        /// starting with 9600 again. A receiver at 38400 fails twice at 9600 and once at 19200,
        /// then answers on the fourth pass, and the final check returns true. At 115200 the rate is
        /// set on the last failure, and only the check after the loop succeeds. Each failed query
        /// waits out the 4 s timeout and raises a Minor fault.
        /// </summary>
        private bool SetMaxBaud()
        {
            int[] Baud = { 9600, 19200, 38400, 57600, 115200 };
            var Response = string.Empty;

            for(int iIndex = 0; iIndex < Baud.Length; iIndex++)
            {
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                if (QueryInstrument("RX", out Response))
                {
                    break;
                }
                else
                {
                    _port.BaudRate = Baud[iIndex];
                }
            }
            if (QueryInstrument("RX", out Response))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fills RXMode with the family's mode codes and sets _demodIndex. Entries are appended on
        /// each call, but DemodMode reads only positions 0–4, so repeated connects still read the
        /// same codes.
        /// </summary>
        private bool setRxType()
        {
            if (_type == HardwareType.AOR5xxx)
            { 
                RXMode.AddRange(new int[] {0, 1, 2, 3, 4});
                _demodIndex = 5;
                return true;
            }
            else if (_type == HardwareType.AOR8200)
            {
                RXMode.AddRange(new int[] { 0, 2, 4, 3, 5 });
                _demodIndex = 4;
                return true;
            }
            else
                return false;
        }

        private void StartGettingRxData()
        {
            // A running old thread is stopped first, then the field is replaced.
            if (RxDataThread != null)
            {
                if (RxDataThread.ThreadState == ThreadState.Running)
                {
                    StopGettingRxData();
                }
                RxDataThread = null;
            }

            // The flag must be set before Start: ReadRxData's do-while checks it after the first
            // pass and would exit after one tick otherwise.
            GetRxDataWorker = true;
            RxDataThread = new Thread(() =>
            {
                ReadRxData();
            });
            RxDataThread.Start();
        }

        private void StopGettingRxData()
        {
            // Does nothing if the flag is already clear; Join waits at most 3 s and then returns
            // whether or not the thread has ended.
            if (GetRxDataWorker)
            {
                GetRxDataWorker = false;
                RxDataThread.Join(3000);
            }
        }

        #region Enums
        private enum BWModes
        {
            Hz500,
            kHz3,
            kHz6,
            kHz15,
            kHz30,
            kHz110,
            kHz220
        };

        /// <summary>
        /// Selects which helper PerformCompleteInstruction calls: write only, write and pause, or
        /// write and read one line.
        /// </summary>
        private enum CommunicationType
        {
            Command,
            Set,
            Get
        };

        private enum RXModes
        {
            FM,
            AM,
            LSB,
            USB,
            CW
        };
        #endregion

    }

    /// <summary>
    /// One reading as published by RxDataReady; the ProtoMember numbers fix the protobuf field
    /// tags, so renumbering changes the wire format. Index has no ProtoMember and is not
    /// serialized.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class RXData
    {
        /// <summary>
        /// AddedTime is local time at construction; sendRXData refreshes it through UpdateTime on
        /// every tick.
        /// </summary>
        public RXData()
        {
            AddedTime = DateTime.Now;
        }

        /// <summary>
        /// Builds a reading from a DataRow and records its row position in Index; AddedTime comes
        /// from the row, not the clock.
        /// </summary>
        public RXData(System.Data.DataRow row, int index)
        {
            PopulateFromDataRow(row);
            this.Index = index;
        }

        [ProtoBuf.ProtoMember(1)]
        public DateTime AddedTime;

        [ProtoBuf.ProtoMember(2)]
        public double Frequency;

        [ProtoBuf.ProtoMember(3)]
        public string DemodMode = string.Empty;

        [ProtoBuf.ProtoMember(4)]
        public int SignalMeter;

        [ProtoBuf.ProtoMember(5)]
        public bool RFSquelchBreak;

        [ProtoBuf.ProtoMember(6)]
        public int RFSquelchSetting;

        [ProtoBuf.ProtoMember(7)]
        public double VFOFrequencyA;

        [ProtoBuf.ProtoMember(8)]
        public double VFOFrequencyB;

        [ProtoBuf.ProtoMember(9)]
        public double VFOFrequencyStepSize;

        [ProtoBuf.ProtoMember(10)]
        public string Bandwidth = string.Empty;

        public int Index;

        /// <summary>
        /// Exact, case-sensitive match: only True gives true, so true, TRUE or null all give false.
        /// </summary>
        public bool BoolFromString(string b)
        {
            if (b == "True")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Emits time, frequency, mode, squelch setting, signal meter and bandwidth in that order,
        /// with the time and both strings in single quotes; RFSquelchBreak and the VFO fields are
        /// left out. Frequency uses invariant culture, so its decimal separator is a dot.
        /// </summary>
        public override string ToString()
        {
            return "'" + this.AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', " + Frequency.ToString(CultureInfo.InvariantCulture) + ", '" + this.DemodMode + "', " +
                this.RFSquelchSetting.ToString() + ", " + this.SignalMeter.ToString() + ", '" + this.Bandwidth + "'";
        }

        public void UpdateTime()
        {
            this.AddedTime = DateTime.Now;
        }

        /// <summary>
        /// Direct casts need each column present with the exact type, and a DBNull or differently
        /// typed value throws. Fields not listed keep their defaults.
        /// </summary>
        private void PopulateFromDataRow(System.Data.DataRow row)
        {
            this.AddedTime = (DateTime)row["DateAdded"];
            this.Frequency = (double)row["Frequency"];
            this.DemodMode = (string)row["DemodulationMode"];
            this.RFSquelchSetting = (int)row["SquelchSetting"];
            this.SignalMeter = (int)row["SignalMeter"];
            this.Bandwidth = (string)row["Bandwidth"];
        }
    }
}
