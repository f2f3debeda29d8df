/*
 * Drives a spectrum analyzer through the SH_SA44_Device wrapper, keeping settings in fields
 * (frequencies in MHz, levels in dBm) and sending them in ConfigureDevice, which converts
 * frequencies to Hz. Continuous acquisition runs GetTraceData on SweepThread while
 * GetTraceDataWorker is set. Several setters call StopGettingTraceData, change their field, then
 * call StartGettingTraceData, which reconfigures the device and starts a new thread. If the device
 * reads 15 or less at connect, WaitForTemperature sweeps every 3 s on its own thread until a trace
 * without NaN arrives, then starts continuous acquisition. Each raw trace is reduced to 400
 * points, converted to the chosen units and raised through TraceReady.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_SA44;
using static GARMETIX.Spectrum.Utilities.Conversions;
using log4net;
using ErrorEventArgs=GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs;
using ConversionPowerUnits=GARMETIX.Spectrum.Utilities.Conversions.PowerUnits;
using GARMETIX.Spectrum.DFTools.Classes;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public class SignalHound_SA44B : SAHardware
    {
        private static readonly ILog Logger = LogManager.GetLogger("SH_SA44B_API");

        /// <summary>
        /// Static, so all instances share it; the sweep and warm-up loops take it with
        /// Monitor.TryEnter and skip a pass instead of blocking while the other holds it.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Only Auto (-1) is offered; Attenuation treats any negative value as Auto and turns the
        /// preamp off.
        /// </summary>
        public static List<ValueLabelPair> sValidAttenuationSettings = new List<ValueLabelPair>
        {
            new ValueLabelPair(-1, "Auto"),
        };
        private const int MAX_RESPONSE_TIME = 500;
        /// <summary>
        /// A temperature at or below this at connect starts the warm-up loop, but warm-up ends on a
        /// NaN-free trace, not on this value.
        /// </summary>
        private const int MIN_TEMPERATURE = 15;
        /// <summary>
        /// Milliseconds between warm-up sweeps, and also the longest Close waits for the warm-up
        /// thread.
        /// </summary>
        private const int TEMPERATURE_WAIT_PERIOD = 3000;
        private readonly object SAtimerLockout = new object();
        /// <summary>
        /// Milliseconds slept after each continuous trace, with the lock still held.
        /// </summary>
        private readonly int SweepRate = 200;
        private int _AttenSetting = -1;
        /// <summary>
        /// RBW divisor for auto RBW, where RBW = span / ratio: a 5 MHz span at 1000 gives 0.005 MHz
        /// (5 kHz). SpanFrequency switches it between 100 and 1000.
        /// </summary>
        private int _AutoRBWRatio = 1000;
        private bool _AutoRBWState = true;
        private double _CenterFreq = 121.5;
        private SAHardware.DetectionModeType _DetectionMode;
        /// <summary>
        /// Affects only conversion on read and in published traces; stored levels stay in dBm.
        /// </summary>
        private SAHardware.PowerUnitType _PowerUnits;
        private PreAmpStates _PreAmp;
        private int _RefLevel = 0;
        private double _RBW = 100e3;
        private bool _RunContinuousState = true;
        private double _SpanFrequency = 5.0;
        private double _StartFreq;
        private double _StopFreq;
        private SAHardware.TraceType _Trace1Type;
        private int _TraceAveragingCount = 100;
        private SAHardware.TriggerEventType _TriggerEvent = SAHardware.TriggerEventType.Internal;
        private int _VerticalPosition;
        private int _VerticalScale = 1;
        private SH_SA44_Device device;
        private bool Disposing;
        /// <summary>
        /// Set while continuous acquisition should run; clearing it ends the GetTraceData loop.
        /// Volatile because it is read on other threads.
        /// </summary>
        private volatile bool GetTraceDataWorker;
        /// <summary>
        /// Set during warm-up. ProcessIncomingTrace clears it when a trace has no NaN values, and
        /// Close clears it to end the warm-up loop.
        /// </summary>
        private volatile bool WaitForTempDataWorker;
        /// <summary>
        /// Built in Connect over both entries of Trace; the Trace1Type setter uses it.
        /// </summary>
        private MathematicalTrace mTrace;
        /// <summary>
        /// One instance is reused and raised for every trace, so its contents change when the next
        /// trace is processed.
        /// </summary>
        private SAData spectrumData = new SAData();
        private Thread SweepThread;
        private Thread UnderTempThread;
        /// <summary>
        /// Index 0 receives each new downsampled trace; the published trace is read from index 1.
        /// </summary>
        private Classes.TraceClass[] Trace;

        public enum PreAmpStates
        {
            Off = 0,
            On = 1
        };

        public SignalHound_SA44B()
        {
        }

        public override event ErrorHandler ErrorOccured;

        public override event EventHandler TraceReady;

        internal override int Attenuation
        {
            get { return _AttenSetting; }
            set
            {
                // Acquisition is stopped so the new value reaches the device through
                // ConfigureDevice on restart.
                StopGettingTraceData();
                _AttenSetting = value;

                if (_AttenSetting < 0)
                {
                    _PreAmp = PreAmpStates.Off;
                }
                StartGettingTraceData();
            }
        }

        internal override int AutoRBWRatio
        {
            get { return _AutoRBWRatio; }
            set { _AutoRBWRatio = value; }
        }

        internal override bool AutoRBWState
        {
            get { return _AutoRBWState; }
            set
            {
                _AutoRBWState = value;
                // Enabling auto RBW re-assigns the current span, so its setter recomputes RBW and
                // restarts acquisition.
                if (_AutoRBWState) SpanFrequency = _SpanFrequency; //Force RBW recalculation
            }
        }

        internal override double CenterFrequency
        {
            get { return _CenterFreq; }
            set
            {
                StopGettingTraceData();
                // Clamps to HardwareLimits, which exist only after Connect, then rebuilds start
                // and stop from the unchanged span: center 100 with span 5 gives 97.5 to 102.5.
                if (value < HardwareLimits.CenterFrequency.Min)
                {
                    _CenterFreq = HardwareLimits.CenterFrequency.Min;
                }
                else if (value > HardwareLimits.CenterFrequency.Max)
                {
                    _CenterFreq = HardwareLimits.CenterFrequency.Max;
                }
                else
                {
                    _CenterFreq = value;
                }
                _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                _StopFreq = _CenterFreq + (_SpanFrequency / 2);

                StartGettingTraceData();
            }
        }

        internal override DetectionModeType DetectionMode
        {
            get { return _DetectionMode; }
            set
            {
                StopGettingTraceData();
                _DetectionMode = value;
                StartGettingTraceData();
            }
        }

        internal override PowerUnitType PowerUnits
        {
            get { return _PowerUnits; }
            // No restart is needed, since stored levels and traces are converted from dBm when
            // read or published.
            set { _PowerUnits = value; }
        }

        internal override bool PreAmpState
        {
            get { return (_PreAmp == PreAmpStates.On) ? true : false; }
            set
            {
                StopGettingTraceData();
                _PreAmp = value == true ? PreAmpStates.On : PreAmpStates.Off;
                StartGettingTraceData();
            }
        }

        internal override double RBW
        {
            get { return _RBW; }
            set
            {
                StopGettingTraceData();
                _RBW = verifyRBW(value);
                // verifyRBW rounds and clamps first, then RBW is capped at span / ratio: with span
                // 5 and ratio 1000, a request of 0.01 becomes 0.005.
                if (_RBW >= _SpanFrequency/AutoRBWRatio) _RBW = _SpanFrequency/AutoRBWRatio;
                StartGettingTraceData();
            }
        }

        internal override int ReferenceLevel
        {
            get { return ConvertToScaleUnits(_PowerUnits, _RefLevel); }
            set
            {
                StopGettingTraceData();
                // The value arrives in the current scale units and is stored in dBm, clamped to
                // -60..20 dBm.
                var tempRefLevel = ConvertFromScaleUnits(_PowerUnits, value);
                if (tempRefLevel < HardwareLimits.ReferenceLevel.Min)
                {
                    _RefLevel = Convert.ToInt32(HardwareLimits.ReferenceLevel.Min);
                }
                else if (tempRefLevel > HardwareLimits.ReferenceLevel.Max)
                {
                    _RefLevel = Convert.ToInt32(HardwareLimits.ReferenceLevel.Max);
                }
                else
                {
                    _RefLevel = tempRefLevel;
                }
                // Any reference-level change also resets the preamp to Off and attenuation to
                // Auto.
                _PreAmp = PreAmpStates.Off;
                _AttenSetting = -1;
                StartGettingTraceData();
            }
        }

        internal override bool RunContinuousState
        {
            get { return _RunContinuousState; }
            set
            {
                _RunContinuousState = value;
                if (value == false)
                    StopGettingTraceData();
                else
                {
                    // During warm-up the start is left to WaitForTemperature, which begins
                    // acquisition when warm-up ends.
                    if (!WaitForTempDataWorker)
                        StartGettingTraceData();
                }
            }
        }

        internal override double SpanFrequency
        {
            get { return _SpanFrequency; }
            set
            {
                StopGettingTraceData();
                // verifySpan caps the span at twice the center minus 1 MHz, so the start frequency
                // stays at 0.5 MHz or above.
                _SpanFrequency = verifySpan(value);
                _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                //Set RBW ratio
                if (_SpanFrequency <= 0.025)
                {
                    AutoRBWRatio = 100;
                }
                else
                {
                    AutoRBWRatio = 1000;
                }

                // Spans up to 0.025 MHz use ratio 100, others 1000. With auto RBW, a 0.02 MHz span
                // gives 0.0002 MHz and a 5 MHz span gives 0.005 MHz, each then rounded and clamped
                // by verifyRBW.
                if (AutoRBWState) _RBW = verifyRBW(_SpanFrequency/AutoRBWRatio);
                StartGettingTraceData();
            }
        }

        internal override double StartFrequency
        {
            get { return _StartFreq; }
            set
            {
                _StartFreq = value;
                // Span comes from the new start and the current stop, then the CenterFrequency
                // setter clamps the center and rebuilds start and stop: start 100 with stop 102.5
                // gives span 2.5 and center 101.25.
                _SpanFrequency = _StopFreq - _StartFreq;
                CenterFrequency = _StartFreq + (_SpanFrequency/2);
            }
        }

        internal override double StopFrequency
        {
            get { return _StopFreq; }
            set
            {
                _StopFreq = value;
                // Mirrors StartFrequency, using the current start.
                _SpanFrequency = _StopFreq - _StartFreq;
                CenterFrequency = _StartFreq + (_SpanFrequency/2);
            }
        }

        internal override SAHardware.TraceType Trace1Type
        {
            get { return _Trace1Type; }
            set
            {
                switch (value)
                {
                    case SAHardware.TraceType.Average:
                        // The averaging count is clamped to 0..20 before it goes to mTrace, so a
                        // count of 100 becomes 20.
                        if (_TraceAveragingCount < 0)
                            mTrace.AverageCount = 0;
                        else if (_TraceAveragingCount > 20)
                            mTrace.AverageCount = 20;
                        else
                            mTrace.AverageCount = _TraceAveragingCount;
                        mTrace.TraceType = MathematicalTraceType.Average;
                        _Trace1Type = value;
                        break;
                    case SAHardware.TraceType.MinHold:
                        mTrace.TraceType = MathematicalTraceType.Minimum;
                        _Trace1Type = value;
                        break;
                    case SAHardware.TraceType.MaxHold:
                        mTrace.TraceType = MathematicalTraceType.Maximum;
                        _Trace1Type = value;
                        break;
                    case SAHardware.TraceType.Normal:
                        mTrace.TraceType = MathematicalTraceType.Normal;
                        // Returning to Normal calls mTrace.ResetHolds; the default case does the
                        // same for any other value.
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
            get { return _TraceAveragingCount; }
            set { _TraceAveragingCount = value; }
        }

        internal override SAHardware.TriggerEventType TriggerEvent
        {
            get { return _TriggerEvent; }
            set { _TriggerEvent = value; }
        }

        internal override List<ValueLabelPair> ValidAttenuationSettings
        {
            get { return sValidAttenuationSettings; }
        }

        internal override int VerticalPosition
        {
            get { return ConvertToScaleUnits(_PowerUnits, _VerticalPosition); }
            // Stored in dBm like _RefLevel and converted back on read.
            set { _VerticalPosition = ConvertFromScaleUnits(_PowerUnits, value); }
        }

        internal override int VerticalScale
        {
            get { return _VerticalScale; }
            set { _VerticalScale = value; }
        }

        internal override void Close()
        {
            try
            {
                // Disposing stays set, so later Connect calls return false and the warm-up thread
                // does not restart acquisition. Exceptions during shutdown are discarded.
                Disposing = true;
                Connected = false;
              
                if (WaitForTempDataWorker)
                {
                    WaitForTempDataWorker = false;
                    // Clearing the flag ends the warm-up loop; the join waits at most one warm-up
                    // period.
                    UnderTempThread.Join(TEMPERATURE_WAIT_PERIOD);
                }
                StopGettingTraceData();
                device.Disconnect();
                Thread.Sleep(1000);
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
                    // Two trace buffers are created on each connect; mTrace links them with Normal
                    // type until Trace1Type changes it.
                    Trace = new Classes.TraceClass[2];
                    for (int i = 0; i < 2; i++)
                        Trace[i] = new Classes.TraceClass(0);

                    mTrace = new MathematicalTrace(Trace[0], Trace[1]) {PerformTraces = true, TraceType = MathematicalTraceType.Normal};

                    // Only the first device found is used; with none, Connected is false and no
                    // error event is raised.
                    SH_SA44.Search();
                    if (SH_SA44.SH_Devices.Count > 0)
                    {
                        device = new SH_SA44_Device(SH_SA44.SH_Devices[0]);
                        device.Connect();
                        // Temperature is read once here, to report it and to decide whether
                        // warm-up is needed.
                        var temp = device.SPECTRUM_GetTemperature();

                        // Limits are in MHz and dBm; the clamping setters rely on them, so they
                        // hold only after a successful connect.
                        HardwareLimits = new SAHardwareLimits
                        {
                            CenterFrequency = new SAHardwareLimits.MinMaxPair(1e-06/*As decimal MHz*/, 4400.0/*As decimal MHz*/),
                            RBWFrequency = new SAHardwareLimits.MinMaxPair(1e-07/*As decimal MHz*/, 6.0/*As decimal MHz*/),
                            SpanFrequency = new SAHardwareLimits.MinMaxPair(1e-06/*As decimal MHz*/, 4400.0/*As decimal MHz*/),
                            ReferenceLevel = new SAHardwareLimits.MinMaxPair(-60/*As decimal dBm*/, 20/*As decimal dBm*/),
                        };
                        // Defaults: a 5 MHz span at 121.5 MHz gives 119.0 to 124.0 MHz, RBW is
                        // span / _AutoRBWRatio (0.005 MHz at 1000), the reference level is -20 dBm
                        // and attenuation is Auto.
                        _SpanFrequency = 5.0;
                        _RBW = _SpanFrequency/_AutoRBWRatio;
                        _CenterFreq = 121.5;
                        _StartFreq = _CenterFreq - (_SpanFrequency / 2);
                        _StopFreq = _CenterFreq + (_SpanFrequency / 2);
                        _RefLevel = -20;
                        VerticalPosition = -20;
                        _AttenSetting = -1;

                        // Removing before adding keeps a reconnect from subscribing the handler
                        // twice.
                        NodeConnectionStatusChanged.ConnectionStatusChanged -= NodeConnectionStatusChanged_ConnectionStatusChanged;
                        NodeConnectionStatusChanged.ConnectionStatusChanged += NodeConnectionStatusChanged_ConnectionStatusChanged;

                        Connected = true;
                        // The temperature is reported as an instant connection event with one
                        // decimal.
                        if (ErrorOccured != null)
                            ErrorOccured(this, new ErrorEventArgs(ErrorLevel.instant, ErrorType.connection, "Temp = " + temp.ToString("F1")));
                        // Connect does not start acquisition itself: below temperature the warm-up
                        // thread does, otherwise it begins when RunContinuousState or a restarting
                        // setter calls StartGettingTraceData.
                        if (temp <= MIN_TEMPERATURE)
                        {
                            WaitForTempDataWorker = true;
                            UnderTempThread = new Thread(() => WaitForTemperature());
                            UnderTempThread.Start();
                        }
                    }
                    else
                        Connected = false;
                }
                catch (Exception e)
                {
                    Connected = false;
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, e.Message));
                    }
                }
                return Connected;
            }
            return false;
        }



        internal override void DoAutoLevel()
        {
            var tempNoiseFloor = 0.0;
            // The trace maximum is used, but never below -50 dBm in scale units. In dBm, a peak
            // of -37.2 gives RoundDown(-27).
            var tempAutoLevelFloor = (double) ConvertToScaleUnits(_PowerUnits, -50);
            tempNoiseFloor = Math.Max(spectrumData.Trace.Max(), tempAutoLevelFloor);
            ReferenceLevel = RoundDown((int) (tempNoiseFloor + 10));
            // ReferenceLevel reads back the clamped value in scale units, so the vertical position
            // matches it.
            VerticalPosition = ReferenceLevel;
        }

        /// <summary>
        /// Runs one blocking sweep on the caller's thread, and does nothing while warm-up is in
        /// progress.
        /// </summary>
        internal override void DoTrace()
        {
            DoSingleSweep();
        }

        internal override void DoTraceResetHolds()
        {
            //Reset maxholds and minholds
            var tempType = Trace1Type;
            // Setting Normal resets the holds in mTrace, then the saved type is restored; for
            // Average this re-applies the 0..20 clamp.
            Trace1Type = SAHardware.TraceType.Normal;
            Trace1Type = tempType;
        }

        private void ConfigureDevice()
        {
            // Settings kept in MHz are multiplied by 1e6 to give Hz.
            device.SPECTRUM_ConfigSweepCoupling(_RBW*1.0e6, _SpanFrequency*1.0e6);
            // Average detection uses the average detector and every other mode uses min/max;
            // QueryTrace picks which side to return.
            device.SPECTRUM_ConfigAcquisition(_DetectionMode == DetectionModeType.Average ? SA_Detector.SA_AVERAGE : SA_Detector.SA_MIN_MAX);
            device.SPECTRUM_SetCenterFreqSpan(_CenterFreq*1.0e6, _SpanFrequency*1.0e6);
            device.AMPLITUDE_SetReferenceLevel(_RefLevel);
            // Attenuation -1 (Auto) is passed as is, with automatic gain.
            device.AMPLITUDE_SetPreampAtten(PreAmpState, _AttenSetting, (int)SA_Gain.SA_AUTO_GAIN);
        }

        private void DoSingleSweep()
        {
            if (!WaitForTempDataWorker)
            {
                GetTraceDataWorker = true;
                // The device is configured, run and stopped around each single sweep, and the
                // trace goes through the same processing as continuous data.
                ConfigureDevice();
                device.Run();
                var tempData = new float[device.SPECTRUM_GetTraceInfo().SweepLength];
                QueryTrace(ref tempData);
                ProcessIncomingTrace(tempData);
                device.Stop();
                GetTraceDataWorker = false;
            }
        }

        private void DoSingleSweep(bool noTempCheck)
        {
            // noTempCheck lets the warm-up loop sweep while WaitForTempDataWorker is still set.
            if (!WaitForTempDataWorker || noTempCheck)
            {
                GetTraceDataWorker = true;
                ConfigureDevice();
                device.Run();
                var tempData = new float[device.SPECTRUM_GetTraceInfo().SweepLength];
                QueryTrace(ref tempData);
                ProcessIncomingTrace(tempData);
                device.Stop();
                GetTraceDataWorker = false;
            }
        }

        /// <summary>
        ///     Reduces the number of points in a spectrum trace but preserving the value in the initial trace
        /// </summary>
        /// <param name="desiredSize"></param>
        /// <param name="spectrum"></param>
        /// <returns></returns>
        private double[] downSampleSpectrum(int desiredSize, float[] spectrum)
        {
            var totalPoints = spectrum.Length;
            var returnTrace = new double[desiredSize];
            // The division is integer division before the cast, so Math.Floor changes nothing;
            // adding desiredSize/2 rounds the ratio: 8000 points to 400 gives 8200/400 = 20.
            var blockSize = (int) Math.Floor((double)((totalPoints + desiredSize/2)/desiredSize));
            var tempTrace = new double[spectrum.Length];
            for (var i = 0; i < spectrum.Length; i++)
                tempTrace[i] = Convert.ToDouble(spectrum[i]);

            for (var i = 0; i < desiredSize; i++)
            {
                // Block i starts at (i*total + desiredSize/2)/desiredSize, which is 20*i in that
                // example.
                var startOfBlock = (int) Math.Floor((double)((i * totalPoints + desiredSize / 2) / desiredSize));
                var tempArray = new double[blockSize + 1];
                var size = (int) Math.Floor((double)blockSize/2);
                // Only windows strictly inside the trace are averaged. In the example, blocks 0
                // and 1 (start 0 and 20, not above 20) and block 399 (start 7980) each take the
                // single sample at their start.
                if ((startOfBlock > blockSize) && (startOfBlock < (tempTrace.Length - blockSize)))
                {
                    // Copies blockSize + 1 samples from startOfBlock - blockSize/2: with blockSize
                    // 20, block 10 takes samples 190 to 210.
                    Array.ConstrainedCopy(tempTrace, startOfBlock - size, tempArray, 0, blockSize + 1);
                    // The window goes through ConvertPower.FromdBmArrayTo, is averaged, and is
                    // converted back with ToDecibelMeters, rather than averaging the raw values.
                    var newval = ConvertPower.FromdBmArrayTo(ConversionPowerUnits.dBm, tempArray).Average();
                    returnTrace[i] = ConvertPower.ToDecibelMeters(ConversionPowerUnits.dBm, newval);
                }
                else
                {
                    // A start beyond the trace leaves that point at 0.
                    if (startOfBlock < tempTrace.Length)
                        returnTrace[i] = tempTrace[startOfBlock];
                }
            }
            return returnTrace;
        }

        private void GetTraceData()
        {
            // The body runs at least once, even if the flag is already clear.
            do
            {
                // The buffer is sized from the device's current sweep length on each pass, and
                // QueryTrace replaces it with its own array.
                var tempData = new float[device.SPECTRUM_GetTraceInfo().SweepLength];
                // TryEnter does not wait: while the warm-up loop holds the lock, this pass is
                // skipped and the loop tries again.
                if (Monitor.TryEnter(_locker))
                {
                    try
                    {
                        // QueryTrace returns true on error, so only traces read without error are
                        // processed.
                        if (QueryTrace(ref tempData) == false)
                            ProcessIncomingTrace(tempData);
                        Thread.Sleep(SweepRate);
                    }
                    finally
                    {
                        Monitor.Exit(_locker);
                    }
                }
            } while (GetTraceDataWorker);
            // A final pause before the thread ends; StopGettingTraceData waits up to 2 s for it.
            Thread.Sleep(200);
        }

        private void WaitForTemperature()
        {
            var temp = 9999.0f;
            var loopWaiting = 0;
            do
            {
                if (Monitor.TryEnter(_locker))
                {
                    try
                    {
                        // A reading still at or below the minimum raises an instant warning each
                        // pass, but the loop ends only when a sweep yields a NaN-free trace or
                        // Close clears the flag.
                        temp = device.SPECTRUM_GetTemperature();
                        if (temp <= MIN_TEMPERATURE && ErrorOccured != null)
                        {
                            ErrorOccured(this, new Classes.ErrorEventArgs(ErrorLevel.instant, ErrorType.sweep, "Warning - SH Not At Operating Temperature: " + temp.ToString("F1") + "° C"));
                        }
                        // This sweep runs with the lock held, so the continuous loop cannot read
                        // at the same time.
                        DoSingleSweep(true);
                        Thread.Sleep(TEMPERATURE_WAIT_PERIOD);
                        loopWaiting++;
                    }
                    finally
                    {
                        Monitor.Exit(_locker);
                    }
                }
            } while (WaitForTempDataWorker);
            Thread.Sleep(200);
            // Continuous acquisition starts only if it is still wanted and Close has not begun.
            if (_RunContinuousState && !Disposing) StartGettingTraceData();
        }

        private void NodeConnectionStatusChanged_ConnectionStatusChanged(NodeConnectionStatusEventArgs e)
        {
        }

        private void ProcessIncomingTrace(float[] traceData)
        {
            spectrumData.UpdateTime();
            // During warm-up, a trace with no NaN sample ends warm-up; a single NaN keeps it
            // going.
            if (WaitForTempDataWorker == true)
            {
                var tempCheck = true;
                for (var loop = 0; loop < traceData.Length; loop++)
                {
                    if (float.IsNaN(traceData[loop]))
                    {
                        tempCheck = false;
                        break;
                    }
                }
                if (tempCheck)
                    WaitForTempDataWorker = false;
            }

            // Every trace is reduced to 400 points, whatever the device's sweep length.
            var tempData = downSampleSpectrum(400, traceData);
            var tempRefLevel = ConvertToScaleUnits(_PowerUnits, _RefLevel);

            // New data goes into Trace[0] in scale units; the published trace and its length come
            // from Trace[1], which mTrace pairs with Trace[0].
            Trace[0].Y = ConvertToScaleUnits(_PowerUnits, tempData);
            spectrumData.StartFreq = _StartFreq;
            spectrumData.StopFreq = _StopFreq;
            spectrumData.CenterFreq = _CenterFreq;
            spectrumData.RBW = _RBW;
            // The reference level is published in scale units, while _RefLevel stays in dBm.
            spectrumData.RefLevel = tempRefLevel;
            spectrumData.Units = _PowerUnits.ToString();
            spectrumData.Trace = Trace[1].Y;
            spectrumData.NumberOfRecords = Trace[1].Y.Length;
            spectrumData.Span = _SpanFrequency;
            spectrumData.Attenuation = _AttenSetting;
            spectrumData.PreAmp = _PreAmp == PreAmpStates.On ? true : false;
            spectrumData.DetectionMode = _DetectionMode.ToString();
            spectrumData.TraceNumber = 1;
            spectrumData.TraceType = _Trace1Type.ToString();
            // Raised on whichever thread ran the sweep: the sweep thread, the warm-up thread or
            // the DoTrace caller.
            if (TraceReady != null)
                TraceReady(this, spectrumData);
        }

        /// <summary>
        ///     Queries the device for a new trace, ensures that there is no error with retrieving the trace
        ///     Passes the result trace back to the calling function
        /// </summary>
        /// <param name="traceDataOut">Actual data from the spectrum analyzer</param>
        /// <returns>Returns true if there was an error capturing trace.</returns>
        private bool QueryTrace(ref float[] traceDataOut)
        {
            var gotError = false;
            // Both the min and max sides are fetched; the array passed in is replaced, not filled.
            var tempDataMin = new float[traceDataOut.Length];
            var tempDataMax = new float[traceDataOut.Length];
            try
            {
                device.SPECTRUM_GetTrace(tempDataMin, tempDataMax);
            }
            catch (SH_Exception h)
            {
                // Device exceptions are reported as instant errors and others as critical; neither
                // is rethrown.
                gotError = true;
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new Classes.ErrorEventArgs(ErrorLevel.instant, ErrorType.connection, h.Message));
                }
            }
            catch (Exception e)
            {
                gotError = true;
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new Classes.ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, e.Message));
                }
            }
            finally
            {
                // This runs even after an error. Positive-peak and average detection take the max
                // side, and every other mode takes the min side.
                if (_DetectionMode == DetectionModeType.PositivePeak || _DetectionMode == DetectionModeType.Average)
                    traceDataOut = tempDataMax;
                else
                    traceDataOut = tempDataMin;
            }

            return gotError;
        }

        private void StartGettingTraceData()
        {
            // Nothing starts during warm-up; WaitForTemperature starts acquisition itself when
            // warm-up ends.
            if (!WaitForTempDataWorker)
            {
                GetTraceDataWorker = true;
                ConfigureDevice();
                device.Run();
                // The device is configured and running before the new sweep thread begins reading.
                SweepThread = new Thread(() => GetTraceData());
                SweepThread.Start();
            }
        }

        private void StopGettingTraceData()
        {
            // Waits up to 2 s for the sweep thread; the device is stopped even if no thread was
            // running.
            if (GetTraceDataWorker)
            {
                GetTraceDataWorker = false;
                SweepThread.Join(2000);
            }
            device.Stop();
        }

        #region Helper Functions

        private double verifyRBW(double rbw)
        {
            double rbwOut = 0.0;
            // Rounds to 1e-7 MHz (0.1 Hz) and clamps to the RBW limits: 0.00512345678 becomes
            // 0.0051235.
            rbwOut = (Math.Round(rbw * 10000000)) / 10000000;
            if (rbwOut < HardwareLimits.RBWFrequency.Min)
                rbwOut = HardwareLimits.RBWFrequency.Min;
            if (rbwOut > HardwareLimits.RBWFrequency.Max)
                rbwOut = HardwareLimits.RBWFrequency.Max;
            return rbwOut;
        }

        private double verifySpan(double span)
        {
            // The maximum span is 2 × center - 1 MHz: center 121.5 gives 242, keeping the start at
            // 0.5 MHz. Larger spans are cut to it.
            var maxCF = _CenterFreq*2d-1d;
            return span < maxCF ? span : maxCF;
        }

        #endregion
    }
}
