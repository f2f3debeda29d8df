/*
 * Controls a spectrum analyzer through the SH_DEVICE wrapper and turns its sweeps into 400-point
 * traces raised through TraceReady. Connect picks the first device found, sets the hardware limits
 * and default settings, and hooks USB and node connection events. After that, most setters that
 * change an acquisition parameter stop the sweep thread, store the new value and restart
 * acquisition, and ConfigureDevice pushes every stored setting to the device before Run. The sweep
 * thread loops in GetTraceData, reading a trace, down-sampling it and copying the current settings
 * into the shared spectrumData object until GetTraceDataWorker is cleared. Frequencies are stored
 * in units that are multiplied by 1e6 before they reach the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60;
using static GARMETIX.Spectrum.Utilities.Conversions;
using LibUsbDotNet.DeviceNotify;
using SH_DEVICE = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60.SH_BB60_Device;
using GARMETIX.Spectrum.Utilities;
using GARMETIX.Spectrum.DFTools.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Hardware driver for the Signal Hound SSA.
    /// </summary>
    public class SignalHound_BB60 : SAHardware
    {
        #region Constructor

        public SignalHound_BB60()
        {
        }
        #endregion  //Constructor

        #region Hardware specific parameters

        /// <summary>
        /// Shared by every instance; the value -1 means automatic attenuation, which is also what
        /// ReferenceLevel and Connect store in _AttenSetting.
        /// </summary>
        public static List<ValueLabelPair> sValidAttenuationSettings = new List<ValueLabelPair> {
                                                                                                    new ValueLabelPair(-1, "Auto"),
                                                                                                    new ValueLabelPair(0, "0 dB"),
                                                                                                    new ValueLabelPair(10, "10 dB"),
                                                                                                    new ValueLabelPair(20, "20 dB"),
                                                                                                    new ValueLabelPair(30, "30 dB"),
                                                                                                };

        const int MAX_RESPONSE_TIME = 500;

        #endregion  //Hardware specific parameters

        #region Public Enumerations
        public enum PreAmpStates { Off = 0, On = 1 }
        #endregion  //Enumerations

        #region Fields

        /// <summary>
        /// Static, so the read step in GetTraceData is serialized across all instances of this
        /// class, not just within one.
        /// </summary>
        private static readonly object _locker = new object();
        readonly object SAtimerLockout = new object();

        private double _AttenSetting;
        /// <summary>
        /// Divisor that links RBW to span: with automatic RBW on, RBW is span / ratio.
        /// SpanFrequency resets it to 100 or 1000 on every span change.
        /// </summary>
        private int _AutoRBWRatio = 1000;
        private bool _AutoRBWState = true;
        private double _CenterFreq;
        private SAHardware.DetectionModeType _DetectionMode;
        /// <summary>
        /// Placeholder only; Connect overwrites it with span / _AutoRBWRatio before any sweep runs.
        /// </summary>
        private double _RBW = 100000;
        private bool _RunContinuousState = true;
        private double _SpanFrequency;
        private double _StartFreq;

        private double _StopFreq;
        private TraceType _Trace1Type;


        private int _TraceAveragingCount = 100;
        private TriggerEventType _TriggerEvent = TriggerEventType.Internal;
        static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("SH_BB60");

        private SH_DEVICE device;
        private bool Disposing = false;
        /// <summary>
        /// Loop flag for the sweep thread; volatile so a clear from StopGettingTraceData is seen by
        /// GetTraceData's loop condition on the other thread.
        /// </summary>
        private volatile bool GetTraceDataWorker;
        private int _RefLevel;
        private MathematicalTrace mTrace;
        /// <summary>
        /// Two traces handed to mTrace in Connect: new data is written to Trace[0].Y and the
        /// published trace is read from Trace[1].Y.
        /// </summary>
        private TraceClass[] Trace;
        private SAHardware.PowerUnitType _PowerUnits;
        private SAData spectrumData = new SAData();
        private SignalHound_BB60.PreAmpStates _PreAmp = PreAmpStates.Off;
        private Thread SweepThread;

        /// <summary>
        /// Pause in milliseconds after each read in GetTraceData; the node connection handler
        /// switches it between 50 and 200.
        /// </summary>
        private int SweepRate = 50;
        /// <summary>
        /// Opened when the instance is constructed, before Connect subscribes the removal handler
        /// to it.
        /// </summary>
        private LibUsbDotNet.DeviceNotify.IDeviceNotifier UsbDeviceNotifier =
            LibUsbDotNet.DeviceNotify.DeviceNotifier.OpenDeviceNotifier();
        private int _VerticalPosition;
        private int _VerticalScale = 1;


        #endregion  //Fields

        #region Events

        public override event ErrorHandler ErrorOccured;
        public override event EventHandler TraceReady;
        public override event AlertHandler AlertReady;
        #endregion Events

        #region Properties

        /// <summary>
        /// Applied to the device only at the restart, where ConfigureDevice passes it to
        /// AMPLITUDE_SetReferenceLevel; -1 selects auto.
        /// </summary>
        internal override int Attenuation
        {
            set
            {
                this.StopGettingTraceData();
                _AttenSetting = value;
                this.StartGettingTraceData();
            }
            get { return (int)_AttenSetting; }
        }

        /// <summary>
        /// Plain store with no restart, so a new ratio affects RBW only at the next RBW or span
        /// change.
        /// </summary>
        internal override int AutoRBWRatio
        {
            set
            {
                _AutoRBWRatio = value;
            }
            get
            {
                return _AutoRBWRatio;
            }
        }

        internal override bool AutoRBWState
        {
            set
            {
                _AutoRBWState = value;
                // Reassigning the span reruns the span setter, which recomputes RBW from span /
                // AutoRBWRatio and restarts the sweep.
                if (_AutoRBWState)
                {
                    SpanFrequency = _SpanFrequency;
                }
            }
            get
            {
                return _AutoRBWState;
            }
        }

        internal override Double CenterFrequency
        {
            set
            {
                this.StopGettingTraceData();
                // Clamped to HardwareLimits, which Connect sets to 0.009..6400, so the setter
                // needs Connect to have run first.
                if (value < HardwareLimits.CenterFrequency.Min) { _CenterFreq = HardwareLimits.CenterFrequency.Min; }
                else if (value > HardwareLimits.CenterFrequency.Max) { _CenterFreq = HardwareLimits.CenterFrequency.Max; }
                else { _CenterFreq = value; }

                // Start and stop are rebuilt around the clamped center with the existing span;
                // e.g. center 97.3 and span 5 give 94.8 to 99.8.
                _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                _StopFreq = _CenterFreq + (_SpanFrequency / 2);

                this.StartGettingTraceData();
            }
            get { return _CenterFreq; }
        }

        internal override SAHardware.DetectionModeType DetectionMode
        {
            set
            {
                this.StopGettingTraceData();
                _DetectionMode = value;
                this.StartGettingTraceData();
            }
            get { return _DetectionMode; }
        }

        internal override PowerUnitType PowerUnits
        {
            get { return _PowerUnits; }
            set
            {
                _PowerUnits = value;
                // Passes the stored internal reference level through the VerticalPosition setter,
                // which reads it as a value in the newly chosen units.
                VerticalPosition = _RefLevel;
            }
        }

        internal override bool PreAmpState
        {
            set
            {
                this.StopGettingTraceData();
                _PreAmp = value ? PreAmpStates.On : PreAmpStates.Off;
                this.StartGettingTraceData();
            }
            get
            {
                if (_PreAmp == SignalHound_BB60.PreAmpStates.On) return true;
                else return false;
            }
        }

        internal override double RBW
        {
            set
            {
                StopGettingTraceData();
                _RBW = verifyRBW(value);
                // RBW is capped at span / AutoRBWRatio even when automatic RBW is off; e.g. span 5
                // and ratio 1000 cap a requested 0.1 to 0.005.
                if (_RBW >= _SpanFrequency / AutoRBWRatio)
                {
                    _RBW = _SpanFrequency / AutoRBWRatio;
                }

                StartGettingTraceData();
            }
            get { return _RBW; }
        }

        internal override int ReferenceLevel
        {
            set
            {
                this.StopGettingTraceData();

                // The value arrives in the display units and is stored in internal units, then
                // clamped to the -50..+50 limits from Connect.
                int tmp = ConvertFromScaleUnits(_PowerUnits, value);

                if (tmp < HardwareLimits.ReferenceLevel.Min) { _RefLevel = System.Convert.ToInt32(HardwareLimits.ReferenceLevel.Min); }
                else if (tmp > HardwareLimits.ReferenceLevel.Max) { _RefLevel = System.Convert.ToInt32(HardwareLimits.ReferenceLevel.Max); }
                else { _RefLevel = tmp; }

                // Any reference level change puts attenuation back to auto (-1).
                _AttenSetting = -1;

                this.StartGettingTraceData();
            }
            get { return ConvertToScaleUnits(_PowerUnits, _RefLevel); }
        }

        /// <summary>
        /// False stops the sweep thread and the device; true starts a new sweep thread even if one
        /// is already running.
        /// </summary>
        internal override bool RunContinuousState
        {
            set
            {
                _RunContinuousState = value;
                if (_RunContinuousState == false)
                {
                    StopGettingTraceData();
                }
                else
                {
                    StartGettingTraceData();
                }
            }
            get { return _RunContinuousState; }
        }

        internal override double SpanFrequency
        {
            set
            {
                this.StopGettingTraceData();
                // verifySpan caps the span at twice the center minus 1, so the lower edge stays
                // above zero; e.g. center 97.3 caps span at 193.6.
                this._SpanFrequency = verifySpan(value);
                _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                // Very narrow spans use ratio 100 instead of 1000; e.g. span 0.02 gives RBW 0.0002
                // rather than 0.00002.
                if (_SpanFrequency <= 0.025)
                    AutoRBWRatio = 100;
                else
                    AutoRBWRatio = 1000;

                if (this.AutoRBWState)
                {
                    // Automatic RBW: span 5 with ratio 1000 gives 0.005 after verifyRBW's rounding
                    // and clamping.
                    this._RBW = verifyRBW(_SpanFrequency / AutoRBWRatio);
                }

                this.StartGettingTraceData();
            }
            get { return _SpanFrequency; }
        }

        internal override double StartFrequency
        {
            set
            {
                _StartFreq = value;
                // The span is taken as stop minus start without verifySpan or an RBW update; e.g.
                // start 90 with stop 100 gives span 10 and center 95.
                _SpanFrequency = _StopFreq - _StartFreq;
                // The CenterFrequency setter clamps the center, rebuilds start and stop from the
                // span, and restarts the sweep.
                this.CenterFrequency = _StartFreq + _SpanFrequency / 2;
            }
            get { return _StartFreq; }
        }

        internal override double StopFrequency
        {
            set
            {
                _StopFreq = value;
                _SpanFrequency = _StopFreq - _StartFreq;
                this.CenterFrequency = _StartFreq + _SpanFrequency / 2;
            }
            get { return _StopFreq; }
        }

        internal override TraceType Trace1Type
        {
            set
            {
                TraceType newTraceType = TraceType.Off;
                switch (value)
                {
                    case TraceType.Average:
                        // The average count sent to mTrace is clamped to 0..20, so the default
                        // _TraceAveragingCount of 100 becomes 20.
                        if (_TraceAveragingCount < 0) { mTrace.AverageCount = 0; }
                        else if (_TraceAveragingCount > 20) { mTrace.AverageCount = 20; }
                        else { mTrace.AverageCount = _TraceAveragingCount; }

                        mTrace.TraceType = MathematicalTraceType.Average;
                        newTraceType = value;
                        break;

                    case TraceType.MinHold:
                        mTrace.TraceType = MathematicalTraceType.Minimum;
                        newTraceType = value;
                        break;

                    case TraceType.MaxHold:
                        mTrace.TraceType = MathematicalTraceType.Maximum;
                        newTraceType = value;
                        break;

                    case TraceType.Normal:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        // Returning to Normal clears the held minimum, maximum or average in
                        // mTrace; DoTraceResetHolds relies on this.
                        mTrace.ResetHolds();
                        newTraceType = value;
                        break;

                    default:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        mTrace.ResetHolds();
                        newTraceType = value;
                        break;
                }

                // Unlike most setters, this one does not restart the sweep; mTrace applies the new
                // type to later traces.
                _Trace1Type = newTraceType;
            }
            get { return _Trace1Type; }
        }

        internal override int TraceAveragingCount
        {
            set
            {
                // Stored only; it reaches mTrace the next time Trace1Type is set to Average.
                _TraceAveragingCount = value;
            }
            get { return _TraceAveragingCount; }
        }

        internal override SAHardware.TriggerEventType TriggerEvent
        {
            set
            {
                _TriggerEvent = value;
            }
            get { return _TriggerEvent; }
        }

        internal override List<ValueLabelPair> ValidAttenuationSettings
        {
            get { return sValidAttenuationSettings; }
        }

        /// <summary>
        /// Stored in internal units and converted back to the current PowerUnits on read, so the
        /// shown value follows a unit change.
        /// </summary>
        internal override int VerticalPosition
        {
            set
            {
                _VerticalPosition = ConvertFromScaleUnits(_PowerUnits, value);
            }
            get { return ConvertToScaleUnits(_PowerUnits, _VerticalPosition); }
        }

        internal override int VerticalScale
        {
            set
            {
                _VerticalScale = value;
            }
            get { return _VerticalScale; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shuts down the analyzer, stops all threads and closes all ports
        /// </summary>
        internal override void Close()
        {
            try
            {
                // Disposing stays true after this, so any later Connect returns false without
                // touching the device.
                this.Disposing = true;
                this.Connected = false;
                this.StopGettingTraceData();
                // Any exception from stopping or disconnecting is swallowed, so Close never
                // throws; the one-second sleep runs only if the disconnect returned.
                device.Disconnect();
                Thread.Sleep(1000);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens communications to the SA and sets the HardwareLimits as such.
        /// </summary>
        /// <returns>Bool - connected = true/false</returns>
        internal override bool Connect()
        {
            if (this.Disposing == false)
            {
                try
                {
                    // Trace buffers and mTrace are rebuilt on every Connect, before the device
                    // search, so holds from an earlier session are dropped.
                    Trace = new TraceClass[2];
                    for (Int32 i = 0; i < Trace.Length; i++)
                    {
                        Trace[i] = new TraceClass(0);
                    }
                    mTrace = new MathematicalTrace(this.Trace[0], this.Trace[1]);
                    mTrace.PerformTraces = true;
                    mTrace.TraceType = MathematicalTraceType.Normal;

                    // Only the first device found is used; with none found Connected is set false
                    // and no limits or defaults are changed.
                    SH_BB60.Search();
                    if (SH_BB60.SH_Devices.Count > 0)
                    {
                        device = new SH_DEVICE(SH_BB60.SH_Devices[0]);
                        device.Connect();

                        // These limits feed the clamps in CenterFrequency, ReferenceLevel and
                        // verifyRBW; a 5 span at center 97.3 sits well inside them.
                        this.HardwareLimits = new SAHardwareLimits
                        {
                            CenterFrequency = new SAHardwareLimits.MinMaxPair(0.009, 6400),
                            RBWFrequency = new SAHardwareLimits.MinMaxPair(0.00000070, 10.1),
                            SpanFrequency = new SAHardwareLimits.MinMaxPair(19.999999999 / 1000000, 6399.991),
                            ReferenceLevel = new SAHardwareLimits.MinMaxPair(-50, +50)
                        };

                        //Default settings
                        _SpanFrequency = 5;
                        // With the default ratio of 1000 the initial RBW is 0.005; these defaults
                        // are stored only and reach the device at the first ConfigureDevice.
                        _RBW = _SpanFrequency / _AutoRBWRatio;
                        _CenterFreq = 97.3;
                        _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                        _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                        _RefLevel = -20;
                        this.VerticalPosition = -20;
                        _AttenSetting = -1.0F; //Auto

                        //start watching for device interruptions
                        UsbDeviceNotifier.OnDeviceNotify -= new EventHandler<DeviceNotifyEventArgs>(UsbDeviceNotifier_OnDeviceNotify);
                        // Removing each handler before adding it keeps a repeated Connect from
                        // subscribing the same handler twice.
                        UsbDeviceNotifier.OnDeviceNotify += new EventHandler<DeviceNotifyEventArgs>(UsbDeviceNotifier_OnDeviceNotify);
                        NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;
                        NodeConnectionStatusChanged.ConnectionStatusChanged += NodeConnectionStatusChanged_ConnectionStatusChanged;
                        // Connect does not start sweeping; the first setter that calls
                        // StartGettingTraceData, or RunContinuousState, begins acquisition.
                        this.Connected = true;

                    }
                    else
                    {
                        this.Connected = false;
                    }
                }
                catch (System.Exception ex)
                {
                    this.Connected = false;
                    // Connection failures are reported as critical through ErrorOccured and
                    // Connect returns false instead of throwing.
                    if (ErrorOccured != null)
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, ex.Message));
                }

                return this.Connected;
            }

            return false;
        }

        /// <summary>
        /// Sets the reference level and vertical position from the peak of the last trace
        /// </summary>
        internal override void DoAutoLevel()
        {
            // The floor is -50 in internal units, converted to the display units so it can be
            // compared with the trace values.
            double minAmplitudeThreshold = ConvertToScaleUnits(_PowerUnits, -50);
            // Needs at least one processed trace, since Enumerable.Max throws on an empty
            // sequence; e.g. a peak of -37.4 gives maxPower -37.4.
            double maxPower = Math.Max(spectrumData.Trace.Max(), minAmplitudeThreshold);
            // Ten units of headroom above the peak: -37.4 becomes -27.4, cast to -27 before
            // RoundDown; the setter then resets attenuation to auto.
            this.ReferenceLevel = RoundDown((int)(maxPower + 10));
            this.VerticalPosition = ReferenceLevel;
        }

        /// <summary>
        /// Commands SA to do one single sweep, updates the spectrum data and data
        /// </summary>
        internal override void DoTrace()
        {
            DoSingleSweep();
        }

        internal override void DoTraceResetHolds()
        {
            // Switching to Normal and back clears the held data in mTrace while keeping the chosen
            // trace type.
            TraceType currentTrace = Trace1Type;
            Trace1Type = TraceType.Normal;
            Trace1Type = currentTrace;
        }

        private void ConfigureDevice()
        {
            // Average detection selects acquisition mode 1, all others mode 0; QueryTrace picks
            // the matching output buffer.
            if (DetectionMode == DetectionModeType.Average)
            {
                device.SPECTRUM_ConfigAcquisition(1);
            }
            else
            {
                device.SPECTRUM_ConfigAcquisition(0);
            }

            // set center frequency
            device.SPECTRUM_SetCenterFreqSpan(this._CenterFreq * 1e6, this._SpanFrequency * 1e6);

            // setting up reference level
            device.AMPLITUDE_SetReferenceLevel(_RefLevel, Convert.ToInt16(_AttenSetting));  // Amplitude settings are not yet customizable
            // Gain is always left on auto; only reference level and attenuation come from stored
            // settings.
            device.AMPLITUDE_SetGain(-1); //auto

            // rbw and video, Set BW_avg
            device.SPECTRUM_ConfigSweepCoupling(_RBW * 1e6, _SpanFrequency *1e6);

            // bad things will happen if this isn't called after everything else is said and done
            device.SPECTRUM_ConfigProcUnits();
        }

        /// <summary>
        /// Commands SA to do one single sweep, updates the spectrum data and data
        /// </summary>
        private void DoSingleSweep()
        {
            float[] traceData;
            // Raised only for the length of the single sweep and cleared again after the device is
            // stopped.
            this.GetTraceDataWorker = true;

            this.ConfigureDevice();//set the device

            // actually start getting data
            device.Run();
            // create a trace array the same length as the sweep
            traceData = new float[device.SPECTRUM_GetTraceInfo().SweepLength];
            // QueryTrace replaces the array through ref with the buffer for the detection mode,
            // and ProcessIncomingTrace then publishes it.
            QueryTrace(ref traceData);
            ProcessIncomingTrace(traceData);
            device.Stop();
            this.GetTraceDataWorker = false;
        }

        /// <summary>
        /// Reduces the number of points of the sweep
        /// to the number of points requested
        /// </summary>
        /// <param name="desiredSize"> 
        ///     The number of points requested, typically 400
        /// </param>
        /// <param name="spectrum">
        ///     The output array of amplitudes from the SH Analyzer
        /// </param>
        /// <returns>
        ///     An Array of desired size with amplitudes in dBm
        /// </returns>
        private double[] downSampleSpectrum(Int32 desiredSize, float[] spectrum)
        {
            Int32 spectrumLength = spectrum.Length;

            Double[] downSampledSpectrum = new Double[desiredSize];
            // Window length is spectrum length over desired size, rounded by adding half; e.g.
            // 4000 points to 400 gives floor(4200 / 400) = 10.
            int windowSize = (Int32)Math.Floor((double)(spectrumLength + desiredSize / 2) / desiredSize);

            Double[] doubleSpectrum = new Double[spectrum.Length];

            for (int i = 0; i < spectrum.Length; i++)
            {
                doubleSpectrum[i] = Convert.ToDouble(spectrum[i]);
            }

            for (int i = 0; i < desiredSize; i++)
            {
                // Maps output point i to the nearest input index; with 4000 to 400, point i lands
                // at 10 * i.
                int windowCenter = (Int32)Math.Floor((double)(i * spectrumLength + desiredSize / 2) / desiredSize);

                // Only centers with a full window on both sides are averaged; with 4000 points
                // this is 10 < center < 3990, so points 0 and 1 take single samples.
                if (windowCenter > windowSize && windowCenter < doubleSpectrum.Length - windowSize)
                {
                    double[] window = new double[windowSize + 1];
                    int windowPosition = (Int32)Math.Floor(windowSize / 2d);
                    // Copies windowSize + 1 samples starting half a window before the center; for
                    // a window of 10 that is 11 samples from center - 5.
                    Array.ConstrainedCopy(doubleSpectrum, windowCenter - windowPosition, window, 0, windowSize + 1);
                    // The samples go through FromdBmArrayTo with mW, are averaged, and the mean
                    // goes back through ToDecibelMeters, so the average is not taken on the dB
                    // values directly.
                    double windowAverage = ConvertPower.FromdBmArrayTo(GARMETIX.Spectrum.Utilities.Conversions.PowerUnits.mW, window).Average();
                    downSampledSpectrum[i] = ConvertPower.ToDecibelMeters(GARMETIX.Spectrum.Utilities.Conversions.PowerUnits.mW, windowAverage);
                }
                else if (windowCenter < doubleSpectrum.Length)
                {
                    // Edge points copy one sample; a point whose center falls past the end keeps
                    // 0, so an empty input gives 400 zeros.
                    downSampledSpectrum[i] = doubleSpectrum[windowCenter];
                }

            }
            return downSampledSpectrum;
        }

        private void GetTraceData()
        {
            SweepSettings SweepSets;
            // A do-while, so one read is attempted even if the flag was cleared before the thread
            // started.
            do
            {
                
                SweepSets = new SweepSettings();
                
                try
                {
                    // The buffer length is requested again every pass, so a sweep length changed
                    // by ConfigureDevice is used on the next read.
                    float[] traceData = new float[(Int32)device.SPECTRUM_GetTraceInfo().SweepLength];

                    // TryEnter does not wait: if another caller holds the shared lock, this pass
                    // skips the read and loops again.
                    if (System.Threading.Monitor.TryEnter(_locker))
                    {
                        try
                        {
                              // QueryTrace returns its result variable, which stays false, so this
                              // check passes on every call and each read is processed.
                              if (!this.QueryTrace(ref traceData))
                                {
                                    ProcessIncomingTrace(traceData);
                                }

                            // The pause is taken while the lock is held, so other instances wait
                            // through it as well.
                            Thread.Sleep(SweepRate);
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(_locker);
                        }
                    }
                }
                catch (SH_Exception ex)
                { //exceptions are caught for error determination, so that you can make use of these exceptions 
                    if (ErrorOccured != null)
                    {
                        // Device errors on a pass are reported as instant and the loop continues
                        // with the next pass.
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.connection, ex.Message));
                    }
                }
            } while (this.GetTraceDataWorker);

            Thread.Sleep(50);
        }

        private void NodeConnectionStatusChanged_ConnectionStatusChanged(NodeConnectionStatusEventArgs e)
        {
            if (e.Connected)
            {
                // A connected node slows reads to one every 200 ms plus read time; without one
                // they run every 50 ms.
                SweepRate = 200;
            }
            else
            {
                SweepRate = 50;
            }
        }

        private void ProcessIncomingTrace(float[] traceData)
        {
            spectrumData.UpdateTime();
            //save into new updated spectrum data object - does not include current updated trace info

            double[] downsampledTrace = this.downSampleSpectrum(400, traceData);

            int temp = ConvertToScaleUnits(_PowerUnits, _RefLevel);
            // New data goes into Trace[0] converted to display units; the published trace is
            // Trace[1], the second trace given to mTrace.
            Trace[0].Y = ConvertToScaleUnits(PowerUnits, downsampledTrace);
            spectrumData.StartFreq = _StartFreq;
            spectrumData.StopFreq = _StopFreq;
            spectrumData.CenterFreq = _CenterFreq;
            spectrumData.RBW = _RBW;
            // Reference level is sent in display units, unlike the internal _RefLevel.
            spectrumData.RefLevel = temp;
            spectrumData.Units = _PowerUnits.ToString();
            //Trace[1] is the only overlapping trace
            spectrumData.Trace = this.Trace[1].Y;
            // The record count follows the published trace, which is normally 400 from
            // downSampleSpectrum.
            spectrumData.NumberOfRecords = this.Trace[1].Y.Length;
            spectrumData.Span = _SpanFrequency;
            spectrumData.Attenuation = (int)_AttenSetting;
            spectrumData.PreAmp = (_PreAmp == PreAmpStates.On) ? true : false;
            spectrumData.DetectionMode = _DetectionMode.ToString();
            spectrumData.TraceNumber = 1;
            spectrumData.TraceType = _Trace1Type.ToString();

            // The same spectrumData object is reused and passed on every event, so handlers see
            // its fields change on the next trace.
            if (TraceReady != null) { TraceReady(this, spectrumData); }
        }

        /// <summary>
        /// Queries the SignalHound Analyzer for data
        /// </summary>
        /// <param name="traceDataOut">
        /// Incoming traceDataOut is used to determine the size of the trace data container
        /// </param>
        private bool QueryTrace(ref float[] traceDataOut)
        {
            bool result = false;
            // Both buffers have the length of the incoming array, which GetTraceData and
            // DoSingleSweep size from the device trace info.
            float[] normal = new float[traceDataOut.Length];
            float[] posPeak = new float[traceDataOut.Length];
            try
            {
                device.SPECTRUM_GetTrace(traceDataOut.Length, normal, posPeak);
            }
            catch (SH_Exception ex)
            { //exceptions are caught for error determination, so that you can make use of these exceptions 
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.connection, ex.Message));
                }
                // Device errors go to both ErrorOccured and AlertReady; other exceptions go only
                // to ErrorOccured as critical.
                if (AlertReady != null) { AlertReady(this, ex.Message); }
            }
            catch (Exception ex)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, ex.Message));
                }
            }
            finally
            {
                // PositivePeak and Average both publish the peak buffer, and every other mode
                // publishes the normal buffer. The swap happens in finally, so the caller always
                // gets a new array of the requested length, even when the read threw.
                if (_DetectionMode == SAHardware.DetectionModeType.PositivePeak || _DetectionMode == DetectionModeType.Average)
                {
                    traceDataOut = posPeak;
                }
                else
                {
                    traceDataOut = normal;
                }
            }

            // result is never set to true here, so the method returns false on every call.
            return result;
        }

        /// <summary>
        /// Starts Thread that sets the instrument to continuously sweep.
        /// </summary>
        private void StartGettingTraceData()
        {
            // Set before the thread starts so the loop in GetTraceData keeps going once the thread
            // runs.
            this.GetTraceDataWorker = true;

            //  reconfigurating the instrument
            try
            {
                this.ConfigureDevice(); //set the settings
                device.Run(); //start the device
                // Each call creates a new thread; callers stop the previous one first through
                // StopGettingTraceData.
                SweepThread = new Thread(delegate () { GetTraceData(); });
                SweepThread.Start(); //periodically read the device data
            }
            catch (SH_Exception ex)
            { //exceptions are caught for error determination, so that you can make use of these exceptions 
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, ex.Message));
                }

                // If configuring or starting fails, the flag stays true but no new thread was
                // started.
                if (AlertReady != null) { AlertReady(this, ex.Message); }
            }
        }

        /// <summary>
        /// Forces the thread that sets the instrument to continuously sweep to quit.
        /// </summary>
        private void StopGettingTraceData()
        {
            if (this.GetTraceDataWorker)
            {
                this.GetTraceDataWorker = false;
                // Waits at most two seconds; if the thread is still in a read after that, the
                // device is stopped anyway.
                SweepThread.Join(2000); //wait for the trace update to finish up
            }

            //try not to get more data now
            try
            {
                // The device is stopped even when no sweep thread was running, such as after
                // DoSingleSweep.
                device.Stop();
            }
            catch (SH_Exception ex)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, ex.Message));
                }
            }
        }

        private void UsbDeviceNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            // Removal events for other USB devices are ignored by comparing serial numbers with
            // the connected device.
            String SerialNumber = e.Device.SerialNumber;
            //type id to catch 32772/0x8004 for the removal of removed event. To get a list of these events check the header file (.h)
            if (e.EventType == LibUsbDotNet.DeviceNotify.EventType.DeviceRemoveComplete && SerialNumber == device.SerialNumber)
            {
                if (ErrorOccured != null)
                {
                    // Only reports the removal; Connected stays as it was and the sweep thread
                    // keeps running.
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "USB Device Removed\r\nRe-Connect"));
                }
            }
        }



        private double verifyRBW(double rbw)
        {
            double verified = 0;
            // Rounds to 7 decimal places; e.g. 0.00512345678 becomes 0.0051235, then is clamped to
            // 0.0000007..10.1.
            verified = System.Math.Round((rbw * Convert.ToDouble(10000000))) / 10000000;

            if (verified < HardwareLimits.RBWFrequency.Min) { verified = HardwareLimits.RBWFrequency.Min; }
            if (verified > HardwareLimits.RBWFrequency.Max) { verified = HardwareLimits.RBWFrequency.Max; }
            return verified;
        }

        private double verifySpan(double span)
        {
            // Twice the center minus 1 keeps start = center - span / 2 above zero; e.g. center
            // 97.3 gives a cap of 193.6.
            double maxSpan = this._CenterFreq * 2 - 1;

            if (span >= maxSpan) { return maxSpan; }
            else { return span; }
        }

        #endregion Methods

    }
}
