/*
 * Drives a spectrum analyzer over an RS-232 serial link, turning property reads and writes into
 * short text exchanges and turning background threads into a stream of 301-point traces. Every
 * exchange has the same shape: a mode word ("cmd", "set" or "get") and then the instruction, each
 * answered by a numeric status line where 0 means accepted; queries then read one more reply line.
 * Property accessors go through PerformCompleteInstruction, which pauses the continuous trace
 * worker while the shared port is busy and restarts it afterwards. Frequencies are exposed in MHz
 * but cached in Hz. Each processed trace copies the cached settings into the one shared
 * spectrumData object before TraceReady fires. Connect has to open the port and settle the baud
 * rate before any exchange can reach the instrument.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public class RandS_FSH3 : SAHardware
    {
        /// <summary>
        /// Chooses the handshake PerformCompleteInstruction uses: Command goes through
        /// CommandInstrument, Set through SetInstrument, and Get through QueryInstrument, which
        /// also returns a reply line.
        /// </summary>
        private enum CommunicationType
        {
            Command,
            Set,
            Get
        }

        /// <summary>
        /// Named by the numeric status the instrument returns after each line; GetErrorMessage
        /// casts the status to this enum to pick its message.
        /// </summary>
        private enum ErrorCodes
        {
            NO_ERROR,
            SYNTAX_ERROR,
            EXECUTION_ERROR,
            DATASET_STORAGE_FULL,
            NOT_ALLOWED,
            OUT_OF_RANGE
        }

        private readonly String _Units = String.Empty;
        /// <summary>
        /// Set by Close; once it is true, Connect returns false for the rest of this object's life.
        /// </summary>
        private bool Disposing = false;

        /// <summary>
        /// Maps PowerUnitType values 0–2 to the instrument's unit codes. It swaps 1 and 2, so the
        /// same table converts in both directions: setting 1 sends 2, and a reply of 2 decodes back
        /// to 1.
        /// </summary>
        private int[] powUnits = {0, 2, 1};
        private bool singleSweepInProgress = false;
        private SerialPort _port;
        private string _portName;
        private int _AttenSetting;
        /// <summary>
        /// Center, span, start and stop are cached in Hz; their public properties divide by
        /// 1,000,000 to report MHz.
        /// </summary>
        private double _CenterFreq;
        private int _AutoRBWRatio = 1000;
        private bool _AutoRBWState = true;
        /// <summary>
        /// Once either RBW accessor has run, this holds MHz, which is also the unit copied into
        /// spectrumData.
        /// </summary>
        private double _RBW = 100000;
        private PowerUnitType _PowerUnits;
        private bool _preAmp;
        private int _RefLevel;
        private double _SpanFrequency;
        private double _StartFreq;
        private double _StopFreq;
        private int _TraceAveragingCount = 1;
        private TraceType _Trace1Type;
        /// <summary>
        /// Read on other threads by GetTraceData's loop and by QueryTrace's byte wait, hence
        /// volatile; DoSingleSweep also raises it for the length of one trace read.
        /// </summary>
        private volatile bool GetTraceDataWorker = false;
        private TriggerEventType _TriggerEvent = TriggerEventType.Internal;
        private Thread ProcessDataThread;

        /// <summary>
        /// Resolution bandwidths in Hz, in the instrument's order: the command index is the list
        /// position plus one, so 100 Hz is index 1.
        /// </summary>
        private double[] rbwValues =
        {
                100.0, 300.0, 1000.0, 3000.0, 10000.0, 30000.0, 100000.0, 300000.0, 1000000.0, 200000.0,
        };

        private double[] scaleValues =
        {
                .1, .2, .5, 1.0, 2.0, 5.0, 10.0
        };

        private int _VerticalPosition;
        private int _VerticalScale = 1;
        private bool _RunContinuousState;
        private List<double> rbwList = new List<double>();
        private Thread SingleSweepThread;
        private SAData spectrumData = new SAData();
        private Thread SweepThread;
        /// <summary>
        /// Milliseconds to wait after a close before the port is reused or Close returns.
        /// </summary>
        private const int MAX_RESPONSE_TIME = 500;
        /// <summary>
        /// Static, so the lock taken in ClosePort is shared by every instance of this class.
        /// </summary>
        private static readonly object _locker = new object();

        public RandS_FSH3()
        {
            // The RBW accessors search and index this list rather than the array.
            rbwList.AddRange(rbwValues);

            // create hardware limits
            HardwareLimits = new SAHardwareLimits()
            {
                CenterFrequency = new SAHardwareLimits.MinMaxPair(2, 2995),
                RBWFrequency = new SAHardwareLimits.MinMaxPair(.0001, 1),
                SpanFrequency = new SAHardwareLimits.MinMaxPair(.0001, 3000)
            };
        }

        public override event ErrorHandler ErrorOccured;

        public override event EventHandler TraceReady;

        internal override string Address
        {
            set => _portName = value;
            get => _portName;
        }

        internal override int Attenuation
        {
            set { }
            // Writes are ignored; reads return the value SetAttenuationValue derives from the
            // reference level.
            get => _AttenSetting;
        }

        internal override int AutoRBWRatio
        {
            // Stored only; no command is sent to the instrument.
            set => _AutoRBWRatio = value;
            get => _AutoRBWRatio;
        }

        internal override bool AutoRBWState
        {
            set
            {
                _AutoRBWState = value;
                // Sends 1 or 0; the getter treats any nonzero reply as on.
                var cmd = $"AUTORBW, {(_AutoRBWState ? 1 : 0)}";
                var response = String.Empty;
                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);
            }
            get
            {
                var response = String.Empty;
                var cmd = string.Format("AUTORBW");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                // A failed or unanswered query leaves the reply empty, so the last cached value is
                // returned instead of a fresh one.
                if (response != String.Empty)
                {
                    _AutoRBWState = Int16.Parse(response) == 0 ? false : true;
                }

                return _AutoRBWState;
            }
        }

        internal override double CenterFrequency
        {
            set
            {
                var response = string.Empty;

                // The MHz value is clamped to 2–2995 before conversion: 5000 becomes 2995 MHz,
                // sent as 2995000000 Hz.
                _CenterFreq = VerifyLimit(HardwareLimits.CenterFrequency, value) * 1000000;

                var cmd = string.Format("FREQ, {0}", _CenterFreq);

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);

                // Half the previous start-to-stop range; moving both edges by it keeps the span
                // while shifting the center. Example: start 100 MHz, stop 200 MHz, new center 500
                // MHz gives start 450 MHz and stop 550 MHz.
                var oldSpan = (_StopFreq - _StartFreq) / 2;

                _StopFreq = _CenterFreq + oldSpan;
                _StartFreq = _CenterFreq - oldSpan;
            }
            get
            {
                var response = string.Empty;
                var cmd = string.Format("FREQ");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _CenterFreq = Double.Parse(response, System.Globalization.NumberStyles.Float);

                    // If the span has never been read, the discarded SpanFrequency read fills the
                    // cache first, so start and stop are not both set to the center.
                    if (_SpanFrequency == 0)
                    {
                        _ = SpanFrequency;
                    }

                    _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                    _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                }

                // The instrument replies in Hz; callers get MHz.
                return _CenterFreq / 1000000;
            }
        }

        internal override PowerUnitType PowerUnits
        {
            set
            {
                _PowerUnits = value;

                var idx = (int) _PowerUnits;

                // Any enum value outside 0–2 is sent as the first table entry.
                if (idx < 0 || idx > 2)
                {
                    idx = 0;
                }

                var cmd = $"UNIT, {powUnits[idx]}";

                var response = String.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);
            }
            get
            {
                var response = String.Empty;
                var cmd = string.Format("UNIT");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    // The reply is decoded through the same swapped table, so a value set here
                    // reads back unchanged.
                    var idx = powUnits[Int16.Parse(response)];

                    if (idx < 0 || idx > 2)
                    {
                        _PowerUnits = PowerUnitType.Error;
                    }
                    else
                    {
                        _PowerUnits = (PowerUnitType) idx;
                    }
                }

                return _PowerUnits;
            }
        }

        internal override bool PreAmpState
        {
            set
            {
                _preAmp = value;
                var state = value ? 1 : 0;
                var cmd = $"PREAMP, {state}";

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);
            }
            get
            {
                var response = String.Empty;
                var cmd = string.Format("PREAMP");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _preAmp = Int16.Parse(response) == 0 ? false : true;
                }

                return _preAmp;
            }
        }

        internal override double RBW
        {
            set
            {
                // Clamped to 0.0001–1 MHz and converted to Hz: 0.002 MHz becomes 2000 Hz.
                var desiredRBW = (VerifyLimit(HardwareLimits.RBWFrequency, value) * 1000000);

                // Picks the list entry closest to the request. For 2000 Hz, 1000 and 3000 are both
                // 1000 away, and OrderBy keeps list order on ties, so 1000 Hz wins.
                var selectedValue = rbwList.OrderBy(x => Math.Abs((long) x - desiredRBW)).First();

                _RBW = selectedValue / 1000000;

                // The instrument numbers bandwidths from 1, so 1000 Hz at position 2 is sent as
                // "rbw, 3".
                var idx = rbwList.IndexOf(selectedValue) + 1;

                var cmd = $"rbw, {idx}";

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);
            }
            get
            {
                var cmd = string.Format("rbw");

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    // The reply is that 1-based index; it is turned back into Hz from the list and
                    // then into MHz.
                    _RBW = rbwList[Convert.ToInt16(response) - 1] / 1000000;
                }

                return _RBW;
            }
        }

        internal override int ReferenceLevel
        {
            set
            {
                // Attenuation is not read from the instrument; SetAttenuationValue derives it from
                // this cached level.
                _RefLevel = value;

                var cmd = $"REFLVL, {_RefLevel}";

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);

                // this will set the attenuation as well
                SetAttenuationValue();
            }
            get
            {
                string response = String.Empty;

                string cmd = string.Format("REFLVL");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _RefLevel = Int16.Parse(response);
                }

                // Each read also resets the vertical position to the reference level.
                _VerticalPosition = _RefLevel;

                // this will set the attenuation as well
                SetAttenuationValue();

                return _RefLevel;
            }
        }

        internal override bool RunContinuousState
        {
            set
            {
                int state = value ? 1 : 0;
                var cmd = $"SWPCONT, {state}";

                var response = string.Empty;

                // _RunContinuousState is only updated at the end of this setter, so
                // PerformCompleteInstruction sees the previous state. Switching off pauses and
                // restarts the worker around the command, and the line below then stops it for
                // good.
                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);

                if (!value)
                {
                    StopGettingTraceData();
                }
                else if (!GetTraceDataWorker)
                {
                    StartGettingTraceData();
                }

                _RunContinuousState = value;
            }
            get
            {
                var response = String.Empty;
                var cmd = string.Format("SWPCONT");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _RunContinuousState = Int16.Parse(response) == 0 ? false : true;
                }

                return _RunContinuousState;
            }
        }

        internal override double SpanFrequency
        {
            set
            {
                // Clamped to 0.0001–3000 MHz and stored in Hz.
                _SpanFrequency = VerifyLimit(HardwareLimits.SpanFrequency, value) * 1000000;
                var cmd = $"SPAN,{_SpanFrequency}";

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);

                // Recomputed around the cached center, not one read back from the instrument.
                _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                _StartFreq = _CenterFreq - (_SpanFrequency / 2);
            }
            get
            {
                var response = string.Empty;
                var cmd = string.Format("SPAN");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _SpanFrequency = Double.Parse(response, System.Globalization.NumberStyles.Float);
                }

                return _SpanFrequency / 1000000;
            }
        }

        internal override double StartFrequency
        {
            // Local only: nothing is sent, and the value is overwritten whenever the center or
            // span is set, or the center is read.
            set => _StartFreq = value * 1000000;
            get => _StartFreq / 1000000;
        }

        internal override double StopFrequency
        {
            set => _StopFreq = value * 1000000;
            get => _StopFreq / 1000000;
        }

        internal override TraceType Trace1Type
        {
            set
            {
                // The mode is sent as a number from getTraceValue, for example MaxHold as 2.
                var cmd = $"TRACEMODE, {getTraceValue(value)}";

                var response = string.Empty;

                PerformCompleteInstruction(CommunicationType.Set, cmd, out response);

                _Trace1Type = value;
            }
            get
            {
                var response = String.Empty;
                var cmd = string.Format("TRACEMODE");

                PerformCompleteInstruction(CommunicationType.Get, cmd, out response);

                if (response != String.Empty)
                {
                    _Trace1Type = getTraceType(Int16.Parse(response));
                }

                return _Trace1Type;
            }
        }

        internal override int TraceAveragingCount
        {
            // Stored only, like the trigger event and the vertical settings below; none of these
            // four properties sends a command.
            set => _TraceAveragingCount = value;
            get => _TraceAveragingCount;
        }

        internal override TriggerEventType TriggerEvent
        {
            set => _TriggerEvent = value;
            get => _TriggerEvent;
        }

        internal override int VerticalPosition
        {
            set => _VerticalPosition = value;
            get => _VerticalPosition;
        }

        internal override int VerticalScale
        {
            set => _VerticalScale = value;
            get => _VerticalScale;
        }

        public bool ClosePort()
        {
            try
            {
                // If the port was never opened, _port is null and the exception lands in the
                // catch, which raises a medium error and returns false.
                if (_port.IsOpen)
                {
                    lock (_locker)
                    {
                        // The close runs on its own thread, and the one-second sleep holds the
                        // lock until it has had time to finish.
                        new Thread(CloseSerialPortCleanly).Start();

                        // close the socket, give it time to finish, 50 ms is not enough
                        Thread.Sleep(1000);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.medium, Classes.ErrorType.connection,
                        "The RS-232 port did not close properly. \r\n\r\n" + ex.Message);

                ErrorOccured?.Invoke(this, newErrorEventArgs);

                return false;
            }
        }

        public bool OpenPort()
        {
            try
            {
                if (_port != null && _port.IsOpen)
                {
                    // An open port is closed on a background thread; the 500 ms wait lets that
                    // finish before a new SerialPort is created on the same name.
                    new Thread(CloseSerialPortCleanly).Start();
                    Thread.Sleep(MAX_RESPONSE_TIME);
                }

                // 115200 baud, 8N1, no handshake, carriage-return line ending, 4 s read and write
                // timeouts; SetMaxBaud may change the rate later.
                _port = new SerialPort(_portName, 115200, Parity.None, 8, StopBits.One)
                {
                    Handshake = Handshake.None,
                    DtrEnable = true,
                    RtsEnable = true,
                    NewLine = "\r",
                    ReadBufferSize = 4800,
                    ReadTimeout = 4000,
                    WriteTimeout = 4000
                };

                _port.Open();

                // remove any junk that was in the buffer.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                
                return true;
            }
            catch (Exception ex)
            {
                var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.critical, Classes.ErrorType.connection,
                    "Unable establish RS-232 connection with the SA instrument. " + ex.Message);

                ErrorOccured?.Invoke(this, newErrorEventArgs);

                return false;
            }
        }

        internal override void Close()
        {
            try
            {
                // Set first so that any Connect made while closing is refused.
                Disposing = true;
                StopGettingTraceData();

                // Waits only for the most recent processing thread, and only while it is still
                // running.
                if (ProcessDataThread != null && ProcessDataThread.ThreadState == ThreadState.Running)
                {
                    ProcessDataThread.Join();
                }

                ClosePort();

                // don't leave the device hanging
                Thread.Sleep(MAX_RESPONSE_TIME);

                // Any exception during shutdown is swallowed, so Close never throws.
                Connected = false;
            }
            catch
            {
            }
        }

        internal override bool Connect()
        {
            if (!Disposing)
            {
                try
                {
                    if (OpenPort())
                    {
                        // A failed baud negotiation closes the port and returns false without
                        // raising ErrorOccured.
                        if (!SetMaxBaud())
                        {
                            ClosePort();
                            return false;
                        }

                        // Sent directly, outside PerformCompleteInstruction, and its status result
                        // is not checked.
                        SetInstrument("TRACEDET, 3");

                        Connected = true;
                    }
                    else
                    {
                        Connected = false;

                        var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.critical, Classes.ErrorType.connection,
                                "Unable establish RS-232 connection with the Spectrum Analyzer.");

                        ErrorOccured?.Invoke(this, newErrorEventArgs);
                    }
                }
                catch (Exception ex)
                {
                    var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.critical, Classes.ErrorType.connection, ex.Message);

                    ErrorOccured?.Invoke(this, newErrorEventArgs);

                    Connected = false;
                }

                return Connected;
            }
            return false;
            
        }

        internal override void DoAutoLevel()
        {
            // Relies on a trace already stored in spectrumData. The peak plus 10 is truncated to
            // int before RoundDown: a peak of -32.4 gives -22.
            var noSignalLevel = ConvertToScaleUnits(_PowerUnits, -50);

            //analyze spectrum: the trace peak, never below -50 dBm in scale units
            var maxValue = Math.Max(spectrumData.Trace.Max(), noSignalLevel);

            //set reference level
            ReferenceLevel = RoundDown((int) (maxValue + 10));
            // The getter queries the instrument, so the vertical position matches the level it
            // accepted.
            VerticalPosition = ReferenceLevel;
        }

        internal override void DoTrace()
        {
            // stop the infinite thread
            StopGettingTraceData();

            // A new sweep is not started while the flag shows one is still waiting.
            if (!singleSweepInProgress)
            {
                SingleSweepThread = new Thread(() => DoSingleSweep());
                SingleSweepThread.Start();
            }
        }

        internal override void DoTraceResetHolds()
        {
            // The read queries the instrument, and each of the three steps goes through
            // PerformCompleteInstruction.
            var mode = Trace1Type;
            Trace1Type = TraceType.Normal;
            Trace1Type = mode;
        }

        // This method is to ensure a proper close of the port.
        private void CloseSerialPortCleanly()
        {
            // Runs on its own thread from ClosePort and OpenPort. Afterwards _port is null, so the
            // exchange methods return false until OpenPort runs again.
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

        private bool CommandInstrument(String command)
        {
            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen)
            {
                try
                {
                    // Stale bytes are dropped so the next ReadLine sees only this exchange's
                    // status.
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();

                    _port.WriteLine("cmd");

                    // A status other than 0 ends the exchange. A non-numeric line or a timeout
                    // throws, and the catch returns false.
                    if (Convert.ToInt16(_port.ReadLine()) != 0)
                    {
                        return false;
                    }

                    _port.WriteLine(command);

                    if (Convert.ToInt16(_port.ReadLine()) != 0)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }

        private void DoSingleSweep()
        {
            // The flag is raised before any port traffic, so DoTrace will not start a second sweep
            // meanwhile.
            var sweepTimeStr = string.Empty;
            singleSweepInProgress = true;

            QueryInstrument("SWPTIME", out sweepTimeStr);
            // If the sweep time does not parse, it stays 0 and the wait below lasts only the 200
            // ms margin.
            Double.TryParse(sweepTimeStr, out var SweepTime);

            // will start a single sweep
            CommandInstrument("INIT");

            // The wait is the sweep time plus 200 ms, checked every 50 ms: a reply of "0.5" waits
            // up to 700 ms.
            var WaitEnd = DateTime.Now;

            do
            {
                if (!singleSweepInProgress)
                {
                    break;
                }

                Thread.Sleep(50);
            }
            while (DateTime.Now < WaitEnd.AddMilliseconds((SweepTime * 1000) + 200));

            singleSweepInProgress = false;
            // Raised so that QueryTrace waits until the full 1205 bytes are buffered; it is
            // lowered again once the read is done.
            GetTraceDataWorker = true;

            var LastSweepTrace = new double[301];
            QueryTrace(out LastSweepTrace);

            // Processing runs on its own thread; PerformCompleteInstruction and Close join
            // whichever thread this field last held.
            ProcessDataThread = new Thread(() => ProcessIncomingTrace(LastSweepTrace));
            ProcessDataThread.Start();

            GetTraceDataWorker = false;
        }

        private string GetErrorMessage(int error)
        {
            var msg = String.Empty;

            // A code outside the enum matches no case and yields an empty message.
            switch ((ErrorCodes) error)
            {
                case ErrorCodes.NO_ERROR:
                    msg = "No Error";
                    break;

                case ErrorCodes.SYNTAX_ERROR:
                    msg = "There was a syntax error in the command.";
                    break;

                case ErrorCodes.EXECUTION_ERROR:
                    msg = "There was an execution error.";
                    break;

                case ErrorCodes.DATASET_STORAGE_FULL:
                    msg = "The dataset is full.";
                    break;

                case ErrorCodes.NOT_ALLOWED:
                    msg = "The command was not allowed.";
                    break;

                case ErrorCodes.OUT_OF_RANGE:
                    msg = "The command parameters were out of range.";
                    break;
            }

            return msg;
        }

        private void GetTraceData()
        {
            // The body runs at least once, even if the flag is already false. Each pass replaces
            // ProcessDataThread, so later joins wait only for the newest one.
            do
            {
                var LastSweepTrace = new double[301];
                QueryTrace(out LastSweepTrace);

                ProcessDataThread = new Thread(() => ProcessIncomingTrace(LastSweepTrace));
                ProcessDataThread.Start();

                Thread.Sleep(50);
            }
            while (GetTraceDataWorker);

            // some threads are still running so lets wait
            Thread.Sleep(100);
        }

        private TraceType getTraceType(int traceValue)
        {
            var t = TraceType.Normal;

            // Codes outside 0–3 fall back to Normal, and getTraceValue below maps the same four
            // modes back.
            switch (traceValue)
            {
                // NORMAL
                case 0:
                    t = TraceType.Normal;
                    break;

                // AVERAGE
                case 1:
                    t = TraceType.Average;
                    break;

                // MAXHOLD
                case 2:
                    t = TraceType.MaxHold;
                    break;

                // MINHOLD
                case 3:
                    t = TraceType.MinHold;
                    break;

                default:
                    t = TraceType.Normal;
                    break;
            }

            return t;
        }

        private int getTraceValue(TraceType tt)
        {
            var i = 0;

            switch (tt)
            {
                // NORMAL
                case TraceType.Normal:
                    i = 0;
                    break;

                // AVERAGE
                case TraceType.Average:
                    i = 1;
                    break;

                // MAXHOLD
                case TraceType.MaxHold:
                    i = 2;
                    break;

                // MINHOLD
                case TraceType.MinHold:
                    i = 3;
                    break;

                default:
                    i = 0;
                    break;
            }

            return i;
        }

        private void PerformCompleteInstruction(CommunicationType type, string Instruction, out string Response)
        {
            Response = string.Empty;

            //// when in continuous mode it locks everything up.
            if (_RunContinuousState)
            {
                StopGettingTraceData();
            }

            // Waits for trace processing that is still running before the port is used for the
            // instruction.
            if (ProcessDataThread != null && ProcessDataThread.ThreadState == ThreadState.Running)
            {
                ProcessDataThread.Join();
            }

            // The exchange methods' results are dropped here; SetInstrument raises its own error
            // event when the instrument rejects an instruction.
            switch (type)
            {
                case CommunicationType.Command:
                    CommandInstrument(Instruction);
                    break;

                case CommunicationType.Set:
                    SetInstrument(Instruction);
                    break;

                case CommunicationType.Get:
                    QueryInstrument(Instruction, out Response);
                    break;
            }

            //// when in continuous mode and we stop it locks everything up.
            if (_RunContinuousState)
            {
                // Restarts a fresh polling thread after the instruction; the one stopped above has
                // already ended its loop.
                StartGettingTraceData();
            }
        }

        private void ProcessIncomingTrace(object traceDataObject)
        {
            // The same SAData instance is filled and raised for every trace, so a handler that
            // keeps it will see it change with the next trace.
            spectrumData.UpdateTime();

            var trace = traceDataObject as double[];

            // Only dBV is converted; with any other unit the values from QueryTrace are passed on
            // unchanged.
            if (_PowerUnits == PowerUnitType.dBV)
            {
                trace = GARMETIX.Spectrum.Utilities.Conversions.ConvertPower.FromdBmArrayTo(GARMETIX.Spectrum.Utilities.Conversions.PowerUnits.dBV,
                    trace);
            }

            spectrumData.StartFreq = _StartFreq / 1000000;
            spectrumData.StopFreq = _StopFreq / 1000000;
            spectrumData.CenterFreq = _CenterFreq / 1000000;
            spectrumData.RBW = _RBW;
            // The count is fixed to match the 301 points QueryTrace decodes.
            spectrumData.NumberOfRecords = 301;
            spectrumData.RefLevel = _RefLevel;
            spectrumData.Units = _PowerUnits.ToString();
            spectrumData.Trace = trace;
            spectrumData.Span = _SpanFrequency / 1000000;
            spectrumData.Attenuation = Convert.ToInt32(_AttenSetting);
            spectrumData.PreAmp = _preAmp;
            // Always reported as Average, whatever detector Connect set on the instrument.
            spectrumData.DetectionMode = DetectionModeType.Average.ToString();
            spectrumData.TraceNumber = 1;
            spectrumData.TraceType = _Trace1Type.ToString();

            // Raised on the processing thread, not on the thread that set any property.
            TraceReady?.Invoke(this, spectrumData);
        }

        private bool QueryInstrument(String query, out string reply)
        {
            reply = String.Empty;

            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen)
            {
                try
                {
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();

                    // Unlike set and cmd, a 200 ms pause follows the mode word before its status
                    // is read.
                    _port.WriteLine("get");

                    Thread.Sleep(200);

                    if (Convert.ToInt16(_port.ReadLine()) != 0)
                    {
                        return false;
                    }

                    _port.WriteLine(query);

                    if (Convert.ToInt16(_port.ReadLine()) != 0)
                    {
                        return false;
                    }

                    // need the serial port to catch up or we get a null string
                    Thread.Sleep(100);

                    // The reply line is taken as sent, without its carriage return; callers treat
                    // an empty string as no answer.
                    reply = _port.ReadLine();

                    return true;
                }
                catch (Exception ex)
                {
                    var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.medium, Classes.ErrorType.connection,
                        "Unable to complete query. " + ex.Message);

                    ErrorOccured?.Invoke(this, newErrorEventArgs);

                    return false;
                }
            }
            return false;
        }

        private bool QueryTrace(out double[] traceData)
        {
            byte[] DataBuffer = new byte[301 * 4 + 1]; //Trace data, 301 points, 4 bytes per point, 1 header byte,

            // Replaced even when the read fails, so callers get 301 zeros instead of stale data.
            traceData = new double[301];

            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen)
            {
                try
                {
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();

                    _port.WriteLine("get");

                    // A rejected "get" raises a low error with the message from GetErrorMessage.
                    var ReturnValue = Convert.ToInt16(_port.ReadLine());

                    if (ReturnValue != 0)
                    {
                        var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.low, Classes.ErrorType.connection,
                            GetErrorMessage(ReturnValue));

                        ErrorOccured?.Invoke(this, newErrorEventArgs);

                        return false;
                    }

                    _port.WriteLine("tracebin");

                    ReturnValue = Convert.ToInt16(_port.ReadLine());

                    if (ReturnValue != 0)
                    {
                        return false;
                    }

                    // we want to let the rs232 port catch up so we don't read garbage
                    do
                    {
                    }
                    while (GetTraceDataWorker && _port.BytesToRead < 301 * 4 + 1);

                    // When GetTraceDataWorker is false, the wait above ends at once, so only the
                    // bytes already received are read.
                    var inBytes = _port.BytesToRead;
                    _port.Read(DataBuffer, 0, inBytes);

                    var j = 0;

                    // Each point is a 32-bit integer in machine byte order, divided by 1000: a raw
                    // -45230 becomes -45.23.
                    for (var i = 0; i < 301; i++)
                    {
                        traceData[i] = BitConverter.ToInt32(DataBuffer, j) / 1000.0;
                        j += 4;
                    }

                    return true;
                }
                catch
                {
                    var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.critical, Classes.ErrorType.connection,
                        "Unable establish RS-232 connection with the Spectrum Analyzer.");

                    ErrorOccured?.Invoke(this, newErrorEventArgs);

                    return false;
                }
            }

            return false;
        }

        private void SetAttenuationValue()
        {
            // Maps the reference level to attenuation in 10-unit bands: -25 gives 0, -15 gives 10,
            // 0 gives 20, 5 gives 30.
            if (_RefLevel <= -20)
            {
                _AttenSetting = 0;
            }

            if (_RefLevel > -20 && _RefLevel <= -10)
            {
                _AttenSetting = 10;
            }

            if (_RefLevel > -10 && _RefLevel <= 0)
            {
                _AttenSetting = 20;
            }

            if (_RefLevel > 0)
            {
                _AttenSetting = 30;
            }
        }

        private bool SetInstrument(String message)
        {
            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen)
            {
                // Unlike QueryInstrument, there is no try/catch here, so timeouts and non-numeric
                // status lines throw to the caller.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                _port.WriteLine("set");

                if (Convert.ToInt16(_port.ReadLine()) != 0)
                {
                    return false;
                }

                _port.WriteLine(message);

                // Only a rejected instruction raises an error event; a rejected "set" returns
                // false silently.
                if (Convert.ToInt16(_port.ReadLine()) != 0)
                {
                    var newErrorEventArgs = new Classes.ErrorEventArgs(Classes.ErrorLevel.low, Classes.ErrorType.connection,
                        "Unable to complete instrument command.");

                    ErrorOccured?.Invoke(this, newErrorEventArgs);

                    return false;
                }

                return true;
            }

            return false;
        }

        private bool SetMaxBaud()
        {
            // Tried in order after the port opens at 115200.
            int[] baudRates = {9600, 19200, 38400, 57600, 115200};

            string buf = String.Empty;
            var maxbaud = 115200;

            for (var i = 0; i < baudRates.Length; i++)
            {
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                // query the instrument for its id if we are able to read, we have the correct baud rate.               
                if (QueryInstrument("IDN?", out buf))
                {
                    // The first rate that answers IDN? is kept in maxbaud.
                    break;
                }

                // After a failed probe the port moves to the next rate. For an instrument at
                // 38400: 115200 fails, then 9600 and 19200 fail, and 38400 answers, leaving
                // maxbaud at 38400.
                maxbaud = _port.BaudRate = baudRates[i];
            }

            // set the baud to 115200
            if (maxbaud != 115200)
            {
                // Sent at the rate that answered; the port then moves to 115200 and leftover bytes
                // are discarded.
                SetInstrument("baud,3");

                _port.BaudRate = 115200;

                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
            }

            // A final IDN? at the settled rate decides Connect's result.
            if (QueryInstrument("IDN?", out buf))
            {
                return true;
            }

            return false;
        }

        private void StartGettingTraceData()
        {
            // The flag is raised before the thread starts so that the first trace read already
            // waits for the full buffer.
            GetTraceDataWorker = true;

            SweepThread = new Thread(() => GetTraceData());
            SweepThread.Start();
        }

        private void StopGettingTraceData()
        {
            // Does nothing when no worker is flagged, so repeated calls are no-ops.
            if (GetTraceDataWorker)
            {
                GetTraceDataWorker = false;

                // This is not very safe as the thread can be locked and will give you a false return.
                if (SweepThread.Join(1000))
                {
                    SweepThread.Abort();
                }
            }
        }

        /// <summary>
        /// Clamps to the pair in MHz, e.g. a span of 5000 against 0.0001–3000 gives 3000.
        /// </summary>
        private double VerifyLimit(SAHardwareLimits.MinMaxPair limit, double value)
        {
            var result = value;

            if (value < limit.Min)
            {
                result = limit.Min;
            }
            else if (value > limit.Max)
            {
                result = limit.Max;
            }

            return result;
        }
    }
}
