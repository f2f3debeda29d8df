/*
 * Drives this analyzer over a VISA message session by extending VISA_SA, replacing only the
 * detection-mode setter and the trace-type property with this instrument's commands. Connect opens
 * the session, sends the start-up settings, reads the instrument's current values into the base
 * class's cache fields, and then starts a 250 ms WinForms timer. On each tick the timer reads the
 * operation status register; when the new-trace bit is set, it reads the trace under the shared
 * lock and raises TraceReady. Close stops the timer and sets Disposing before disposing the
 * session, so later SendMessage calls return empty and a later Connect returns false.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.VisaNS;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Anritsu Spectrum Analyzer
    /// </summary>
    public class Anritsu_MS2034B : VISA_SA
    {
        #region Variables
        /// <summary>
        /// Created in Connect. A WinForms timer raises Tick on the thread running the message loop,
        /// so polling and the TraceReady event happen on that thread.
        /// </summary>
        System.Windows.Forms.Timer traceTimer;
        #endregion

        #region Properties
        internal override SAHardware.DetectionModeType DetectionMode
        {
            get
            {
                return base.DetectionMode;
            }
            set
            {
                // Average is sent here as the RMS detector, where the base class sends AVERage.
                // The inherited getter reads a reply of "RMS" back as Average.
                switch (value)
                {
                    case DetectionModeType.Average:
                        SendMessage(":SENSe:DETector:FUNCtion RMS\n");
                        break;
                    case DetectionModeType.NegativePeak:
                        SendMessage(":SENSe:DETector:FUNCtion NEGative\n");
                        break;
                    case DetectionModeType.PositivePeak:
                        SendMessage(":SENSe:DETector:FUNCtion POSitive\n");
                        break;
                    default:
                        // For any other value, such as Error, nothing is sent and the cached
                        // _detectionMode keeps its previous value.
                        return;
                }
                _detectionMode = value;
            }
        }

        internal override SAHardware.TraceType Trace1Type
        {
            get
            {
                TraceType tmp = TraceType.Error;
                // SendMessage already strips one trailing newline. Both the short and long reply
                // forms are accepted. Any other reply, including the empty string SendMessage
                // returns on failure or while disposing, becomes Error and is cached.
                string mode = SendMessage(":TRACe1:OPERation?\n");
                switch (mode)
                {
                    case "NORM":
                    case "NORM\n":
                    case "NORMal":
                    case "NORMal\n":
                        tmp = TraceType.Normal;
                        break;
                    case "MAXH":
                    case "MAXH\n":
                    case "MAXHold":
                    case "MAXHold\n":
                        tmp = TraceType.MaxHold;
                        break;
                    case "MINH":
                    case "MINH\n":
                    case "MINHold":
                    case "MINHold\n":
                        tmp = TraceType.MinHold;
                        break;
                    case "AVER":
                    case "AVER\n":
                    case "AVERage":
                    case "AVERage\n":
                        tmp = TraceType.Average;
                        break;
                    default:
                        tmp = TraceType.Error;
                        break;
                }
                _traceType = tmp;
                return _traceType;
            }
            set
            {
                // A value outside these four sends nothing but is still written to _traceType
                // below.
                switch (value)
                {
                    case TraceType.Normal:
                        SendMessage(":TRACe1:OPERation NORMal\n");
                        break;
                    case TraceType.Average:
                        SendMessage(":TRACe1:OPERation AVERage\n");
                        break;
                    case TraceType.MaxHold:
                        SendMessage(":TRACe1:OPERation MAXHold\n");
                        break;
                    case TraceType.MinHold:
                        SendMessage(":TRACe1:OPERation MINHold\n");
                        break;
                }
                _traceType = value;
            }
        }
        #endregion

        #region Functions

        internal override void Close()
        {
            try
            {
                // The timer is stopped first so that no tick starts polling while the session is
                // being disposed. Any exception here is swallowed by the empty catch.
                traceTimer.Enabled = false;
                // Must be set before Dispose so that SendMessage returns empty instead of writing
                // to a disposed session. Nothing in this class clears it again.
                Disposing = true;
                _mbSession.Dispose();
                System.Threading.Thread.Sleep(500);
                Connected = false;
            }
            catch { }
        }

        internal override bool Connect()
        {
            // After Close, Disposing stays true, so reconnecting on this instance always returns
            // false.
            if (!Disposing)
            {
                try
                {
                    ResourceManager grm = ResourceManager.GetLocalManager();
                    _mbSession = (MessageBasedSession)grm.Open(Address);
                    // Switches trace transfer to binary 64-bit reals, which QueryTrace decodes 8
                    // bytes at a time. It has to run before any trace is read.
                    SetTraceTransferMode();
                    SendMessage(":SENSe:POWer:RF:ATTenuation:AUTO OFF\n");
                    RunContinuousState = true;
                    // Each getter queries the instrument and already stores the value in its
                    // field. These assignments fill the caches that QueryTrace copies into every
                    // SAData.
                    _centerFreq = CenterFrequency;
                    _spanFreq = SpanFrequency;
                    _rBW = RBW;
                    PowerUnits = PowerUnitType.dBm;
                    _refLevel = ReferenceLevel;
                    _attenuation = Attenuation;
                    _preAmp = PreAmpState;
                    Trace1Type = TraceType.Normal;
                    _detectionMode = DetectionMode;
                    // The timer starts only after every setting above has been sent and cached, so
                    // the first trace is tagged with current values.
                    traceTimer = new System.Windows.Forms.Timer() { Interval = 250 };
                    traceTimer.Tick += new System.EventHandler(TraceTicker);
                    traceTimer.Enabled = true;
                    Connected = true;
                }
                catch (Exception exception)
                {
                    // Any failure while opening or configuring leaves Connected false, raises a
                    // critical connection error, and makes the method return false.
                    Connected = false;
                    RaiseErrorOccured(new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, exception.Message));
                }
                return Connected;
            }
            else
            {
                return false;
            }
        }

        private bool IsNewTraceReady()
        {
            short ready;
            if (short.TryParse(SendMessage(":STATus:OPERation?\n"), out ready))
            {
                // GetBytes uses the machine's byte order. On a little-endian machine r[1] is the
                // high byte, so this tests bit 8 of the register: a reply of "256" gives {0x00,
                // 0x01} and returns true, while "255" returns false. An empty, non-numeric or
                // out-of-range reply also returns false.
                byte[] r = BitConverter.GetBytes(ready);
                //Check the status bit for a new trace and return trace
                if ((r[1] & (1 << 0)) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void TraceTicker(object sender, EventArgs e)
        {
            try
            {
                if (IsNewTraceReady() == true)
                {
                    SAData tmp = null;
                    lock (_locker)
                    {
                        // QueryTrace uses the session directly, not through SendMessage. Taking
                        // _locker here keeps other SendMessage calls from interleaving with the
                        // block read.
                        tmp = QueryTrace("TRACe:DATA? 1\n");
                    }
                    // A null result means QueryTrace has already raised its own error, so no event
                    // is raised.
                    if (tmp != null)
                    {
                        RaiseTraceReady(tmp);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into critical sweep errors instead of escaping the timer's
                // Tick handler.
                RaiseErrorOccured(new ErrorEventArgs(ErrorLevel.critical, ErrorType.sweep, "Instrument I/O Error: " + ex.Message));
            }
        }

        #endregion
    }
}
