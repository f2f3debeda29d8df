/*
 * Base for SCPI-style analyzers reached through a VISA message-based session. Most property
 * getters send a query, parse the reply, store it in a matching public cache field and return it,
 * and most setters send the command and update that field. Frequencies travel to and from the
 * instrument in Hz and are exposed in MHz. All text traffic goes through SendMessage, which
 * serializes on the static _locker, reads a reply only for messages ending in "?\n", and returns
 * empty on failure or while disposing. QueryTrace reads a binary block and tags it with the cached
 * settings, so those caches need filling first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NationalInstruments.VisaNS;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// GPIB/TCPIP spectrum analyzer
    /// </summary>
    public class VISA_SA : SAHardware
    {
        #region Variables

        /// <summary>
        /// Static, so one lock is shared by every instance of this class and its subclasses in the
        /// process.
        /// </summary>
        public static readonly object _locker = new object();
        /// <summary>
        /// Once true, SendMessage returns empty without touching _mbSession.
        /// </summary>
        public bool Disposing = false;
        /// <summary>
        /// These caches hold the last value read from or written to the instrument. QueryTrace
        /// copies them into each trace instead of querying again.
        /// </summary>
        public int _attenuation = 0;
        /// <summary>
        /// The frequency caches (_centerFreq, _spanFreq, _rBW, _startFreq, _stopFreq) are in MHz.
        /// </summary>
        public double _centerFreq = 0;
        public DetectionModeType _detectionMode;
        public MessageBasedSession _mbSession;
        public PowerUnitType _powerUnits;
        public bool _preAmp = false;
        public double _rBW = 0;
        public int _refLevel = 0;
        public double _spanFreq = 0;
        public double _startFreq = 0;
        public double _stopFreq = 0;
        public TraceType _traceType;

        #endregion

        #region Events

        public override event SAHardware.ErrorHandler ErrorOccured;
        public override event SAHardware.EventHandler TraceReady;

        #endregion

        #region Properties

        internal override int Attenuation
        {
            get
            {
                double atten;
                if (double.TryParse(SendMessage(":SENSe:POWer:RF:ATTenuation?\n"), out atten))
                {
                    // Convert.ToInt32 rounds to the nearest integer with ties to even, so 10.5
                    // becomes 10. A failed parse or an empty reply gives 0.
                    _attenuation = Convert.ToInt32(atten);
                }
                else
                {
                    _attenuation = 0;
                }
                return _attenuation;
            }
            set
            {
                SendMessage(string.Format(":SENSe:POWer:RF:ATTenuation {0}\n", value));
                _attenuation = value;
            }
        }
        internal override int AutoRBWRatio
        {
            // Fixed at 1000. The setter ignores its value and sends nothing.
            get { return 1000; }
            set { }
        }

        internal override bool AutoRBWState
        {
            get
            {
                string tmp = SendMessage(":SENSe:BANDwidth:RESolution:AUTO?\n");
                // Only "1", with or without a newline, counts as on, so an empty reply reads as
                // false. Neither accessor updates a cache.
                if (tmp == "1" || tmp == "1\n")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (value == false)
                {
                    SendMessage(":SENSe:BANDwidth:RESolution:AUTO 0\n");
                }
                else
                {
                    SendMessage(":SENSe:BANDwidth:RESolution:AUTO 1\n");
                }
            }
        }

        internal override double CenterFrequency
        {
            get
            {
                double centerFreq;
                if (double.TryParse(SendMessage(":SENSe:FREQuency:CENTer?\n"), out centerFreq))
                {
                    // The reply is in Hz. For example, "1.5E9" becomes 1500 MHz, and a failed
                    // parse stores 0.
                    _centerFreq = centerFreq / 1000000;
                }
                else
                {
                    _centerFreq = 0;
                }
                return _centerFreq;
            }
            set
            {
                // The MHz value is converted back to Hz, so 100.1 is sent as 100100000.
                SendMessage(string.Format(":SENSe:FREQuency:CENTer {0}\n", value * 1000000));
                _centerFreq = value;
            }
        }

        internal override SAHardware.DetectionModeType DetectionMode
        {
            get
            {
                DetectionModeType tmp = DetectionModeType.Error;
                string mode = SendMessage(":SENSe:DETector:FUNCtion?\n");
                switch (mode)
                {
                    // Both RMS and AVER map to Average. Any other reply, including empty, becomes
                    // Error and is cached.
                    case "RMS":
                    case "RMS\n":
                    case "AVER":
                    case "AVER\n":
                        tmp = DetectionModeType.Average;
                        break;
                    case "NEG":
                    case "NEG\n":
                        tmp = DetectionModeType.NegativePeak;
                        break;
                    case "POS":
                    case "POS\n":
                        tmp = DetectionModeType.PositivePeak;
                        break;
                    default:
                        tmp = DetectionModeType.Error;
                        break;
                }
                _detectionMode = tmp;
                return _detectionMode;
            }
            set
            {
                switch (value)
                {
                    case DetectionModeType.Average:
                        SendMessage(":SENSe:DETector:FUNCtion AVERage\n");
                        break;
                    case DetectionModeType.NegativePeak:
                        SendMessage(":SENSe:DETector:FUNCtion NEGative\n");
                        break;
                    case DetectionModeType.PositivePeak:
                        SendMessage(":SENSe:DETector:FUNCtion POSitive\n");
                        break;
                    default:
                        // Unrecognized values, such as Error, return before anything is sent or
                        // cached.
                        return;
                }
                _detectionMode = value;
            }
        }

        internal override PowerUnitType PowerUnits
        {
            get
            {
                PowerUnitType tmp = PowerUnitType.Error;
                string mode = SendMessage(":UNIT:POWer?\n");
                switch (mode)
                {
                    case "DBM":
                    case "DBM\n":
                        tmp = PowerUnitType.dBm;
                        break;
                    case "DBUV":
                    case "DBUV\n":
                        tmp = PowerUnitType.dBuV;
                        break;
                    case "DBMV":
                    case "DBMV\n":
                        tmp = PowerUnitType.dBmV;
                        break;
                    case "DBV":
                    case "DBV\n":
                        tmp = PowerUnitType.dBV;
                        break;
                    default:
                        tmp = PowerUnitType.Error;
                        break;
                }
                _powerUnits = tmp;
                return _powerUnits;
            }
            set
            {
                switch (value)
                {
                    case PowerUnitType.dBm:
                        SendMessage(":UNIT:POWer DBM\n");
                        break;
                    case PowerUnitType.dBuV:
                        SendMessage(":UNIT:POWer DBUV\n");
                        break;
                    case PowerUnitType.dBmV:
                        SendMessage(":UNIT:POWer DBMV\n");
                        break;
                    case PowerUnitType.dBV:
                        SendMessage(":UNIT:POWer DBV\n");
                        // An unmatched value, such as Error, sends nothing but is still cached.
                        break;
                }
                _powerUnits = value;
            }
        }

        internal override bool PreAmpState
        {
            get
            {
                bool tmp = false;
                string mode = SendMessage(":SENSe:POWer:RF:GAIN:STATe?\n");
                // Any reply other than "1" reads as off and is cached as false.
                if (mode == "1" || mode == "1\n")
                {
                    tmp = true;
                }
                else
                {
                    tmp = false;
                }
                _preAmp = tmp;
                return _preAmp;
            }
            set
            {
                if (value == false)
                {
                    SendMessage(":SENSe:POWer:RF:GAIN:STATe 0\n");
                }
                else
                {
                    SendMessage(":SENSe:POWer:RF:GAIN:STATe 1\n");
                }
                _preAmp = value;
            }
        }

        internal override double RBW
        {
            get
            {
                double rbw;
                if (double.TryParse(SendMessage(":SENSe:BANDwidth:RESolution?\n"), out rbw))
                {
                    // Hz to MHz: a reply of "3000" is stored as 0.003.
                    _rBW = rbw / 1000000;
                }
                else
                {
                    _rBW = 0;
                }
                return _rBW;
            }
            set
            {
                SendMessage(string.Format(":SENSe:BANDwidth:RESolution {0}\n", value * 1000000));
                _rBW = value;
            }
        }

        internal override int ReferenceLevel
        {
            get
            {
                double refLevel;
                if (double.TryParse(SendMessage(":DISPlay:WINDow:TRACe:Y:RLEVel?\n"), out refLevel))
                {
                    _refLevel = Convert.ToInt32(refLevel);
                }
                else
                {
                    _refLevel = 0;
                }
                // Reading the reference level also copies it into VerticalPosition. The setter
                // does not do this.
                VerticalPosition = _refLevel;
                return _refLevel;
            }
            set
            {
                SendMessage(string.Format(":DISPlay:WINDow:TRACe:Y:RLEVel {0}\n", value));
                _refLevel = value;
            }
        }

        internal override bool RunContinuousState
        {
            get
            {
                // Neither accessor caches the state.
                string tmp = SendMessage("INITiate:CONTinuous?\n");
                if (tmp == "1" || tmp == "1\n")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (value == false)
                {
                    SendMessage("INITiate:CONTinuous 0\n");
                }
                else
                {
                    SendMessage("INITiate:CONTinuous 1\n");
                }
            }
        }

        internal override double SpanFrequency
        {
            get
            {
                double spanFreq;
                if (double.TryParse(SendMessage(":SENSe:FREQuency:SPAN?\n"), out spanFreq))
                {
                    // Hz to MHz, the same as CenterFrequency. A failed parse stores 0.
                    _spanFreq = spanFreq / 1000000;
                }
                else
                {
                    _spanFreq = 0;
                }
                return _spanFreq;
            }
            set
            {
                SendMessage(string.Format(":SENSe:FREQuency:SPAN {0}\n", value * 1000000));
                _spanFreq = value;
            }
        }

        internal override SAHardware.TraceType Trace1Type
        {
            get
            {
                TraceType tmp = TraceType.Error;
                string mode = SendMessage(":SENSe:AVERage:STATe?\n");
                // Averaging is checked first. When it is on, the result is Average and the trace
                // mode is not queried.
                if (mode == "1" || mode == "1\n" || mode == "ON" || mode == "ON\n")
                {
                    tmp = TraceType.Average;
                }
                else
                {
                    tmp = TraceType.Error;
                }
                if (tmp == TraceType.Error)
                {
                    // Only reached when averaging is off or its reply was not recognized. WRIT
                    // maps to Normal, and any other reply becomes Error.
                    mode = SendMessage(":TRACe1:MODE?\n");
                    switch (mode)
                    {
                        case "WRIT":
                        case "WRIT\n":
                            tmp = TraceType.Normal;
                            break;
                        case "MAXH":
                        case "MAXH\n":
                            tmp = TraceType.MaxHold;
                            break;
                        case "MINH":
                        case "MINH\n":
                            tmp = TraceType.MinHold;
                            break;
                        default:
                            tmp = TraceType.Error;
                            break;
                    }
                }
                _traceType = tmp;
                return _traceType;
            }
            set
            {
                switch (value)
                {
                    case TraceType.Normal:
                        // Normal, MaxHold and MinHold turn averaging off and then set the trace
                        // mode, as two commands in one write. Average only turns averaging on and
                        // leaves the trace mode as it was.
                        SendMessage(":SENSe:AVERage:STATe OFF\n:TRACe1:MODE WRITe\n");
                        break;
                    case TraceType.Average:
                        SendMessage(":SENSe:AVERage:STATe ON\n");
                        break;
                    case TraceType.MaxHold:
                        SendMessage(":SENSe:AVERage:STATe OFF\n:TRACe1:MODE MAXHold\n");
                        break;
                    case TraceType.MinHold:
                        SendMessage(":SENSe:AVERage:STATe OFF\n:TRACe1:MODE MINHold\n");
                        break;
                }
                // Cached even for values not matched above.
                _traceType = value;
            }
        }

        internal override int TraceAveragingCount
        {
            get
            {
                double trAvgCnt;
                // Rounded to int, or 0 when the reply does not parse. Nothing is cached.
                if (double.TryParse(SendMessage(":SENSe:AVERage:COUNt?\n"), out trAvgCnt))
                {
                    return Convert.ToInt32(trAvgCnt);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                SendMessage(string.Format(":SENSe:AVERage:COUNt {0}\n", value));
            }
        }

        /// <summary>
        /// Holds a value only, with no instrument traffic. It is set by the ReferenceLevel getter
        /// and by DoAutoLevel.
        /// </summary>
        internal override int VerticalPosition
        {
            get;
            set;
        }

        internal override int VerticalScale
        {
            get
            {
                double vertScale;
                // The amount per vertical division, rounded to int, or 0 when the reply does not
                // parse.
                if (double.TryParse(SendMessage(":DISPlay:WINDow:TRACe:Y:SCALe:PDIVision?\n"), out vertScale))
                {
                    return Convert.ToInt32(vertScale);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                SendMessage(string.Format(":DISPlay:WINDow:TRACe:Y:SCALe:PDIVision {0}\n", value));
            }
        }
        #endregion

        #region Functions

        internal void SetTraceTransferMode()
        {
            SendMessage("FORMat:DATA REAL,64\n");
        }

        #endregion
        #region Public
        //Thread safe sendMessage
        public string SendMessage(string message)
        {
            // A query is detected by the second-to-last character, so ":UNIT:POWer?\n" reads a
            // reply and "INITiate:IMMediate\n" does not. A message shorter than two characters, or
            // an empty reply, throws inside the try and ends as an empty string.
            if (!Disposing)
            {
                // The lock covers both the write and the read, so another thread's command cannot
                // land between a query and its reply.
                lock (_locker)
                {
                    try
                    {
                        string buffer = string.Empty;
                        //Send the message
                        _mbSession.Write(message);
                        //If we were making a query, we should read the result
                        if (message[(message.Length - 2)].Equals('?'))
                        {
                            buffer = _mbSession.ReadString();
                            //Strip the terminator off the returned message
                            if (buffer[buffer.Length - 1].Equals('\n'))
                            {
                                // Only one trailing newline is removed.
                                buffer = buffer.Remove(buffer.Length - 1);
                            }
                            return buffer;
                        }
                        else
                        {
                            return buffer;
                        }
                    }
                    catch
                    {
                        // Getters treat this empty string as a failed parse or an unrecognized
                        // reply, giving 0, false or Error.
                        return string.Empty;
                    }
                }
            }
            else
            {
                return string.Empty;
            }
        }

        internal override void DoAutoLevel()
        {
            // The second-to-last character is not '?', so no reply is read.
            SendMessage(":DISPlay:WINDow:TRACe:Y:ADJust");
            // Waits one second before reading the reference level. The ReferenceLevel getter
            // already sets VerticalPosition, and the assignment stores the same value again.
            System.Threading.Thread.Sleep(1000);
            VerticalPosition = ReferenceLevel;
        }

        internal override void DoTrace()
        {
            // Starts a single sweep.
            SendMessage("INITiate:IMMediate\n");
        }

        internal override void DoTraceResetHolds()
        {
            // Clears the accumulated averaging data.
            SendMessage(":SENSe:AVERage:CLEar\n");
        }

        internal SAData QueryTrace(string traceQuery)
        {
            // The session is used directly and _locker is not taken here, so callers hold the lock
            // themselves, as TraceTicker does.
            try
            {
                //Get the trace data from the spectrum analyzer
                _mbSession.Write(traceQuery);

                //Read the block header to find how many data bytes follow
                int numBytes = Convert.ToInt32(_mbSession.ReadString(2).Substring(1, 1));
                // The header is '#', one digit n, then n digits giving the byte count. For
                // example, "#42048" gives numBytes 4 and numBytes2 2048, so 2048 bytes are read
                // and decoded into 256 doubles.
                int numBytes2 = Convert.ToInt32(_mbSession.ReadString(numBytes));
                // Each group of 8 bytes becomes one double in the machine's byte order. Integer
                // division drops any trailing bytes that do not fill a whole double.
                byte[] traceData_b = _mbSession.ReadByteArray(numBytes2);
                //Format the trace data into a regular array
                double[] traceData = Enumerable.Range(0, traceData_b.Length / 8).Select(offset => BitConverter.ToDouble(traceData_b, offset * 8)).ToArray();

                //Create the new SAData object and put all the relevant data into it.
                SAData data = new SAData();
                // Settings come from the cache fields rather than new queries, so they reflect the
                // last read or write of each property.
                data.UpdateTime();
                data.CenterFreq = _centerFreq;
                data.Span = _spanFreq;
                data.RBW = _rBW;
                data.RefLevel = _refLevel;
                data.Attenuation = _attenuation;
                data.PreAmp = _preAmp;
                data.Units = _powerUnits.ToString();
                data.DetectionMode = _detectionMode.ToString();
                data.TraceType = _traceType.ToString();
                data.NumberOfRecords = traceData.Length;
                data.TraceNumber = 1;
                data.Trace = traceData;

                return data;
            }
            catch (Exception exception)
            {
                // Read errors are reported at medium level, and null tells the caller to skip the
                // trace.
                this.RaiseErrorOccured(new ErrorEventArgs(ErrorLevel.medium, ErrorType.sweep, "Trace Data Error: " + exception.Message));
                return null;
            }
        }

        //Event raising classes
        public void RaiseErrorOccured(ErrorEventArgs e) { ErrorOccured?.Invoke(this, e); }
        /// <summary>
        /// Raised synchronously on the caller's thread, which is the timer's thread when called
        /// from TraceTicker. With no subscribers the call does nothing.
        /// </summary>
        public void RaiseTraceReady(SAData data) { TraceReady?.Invoke(this, data); }
        #endregion
    }
}
