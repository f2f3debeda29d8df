/*
 * Controls a USB spectrum analyzer through the RSA API wrapper and publishes each trace as an
 * SAData object through TraceReady. Connect picks an attached device whose type starts with
 * "RSA5", reads its center frequency, RBW and span limits, applies default settings and starts a
 * background sweep thread. That thread polls a trace whenever GetTraceDataWorker is true, and
 * keeps looping while RunTraceDataWorker is true. Each trace is reduced to 400 points, converted
 * from dBm to the selected unit and written into Trace[0]; the published trace is Trace[1]'s Y,
 * and the two traces are joined through a MathematicalTrace. Setters that reprogram the device
 * clear the sweep flag, write the change and then restore the flag, waiting MAX_RESPONSE_TIME each
 * way. When ReportGPS is set, a second thread appends the device's NMEA data to a MemoryStream
 * that a GnssMonitor reads, and position events go on to GPSInterface.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.GPS;
using LibUsbDotNet;
using LibUsbDotNet.DeviceNotify;
using NmeaParser;
using NmeaParser.Messages;
using NmeaParser.Gnss;
using static GARMETIX.Spectrum.Utilities.Conversions;
using log4net;
using ErrorEventArgs = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs;
using ConversionPowerUnits = GARMETIX.Spectrum.Utilities.Conversions.PowerUnits;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public class Tektronix_RSA507 : SAHardware
    {
        #region class level items
        private static readonly ILog Logger = LogManager.GetLogger("RSA507");
        /// <summary>
        /// Static, so every instance shares it. The sweep thread and DoSingleSweep both use
        /// TryEnter on it, so only one trace read and publish runs at a time.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Stays null until Connect finds a device. Most members use it without a null check, so
        /// they need a successful Connect first.
        /// </summary>
        private RSAAPI_Device device = null;
        /// <summary>
        /// The frequency fields hold MHz. They are multiplied by 1e6 when sent to the device and
        /// divided by 1e6 when read back.
        /// </summary>
        private double _StartFreq;
        private double _StopFreq;
        private double _SpanFrequency;
        /// <summary>
        /// The center is not read from the device. It is derived as start plus half the span, both
        /// in GGetDeviceSettings and in the start/stop setters.
        /// </summary>
        private double _CenterFreq;
        /// <summary>
        /// Held in dBm, the unit passed to AMPLITUDE_SetReferenceLevel. ProcessIncomingTrace
        /// converts it for display.
        /// </summary>
        private int _RefLevel;
        private DetectionModeType _DetectionMode = DetectionModeType.PositivePeak;

        /// <summary>
        /// Milliseconds to sleep after each start or stop of the sweep. At 500 this is longer than
        /// the 200 ms SweepRate, which serves as both the trace-read timeout and the pause after
        /// each trace.
        /// </summary>
        private const int MAX_RESPONSE_TIME = 500;

        private int _VerticalPosition;
        private PowerUnitType _PowerUnits = PowerUnitType.dBm;
        /// <summary>
        /// Set by Close. After that, Connect returns false at once.
        /// </summary>
        private bool Disposing = false;

        /// <summary>
        /// A single instance is filled and passed to TraceReady for every trace. Handlers therefore
        /// see its fields overwritten by the next trace.
        /// </summary>
        private SAData spectrumData = new SAData();
        /// <summary>
        /// Prefix compared with StartsWith against each found device's Type string.
        /// </summary>
        private readonly string validTypes = "RSA5";

        private bool _AutoRBWState = true;
        /// <summary>
        /// Divisor from span to RBW. With 1000, a 30 MHz span gives a 0.03 MHz RBW.
        /// </summary>
        private int _AutoRBWRatio = 1000;
        private double _RBW = 100e3;

        private int _VerticalScale = 1;
        private int _TraceAveragingCount = 10;
        private bool _RunContinuousState = true;
        private TriggerEventType _TriggerEvent = TriggerEventType.Internal;
        private TraceType _Trace1Type = TraceType.Normal;
        /// <summary>
        /// Created in Connect as two entries. Index 0 takes the converted trace and index 1
        /// supplies the published trace.
        /// </summary>
        private TraceClass[] Trace;
        private MathematicalTrace mTrace;

        private double _AttenSetting = 0;
        private bool _PreAmpEnable = false;

        private object SAtimerLockout = new object();
        private Thread SweepThread;
        /// <summary>
        /// Milliseconds. It is the pause after each trace, the timeout passed to SPECTRUM_GetTrace,
        /// and, halved, the idle wait.
        /// </summary>
        private int SweepRate = 200;
        /// <summary>
        /// The pause flag of the sweep loop: a trace is read only while it is true. The loop
        /// receives it by ref, so it sees each change to the field.
        /// </summary>
        private bool GetTraceDataWorker = false;
        /// <summary>
        /// The loop flag of the sweep thread. Clearing it makes the loop end after its current
        /// pass.
        /// </summary>
        private bool RunTraceDataWorker = true;
        /// <summary>
        /// The number of points requested from the device for each trace, before downsampling to
        /// 400.
        /// </summary>
        private int traceLength = 801;

        private NmeaParser.StreamDevice GPSDevice = null;
        /// <summary>
        /// Shared by two readers of the data. GetGPSData appends to this stream through GPSWriter,
        /// while GPSDevice reads it and feeds GPSPos.
        /// </summary>
        private MemoryStream GPSStream = null;
        private GnssMonitor GPSPos = null;
        private StreamWriter GPSWriter = null;
        private Thread GPSThread = null;
        /// <summary>
        /// Milliseconds between GPS reads. While GPS is paused the loop waits a quarter of this,
        /// which is 62 ms after integer division.
        /// </summary>
        private int GPSRate = 250;
        private Double gpsLat = 0.0;
        private Double gpsLon = 0.0;
        private Double gpsAlt = 0.0;
        private Double gpsCrs = 0.0;
        private Double gpsSpd = 0.0;
        /// <summary>
        /// The last GGA timestamp forwarded by OnNMEAMessageReceived, so each timestamp is sent
        /// only once.
        /// </summary>
        private Double gpsTime = 0;
        private bool GetGPSDataWorker = false;
        private bool RunGPSDataWorker = true;

        /// <summary>
        /// Opened when the object is built. Connect and Close attach and detach the handler on it.
        /// </summary>
        private IDeviceNotifier UsbDeviceNotifier = DeviceNotifier.OpenDeviceNotifier();

        public enum PreAmpStates : int
        {
            Off = 0,
            On = 1,
        }

        #endregion

        #region class delegates
        public override event ErrorHandler ErrorOccured;

        public override event EventHandler TraceReady;
        #endregion

        #region external properties

        /// <summary>
        /// The getter asks the device on every read, so it needs a connected device. The setter
        /// keeps the current stop and derives span and center. For example, start 100 with stop 130
        /// gives span 30 and center 115.
        /// </summary>
        internal override double StartFrequency
        {
            get
            {
                GetDeviceSettings();
                return _StartFreq;
            }
            set
            {
                _StartFreq = value;
                _SpanFrequency = _StopFreq - _StartFreq;
                // SetDeviceSettings sends only the span and RBW. The band is placed by the
                // CenterFrequency assignment that follows.
                SetDeviceSettings();
                this.CenterFrequency = _StartFreq + (_SpanFrequency / 2.0);
            }
        }
        /// <summary>
        /// Mirrors StartFrequency, keeping the current start. For example, stop 200 with start 170
        /// gives span 30 and center 185.
        /// </summary>
        internal override double StopFrequency
        {
            get
            {
                GetDeviceSettings();
                return _StopFreq;
            }
            set
            {
                _StopFreq = value;
                _SpanFrequency = _StopFreq - _StartFreq;
                SetDeviceSettings();
                this.CenterFrequency = _StartFreq + (_SpanFrequency / 2.0);
            }
        }
        internal override double CenterFrequency
        {
            get
            {
                return _CenterFreq;
            }
            // Values outside HardwareLimits.CenterFrequency, checked inclusively, only raise an
            // error and leave the old center in place.
            set
            {
                bool cachedState = this.GetTraceDataWorker;

                if (validateInput(HardwareLimits.CenterFrequency, value))
                {
                    // Shrinks the span so that center minus half span is not below zero. For
                    // example, center 10 with span 30 sets span 20. The SpanFrequency setter then
                    // clamps the span and recomputes the RBW.
                    if (value <= _SpanFrequency / 2.0)
                    {
                        this.SpanFrequency = value * 2;
                    }
                    try
                    {
                        // Pauses only when the sweep was running, so the finally block puts back
                        // the state it found.
                        if (cachedState)
                        {
                            StopGettingTraceData();
                        }
                        // The device takes Hz, so 127.5 MHz becomes 127.5e6.
                        device.SetCenterFreq(value * 1e6);
                        _CenterFreq = value;
                    }
                    catch (RSA_APIException e)
                    {
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, e.Message));
                        }
                    }
                    finally
                    {
                        if (cachedState)
                        {
                            StartGettingTraceData();
                        }
                    }
                }
                else
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, "RSA API Error - Frequency Out of Range"));
                    }
                }

            }
        }
        internal override double SpanFrequency
        {
            get
            {
                return _SpanFrequency;
            }
            // Assigning any span resets the ratio to 1000 and sets the RBW from it, so a manual
            // RBW is lost. The span is clamped first; for example, with a 40 MHz maximum, 50
            // becomes 40 and the RBW becomes 0.04 MHz, clamped to the RBW limits.
            set
            {
                AutoRBWRatio = 1000;
                _SpanFrequency = checkLimit(HardwareLimits.SpanFrequency, value);
                this._RBW = checkLimit(HardwareLimits.RBWFrequency, _SpanFrequency / AutoRBWRatio);
                SetDeviceSettings();
                // Reading back replaces the fields with the device's actual span, RBW, start and
                // stop, and recomputes the center.
                GetDeviceSettings();
            }
        }
        internal override double RBW
        {
            get
            {
                return _RBW;
            }
            set
            {
                // Clamped to HardwareLimits.RBWFrequency, then written and read back, so the field
                // holds the value the device accepted.
                _RBW = checkLimit(HardwareLimits.RBWFrequency, value);
                SetDeviceSettings();
                GetDeviceSettings();
            }
        }

        internal override bool AutoRBWState
        {
            get
            {
                return _AutoRBWState;
            }
            // Turning it on reassigns the current span, which recomputes the RBW as span/1000.
            // Turning it off only stores the flag.
            set
            {
                _AutoRBWState = value;
                if (_AutoRBWState)
                {
                    SpanFrequency = _SpanFrequency;
                }
            }
        }
        internal override int AutoRBWRatio
        {
            get
            {
                return this._AutoRBWRatio;
            }
            set
            {
                this._AutoRBWRatio = value;
            }
        }

        internal override int ReferenceLevel
        {
            get
            {
                return _RefLevel;
            }
            // The value is in dBm and reaches the device unchanged. On an API error, _RefLevel
            // keeps its previous value.
            set
            {
                bool cachedState = this.GetTraceDataWorker;
                try
                {
                    if (cachedState)
                    {
                        StopGettingTraceData();
                    }
                    device.AMPLITUDE_SetReferenceLevel(value);
                    _RefLevel = value;

                }
                catch (RSA_APIException e)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, e.Message));
                    }
                }
                finally
                {
                    // Runs even after a failure, so the vertical position always tracks the stored
                    // reference level.
                    VerticalPosition = _RefLevel;
                    if (cachedState)
                    {
                        StartGettingTraceData();
                    }
                }
            }
        }

        internal override int VerticalPosition
        {
            get
            {
                return _VerticalPosition;
            }
            set
            {
                _VerticalPosition = value;
            }
        }

        internal override int VerticalScale
        {
            get
            {
                return _VerticalScale;
            }
            set
            {
                _VerticalScale = value;
            }
        }

        internal override int Attenuation
        {
            get
            {
                return (int)_AttenSetting;
            }
            // Any value is reported as unsupported through a low-level error, and the stored
            // attenuation becomes 0.
            set
            {
                ErrorEventArgs ex = new ErrorEventArgs(ErrorLevel.low, ErrorType.property, "Variable Attenuation Not Implemented");
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, ex);
                }
                _AttenSetting = 0;
            }
        }

        internal override PowerUnitType PowerUnits
        {
            get
            {
                return _PowerUnits;
            }
            set
            {
                _PowerUnits = value;
            }
        }

        internal override bool PreAmpState
        {
            get
            {
                return _PreAmpEnable;
            }
            // Any value is reported as unsupported, and the preamp flag is forced to false.
            set
            {
                ErrorEventArgs ex = new ErrorEventArgs(ErrorLevel.low, ErrorType.property, "Variable PreAmplifier Enable not Implemented");
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, ex);
                }
                _PreAmpEnable = false;
            }
        }

        internal override TraceType Trace1Type
        {

            get
            {
                return _Trace1Type;
            }
            set
            {
                // Only the MathematicalTrace mode changes here; the device detector is untouched.
                // Normal and unknown types clear the holds, while MinHold and MaxHold keep what is
                // already held.
                switch (value)
                {
                    case TraceType.Average:
                        // The averaging count is limited to 0..20 when Average is chosen. For
                        // example, 25 gives 20 and -3 gives 0. A later change to
                        // TraceAveragingCount only takes effect when Average is assigned again.
                        if (_TraceAveragingCount < 0)
                        {
                            mTrace.AverageCount = 0;
                        }
                        else if (_TraceAveragingCount > 20)
                        {
                            mTrace.AverageCount = 20;
                        }
                        else
                        {
                            mTrace.AverageCount = _TraceAveragingCount;
                        }
                        mTrace.TraceType = MathematicalTraceType.Average;
                        _Trace1Type = value;
                        break;
                    case TraceType.Normal:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        mTrace.ResetHolds();
                        _Trace1Type = value;
                        break;

                    case TraceType.MinHold:
                        mTrace.TraceType = MathematicalTraceType.Minimum;
                        _Trace1Type = value;
                        break;
                    case TraceType.MaxHold:
                        mTrace.TraceType = MathematicalTraceType.Maximum;
                        _Trace1Type = value;
                        break;
                    default:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        mTrace.ResetHolds();
                        _Trace1Type = value;
                        break;

                }
            }
        }

        internal override int TraceAveragingCount
        {
            get
            {
                return _TraceAveragingCount;
            }
            set
            {
                _TraceAveragingCount = value;
            }
        }

        internal override TriggerEventType TriggerEvent
        {
            get
            {
                return _TriggerEvent;
            }
            set
            {
                _TriggerEvent = value;
            }
        }

        internal override DetectionModeType DetectionMode
        {
            // Reads the device's Trace1 detector on every get. A raw value of 0 maps to
            // PositivePeak, and any detector other than the three handled maps to Error.
            get
            {
                SpectrumDetectors detector = SpectrumDetectors.PosPeak;
                device.SPECTRUM_GetTraceType(SpectrumTraces.Trace1, ref detector);
                if ((int)detector == 0)
                {
                    _DetectionMode = DetectionModeType.PositivePeak;
                }
                else if (detector == SpectrumDetectors.NegPeak)
                {
                    _DetectionMode = DetectionModeType.NegativePeak;
                }
                else if (detector == SpectrumDetectors.AverageRMS)
                {
                    _DetectionMode = DetectionModeType.Average;
                }
                else
                {
                    _DetectionMode = DetectionModeType.Error;
                }
                return _DetectionMode;
            }
            set
            {
                // Every mode that is neither PositivePeak nor NegativePeak, Error included, is
                // sent as AverageRMS.
                _DetectionMode = value;
                SpectrumDetectors detector = SpectrumDetectors.PosPeak;
                if (_DetectionMode == DetectionModeType.PositivePeak)
                {
                    detector = SpectrumDetectors.PosPeak;
                }
                else if (_DetectionMode == DetectionModeType.NegativePeak)
                {
                    detector = SpectrumDetectors.NegPeak;
                }
                else //SpectrumDetectors.AverageRMS
                {
                    detector = SpectrumDetectors.AverageRMS;
                }
                // The sweep is stopped and started whatever its earlier state, so after this
                // setter the sweep flag is true.
                StopGettingTraceData();
                device.SPECTRUM_SetTraceType(SpectrumTraces.Trace1, detector);
                StartGettingTraceData();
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
                // Drives the sweep flag directly. Each direction also waits MAX_RESPONSE_TIME.
                _RunContinuousState = value;
                if (value)
                {
                    StartGettingTraceData();
                }
                else
                {
                    StopGettingTraceData();
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on the thread that read the trace, with _locker held, so TraceReady handlers run
        /// under that lock as well. Units other than the four mapped stay in dBm.
        /// </summary>
        private void ProcessIncomingTrace(float[] traceData)
        {
            spectrumData.UpdateTime();
            // For example, 801 device points become 400 display points.
            double[] y = downSampleSpectrum(400, traceData);
            ConversionPowerUnits units = ConversionPowerUnits.dBm;
            int refLevelUnits = 0;

            #pragma warning disable
            if (_PowerUnits == PowerUnitType.dBm)
            {
                units = ConversionPowerUnits.dBm;
            }
            if (_PowerUnits == PowerUnitType.dBuV)
            {
                units = ConversionPowerUnits.dBuV;
            }
            if (_PowerUnits == PowerUnitType.dBmV)
            {
                units = ConversionPowerUnits.dBmV;
            }
            if (_PowerUnits == PowerUnitType.dBV)
            {
                units = ConversionPowerUnits.dBV;
            }
            #pragma warning restore

            // Both the trace and the reference level are converted from dBm. The (int) cast
            // truncates the converted reference level toward zero.
            if (_PowerUnits != PowerUnitType.dBm)
            {
                Trace[0].Y = (double[])ConvertPower.FromdBmArrayTo(units, y);
                refLevelUnits = (int)ConvertPower.FromdBmTo(units, (double)_RefLevel);
            }
            else
            {
                Trace[0].Y = y;
                refLevelUnits = _RefLevel;
            }

            spectrumData.StartFreq = _StartFreq;
            spectrumData.StopFreq = _StopFreq;
            spectrumData.CenterFreq = _CenterFreq;
            spectrumData.RBW = _RBW;
            spectrumData.RefLevel = refLevelUnits;
            spectrumData.Units = _PowerUnits.ToString();
            // The published trace and its point count come from Trace[1], not from the Trace[0]
            // array just written.
            spectrumData.Trace = Trace[1].Y;
            spectrumData.NumberOfRecords = Trace[1].Y.Length;
            spectrumData.Span = _SpanFrequency;
            spectrumData.Attenuation = 0;
            spectrumData.PreAmp = _PreAmpEnable;
            spectrumData.DetectionMode = _DetectionMode.ToString();
            spectrumData.TraceNumber = 1;
            spectrumData.TraceType = _Trace1Type.ToString();
            if (TraceReady != null)
            {
                TraceReady(this, spectrumData);
            }
        }

        /// <summary>
        /// Power-averages a window around each output point: values go from dBm to mW, are
        /// averaged, and come back through ToDecibelMeters. For 801 samples and 400 outputs,
        /// kernalStep = floor((801 + 200) / 400) = 2, giving windows of 3 samples with offset 1.
        /// </summary>
        private double[] downSampleSpectrum(int desiredSize, float[] spectrum)
        {
            int samples = spectrum.Length;
            double[] decimatedFFTArray = new double[desiredSize];
            int kernalStep = (int)Math.Floor((double)(samples + desiredSize / 2) / desiredSize);
            double[] yValues = new double[spectrum.Length];
            for (int i = 0; i < spectrum.Length; i++)
            {
                yValues[i] = Convert.ToDouble(spectrum[i]);
            }
            for (int i = 0; i < desiredSize; i++)
            {
                // Maps output index i to a source index. For i = 10: floor((8010 + 200) / 400) =
                // 20, so samples 19..21 are averaged.
                int midPoint = (int)Math.Floor((double)(i * samples + desiredSize / 2) / desiredSize);

                double[] kernal = new double[kernalStep + 1];
                int offset = (int)Math.Floor((double)kernalStep / 2);
                // Near either end the window would run past the array, so the sample at midPoint
                // is used alone. For i = 0, midPoint 0; for i = 399, midPoint 799, which is not
                // below 801 - 2. An output whose midPoint falls beyond the array keeps 0.
                if ((midPoint > kernalStep) && (midPoint < (yValues.Length - kernalStep)))
                {
                    Array.ConstrainedCopy(yValues, midPoint - offset, kernal, 0, kernalStep + 1);
                    double peakValue = ConvertPower.ToDecibelMeters(ConversionPowerUnits.mW, ConvertPower.FromdBmArrayTo(ConversionPowerUnits.mW, kernal).Average());
                    decimatedFFTArray[i] = peakValue;
                }
                else if (midPoint < yValues.Length)
                {
                    decimatedFFTArray[i] = yValues[midPoint];
                }

            }
            return decimatedFFTArray;
        }
        #region public methods
        /// <summary>
        /// Returns the Connected state. Any exception sets it false and raises a critical
        /// connection error, including a duplicate device ID, which makes Dictionary.Add throw.
        /// </summary>
        internal override bool Connect()
        {
            if (Disposing)
            {
                return false;
            }
            else
            {
                try
                {
                    Trace = new TraceClass[2];
                    for (int i = 0; i < 2; i++)
                    {
                        // The traces are rebuilt on every call, so any MathematicalTrace holds and
                        // averages start fresh.
                        Trace[i] = new TraceClass(0);
                    }
                    mTrace = new MathematicalTrace(Trace[0], Trace[1]);
                    mTrace.PerformTraces = true;
                    mTrace.TraceType = MathematicalTraceType.Normal;
                    RSAAPI.Search();
                    if (RSAAPI.RSADevices.Count > 0)
                    {
                        // On reconnect, the old sweep loop is ended and given up to 2 s to exit
                        // before the old device is released. Errors while releasing it are
                        // ignored, and the loop flag is set back for the new thread.
                        if (device != null)
                        {
                            try
                            {
                                RunTraceDataWorker = false;
                                StopGettingTraceData();
                                if (SweepThread != null)
                                {
                                    SweepThread.Join(2000);
                                }
                                device.Disconnect();
                                device.Dispose();
                            }
                            catch
                            {

                            }
                            RunTraceDataWorker = true;
                            device = null;
                        }
                        // The single-device case needs a matching type. Otherwise every device is
                        // tagged by whether its type matches, and one matching entry is taken.
                        if ((RSAAPI.RSADevices.Count == 1) && RSAAPI.RSADevices[0].Type.StartsWith(validTypes))
                        {
                            this.device = new RSAAPI_Device(RSAAPI.RSADevices[0]);
                        }
                        else
                        {
                            int k = 0;
                            Dictionary<int, bool> tDict = new Dictionary<int, bool>();
                            foreach (RSADeviceInfo dev in RSAAPI.RSADevices.AsReadOnly())
                            {
                                if (dev.Type.StartsWith(validTypes))
                                {
                                    tDict.Add(dev.ID, true);
                                }
                                else
                                {
                                    tDict.Add(dev.ID, false);
                                }
                            }
                            if (tDict.ContainsValue(true))
                            {
                                // The chosen dictionary key is a device ID, and it is used as the
                                // index into RSADevices.
                                k = tDict.Where(x => x.Value == true).FirstOrDefault().Key;
                                this.device = new RSAAPI_Device(RSAAPI.RSADevices[k]);
                                Connected = true;
                            }
                            else
                            {
                                Connected = false;
                                return false;
                            }
                        }
                        Logger.Info("RSA507 Found");
                        device.Reset();
                        device.Connect();
                        GetTraceDataWorker = false;
                        HardwareLimits = new SAHardwareLimits();
                        Spectrum_Limits limits = device.Spectrum_GetLimits();
                        // The device reports Hz; the limits are stored in MHz. The center minimum
                        // is fixed at 0.1 MHz, not read from the device.
                        HardwareLimits.CenterFrequency = new SAHardwareLimits.MinMaxPair(.1, device.GetMaxCenterFrequency() / 1e6);
                        HardwareLimits.RBWFrequency = new SAHardwareLimits.MinMaxPair(limits.minRBW / 1e6, limits.maxRBW / 1e6);
                        HardwareLimits.SpanFrequency = new SAHardwareLimits.MinMaxPair(limits.minSpan / 1e6, limits.maxSpan / 1e6);
                        if (!device.SPECTRUM_GetEnable())
                        {
                            device.SPECTRUM_SetEnable(true);
                        }
                        // The defaults are 127.5 MHz center and -20 dBm reference. Span and RBW
                        // are written to the fields directly, bypassing the span setter, so the
                        // RBW stays 0.010 MHz (10 kHz) instead of 30/1000.
                        CenterFrequency = 127.5;
                        ReferenceLevel = -20;
                        _SpanFrequency = 30;
                        _RBW = 0.010;
                        SetDeviceSettings();
                        device.Run();

                        // Removing the handler before adding it keeps a repeated Connect from
                        // attaching it twice.
                        UsbDeviceNotifier.OnDeviceNotify -= UsbDeviceNotifier_OnDeviceNotify;
                        UsbDeviceNotifier.OnDeviceNotify += UsbDeviceNotifier_OnDeviceNotify;

                        NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;
                        NodeConnectionStatusChanged.ConnectionStatusChanged += NodeConnectionStatusChanged_ConnectionStatusChanged;

                        // The thread gets the two fields by ref and starts paused, because
                        // GetTraceDataWorker was cleared above. Reads begin at
                        // StartGettingTraceData at the end of this block.
                        SweepThread = new Thread(() => { GetTraceData(ref GetTraceDataWorker, ref RunTraceDataWorker); });
                        SweepThread.Start();
                        if (ReportGPS)
                        {
                            // The writer and the NMEA reader share one MemoryStream: GetGPSData
                            // appends NMEA text, and GPSDevice parses it for GPSPos.
                            GPSStream = new MemoryStream();
                            GPSDevice = new StreamDevice(GPSStream);
                            GPSWriter = new StreamWriter(GPSStream);
                            GPSDevice.OpenAsync();
                            GPSPos = new GnssMonitor(GPSDevice);
                            GPSPos.LocationChanged += new System.EventHandler(this.NewGnssLocationReceived);
                            ConfigureGPS();
                            GPSThread = new Thread(() => { GetGPSData(ref GetGPSDataWorker, ref RunGPSDataWorker); });
                            GPSThread.Start();
                            GetGPSDataWorker = true;
                            // The GPS flag is already true here, so this call mainly adds the
                            // MAX_RESPONSE_TIME wait.
                            StartGettingGPSData();
                            Logger.Info("RSA507 GPS Connected");
                        }
                        else
                        {
                            Logger.Info("RSA507 GPS Disabled");
                        }
                        Connected = true;
                        StartGettingTraceData();
                        Logger.Info("RSA507 GPS Connected and Started");
                    }
                    else
                    {
                        Connected = false;
                    }
                }
                catch (Exception ex)
                {
                    Connected = false;
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, ex.Message));
                    }
                }

            }
            return Connected;
        }

        /// <summary>
        /// Raises a critical connection error asking the user to reconnect the device.
        /// </summary>
        private void RSAAPI_DeviceRemoved(EventArgs e)
        {
            if (ErrorOccured != null)
            {
                ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "USB Device Removed" + Environment.NewLine + "Re-Connect"));
            }
        }

        private void NodeConnectionStatusChanged_ConnectionStatusChanged(NodeConnectionStatusEventArgs e)
        {

        }
        /// <summary>
        /// The order matters: handlers are detached, Disposing stops future Connect calls, and both
        /// loop flags are cleared before the threads are paused and joined for up to 2 s each. If
        /// GPS was never started, GPSThread is null and the Join throws into the catch. Either way,
        /// the finally disconnects the device and then sleeps 1 s.
        /// </summary>
        internal override void Close()
        {
            try
            {
                UsbDeviceNotifier.OnDeviceNotify -= UsbDeviceNotifier_OnDeviceNotify;
                NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;
                Disposing = true;
                Connected = false;
                RunTraceDataWorker = false;
                RunGPSDataWorker = false;
                StopGettingTraceData();
                SweepThread.Join(2000);
                StopGettingGPSData();
                GPSThread.Join(2000);
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                if (device != null)
                {
                    device.Disconnect();
                    device.Dispose();
                }
                Thread.Sleep(1000);
            }
        }

        #endregion

        /// <summary>
        /// Converts the device's actual start, stop, RBW and span from Hz to MHz. For example,
        /// start 100 MHz with span 30 MHz gives center 115 MHz.
        /// </summary>
        private void GetDeviceSettings()
        {
            Spectrum_Settings settings;
            settings = new Spectrum_Settings();
            device.SPECTRUM_GetSettings(ref settings);
            _StartFreq = settings.ActualStartFreq / 1e6;
            _StopFreq = settings.ActualStopFreq / 1e6;
            _RBW = settings.RBW / 1e6;
            _SpanFrequency = settings.Span / 1e6;
            _CenterFreq = _StartFreq + (_SpanFrequency / 2.0);
        }

        /// <summary>
        /// Returns true when the device rejected the settings. Only span, RBW, VBW, units, trace
        /// length and window are filled in. Units are always dBm, because ProcessIncomingTrace
        /// handles conversion, and VBW is disabled but given the RBW value.
        /// </summary>
        private bool SetDeviceSettings()
        {
            bool hadError = false;
            bool cachedState = this.GetTraceDataWorker;
            if (cachedState)
            {
                StopGettingTraceData();
            }
            Spectrum_Settings settings;
            settings = new Spectrum_Settings();
            settings.Span = _SpanFrequency * 1.0e6;
            settings.RBW = _RBW * 1.0e6;
            settings.EnableVBW = false;
            settings.VBW = _RBW * 1.0e6;
            settings.VerticalUnits = SpectrumVerticalUnits.dBm;
            settings.TraceLength = traceLength;
            settings.Window = SpectrumWindows.Hann;
            try
            {
                device.SPECTRUM_SetSettings(settings);
            }
            catch (RSA_APIException ex)
            {
                hadError = true;
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, ex.Message));
                }
            }
            if (cachedState)
            {
                StartGettingTraceData();
            }
            return hadError;
        }
        /// <summary>
        /// starts the thread for continuously getting trace data
        /// </summary>
        private void StartGettingTraceData()
        {
            // The flag is set before Run, so the loop resumes even if Run raises an API error;
            // that error is only reported.
            GetTraceDataWorker = true;
            try
            {
                device.Run();
            }
            catch (RSA_APIException ex)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, ex.Message));
                }
            }
            Thread.Sleep(MAX_RESPONSE_TIME);
        }

        /// <summary>
        /// After the flag is cleared, the 500 ms wait is longer than one 200 ms trace read plus its
        /// 200 ms pause, and then the device is stopped.
        /// </summary>
        private void StopGettingTraceData()
        {
            if (GetTraceDataWorker)
            {
                GetTraceDataWorker = false;
            }
            Thread.Sleep(MAX_RESPONSE_TIME);
            device.Stop();
        }

        /// <summary>
        /// Runs until cancelToken is false, checked after each pass, so it always makes at least
        /// one pass. TryEnter does not block: if DoSingleSweep holds the lock, or the loop is
        /// paused, it waits SweepRate/2 (100 ms). Each path that took the lock releases it
        /// explicitly, including the API-error path.
        /// </summary>
        private void GetTraceData(ref bool pauseToken, ref bool cancelToken)
        {
            do
            {
                try
                {
                    float[] traceData = new float[traceLength];
                    if (System.Threading.Monitor.TryEnter(_locker))
                    {
                        if (pauseToken)
                        {
                            try
                            {
                                // A true result would skip publishing this trace. On success, the
                                // lock is released before the 200 ms pause, so DoSingleSweep can
                                // take it in between.
                                if (!(QueryTrace(ref traceData)))
                                {
                                    ProcessIncomingTrace(traceData);
                                }
                                System.Threading.Monitor.Exit(_locker);
                                Thread.Sleep(SweepRate);
                            }
                            catch (RSA_APIException ex)
                            {
                                System.Threading.Monitor.Exit(_locker);
                                //Discard trace data point.
                                if (ErrorOccured != null)
                                {
                                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, ex.Message));
                                }
                            }
                        }
                        else
                        {
                            System.Threading.Monitor.Exit(_locker);
                            Thread.Sleep(SweepRate / 2);
                        }
                    }
                    else
                    {
                        Thread.Sleep(SweepRate / 2);
                    }
                }
                catch (RSA_APIException ex)
                {
                    //Discard trace data point.
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, ex.Message));
                    }
                }
            } while (cancelToken);
            Thread.Sleep(100);
        }

        /// <summary>
        /// The returned array comes from SPECTRUM_GetTrace and replaces the caller's array. The
        /// read waits up to SweepRate ms. The result is always false, so every trace that arrives
        /// without an exception is processed.
        /// </summary>
        private bool QueryTrace(ref float[] traceDataOut)
        {
            bool invalidSpectrum = false;
            int outTimestamp = 0;
            traceDataOut = device.SPECTRUM_GetTrace(SpectrumTraces.Trace1, traceLength, ref outTimestamp, SweepRate);
            return invalidSpectrum;
        }

        internal override void DoTrace()
        {
            DoSingleSweep();
        }

        /// <summary>
        /// Publishes one trace on demand, whatever the sweep flag says.
        /// </summary>
        private void DoSingleSweep()
        {
            // The sweep holds the shared lock and leaves the streaming flag as it was.
            float[] traceData = new float[traceLength];
            // Runs on the UI thread, while the sweep thread raises TraceReady under the lock and
            // Invokes onto the UI thread; waiting for the lock here would deadlock, so skip.
            if (!System.Threading.Monitor.TryEnter(_locker))
            {
                return;
            }
            try
            {
                // QueryTrace's result is ignored here, so the returned trace is always published.
                QueryTrace(ref traceData);
                ProcessIncomingTrace(traceData);
            }
            finally
            {
                System.Threading.Monitor.Exit(_locker);
            }
        }
        /// <summary>
        /// Sets the reference level to 10 dB above the peak of the last published trace. It
        /// therefore needs a trace to have been published, and the .Max() call throws on a null or
        /// empty array. The sweep is paused while this runs and restarted only if it was running.
        /// </summary>
        internal override void DoAutoLevel()
        {
            double maxVal = 0;
            double noiseFloor = 0;
            bool cachedState = this.GetTraceDataWorker;
            ConversionPowerUnits units = ConversionPowerUnits.dBm;
            if (cachedState)
            {
                StopGettingTraceData();
            }
            #pragma warning disable
            // Maps the display unit to the conversion enum; unmapped units stay in dBm.
            if (_PowerUnits == PowerUnitType.dBm)
            {
                units = ConversionPowerUnits.dBm;
            }
            if (_PowerUnits == PowerUnitType.dBuV)
            {
                units = ConversionPowerUnits.dBuV;
            }
            if (_PowerUnits == PowerUnitType.dBmV)
            {
                units = ConversionPowerUnits.dBmV;
            }
            if (_PowerUnits == PowerUnitType.dBV)
            {
                units = ConversionPowerUnits.dBV;
            }
            if (_PowerUnits != PowerUnitType.dBm)
            {
                noiseFloor = ConvertPower.FromdBmTo(units, -50.0);
            }
            else
            {
                noiseFloor = -50.0;
            }
            #pragma warning restore
            // The trace maximum is read in the display unit and converted back to dBm, the unit
            // of the reference level.
            maxVal = spectrumData.Trace.Max();
            if (_PowerUnits != PowerUnitType.dBm)
            {
                maxVal = ConvertPower.ToDecibelMeters(units, maxVal);
            }
            // For example, a peak of -37.4 dBm gives -27.4, which the (int) cast truncates toward
            // zero to -27 before RoundDown. The sweep is already paused here, so the
            // ReferenceLevel setter does not pause it again.
            ReferenceLevel = RoundDown((int)(maxVal + 10));
            if (cachedState)
            {
                StartGettingTraceData();
            }
        }


        /// <summary>
        /// An inclusive range check: values equal to Min or Max pass.
        /// </summary>
        private bool validateInput(SAHardwareLimits.MinMaxPair limits, double input)
        {
            if (input >= limits.Min && input <= limits.Max)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Clamps into [Min, Max]. For example, with limits 0.01..40, an input of 50 gives 40 and
        /// 0.001 gives 0.01.
        /// </summary>
        private double checkLimit(SAHardwareLimits.MinMaxPair limits, double input)
        {
            double retVal = 0.0;
            if (input < limits.Min)
            {
                retVal = limits.Min;
            }
            else if (input > limits.Max)
            {
                retVal = limits.Max;
            }
            else
            {
                retVal = input;
            }
            return retVal;
        }
        /// <summary>
        /// Events without device info are ignored. A remove-complete event whose serial number
        /// matches the open device raises a critical error, but only if the spectrum function then
        /// reports as disabled. The serial comparison needs device to be non-null.
        /// </summary>
        private void UsbDeviceNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            LibUsbDotNet.DeviceNotify.Info.IUsbDeviceNotifyInfo info = e.Device;
            if (info == null) { return; }
            string serialNumber = info.SerialNumber;

            if (e.EventType == EventType.DeviceRemoveComplete && serialNumber == device.SerialNumber)
            {
                if (device.SPECTRUM_GetEnable() == false)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "USB Device Removed" + Environment.NewLine + "Re-Connect"));
                    }
                }
            }
        }

        /// <summary>
        /// Switching through Normal calls ResetHolds, then restores the earlier type. For Average,
        /// this also re-applies the clamped averaging count.
        /// </summary>
        internal override void DoTraceResetHolds()
        {
            TraceType prvType = Trace1Type;
            Trace1Type = TraceType.Normal;
            Trace1Type = prvType;
        }

        /// <summary>
        /// Setting the flag resumes GPS reads, then waits MAX_RESPONSE_TIME.
        /// </summary>
        private void StartGettingGPSData()
        {
            GetGPSDataWorker = true;
            System.Threading.Thread.Sleep(MAX_RESPONSE_TIME);
        }

        private void StopGettingGPSData()
        {
            if (GetGPSDataWorker)
            {
                GetGPSDataWorker = false;
            }
        }

        /// <summary>
        /// Each pass appends the device's navigation message text at the end of the shared stream,
        /// flushes it, and moves Position back. This lets the NMEA reader carry on from where it
        /// stopped instead of from the end. Like the sweep loop, it exits only after cancelToken is
        /// cleared, checked once per pass.
        /// </summary>
        private void GetGPSData(ref bool pauseToken, ref bool cancelToken)
        {
            do
            {
                try
                {
                    if (pauseToken)
                    {
                        try
                        {
                            string gpsData = device.GNSS_GetNavMessageData();
                            Int64 cachedpos = GPSStream.Position;
                            GPSStream.Position = GPSStream.Length;
                            GPSWriter.WriteAsync(gpsData);
                            GPSWriter.Flush();
                            GPSStream.Position = cachedpos;
                            System.Threading.Thread.Sleep(GPSRate);
                        }
                        catch (RSA_APIException ex)
                        {
                            if (ErrorOccured != null)
                            {
                                ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.display, ex.Message));
                            }
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(GPSRate / 4);
                    }
                }
                catch (RSA_APIException e)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.display, e.Message));
                    }
                }
            } while (cancelToken);
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Altitude is the monitor's altitude plus the geoid height, converted from metres to feet.
        /// Speed is converted from knots to miles per hour. All five cached values are then passed
        /// to GPSInterface.
        /// </summary>
        private void NewGnssLocationReceived(object sender, EventArgs e)
        {
            if (sender is GnssMonitor gnssMonitor)
            {
                Double altitudeOverWgs84 = gnssMonitor.Altitude + gnssMonitor.GeoidHeight;
                gpsAlt = UnitsNet.Length.FromMeters(altitudeOverWgs84).Feet;
                gpsSpd = UnitsNet.Speed.FromKnots(gnssMonitor.Speed).MilesPerHour;
                gpsLat = gnssMonitor.Latitude;
                gpsLon = gnssMonitor.Longitude;
                gpsCrs = gnssMonitor.Course;
                GPSInterface.NewGPSPoint(gpsLat, gpsLon, gpsAlt, gpsCrs, gpsSpd);
            }
        }

        /// <summary>
        /// Forwards the cached position once for each new GGA timestamp, and only while GPSPos
        /// reports IsFixValid.
        /// </summary>
        private void OnNMEAMessageReceived(object sender, NmeaMessageReceivedEventArgs args)
        {
            if (args.Message is NmeaParser.Messages.Gga gga)
            {
                if (GPSPos.IsFixValid)
                {
                    if (gga.Timestamp != gpsTime)
                    {
                        GPSInterface.NewGPSPoint(gpsLat, gpsLon, gpsAlt, gpsCrs, gpsSpd);
                        gpsTime = gga.Timestamp;
                    }
                }
            }
        }

        /// <summary>
        /// Writes raw NMEA text through the shared writer to the GPS stream.
        /// </summary>
        private void GPSDataReady(object sender, String data)
        {
            GPSWriter.WriteAsync(data);
        }

        /// <summary>
        /// Antenna power is turned off, GNSS is enabled, stored navigation data is cleared and GNSS
        /// is enabled again. Any API error is reported through ErrorOccured, not thrown.
        /// </summary>
        private void ConfigureGPS()
        {
            try
            {
                device.GNSS_SetAntennaPower(false);
                device.GNSS_SetEnable(true);
                device.GNSS_ClearNavMessageData();
                device.GNSS_SetEnable(true);
            }
            catch (RSA_APIException ex)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, ex.Message));
                }
            }

        }

        /// <summary>
        /// Reports Good whenever ReportGPS is set and Disabled otherwise. The GNSS position state
        /// is not checked.
        /// </summary>
        internal override GPSStatusType GetGPSStatus()
        {
            GPSStatusType Retval = GPSStatusType.Disabled;

            if (ReportGPS)
            {
                Retval = GPSStatusType.Good;
            }

            return Retval;
        }
    }
}
