/*
 * Drives an RSA3-series spectrum analyzer through the RSAAPI wrapper as an SAHardware
 * implementation, keeping frequencies in MHz on this side and converting to Hz at each device
 * call. Connect picks a device, reads its limits, applies default settings and starts a background
 * thread that loops in GetTraceData. That loop polls a trace whenever the GetTraceDataWorker flag
 * is set and the static lock is free. Each trace is downsampled to 400 points, converted to the
 * selected power units, passed through the MathematicalTrace pair and raised through TraceReady in
 * a reused SAData object. Setters that reconfigure the device clear the flag and stop the device,
 * then restart it, with a 500 ms pause at each step; Close sets Disposing, after which Connect
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibUsbDotNet.DeviceNotify;
using System.Threading;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using static GARMETIX.Spectrum.Utilities.Conversions;
using GARMETIX.Spectrum.DFTools.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// State is kept in the underscore fields in MHz and dBm, and most getters return these cached
    /// copies; StartFrequency, StopFrequency and DetectionMode read back from the device instead.
    /// </summary>
    public class Tektronix_RSA306 : SAHardware
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("RSA306");
        /// <summary>
        /// Static, so every instance shares one lock; the sweep loop and DoSingleSweep only
        /// TryEnter it, so neither blocks waiting for the other.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Device type prefix matched with StartsWith during Connect; a device qualifies only if
        /// its Type begins with this text.
        /// </summary>
        private readonly string validTypes = "RSA3";
        /// <summary>
        /// Null until Connect selects a device; the setters, the device-reading getters and the
        /// trace methods call into it directly, so they need a successful Connect first.
        /// </summary>
        RSAAPI_Device device;

        /// <summary>
        /// One instance reused for every trace, so TraceReady handlers receive the same object each
        /// time and its fields change on the next sweep.
        /// </summary>
        private SAData spectrumData = new SAData();

        public override event ErrorHandler ErrorOccured;
        public override event EventHandler TraceReady;

        /// <summary>
        /// Frequencies are in MHz; device calls multiply by 1e6 and GetDeviceSettings divides by
        /// 1E6.
        /// </summary>
        double _StartFreq;
        double _StopFreq;
        double _SpanFrequency;
        double _CenterFreq;
        /// <summary>
        /// Reference level in dBm, passed to the device unchanged.
        /// </summary>
        int _RefLevel;
        double _RBW = 100000;
        bool _AutoRBWState = true;
        /// <summary>
        /// The SpanFrequency setter divides the span by this to get the RBW, after resetting it to
        /// 1000.
        /// </summary>
        int _AutoRBWRatio = 1000;
        int _VerticalScale = 1;
        
        DetectionModeType _DetectionMode;
        /// <summary>
        /// Number of points requested per trace and sent in the spectrum settings;
        /// ProcessIncomingTrace reduces it to 400.
        /// </summary>
        int TraceLength = 801;
        /// <summary>
        /// Milliseconds slept by both StartGettingTraceData and StopGettingTraceData, so a stop and
        /// restart pair costs at least one second.
        /// </summary>
        private const int MAX_RESPONSE_TIME = 500;
        int _VerticalPosition;
        private PowerUnitType _PowerUnits;

        private bool Disposing = false;

        TraceType _Trace1Type;
        /// <summary>
        /// Created in Connect: Trace[0] receives each new downsampled trace, Trace[1] is what gets
        /// published, and both are handed to mTrace.
        /// </summary>
        TraceClass[] Trace;
        MathematicalTrace mTrace;
        private object SAtimerLockout = new object();
        public enum PreAmpStates { Off = 0, On = 1 };
        double _AttenSetting = 0;
        bool _PreAmpEnable = false;

        int _TraceAveragingCount = 10;
        bool _RunContinuousState = true;
        TriggerEventType _TriggerEvent = TriggerEventType.Internal;

        private Thread SweepThread;
        /// <summary>
        /// True while traces should be polled; the sweep loop reads it through a ref parameter that
        /// aliases this field, so Start/StopGettingTraceData take effect on the running thread.
        /// </summary>
        private bool GetTraceDataWorker;
        /// <summary>
        /// Keeps the sweep loop alive; clearing it ends the do-while in GetTraceData after its
        /// current iteration.
        /// </summary>
        private bool RunTraceDataWorker = true;
        /// <summary>
        /// Milliseconds slept after each processed trace and halved while idle; also passed as the
        /// last argument to SPECTRUM_GetTrace.
        /// </summary>
        private int SweepRate = 200;


        #region SA Getters Setters
        internal override double StartFrequency
        {
            set
            {
                // Span and center are derived from the new start and the cached stop, then pushed
                // through the CenterFrequency and SpanFrequency setters; e.g. start 100 with stop
                // 160 gives span 60 and center 130.
                _StartFreq = value;
                _SpanFrequency = _StopFreq - _StartFreq;
                CenterFrequency = _StartFreq + (_SpanFrequency / 2);
                SpanFrequency = _SpanFrequency;
            }

            get
            {
                // Refreshes every cached frequency from the device first, so the value returned is
                // what the hardware settled on, not what was last assigned.
                GetDeviceSettings();
                return _StartFreq;
            }
        }

        internal override double StopFrequency
        {
            set
            {
                // Same derivation as StartFrequency, using the new stop and the cached start.
                _StopFreq = value;
                _SpanFrequency = _StopFreq - _StartFreq;
                CenterFrequency = _StartFreq + (_SpanFrequency / 2);
                SpanFrequency = _SpanFrequency;
            }

            get
            {
                GetDeviceSettings();
                return _StopFreq;
            }
        }

        internal override double CenterFrequency
        {
            get
            {
                return _CenterFreq;
            }
            set
            {
                // Rejects values outside the limits read in Connect; out-of-range input is
                // reported as an error, not clamped.
                if (validateInput(HardwareLimits.CenterFrequency, value))
                {
                    // Shrinks the span so the start does not fall below zero: center 10 with span
                    // 30 gives 10 <= 15, so the span becomes 20 and covers 0 to 20.
                    if (value <= _SpanFrequency / 2)
                    {
                        this.SpanFrequency = value * 2;
                    }
                    try
                    {
                        // Acquisition is halted while the center moves; the finally block restarts
                        // it even if the device call throws, and _CenterFreq keeps its old value
                        // on failure.
                        StopGettingTraceData();
                        device.SetCenterFreq(value * 1e6);
                        _CenterFreq = value;
                    }
                    catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
                    {
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, rsaAPIE.Message));
                        }
                    }
                    finally
                    {
                        StartGettingTraceData();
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
            set
            {
                // Resets the ratio, so any other AutoRBWRatio value is replaced before it is used.
                AutoRBWRatio = 1000;
                _SpanFrequency = checkLimit(HardwareLimits.SpanFrequency, value);
                // RBW follows span: a 30 MHz span over 1000 gives 0.03 MHz, then clamped to the
                // RBW limits.
                _RBW = checkLimit(HardwareLimits.RBWFrequency, _SpanFrequency / AutoRBWRatio);
 
                // Pushing and then reading back replaces the cached span, RBW, start, stop and
                // center with the values the device actually applied.
                SetDeviceSettings();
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
                // Clamped rather than rejected, unlike CenterFrequency; the device read-back may
                // adjust it further.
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
            set
            {
                _AutoRBWState = value;
                // Turning auto on reassigns the cached span, which reruns the span/1000 RBW
                // computation.
                if (_AutoRBWState == true)
                {
                    this.SpanFrequency = _SpanFrequency;
                }
            }
        }

        internal override int AutoRBWRatio
        {
            get
            {
                return _AutoRBWRatio;
            }
            set
            {
                _AutoRBWRatio = value;
            }
        }

        internal override int ReferenceLevel
        {
            get
            {
                return _RefLevel;
            }
            set
            {
                try
                {
                    // Sweeping is paused while the level changes; the finally block restarts it
                    // whether or not the device accepted the value.
                    StopGettingTraceData();
                    device.AMPLITUDE_SetReferenceLevel(value);
                    _RefLevel = value;
                }
                catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, rsaAPIE.Message));
                    }
                }
                finally
                {
                    StartGettingTraceData();
                    // Also runs after a failure, so the vertical position then receives the
                    // previous reference level.
                    VerticalPosition = _RefLevel;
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
            set
            {
                // Fixed attenuation: every assignment reports a low-level error and forces the
                // setting back to 0.
                ErrorEventArgs EEA = new ErrorEventArgs(ErrorLevel.low, ErrorType.property, "Variable Attenuation Not Supported By This Device");
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, EEA);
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
            set
            {
                // Every assignment reports a low-level error and leaves the preamp off.
                ErrorEventArgs EEA = new ErrorEventArgs(ErrorLevel.low, ErrorType.property, "Variable PreAmplifier Enable is Not Supported By This Device");
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, EEA);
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
                switch (value)
                {
                    case TraceType.Average:
                        // The averaging count is clamped to 0..20 before it reaches mTrace, so 30
                        // gives 20 and -3 gives 0; the stored _TraceAveragingCount itself is left
                        // unchanged.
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
                    case TraceType.MinHold:
                        mTrace.TraceType = MathematicalTraceType.Minimum;
                        _Trace1Type = value;
                        break;
                    case TraceType.MaxHold:
                        mTrace.TraceType = MathematicalTraceType.Maximum;
                        _Trace1Type = value;
                        break;
                    case TraceType.Normal:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        // ResetHolds runs on every switch to Normal and also for any unlisted
                        // trace type.
                        mTrace.ResetHolds();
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
            get
            {
                // Reads the detector from the device on each get; any detector other than the
                // three mapped ones yields DetectionModeType.Error.
                SpectrumDetectors dt = SpectrumDetectors.PosPeak;
                device.SPECTRUM_GetTraceType(SpectrumTraces.Trace1, ref dt);
                switch (dt)
                {
                    case SpectrumDetectors.PosPeak:
                        _DetectionMode = DetectionModeType.PositivePeak;
                        break;
                    case SpectrumDetectors.NegPeak:
                        _DetectionMode = DetectionModeType.NegativePeak;
                        break;
                    case SpectrumDetectors.AverageRMS:
                        _DetectionMode = DetectionModeType.Average;
                        break;
                    default:
                        _DetectionMode = DetectionModeType.Error;
                        break;
                }
                return _DetectionMode;
            }
            set
            {
                _DetectionMode = value;
                SpectrumDetectors dt = SpectrumDetectors.PosPeak;
                switch (_DetectionMode)
                {
                    case DetectionModeType.PositivePeak:
                        dt = SpectrumDetectors.PosPeak;
                        break;
                    case DetectionModeType.NegativePeak:
                        dt = SpectrumDetectors.NegPeak;
                        break;
                    // Average, Error and every other mode all map to the RMS average detector.
                    default:
                        dt = SpectrumDetectors.AverageRMS;
                        break;
                }
                StopGettingTraceData();
                device.SPECTRUM_SetTraceType(SpectrumTraces.Trace1, dt);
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
                // Only toggles polling and the device run state; the sweep thread itself keeps
                // looping either way.
                _RunContinuousState = value;
                if (value == false)
                {
                    StopGettingTraceData();
                }
                else
                {
                    StartGettingTraceData();
                }
            }
        }
        #endregion

        private void ProcessIncomingTrace(float[] traceData)
        {
            spectrumData.UpdateTime();
            // Reduced to 400 points; with 801 source points, most outputs average three
            // neighbours, as traced in downSampleSpectrum.
            double[] downSampled = downSampleSpectrum(400, traceData);

            PowerUnits powerUnits = Utilities.Conversions.PowerUnits.dBm;
            int RefLevel = 0;
            // Data arrives in dBm because SetDeviceSettings requests dBm units; the trace and the
            // reference level are converted together so both use the same unit. A unit other than
            // the three listed leaves powerUnits at dBm.
            if (_PowerUnits != PowerUnitType.dBm)
            {
                if (_PowerUnits == PowerUnitType.dBuV)
                    powerUnits = Utilities.Conversions.PowerUnits.dBuV;
                if (_PowerUnits == PowerUnitType.dBmV)
                    powerUnits = Utilities.Conversions.PowerUnits.dBmV;
                if (_PowerUnits == PowerUnitType.dBV)
                    powerUnits = Utilities.Conversions.PowerUnits.dBV;
                Trace[0].Y = ConvertPower.FromdBmArrayTo(powerUnits, downSampled);
                RefLevel = (int)(ConvertPower.FromdBmTo(powerUnits, (double)_RefLevel));
            }
            else
            {
                Trace[0].Y = downSampled;
                RefLevel = _RefLevel;
            }

            #region Populate array to send to Master
            spectrumData.StartFreq = _StartFreq;
            spectrumData.StopFreq = _StopFreq;
            spectrumData.CenterFreq = _CenterFreq;
            spectrumData.RBW = _RBW;
            spectrumData.RefLevel = RefLevel;
            spectrumData.Units = _PowerUnits.ToString();
            // The published trace is Trace[1], the output side of the pair given to mTrace, not
            // the Trace[0] array written just above.
            spectrumData.Trace = Trace[1].Y;
            spectrumData.NumberOfRecords = Trace[1].Y.Length;
            spectrumData.Span = _SpanFrequency;
            // Reported as 0 because the Attenuation setter never stores anything else.
            spectrumData.Attenuation = 0;
            spectrumData.PreAmp = _PreAmpEnable;
            spectrumData.DetectionMode = _DetectionMode.ToString();
            spectrumData.TraceNumber = 1;
            spectrumData.TraceType = _Trace1Type.ToString();
            #endregion
            if (TraceReady != null)
            {
                TraceReady(this, spectrumData);
            }
        }

        /// <summary>
        /// Maps the source onto desiredSize points by nearest index. Interior points average
        /// ratio+1 neighbours in linear power (dBm to watts, then the mean, then back to dBm), so
        /// peaks are not averaged on the log scale. Points near either end copy a single sample
        /// instead.
        /// </summary>
        private double[] downSampleSpectrum(int desiredSize, float[] spectrum)
        {
            int sourceSize = spectrum.Length;

            //Return value. desiredSize long.
            double[] workData = new double[desiredSize];

            // Integer division happens before Math.Floor, so this is (source + desired/2) /
            // desired truncated: 801 and 400 give 1001/400 = 2.
            int ratio = (int)(Math.Floor((double)((sourceSize + (desiredSize / 2)) / desiredSize)));

            double[] workSpec = new double[spectrum.Length];
            for (int i = 0; i < spectrum.Length; i++)
            {
                workSpec[i] = Convert.ToDouble(spectrum[i]);
            }

            for (int i = 0; i < desiredSize; i++)
            {
                //match this with the closest array index
                int index = (int)(Math.Floor((double)((i * sourceSize + (desiredSize / 2)) / desiredSize)));
                // Index examples for 801 source points into 400: i=1 gives (801+200)/400 = 2,
                // i=200 gives 160400/400 = 401, and i=399 gives 799.
                double[] miniArray = new double[ratio + 1];
                // The window starts ratio/2 before the index, so with ratio 2 it covers index-1 to
                // index+1.
                int miniStart = (int)Math.Floor((double)(ratio / 2));

                // The strict bounds keep the window inside the source; with 801 points only
                // indices 3 to 798 are averaged, so i=0 (index 0), i=1 (index 2) and i=399 (index
                // 799) each copy one sample.
                if (index > ratio && index < (workSpec.Length - ratio))
                {
                    Array.ConstrainedCopy(workSpec, index - miniStart, miniArray, 0, ratio + 1);
                    double newVal = ConvertPower.FromdBmArrayTo(Utilities.Conversions.PowerUnits.Watts, miniArray).Average();
                    workData[i] = ConvertPower.ToDecibelMeters(Utilities.Conversions.PowerUnits.Watts, newVal);
                }
                else if (index < workSpec.Length)
                {
                    // Entries whose index is at or past the end of the source are left at 0.
                    workData[i] = workSpec[index];
                }
            }
            return workData;
        }

        #region Standard Hardware Methods
        internal override bool Connect()
        {
            // Disposing is set by Close, so a closed instance never reconnects.
            if (!Disposing)
            {
                try
                {
                    // A fresh TraceClass pair and MathematicalTrace are built on every call, so
                    // mTrace starts in Normal mode after each connect.
                    Trace = new TraceClass[2];
                    for (int i = 0; i < 2; i++)
                    {
                        Trace[i] = new TraceClass(0);
                    }

                    mTrace = new MathematicalTrace(Trace[0], Trace[1]);
                    mTrace.PerformTraces = true;
                    mTrace.TraceType = MathematicalTraceType.Normal;

                    /* Search for connected devices */
                    RSAAPI.Search();

                    // Start at the first and look for either one and select it if there is only one selected or
                    // the first one found

                    // Counting RSA API devices
                    if (RSAAPI.RSADevices.Count > 0)
                    {
                        // On a reconnect, the old sweep thread is ended and the old device
                        // released before another device is chosen. Errors during this teardown
                        // are ignored, and the run flag is re-armed for the new thread.
                        if (device != null)
                        {
                            try
                            {
                                RunTraceDataWorker = false;
                                StopGettingTraceData();
                                if (SweepThread != null)
                                {
                                    // Waits at most two seconds and then continues, whether or not
                                    // the thread has finished.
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

                        // A lone device is taken directly only when its type starts with
                        // validTypes; every other case goes through the table below.
                        if (RSAAPI.RSADevices.Count == 1 && RSAAPI.RSADevices[0].Type.StartsWith(validTypes))
                        {
                            // Create a device object using the API
                            device = new RSAAPI_Device(RSAAPI.RSADevices[0]);
                        }
                        else
                        {
                            // Maps each device ID to whether its type matches; Dictionary.Add
                            // throws on a repeated ID, which the outer catch reports as a critical
                            // connection error.
                            Dictionary<int, Boolean> DeviceTable = new Dictionary<int, Boolean>();

                            foreach (RSADeviceInfo d in RSAAPI.RSADevices.AsReadOnly())
                            {
                                if (d.Type.StartsWith(validTypes))
                                {
                                    DeviceTable.Add(d.ID, true);
                                }
                                else
                                {
                                    DeviceTable.Add(d.ID, false);
                                }
                            }

                            if (DeviceTable.ContainsValue(true))
                            {
                                // The first matching ID in enumeration order is then used as a
                                // list index into RSADevices.
                                int DeviceID = DeviceTable.Where(x => x.Value).FirstOrDefault().Key;
                                device = new RSAAPI_Device(RSAAPI.RSADevices[DeviceID]);
                                Connected = true;
                            }
                            else
                            {
                                Connected = false;
                                return false;
                            }

                        }

                        Logger.Info("RSA306 Found");
                        // Reset runs before Connect, and the limits are read only after
                        // connecting, converted from Hz to MHz to match the cached fields.
                        device.Reset();
                        device.Connect();
                        HardwareLimits = new SAHardwareLimits();
                        Spectrum_Limits SL = device.Spectrum_GetLimits();
                        // The center minimum is fixed at 0.1 MHz; the maximum comes from the
                        // device.
                        HardwareLimits.CenterFrequency = new SAHardwareLimits.MinMaxPair(0.1, device.GetMaxCenterFrequency() / 1000000.0);
                        HardwareLimits.RBWFrequency = new SAHardwareLimits.MinMaxPair(SL.minRBW / 1000000, SL.maxRBW / 1000000);
                        HardwareLimits.SpanFrequency = new SAHardwareLimits.MinMaxPair(SL.minSpan / 1000000, SL.maxSpan / 1000000);

                        if (device.SPECTRUM_GetEnable() == false)
                            device.SPECTRUM_SetEnable(true);

                        /* Configure Measurement */
                        CenterFrequency = 127.5;
                        // These setters run the stop/start pair, which leaves GetTraceDataWorker
                        // true, so the sweep thread started below begins polling at once; the
                        // center above is checked against the limits just set.
                        ReferenceLevel = -20;
                        // Assigned directly, bypassing the clamps in the setters, then pushed in a
                        // single call: a 30 MHz span with a 0.01 MHz RBW.
                        _SpanFrequency = 30;
                        _RBW = 0.01;
                        SetDeviceSettings();

                        // Removing the handler before adding it keeps a single subscription when
                        // Connect runs again.
                        UsbDeviceNotifier.OnDeviceNotify -= new EventHandler<DeviceNotifyEventArgs>(UsbDeviceNotifier_OnDeviceNotify);
                        UsbDeviceNotifier.OnDeviceNotify += new EventHandler<DeviceNotifyEventArgs>(UsbDeviceNotifier_OnDeviceNotify);

                        NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;
                        NodeConnectionStatusChanged.ConnectionStatusChanged += NodeConnectionStatusChanged_ConnectionStatusChanged;
                        Connected = true;
                        // The lambda passes the fields by ref, so the thread sees later changes to
                        // both flags.
                        SweepThread = new Thread(() => GetTraceData(ref GetTraceDataWorker, ref RunTraceDataWorker));
                        SweepThread.Start();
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
                return Connected;
            }
            else
            {
                return false;
            }
        }

        private void RSAAPI_DeviceRemoved(EventArgs e)
        {
            if (ErrorOccured != null)
            {
                ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "USB Device Removed\r\nRe-Connect"));
            }
        }

        private void NodeConnectionStatusChanged_ConnectionStatusChanged(NodeConnectionStatusEventArgs e)
        {
            if (e.Connected)
            {
                SweepRate = 200;
            }
            else
            {
                SweepRate = 200;
            }
        }

        internal override void Close()
        {
            try
            {
                UsbDeviceNotifier.OnDeviceNotify -= new EventHandler<DeviceNotifyEventArgs>(UsbDeviceNotifier_OnDeviceNotify);
                NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;

                // Set before teardown so that any later Connect returns false immediately.
                Disposing = true;
                Connected = false;

                RunTraceDataWorker = false;
                StopGettingTraceData();
                // If Connect never created the thread, this line throws; the empty catch absorbs
                // it, and the finally block still releases the device.
                SweepThread.Join(2000);
            }
            catch
            {

            }
            finally
            {
                if (device != null)
                {
                    device.Disconnect();
                    device.Dispose();
                }
                System.Threading.Thread.Sleep(1000);
            }
        }

        private void GetDeviceSettings()
        {
            Spectrum_Settings dss = new Spectrum_Settings();
            device.SPECTRUM_GetSettings(ref dss);
            // The device reports Hz and the values are cached in MHz; the center is derived rather
            // than read, e.g. start 112.5 with span 30 gives 127.5.
            _StartFreq = dss.ActualStartFreq / 1E6;
            _StopFreq = dss.ActualStopFreq / 1E6;
            _RBW = dss.RBW / 1E6;
            _SpanFrequency = dss.Span / 1E6;
            _CenterFreq = _StartFreq + (_SpanFrequency / 2);
        }

        private bool SetDeviceSettings()
        {
            bool Error = false;
            // Remembers whether polling was active, so polling is restarted after the write only
            // in that case.
            bool isRunning = GetTraceDataWorker;
            if (isRunning == true)
            {
                StopGettingTraceData();
            }
            Spectrum_Settings sSettings = new Spectrum_Settings();
            // MHz to Hz. VBW is disabled but still set to the RBW value, and the trace is always
            // requested in dBm with TraceLength points and a Hann window.
            sSettings.Span = _SpanFrequency * 1000000;
            sSettings.RBW = _RBW * 1000000;
            sSettings.EnableVBW = false;
            sSettings.VBW = _RBW * 1000000;
            sSettings.VerticalUnits = SpectrumVerticalUnits.dBm;
            sSettings.TraceLength = TraceLength;
            sSettings.Window = SpectrumWindows.Hann;

            try
            {
                device.SPECTRUM_SetSettings(sSettings);
            }
            catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
            {
                Error = true;
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, rsaAPIE.Message));
                }
            }
            if (isRunning == true)
            {
                StartGettingTraceData();
            }
            // True means the device rejected the settings, the opposite of a success flag.
            return Error;
        }

        private void StartGettingTraceData()
        {
            // The flag is raised before device.Run, so polling resumes even when Run throws; that
            // error is only reported.
            GetTraceDataWorker = true;
            try
            {
                device.Run();
            }
            catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.property, rsaAPIE.Message));
                }
            }
            System.Threading.Thread.Sleep(MAX_RESPONSE_TIME);
        }

        private void StopGettingTraceData()
        {
            // The loop reads this flag without the lock; the pause below gives it time to notice
            // the change before the device is stopped.
            if (GetTraceDataWorker == true)
            {
                GetTraceDataWorker = false;
            }
            System.Threading.Thread.Sleep(MAX_RESPONSE_TIME);
            device.Stop();
        }

        /// <summary>
        /// The parameters shadow the fields of the same names but, being passed by ref, refer to
        /// those fields.
        /// </summary>
        private void GetTraceData(ref bool GetTraceDataWorker, ref bool RunTraceDataWorker)
        {
            bool queryError = false;

            do
            {
                try
                {
                    // Allocated on each iteration; QueryTrace replaces it with the array returned
                    // by the device.
                    float[] PlotData = new float[TraceLength];
                    // TryEnter does not block: if DoSingleSweep holds the lock, this iteration
                    // just idles for half the sweep rate.
                    if (GetTraceDataWorker == true && Monitor.TryEnter(_locker))
                    {
                        try
                        {
                            try
                            {
                                queryError = QueryTrace(ref PlotData);
                                if (queryError == false)
                                {
                                    ProcessIncomingTrace(PlotData);
                                }
                                // This pause happens while the lock is still held, so a manual
                                // sweep requested during it is skipped.
                                System.Threading.Thread.Sleep(SweepRate);
                            }
                            catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
                            {
                                if (ErrorOccured != null)
                                {
                                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, rsaAPIE.Message));
                                }
                            }
                        }
                        finally
                        {
                            Monitor.Exit(_locker);
                        }
                    }
                    else
                    {
                        // Idle pause of SweepRate/2, which is 100 ms with the default rate.
                        System.Threading.Thread.Sleep(SweepRate / 2);
                    }
                }
                catch (GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series.RSA_APIException rsaAPIE)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, rsaAPIE.Message));
                    }
                }
            } while (RunTraceDataWorker == true);
            Logger.Debug("SA Loop Cancelled");
            System.Threading.Thread.Sleep(100);
        }

        private bool QueryTrace(ref float[] traceDataOut)
        {
            bool error = false;
            int outTracePoints = 0;
            // The returned array replaces the caller's buffer; TraceLength points are requested
            // from Trace1.
            traceDataOut = device.SPECTRUM_GetTrace(SpectrumTraces.Trace1, TraceLength, ref outTracePoints, SweepRate);
            return error;
        }

        internal override void DoTrace()
        {
            DoSingleSweep();
        }

        private void DoSingleSweep()
        {
            // Runs on the UI thread, while the sweep thread raises TraceReady under the lock and
            // Invokes onto the UI thread; waiting for the lock here would deadlock, so skip.
            if (!Monitor.TryEnter(_locker))
            {
                return;
            }
            try
            {
                // Clearing the flag afterwards also leaves the background loop idle until
                // StartGettingTraceData runs again, even if it was polling before.
                GetTraceDataWorker = true;
                float[] PlotData = new float[TraceLength];
                QueryTrace(ref PlotData);
                ProcessIncomingTrace(PlotData);
                GetTraceDataWorker = false;
            }
            finally
            {
                Monitor.Exit(_locker);
            }
        }

        internal override void DoAutoLevel()
        {
            double peakLevel = 0;
            double minACK = 0;
            PowerUnits powerType = Utilities.Conversions.PowerUnits.dBm;
            StopGettingTraceData();
            // The -50 dBm floor is expressed in the displayed unit, because the published trace is
            // in that unit.
            if (_PowerUnits != PowerUnitType.dBm)
            {
                if (_PowerUnits == PowerUnitType.dBuV)
                    powerType = Utilities.Conversions.PowerUnits.dBuV;
                if (_PowerUnits == PowerUnitType.dBmV)
                    powerType = Utilities.Conversions.PowerUnits.dBmV;
                if (_PowerUnits == PowerUnitType.dBV)
                    powerType = Utilities.Conversions.PowerUnits.dBV;
                minACK = ConvertPower.FromdBmTo(powerType, -50);
            }
            else
            {
                minACK = -50;
            }


            // Uses the last published trace, which must already exist because only
            // ProcessIncomingTrace fills spectrumData.Trace. Example in dBm: a peak of -70 is
            // raised to the -50 floor, so -40 reaches RoundDown; a peak of -12 gives -2.
            peakLevel = Math.Max(spectrumData.Trace.Max(), minACK);
            if (_PowerUnits != PowerUnitType.dBm)
            {
                // Converted back to dBm because the device reference level is in dBm.
                peakLevel = ConvertPower.ToDecibelMeters(powerType, peakLevel);
            }
            // The ReferenceLevel setter stops and restarts acquisition on its own; the call below
            // then starts it once more.
            this.ReferenceLevel = RoundDown((int)(peakLevel + 10));
            StartGettingTraceData();
        }
        #endregion

        private bool validateInput(SAHardwareLimits.MinMaxPair limits, double input)
        {
            // Bounds are inclusive, so the limit values themselves pass.
            if (input < limits.Min || input > limits.Max)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Clamps instead of rejecting: with min 1 and max 10, an input of 12 gives 10 and an input
        /// of 0 gives 1.
        /// </summary>
        private double checkLimit(SAHardwareLimits.MinMaxPair limits, double input)
        {
            double retval = 0;
            if (input < limits.Min)
            {
                retval = limits.Min;
            }
            else if (input > limits.Max)
            {
                retval = limits.Max;
            }
            else
            {
                retval = input;
            }
            return retval;
        }

        /// <summary>
        /// Opened when the instance is constructed; the handler is attached only in Connect.
        /// </summary>
        LibUsbDotNet.DeviceNotify.IDeviceNotifier UsbDeviceNotifier = DeviceNotifier.OpenDeviceNotifier();

        private void UsbDeviceNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            LibUsbDotNet.DeviceNotify.Info.IUsbDeviceNotifyInfo NotifyInfo = e.Device;
            if (NotifyInfo == null)
                return;
            string SerialNumber = NotifyInfo.SerialNumber;

            // Reports a removal only when the serial number matches the connected device and the
            // spectrum measurement reads back as disabled.
            if (e.EventType == EventType.DeviceRemoveComplete &&
                SerialNumber == this.device.SerialNumber &&
                this.device.SPECTRUM_GetEnable() == false)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "USB Device Removed\r\nRe-Connect"));
                }
            }
        }

        internal override void DoTraceResetHolds()
        {
            // Switching through Normal runs ResetHolds, then the original type is reapplied, which
            // for Average also re-clamps the averaging count.
            TraceType priorType = this.Trace1Type;
            this.Trace1Type = TraceType.Normal;
            this.Trace1Type = priorType;

        }
    }
}
