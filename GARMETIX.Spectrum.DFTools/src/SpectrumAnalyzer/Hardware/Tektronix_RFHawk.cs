/*
 * Controls a networked spectrum analyzer with text commands over TCP and receives trace data that
 * the instrument pushes over UDP. Each property getter sends a query ending in "?\n" through
 * SendMessage and turns the reply into a number or an enum value; each setter formats a command
 * and sends it. Frequencies and RBW are in MHz on this side and in Hz on the wire. Connect opens
 * TCP, then opens UDP and tells the instrument to push ASCII results to the broadcast form of its
 * own address. udp_Ready parses each pushed message into one shared SAData, adds the cached
 * attenuation, preamp, detection and trace 1 type values, and raises TraceReady.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Implements the SAHardware contract. Every exchange with the instrument goes through
    /// SendMessage, so the static lock serializes commands across all instances of this class.
    /// </summary>
    public class Tektronix_RFHawk : SAHardware
    {
        #region Local Variables
        /// <summary>
        /// The lock is static, so it is shared by every instance. It holds the TCP send and its
        /// matching receive together, which keeps one query's reply from being read by another
        /// caller.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Holds the last attenuation read or written through the Attenuation property. udp_Ready
        /// copies it into every trace without asking the instrument again.
        /// </summary>
        private int _attenuation;
        /// <summary>
        /// Holds the last detection mode read or written. This includes Error when a read got an
        /// unrecognized reply, and that is the value later traces report.
        /// </summary>
        private SAHardware.DetectionModeType _detectionMode;
        private string _ip;
        /// <summary>
        /// Holds the last preamp state read or written through PreAmpState, for copying into each
        /// trace.
        /// </summary>
        private bool _preAmp;
        /// <summary>
        /// Holds the last trace 1 function read or written through Trace1Type. Trace2Type does not
        /// update it.
        /// </summary>
        private SAHardware.TraceType _traceType;
        /// <summary>
        /// Carries every command and every query reply. Its Error event leads to tcp_Error.
        /// </summary>
        private TcpSocketConnection tcp;
        /// <summary>
        /// Receives the messages the instrument pushes after Connect turns on UDP logging. Its
        /// Ready event delivers each one to udp_Ready.
        /// </summary>
        private UdpConnection udp;

        /// <summary>
        /// One SAData object is reused for every message. Each TraceReady handler gets the same
        /// instance, and the next message overwrites its fields.
        /// </summary>
        private SAData spectrumData = new SAData();
        #endregion

        #region Events
        public override event SAHardware.ErrorHandler ErrorOccured;
        public override event SAHardware.EventHandler TraceReady;
        #endregion Events

        #region Default Constructor
        /// <summary>
        /// Only sets a default address and creates the connection objects. Nothing is opened until
        /// Connect, which uses whatever Address holds at that time.
        /// </summary>
        public Tektronix_RFHawk()
        {
            _ip = "192.168.0.0";
            tcp = new TcpSocketConnection();
            udp = new UdpConnection();
        }
        #endregion Default Constructor

        #region Internal Properties
        /// <summary>
        /// Connect reads this address only when not already connected. Changing it while connected
        /// has no effect until Close and a new Connect.
        /// </summary>
        internal override string Address
        {
            get
            {
                return _ip;
            }

            set
            {
                _ip = value;
            }
        }

        internal override int Attenuation
        {
            get
            {
                string message = "INPut:RF:ATTenuation?\n";
                int atten = 0;

                // The reply is parsed as a double with the invariant culture and then rounded to
                // an int, so "1.0E+01" gives 10. SendMessage returns "" on a failed exchange, and
                // double.Parse then throws FormatException to the caller.
                atten = Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
                // Cached so that traces pushed over UDP can report attenuation without a query.
                _attenuation = atten;

                return atten;
            }

            set
            {
                string message = string.Format("INPut:RF:ATTenuation {0}\n", value);
                this.SendMessage(message);
                // The cache is updated after the send, but the send's result is never checked.
                _attenuation = value;
            }
        }

        internal override int AutoRBWRatio
        {
            get
            {
                string message = "SENSe:SPECtrum:FREQuency:SPAN:BANDwidth:RESolution:RATio?\n";

                // The reply is rounded to the nearest int the same way the attenuation reply is.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("SENSe:SPECtrum:FREQuency:SPAN:BANDwidth:RESolution:RATio {0}\n", value);
                this.SendMessage(message);
            }
        }

        internal override bool AutoRBWState
        {
            get
            {
                string message = "SENSe:SPECtrum:BANDwidth:RESolution:AUTO?\n";
                bool state = false;
                string tmp = this.SendMessage(message);

                // Only "1" counts as on. Any other reply, including the "" that SendMessage
                // returns on failure, reads as false.
                if (tmp == "1" || tmp == "1\n")
                {
                    state = true;
                }
                else
                {
                    state = false;
                }

                return state;
            }

            set
            {
                string message;

                if (value == false)
                {
                    message = "SENSe:SPECtrum:BANDwidth:RESolution:AUTO 0\n";
                }
                else
                {
                    message = "SENSe:SPECtrum:BANDwidth:RESolution:AUTO 1\n";
                }

                this.SendMessage(message);
            }
        }

        internal override double CenterFrequency
        {
            get
            {
                string message = "SENSe:SPECtrum:FREQuency:CENTer?\n";

                // The instrument reports Hz, and dividing by 1e6 gives MHz: a reply of "2.4E+9"
                // returns 2400.
                return (double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture) / 1e6);
            }

            set
            {
                // MHz are turned into Hz and formatted with the invariant culture so the decimal
                // mark is always '.'. For example, 2400.5 is sent as "2400500000".
                string message = string.Format(CultureInfo.InvariantCulture, "SENSe:SPECtrum:FREQuency:CENTer {0}\n", (value * 1e6));

                this.SendMessage(message);
            }
        }

        internal override DataFormatType DataFormat
        {
            get
            {
                string message = "FORMat:DATA?\n";
                DataFormatType f = DataFormatType.Error;

                // The reply is matched against short-form mnemonics. Anything else, including an
                // empty reply, maps to DataFormatType.Error.
                switch (this.SendMessage(message))
                {
                    case "ASC":
                    case "ASC\n":
                        f = DataFormatType.Ascii;
                        break;

                    case "BIN":
                    case "BIN\n":
                        f = DataFormatType.Binary;
                        break;

                    default:
                        f = DataFormatType.Error;
                        break;
                }

                return f;
            }

            set
            {
                string message;

                switch (value)
                {
                    case DataFormatType.Ascii:
                        message = "FORMat:DATA ASCii\n";
                        break;

                    case DataFormatType.Binary:
                        message = "FORMat:DATA BINary\n";
                        break;

                    // Error and any other unlisted value send nothing, and the instrument setting
                    // stays as it was.
                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override DetectionModeType DetectionMode
        {
            get
            {
                string message = "TRACe1:SPECtrum:DETection?\n";
                DetectionModeType d = DetectionModeType.Error;

                // Maps the three short detector mnemonics to DetectionModeType. An unknown reply
                // gives Error, and that Error is also cached.
                switch (this.SendMessage(message))
                {
                    case "AVER":
                    case "AVER\n":
                        d = DetectionModeType.Average;
                        break;

                    case "NEG":
                    case "NEG\n":
                        d = DetectionModeType.NegativePeak;
                        break;

                    case "POS":
                    case "POS\n":
                        d = DetectionModeType.PositivePeak;
                        break;

                    default:
                        d = DetectionModeType.Error;
                        break;
                }

                // This cached value is what udp_Ready writes into each trace's DetectionMode
                // string.
                _detectionMode = d;

                return d;
            }

            set
            {
                string message;

                switch (value)
                {
                    case DetectionModeType.Average:
                        message = "TRACe1:SPECtrum:DETection AVERage\n";
                        break;

                    case DetectionModeType.NegativePeak:
                        message = "TRACe1:SPECtrum:DETection NEGative\n";
                        break;

                    case DetectionModeType.PositivePeak:
                        message = "TRACe1:SPECtrum:DETection POSitive\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
                // The cache is updated only for the three values that produce a command, because
                // the default case returns before this line.
                _detectionMode = value;
            }
        }

        internal override GPSModeType GPSMode
        {
            get
            {
                string message = "SYSTem:GPS?\n";
                GPSModeType g = GPSModeType.Error;

                // Maps the instrument's GPS source mnemonic to GPSModeType. Unknown replies give
                // Error.
                switch (this.SendMessage(message))
                {
                    case "NONE":
                    case "NONE\n":
                        g = GPSModeType.None;
                        break;

                    case "EXT":
                    case "EXT\n":
                        g = GPSModeType.External;
                        break;

                    case "INT":
                    case "INT\n":
                        g = GPSModeType.Internal;
                        break;

                    default:
                        g = GPSModeType.Error;
                        break;
                }

                return g;
            }

            set
            {
                string message;

                switch (value)
                {
                    case GPSModeType.None:
                        message = "SYSTem:GPS NONE\n";
                        break;

                    case GPSModeType.External:
                        message = "SYSTem:GPS EXTernal\n";
                        break;

                    case GPSModeType.Internal:
                        message = "SYSTem:GPS INTernal\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override DataFormatType LoggingDataFormat
        {
            get
            {
                // This format applies to the pushed logging results, not to query replies. Connect
                // sets it to ASCII because udp_Ready parses the pushed text as comma- and
                // newline-separated fields.
                string message = "FORMat:DATA:LOGGing?\n";
                DataFormatType f = DataFormatType.Error;

                switch (this.SendMessage(message))
                {
                    case "ASC":
                    case "ASC\n":
                        f = DataFormatType.Ascii;
                        break;

                    case "BIN":
                    case "BIN\n":
                        f = DataFormatType.Binary;
                        break;

                    default:
                        f = DataFormatType.Error;
                        break;
                }

                return f;
            }

            set
            {
                string message;

                switch (value)
                {
                    case DataFormatType.Ascii:
                        message = "FORMat:DATA:LOGGing ASCii\n";
                        break;

                    case DataFormatType.Binary:
                        message = "FORMat:DATA:LOGGing BINary\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override LoggingResultType LoggingResults
        {
            get
            {
                string message = "SYSTem:LOGGing:RESults?\n";
                LoggingResultType l = LoggingResultType.Error;

                // Reports where the instrument sends its results. UDP means results are pushed to
                // LoggingResultsAddress and LoggingResultsPort.
                switch (this.SendMessage(message))
                {
                    case "NONE":
                    case "NONE\n":
                        l = LoggingResultType.None;
                        break;

                    case "FILE":
                    case "FILE\n":
                        l = LoggingResultType.File;
                        break;

                    case "UDP":
                    case "UDP\n":
                        l = LoggingResultType.UDP;
                        break;

                    default:
                        l = LoggingResultType.Error;
                        break;
                }

                return l;
            }

            // Connect sets this to UDP last, after format, address and port are in place. Close
            // sets it to None before closing the sockets.
            set
            {
                string message;

                switch (value)
                {
                    case LoggingResultType.None:
                        message = "SYSTem:LOGGing:RESults NONE\n";
                        break;

                    case LoggingResultType.File:
                        message = "SYSTem:LOGGing:RESults FILE\n";
                        break;

                    case LoggingResultType.UDP:
                        message = "SYSTem:LOGGing:RESults UDP\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override string LoggingResultsAddress
        {
            get
            {
                string message = "SYSTem:COMMunicate:LOGGing:RESults:ADDRess?\n";
                string address = string.Empty;
                // Returns the raw reply with one trailing newline removed, or "" if the exchange
                // failed.
                address = this.SendMessage(message);

                return address;
            }

            set
            {
                // The address is wrapped in double quotes so the instrument receives it as a
                // string parameter.
                string message = string.Format("SYSTem:COMMunicate:LOGGing:RESults:ADDRess \"{0}\"\n", value);
                this.SendMessage(message);
            }
        }

        internal override int LoggingResultsPort
        {
            get
            {
                string message = "SYSTem:COMMunicate:LOGGing:RESults:PORT?\n";
                // The reply is parsed as a double and rounded, so "2.101E+4" gives 21010.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("SYSTem:COMMunicate:LOGGing:RESults:PORT {0}\n", value);
                this.SendMessage(message);
            }
        }

        internal override MeasViewType MeasView
        {
            get
            {
                string message = "DISPlay:GENeral:MEASview:SELect?\n";
                MeasViewType m = MeasViewType.Error;

                // Recognizes only the spectrum and DPSA views. Anything else maps to
                // MeasViewType.Error.
                switch (this.SendMessage(message))
                {
                    case "SPEC":
                    case "SPEC\n":
                        m = MeasViewType.Spectrum;
                        break;

                    case "DPSA":
                    case "DPSA\n":
                        m = MeasViewType.DPSA;
                        break;

                    default:
                        m = MeasViewType.Error;
                        break;
                }

                return m;
            }

            set
            {
                string message;

                switch (value)
                {
                    case MeasViewType.Spectrum:
                        message = "DISPlay:GENeral:MEASview:SELect SPECtrum\n";
                        break;

                    case MeasViewType.DPSA:
                        message = "DISPlay:GENeral:MEASview:SELect DPSA\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override PowerUnitType PowerUnits
        {
            get
            {
                string message = "SENSe:POWer:UNITs?\n";
                PowerUnitType u = PowerUnitType.Error;

                // The Units field in each pushed trace comes from the UDP message itself, not from
                // this property.
                switch (this.SendMessage(message))
                {
                    case "DBM":
                    case "DBM\n":
                        u = PowerUnitType.dBm;
                        break;

                    case "DBUV":
                    case "DBUV\n":
                        u = PowerUnitType.dBuV;
                        break;

                    case "DBMV":
                    case "DBMV\n":
                        u = PowerUnitType.dBmV;
                        break;

                    case "DBV":
                    case "DBV\n":
                        u = PowerUnitType.dBV;
                        break;

                    default:
                        u = PowerUnitType.Error;
                        break;
                }

                return u;
            }

            set
            {
                string message;

                switch (value)
                {
                    case PowerUnitType.dBm:
                        message = "SENSe:POWer:UNITs DBM\n";
                        break;

                    case PowerUnitType.dBuV:
                        message = "SENSe:POWer:UNITs DBUV\n";
                        break;

                    case PowerUnitType.dBmV:
                        message = "SENSe:POWer:UNITs DBMV\n";
                        break;

                    case PowerUnitType.dBV:
                        message = "SENSe:POWer:UNITs DBV\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override bool PreAmpState
        {
            get
            {
                string message = "INPut:RF:GAIN:STATe?\n";
                bool state = false;
                string tmp = this.SendMessage(message);

                // As with the other on/off queries, only "1" is true and a failed exchange reads
                // as false.
                if (tmp == "1" || tmp == "1\n")
                {
                    state = true;
                }
                else
                {
                    state = false;
                }

                // Cached so that udp_Ready can stamp each trace with the preamp state.
                _preAmp = state;

                return state;
            }

            set
            {
                string message;

                if (value == false)
                {
                    message = "INPut:RF:GAIN:STATe 0\n";
                }
                else
                {
                    message = "INPut:RF:GAIN:STATe 1\n";
                }

                this.SendMessage(message);
                _preAmp = value;
            }
        }

        internal override double RBW
        {
            get
            {
                string message = "SENSe:SPECtrum:BANDwidth:RESolution?\n";

                // Hz to MHz: a reply of "1E+5" gives 0.1.
                return (double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture) / 1e6);
            }

            set
            {
                // MHz to Hz with the invariant culture. For example, 0.03 is sent as 30000.
                string message = string.Format(CultureInfo.InvariantCulture, "SENSe:SPECtrum:BANDwidth:RESolution {0}\n", (value * 1e6));

                this.SendMessage(message);
            }
        }

        internal override int ReferenceLevel
        {
            get
            {
                string message = "INPut:RLEVel?\n";

                // The reference level reply is rounded to a whole number: "-10.0" gives -10.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("INPut:RLEVel {0}\n", value);

                this.SendMessage(message);
            }
        }

        internal override bool RunContinuousState
        {
            get
            {
                string message = "INITiate:CONTinuous?\n";
                bool state = false;
                // Reads whether the instrument sweeps continuously. When it does not, DoTrace
                // starts single acquisitions.
                string tmp = this.SendMessage(message);

                if (tmp == "1" || tmp == "1\n")
                {
                    state = true;
                }
                else
                {
                    state = false;
                }

                return state;
            }

            set
            {
                string message;

                if (value == false)
                {
                    message = "INITiate:CONTinuous 0\n";
                }
                else
                {
                    message = "INITiate:CONTinuous 1\n";
                }

                this.SendMessage(message);
            }
        }

        internal override double SpanFrequency
        {
            get
            {
                string message = "SENSe:SPECtrum:FREQuency:SPAN?\n";

                // Unlike the other frequency getters, this one parses with ulong.Parse, so the
                // reply must be a plain non-negative integer. "20000000" gives 20 MHz, while a
                // reply with a fraction, an exponent or a minus sign throws.
                return ((ulong.Parse(this.SendMessage(message)) / 1e6));
            }

            set
            {
                // MHz to Hz: 20 is sent as 20000000.
                string message = string.Format(CultureInfo.InvariantCulture, "SENSe:SPECtrum:FREQuency:SPAN {0}\n", (value * 1e6));

                this.SendMessage(message);
            }
        }

        internal override double StartFrequency
        {
            get
            {
                string message = "SENSe:SPECtrum:FREQuency:STARt?\n";

                return (double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture) / 1e6);
            }

            set
            {
                string message = string.Format(CultureInfo.InvariantCulture, "SENSe:SPECtrum:FREQuency:STARt {0}\n", (value * 1e6));

                this.SendMessage(message);
            }
        }

        internal override double StopFrequency
        {
            get
            {
                string message = "SENSe:SPECtrum:FREQuency:STOP?\n";

                return (double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture) / 1e6);
            }

            set
            {
                string message = string.Format(CultureInfo.InvariantCulture, "SENSe:SPECtrum:FREQuency:STOP {0}\n", (value * 1e6));

                this.SendMessage(message);
            }
        }

        internal override TraceType Trace1Type
        {
            get
            {
                string message = "TRACe1:SPECtrum:FUNCtion?\n";
                TraceType t = TraceType.Error;

                // Maps the trace 1 function mnemonics to TraceType. An unrecognized reply yields
                // Error, and that Error is cached.
                switch (this.SendMessage(message))
                {
                    case "NORM":
                    case "NORM\n":
                        t = TraceType.Normal;
                        break;

                    case "AVER":
                    case "AVER\n":
                        t = TraceType.Average;
                        break;

                    case "MAXH":
                    case "MAXH\n":
                        t = TraceType.MaxHold;
                        break;

                    case "MINH":
                    case "MINH\n":
                        t = TraceType.MinHold;
                        break;

                    default:
                        t = TraceType.Error;
                        break;
                }

                // This cached value becomes the TraceType string on every trace that udp_Ready
                // publishes.
                _traceType = t;

                return t;
            }

            set
            {
                string message;

                switch (value)
                {
                    case TraceType.Normal:
                        message = "TRACe1:SPECtrum:FUNCtion NORMal\n";
                        break;

                    case TraceType.Average:
                        message = "TRACe1:SPECtrum:FUNCtion AVERage\n";
                        break;

                    case TraceType.MaxHold:
                        message = "TRACe1:SPECtrum:FUNCtion MAXHold\n";
                        break;

                    case TraceType.MinHold:
                        message = "TRACe1:SPECtrum:FUNCtion MINHold\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
                _traceType = value;
            }
        }

        internal override bool Trace2On
        {
            get
            {
                string message = "TRACe2:SPECtrum?\n";
                bool state = false;
                string tmp = this.SendMessage(message);

                // Accepts both the word and the numeric form of on. Every other reply, including
                // an empty one, leaves the result false.
                if (tmp == "ON" || tmp == "ON\n" ||
                    tmp == "1" || tmp == "1\n")
                {
                    state = true;
                }

                return state;
            }

            set
            {
                string message;

                if (value == true)
                {
                    message = "TRACe2:SPECtrum ON\n";
                }
                else
                {
                    message = "TRACe2:SPECtrum OFF\n";
                }

                this.SendMessage(message);
            }
        }

        internal override TraceType Trace2Type
        {
            get
            {
                string message = "TRACe2:SPECtrum:FUNCtion?\n";
                TraceType t = TraceType.Error;

                // Same mapping as Trace1Type, but nothing is cached. Published traces always carry
                // the trace 1 function.
                switch (this.SendMessage(message))
                {
                    case "NORM":
                    case "NORM\n":
                        t = TraceType.Normal;
                        break;

                    case "AVER":
                    case "AVER\n":
                        t = TraceType.Average;
                        break;

                    case "MAXH":
                    case "MAXH\n":
                        t = TraceType.MaxHold;
                        break;

                    case "MINH":
                    case "MINH\n":
                        t = TraceType.MinHold;
                        break;

                    default:
                        t = TraceType.Error;
                        break;
                }

                return t;
            }

            set
            {
                string message;

                switch (value)
                {
                    case TraceType.Normal:
                        message = "TRACe2:SPECtrum:FUNCtion NORMal\n";
                        break;

                    case TraceType.Average:
                        message = "TRACe2:SPECtrum:FUNCtion AVERage\n";
                        break;

                    case TraceType.MaxHold:
                        message = "TRACe2:SPECtrum:FUNCtion MAXHold\n";
                        break;

                    case TraceType.MinHold:
                        message = "TRACe2:SPECtrum:FUNCtion MINHold\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override int TraceAveragingCount
        {
            get
            {
                string message = "TRACe1:SPECtrum:AVERage:COUNt?\n";

                // The count applies to trace 1 only. The reply is rounded to an int.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("TRACe1:SPECtrum:AVERage:COUNt {0}\n", value);

                this.SendMessage(message);
            }
        }

        internal override TriggerEventType TriggerEvent
        {
            get
            {
                string message = "TRIGger:SEQuence:EVENt:SOURce?\n";
                TriggerEventType u = TriggerEventType.Error;

                // Maps the trigger source mnemonic to TriggerEventType. Unknown replies give
                // Error.
                switch (this.SendMessage(message))
                {
                    case "INP":
                    case "INP\n":
                        u = TriggerEventType.Input;
                        break;

                    case "EXT":
                    case "EXT\n":
                        u = TriggerEventType.External;
                        break;

                    case "INT":
                    case "INT\n":
                        u = TriggerEventType.Internal;
                        break;

                    default:
                        u = TriggerEventType.Error;
                        break;
                }

                return u;
            }

            set
            {
                string message;

                switch (value)
                {
                    case TriggerEventType.Input:
                        message = "TRIGger:SEQuence:EVENt:SOURce INPut\n";
                        break;

                    case TriggerEventType.External:
                        message = "TRIGger:SEQuence:EVENt:SOURce EXTernal\n";
                        break;

                    case TriggerEventType.Internal:
                        message = "TRIGger:SEQuence:EVENt:SOURce INTernal\n";
                        break;

                    default:
                        return;
                }

                this.SendMessage(message);
            }
        }

        internal override int VerticalPosition
        {
            get
            {
                string message = "DISPlay:SPECtrum:Y:SCALe:OFFSet?\n";

                // Display offset of the vertical scale, rounded to an int.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("DISPlay:SPECtrum:Y:SCALe:OFFSet {0}\n", value);

                this.SendMessage(message);
            }
        }

        internal override int VerticalScale
        {
            get
            {
                string message = "DISPlay:SPECtrum:Y:SCALe:PDIVision?\n";

                // Vertical scale per division, rounded to an int.
                return Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));
            }

            set
            {
                string message = string.Format("DISPlay:SPECtrum:Y:SCALe:PDIVision {0}\n", value);

                this.SendMessage(message);
            }
        }
        #endregion Internal Properties

        #region Interface Methods
        internal override void Close()
        {
            // Logging is switched off first, while TCP is still open to carry the command, so the
            // instrument stops pushing before the sockets close.
            this.LoggingResults = LoggingResultType.None;

            // If either Close throws, the exception is swallowed and Connected keeps its previous
            // value.
            try
            {
                tcp.Close();
                udp.Close();

                base.Connected = false;
            }
            catch (Exception)
            {
            }
        }

        internal override bool Connect()
        {
            // When already connected, returns true at once without touching the sockets or the
            // instrument's logging settings.
            if (!base.Connected)
            {
                // Removing before adding means each handler is attached exactly once, however many
                // times Connect runs. tcp_Error detaches both handlers, so they must be
                // re-attached here.
                tcp.Error -= tcp_Error;
                tcp.Error += tcp_Error;
                udp.Ready -= udp_Ready;
                udp.Ready += udp_Ready;

                bool connected = false;

                // Up to three TCP attempts, each failed one followed by a 500 ms pause. Three
                // failures therefore spend 1.5 s sleeping on top of the connect attempts.
                for (var i = 0; i < 3; i++)
                {
                    connected = tcp.Connect(_ip, 34835);

                    if (connected)
                    { break; }
                    else
                    { Thread.Sleep(500); }
                }

                if (connected)
                {
                    // The UDP listener is opened before the instrument is told to push results to
                    // this port.
                    udp.Connect(_ip, 21010);
                    // Trimming trailing digits drops the last octet of a dotted address and keeps
                    // the final dot. Appending "255" then gives that subnet's broadcast form. If
                    // the address does not end in digits, nothing is trimmed.
                    string prefix = _ip.TrimEnd(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    // Format, address and port are set before results are switched to UDP, so
                    // pushing starts with the ASCII layout that udp_Ready expects.
                    this.LoggingDataFormat = DataFormatType.Ascii;
                    this.LoggingResultsAddress = prefix + "255";
                    this.LoggingResultsPort = 21010;
                    this.LoggingResults = LoggingResultType.UDP;
                }

                // Connected is set from the TCP result alone. No result from the UDP connect is
                // checked.
                base.Connected = connected;

                return connected;
            }
            else
            {
                return true;
            }
        }

        internal override void DoAutoLevel()
        {
            // The command does not end in "?\n", so SendMessage sends it without reading a reply.
            string message = string.Format("INPut:ALEVel\n");
            this.SendMessage(message);
        }

        internal override void DoTrace()
        {
            // Starts an acquisition. Any resulting trace arrives later through udp_Ready, not as a
            // reply to this call.
            string message = string.Format("INITiate:IMMediate\n");
            this.SendMessage(message);
        }

        internal override void DoTraceResetHolds()
        {
            // Resets the accumulation counts of both traces, one command each.
            string message = string.Format("TRACe1:SPECtrum:COUNt:RESet\n");
            this.SendMessage(message);

            message = string.Format("TRACe2:SPECtrum:COUNt:RESet\n");
            this.SendMessage(message);
        }

        internal override void GetGPSPosition()
        {
            string message = "SYSTem:GPS:POSition?\n";
            // The reply is split on commas. The first two fields must parse as invariant-culture
            // numbers, or the method throws. An empty reply gives a single "" field, which fails
            // to parse.
            string[] tempPosString = this.SendMessage(message).Split(new char[] { ',' });

            double.Parse(tempPosString[0], CultureInfo.InvariantCulture);
            double.Parse(tempPosString[1], CultureInfo.InvariantCulture);
        }

        internal override GPSStatusType GetGPSStatus()
        {
            string message = "SYSTem:GPS:STATus?\n";
            GPSStatusType g = GPSStatusType.Error;

            // Maps the GPS fix status mnemonic to GPSStatusType. Any other reply, including a
            // failed exchange, gives Error.
            switch (this.SendMessage(message))
            {
                case "DIS":
                case "DIS\n":
                    g = GPSStatusType.Disabled;
                    break;

                case "GOOD":
                case "GOOD\n":
                    g = GPSStatusType.Good;
                    break;

                case "FAIR":
                case "FAIR\n":
                    g = GPSStatusType.Fair;
                    break;

                case "BAD":
                case "BAD\n":
                    g = GPSStatusType.Bad;
                    break;

                default:
                    g = GPSStatusType.Error;
                    break;
            }

            return g;
        }
        #endregion Interface Methods

        #region Internal Methods
        private bool CheckForError()
        {
            string message = "SYSTem:ERRor:COUNt?\n";
            // The count is read before the queue is read, so the result reflects errors queued at
            // that moment.
            int errors = Convert.ToInt32(double.Parse(this.SendMessage(message), CultureInfo.InvariantCulture));

            // Issues five next-error queries whatever the count is, and discards each reply. This
            // reads up to five queued entries off the instrument.
            for (int i = 0; i < 5; i++)
            {
                message = "SYSTem:ERRor:NEXT?\n";
                this.SendMessage(message);
            }

            // Returns true when at least one error was counted. A failed count query throws from
            // double.Parse instead of returning.
            if (errors > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string SendMessage(string message)
        {
            // The lock covers both the send and the receive, so concurrent callers cannot
            // interleave and take each other's replies.
            lock (_locker)
            {
                try
                {
                    string response = string.Empty;

                    tcp.Send(message);
                    // Whether a reply is expected depends only on the second-to-last character
                    // being '?'. Every command must therefore end with exactly one "\n" after the
                    // '?' of a query. A message shorter than two characters throws and yields "".
                    char qMark = message[message.Length - 2];

                    if (qMark.Equals('?'))
                    {
                        // Reading an empty response makes the index below throw. The catch then
                        // turns that into "".
                        response = tcp.Receive();

                        // Only one trailing newline is removed, so a reply ending in two newlines
                        // keeps one. That is why the callers also accept values ending in "\n".
                        if (response[response.Length - 1].Equals('\n'))
                        {
                            response = response.Remove(response.Length - 1);
                        }

                        return response;
                    }
                    else
                    {
                        return response;
                    }
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Runs when the TCP connection reports an error. It detaches both handlers so no more
        /// traces are published, closes UDP, and marks the hardware disconnected so the next
        /// Connect rebuilds everything. The TCP object itself is not closed here.
        /// </summary>
        private void tcp_Error(object sender, PropertyChangedEventArgs e)
        {
            udp.Ready -= udp_Ready;
            tcp.Error -= tcp_Error;
            udp.Close();
            base.Connected = false;

            // The connection's error text, carried in PropertyName, becomes the message of a
            // critical connection error.
            if (ErrorOccured != null)
            { ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, e.PropertyName)); }
        }

        /// <summary>
        /// PropertyName carries the whole pushed text. Field positions are computed from a base
        /// index rather than looked up by label.
        /// </summary>
        private void udp_Ready(object sender, PropertyChangedEventArgs e)
        {
            // i starts at 8 and gains one for each of the three label sequences that is missing,
            // so it ranges from 8 to 11. It is the index of the start-frequency field, and every
            // later field is read at a fixed offset from it.
            int i = 8;

            if (e.PropertyName.IndexOf("Latitude\nLon") == -1)
            { i = i + 1; }

            if (e.PropertyName.IndexOf("Longitude\nAlt") == -1)
            { i = i + 1; }

            if (e.PropertyName.IndexOf("Altitude\nTra") == -1)
            { i = i + 1; }

            // Splitting on commas and newlines gives one array element per label or value.
            string[] tempArray = e.PropertyName.Split(new char[] { ',', '\n' });

            // A message is processed only when the first whitespace-separated word of the fourth
            // field is "Spectrum". Other messages are ignored.
            if (tempArray[3].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0].Equals("Spectrum"))
            {
                try
                {
                    // Positions are read only when i is 11 and ReportGPS is set. Latitude,
                    // longitude and altitude are taken from fields 5, 7 and 9 and passed on as a
                    // new point.
                    if ((i == 11) && ReportGPS)
                    {
                        //Read latitude, longitude and altitude from the send string and send it to all the gps points
                        Spectrum.DFTools.GPS.GPSInterface.NewGPSPoint(
                            double.Parse(tempArray[5], CultureInfo.InvariantCulture), double.Parse(tempArray[7], CultureInfo.InvariantCulture), double.Parse(tempArray[9], CultureInfo.InvariantCulture));
                    }

                    spectrumData.UpdateTime();
                    // Each field's first whitespace-separated word is taken, so any trailing text
                    // after the number is dropped. Start and stop stay in Hz as received.
                    spectrumData.StartFreq = double.Parse(tempArray[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
                    spectrumData.StopFreq = double.Parse(tempArray[i + 2].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
                    // The center is computed in MHz from the Hz bounds: a start of 2.4e9 and a
                    // stop of 2.5e9 give 2450.
                    spectrumData.CenterFreq = (spectrumData.StartFreq + spectrumData.StopFreq) / 2 / 1e6;
                    // RBW is converted to MHz: 30000 becomes 0.03.
                    spectrumData.RBW = (double.Parse(tempArray[i + 4].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture) / 1e6);
                    // The record count is parsed with int.Parse and the current culture, with no
                    // whitespace trimming.
                    spectrumData.NumberOfRecords = (int.Parse(tempArray[i + 6]));
                    spectrumData.RefLevel = Convert.ToInt32(double.Parse(tempArray[i + 8], CultureInfo.InvariantCulture));
                    spectrumData.Units = tempArray[i + 10].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0];

                    // Sample values begin 16 fields after the start-frequency field. With i = 8
                    // the first sample is field 24.
                    int checkInt = i + 16;

                    // Messages with a negative count, or with more records than there are fields
                    // left, are dropped before the array is replaced. With i = 8, a count of 100
                    // needs at least 124 fields.
                    if (spectrumData.NumberOfRecords < 0 || spectrumData.NumberOfRecords > tempArray.Length - checkInt)
                    {
                        return;
                    }

                    // A fresh array is allocated for each message, so an array a handler already
                    // holds is not overwritten, even though the other fields of the shared object
                    // are.
                    spectrumData.Trace = new double[spectrumData.NumberOfRecords];

                    for (int x = checkInt; x < checkInt + spectrumData.NumberOfRecords; x++)
                    {
                        // A sample that fails to parse ends processing through the catch below,
                        // and TraceReady is not raised for that message.
                        spectrumData.Trace[x - checkInt] = double.Parse(tempArray[x], CultureInfo.InvariantCulture);
                    }

                    // Span in MHz, computed from the same Hz bounds as the center.
                    spectrumData.Span = (spectrumData.StopFreq - spectrumData.StartFreq) / 1e6;
                    // These four values come from the cached fields, so they reflect the last read
                    // or write made through this class, not a fresh query.
                    spectrumData.Attenuation = _attenuation;
                    spectrumData.PreAmp = _preAmp;
                    spectrumData.DetectionMode = _detectionMode.ToString();
                    // Every published trace is labeled as trace 1.
                    spectrumData.TraceNumber = 1;
                    spectrumData.TraceType = _traceType.ToString();

                    // Subscribers receive the shared spectrumData instance itself, which the next
                    // message will update.
                    if (TraceReady != null)
                    {
                        TraceReady(this, spectrumData);
                    }
                }
                catch (Exception) { }
            }
        }
        #endregion Internal Methods
    }
}
