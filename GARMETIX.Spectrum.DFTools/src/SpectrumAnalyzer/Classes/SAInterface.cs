/*
 * Connects the spectrum analyzer hardware object to its user control in both directions.
 * AddControl must run first: it stores the control that the other methods use and subscribes
 * UpdateSAHardware to the control's SettingsChanged. After that, most user changes are written to
 * the hardware, and the value read back from the hardware is pushed into the control. Connect sets
 * the address, opens the link, copies the hardware settings into the control and starts continuous
 * running. UpdateTrace and ForceFeedData go the other way: they apply the settings carried by an
 * SAData sweep to the control and draw its trace and waterfall, always through Invoke on the
 * control's UI thread.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    /// <summary>
    /// Public class for interfacing between the SA Hardware and the SA User Control
    /// </summary>
    public class SAInterface
    {
        #region Private Variables

        /// <summary>
        /// The control this interface drives. It is null until AddControl runs, and every method
        /// that touches the control needs it set first.
        /// </summary>
        private SpectrumAnalyzerControl saD;
        /// <summary>
        /// Created along with the interface. The Hardware property reads and replaces this same
        /// field, so a replacement is what every later call here uses.
        /// </summary>
        public SAHardware HardwareHandle = new SAHardware();

        /// <summary>
        /// Used only by Connect, to record the exception from a failed connection.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("SAInterface");
        #endregion

        #region Constructors

        public SAInterface() 
        {
        }

        #endregion

        #region Internal Properties 

        /// <summary>
        /// Public property to allow access to the hardware via the tool settings editor
        /// </summary>
        internal SAHardware Hardware
        {
            get
            {
                return HardwareHandle;
            }

            // Replacing the object neither connects it nor copies its settings into the control;
            // Connect does both.
            set
            {
                HardwareHandle = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to copy trace information between two different SA Data sources
        /// For the differential trace display mode.
        /// This will update the SA UI Control with settings from a data source.
        /// </summary>
        /// <param name="data">data source</param>
        public void ForceFeedData(SAData data)
        {
            // Invoke runs the delegate on the control's UI thread and blocks until it ends. This
            // method has no outer catch, so an exception thrown inside the delegate but outside
            // its two try blocks is rethrown by Invoke to the caller.
            saD.Invoke(new MethodInvoker(delegate
            {
                SAHardware.PowerUnitType unit = SAHardware.PowerUnitType.Error;
                SAHardware.TraceType newTrace = SAHardware.TraceType.Error;
                SAHardware.DetectionModeType detectionMode = SAHardware.DetectionModeType.Error;

                try
                {
                    // Unit, trace type and detector arrive as strings and are parsed into the
                    // hardware enums before they are compared with the control below.
                    Enum.TryParse(data.Units, out unit);
                    Enum.TryParse(data.TraceType, out newTrace);
                    Enum.TryParse(data.DetectionMode, out detectionMode);
                }
                catch {/*Nothing*/}

                // Each setting is written only when it differs from the control's current value. A
                // sweep whose settings all match leaves the control's settings untouched and only
                // draws the trace.
                if (saD.CenterFrequency != data.CenterFreq)
                    saD.InternalCenterFrequency = data.CenterFreq;

                if (saD.SpanFrequency != data.Span)
                    saD.InternalSpanFrequency = data.Span;

                if (saD.RBW != data.RBW)
                    saD.InternalRBW = data.RBW;

                if (saD.PowerUnits != unit)
                    saD.InternalPowerUnits = unit;

                if (saD.ReferenceLevel != data.RefLevel)
                    saD.InternalReferenceLevel = data.RefLevel;

                if (saD.Attenuation != data.Attenuation)
                    saD.InternalAttenuation = data.Attenuation;

                if (saD.PreAmpState != data.PreAmp)
                    saD.InternalPreAmpState = data.PreAmp;

                // TraceNumber 1 sets the first trace type; any other number, not just 2, sets the
                // second.
                if (data.TraceNumber == 1)
                {
                    if (saD.Trace1Type != newTrace)
                        saD.InternalTrace1Type = newTrace;
                }
                else
                {
                    if (saD.Trace2Type != newTrace)
                        saD.InternalTrace2Type = newTrace;
                }

                if (saD.DetectionMode != detectionMode)
                    saD.InternalDetectionMode = detectionMode;

                try //To set the settings and write the trace
                {
                    // TraceNumber picks the trace by zero-based index, so 2 writes Trace[1]. A bad
                    // index or a failed write also skips the waterfall injection, because both sit
                    // in this one try.
                    saD.Trace[data.TraceNumber - 1].Y = data.Trace;
                    saD.viewWaterfall.InjectData(data);
                }
                catch {/*Nothing*/}
            }));
        }

        /// <summary>
        /// Shows an alert in the control from any thread. Any exception from Invoke is discarded
        /// here, for example the one raised when the control has no window handle yet, so the
        /// caller never sees it.
        /// </summary>
        public void ForceUpdateAlertMessage(string alert)
        {
            
            try
            {
            saD.Invoke(new MethodInvoker(delegate { saD.DisplayAlertMessage(alert); }));
            }
            catch {/*nothing*/}
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Adds the control for access below
        /// </summary>
        /// <param name="c">keep refernce to control</param>
        internal void AddControl(SpectrumAnalyzerControl c)
        {
            // Removing before adding keeps a single subscription when the same control is passed
            // again. Without this, each repeat call would run UpdateSAHardware one more time per
            // settings change.
            c.SettingsChanged -= UpdateSAHardware;
            c.SettingsChanged += UpdateSAHardware;
            saD = c;
        }

        /// <summary>
        /// Connect the spectrum analyzer
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>bool</returns>
        internal bool Connect(string name)
        {
            try
            {
                HardwareHandle.Address = name;
                // The settings copy only has an effect after a successful connect, because
                // GetAllHardwareSettings checks Connected. Continuous running starts after the
                // copy, so the run state the control receives is the one read before this start.
                if (HardwareHandle.Connect())
                {
                    GetAllHardwareSettings();
                    HardwareHandle.RunContinuousState = true;
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                // Any exception from addressing, connecting or copying the settings is logged here
                // and turned into false, so callers only ever see the return value.
                Logger.Error("Couldn't Connect to Spectrum Analyzer", e);
                return false;
            }
        }

        /// <summary>
        /// Method to update a trace
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="data">SA Data</param>
        internal void UpdateTrace(object sender, SAData data)
        {
            // Unlike ForceFeedData, this outer try also wraps Invoke. Any exception inside the
            // delegate is rethrown by Invoke and discarded here, so a failed sweep update never
            // reaches the caller.
            try
            {
                saD.Invoke(new MethodInvoker(delegate
                {
                    SAHardware.PowerUnitType unit = SAHardware.PowerUnitType.Error;
                    SAHardware.TraceType newTrace = SAHardware.TraceType.Error;
                    SAHardware.DetectionModeType detectionMode = SAHardware.DetectionModeType.Error;

                    try
                    {
                        Enum.TryParse(data.Units, out unit);
                        Enum.TryParse(data.TraceType, out newTrace);
                        Enum.TryParse(data.DetectionMode, out detectionMode);
                    }
                    catch {/*Nothing*/}

                    // As in ForceFeedData, each setting is pushed into the control only when it
                    // differs from what the control already shows.
                    if (saD.CenterFrequency != data.CenterFreq)
                        saD.InternalCenterFrequency = data.CenterFreq;

                    if (saD.SpanFrequency != data.Span)
                        saD.InternalSpanFrequency = data.Span;

                    if (saD.RBW != data.RBW)
                        saD.InternalRBW = data.RBW;

                    if (saD.PowerUnits != unit)
                        saD.InternalPowerUnits = unit;

                    if (saD.ReferenceLevel != data.RefLevel)
                        saD.InternalReferenceLevel = data.RefLevel;

                    if (saD.Attenuation != data.Attenuation)
                        saD.InternalAttenuation = data.Attenuation;

                    if (saD.PreAmpState != data.PreAmp)
                        saD.InternalPreAmpState = data.PreAmp;

                    if (data.TraceNumber == 1)
                    {
                        if (saD.Trace1Type != newTrace)
                            saD.InternalTrace1Type = newTrace;
                    }
                    else
                    {
                        if (saD.Trace2Type != newTrace)
                            saD.InternalTrace2Type = newTrace;
                    }

                    if (saD.DetectionMode != detectionMode)
                        saD.InternalDetectionMode = detectionMode;

                    // The sweep always lands in the first trace whatever TraceNumber says, while
                    // the trace type above still follows TraceNumber. ForceFeedData is the method
                    // that writes the trace by TraceNumber.
                    saD.Trace[0].Y = data.Trace;
                    saD.viewWaterfall.InjectData(data);
                }));
            }
            catch {/*Nothing*/}
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get all the hardware settings
        /// </summary>
        private void GetAllHardwareSettings()
        {
            // Nothing is read or written while disconnected. All values are read from the hardware
            // first, with fallbacks applied, and only then written to the control in one block
            // below.
            if (HardwareHandle.Connected)
            {
                Double center = HardwareHandle.CenterFrequency;
                Double span = HardwareHandle.SpanFrequency;
                Boolean autoRbw = HardwareHandle.AutoRBWState;
                Int32 autoRbwRatio = 0;
                // The ratio is read, and pushed to the control, only when auto RBW is on.
                // Otherwise it stays 0 locally and the control's ratio is left as it was.
                if (autoRbw)
                    autoRbwRatio = HardwareHandle.AutoRBWRatio;
                Double rbw = HardwareHandle.RBW;
                Int32 refLevel = HardwareHandle.ReferenceLevel;
                Int32 vertPos = HardwareHandle.VerticalPosition;
                Int32 atten = HardwareHandle.Attenuation;
                Boolean preAmpState = HardwareHandle.PreAmpState;
                SAHardware.PowerUnitType units = HardwareHandle.PowerUnits;
                // An Error unit falls back to dBm for the control only; the hardware is not told.
                // The trace and detector fallbacks below, by contrast, are also written back to
                // the hardware.
                if (units.Equals(SAHardware.PowerUnitType.Error))
                    units = SAHardware.PowerUnitType.dBm;
                SAHardware.TraceType trace1 = HardwareHandle.Trace1Type;
                if (trace1.Equals(SAHardware.TraceType.Error))
                {
                    HardwareHandle.Trace1Type = SAHardware.TraceType.Normal;
                    trace1 = SAHardware.TraceType.Normal;
                }
                // Trace 2 is read and repaired on the hardware, but it is never copied into the
                // control here.
                SAHardware.TraceType trace2 = HardwareHandle.Trace2Type;
                if (trace2.Equals(SAHardware.TraceType.Error))
                {
                    HardwareHandle.Trace2Type = SAHardware.TraceType.Off;
                    trace2 = SAHardware.TraceType.Off;
                }
                SAHardware.DetectionModeType detect = HardwareHandle.DetectionMode;
                if (detect.Equals(SAHardware.DetectionModeType.Error))
                {
                    HardwareHandle.DetectionMode = SAHardware.DetectionModeType.PositivePeak;
                    detect = SAHardware.DetectionModeType.PositivePeak;
                }
                // Read before Connect switches continuous running on, so the control gets the
                // earlier state.
                Boolean runCont = HardwareHandle.RunContinuousState;

                saD.InternalCenterFrequency = center;
                saD.InternalSpanFrequency = span;
                if (autoRbw)
                    saD.InternalAutoRBWRatio = autoRbwRatio;
                saD.InternalRBW = rbw;
                saD.InternalReferenceLevel = refLevel;
                saD.InternalVerticalPosition = vertPos;
                saD.InternalAttenuation = atten;
                saD.InternalPreAmpState = preAmpState;
                saD.InternalPowerUnits = units;
                saD.InternalTrace1Type = trace1;
                saD.InternalDetectionMode = detect;
                saD.InternalRunContinuousState = runCont;
            }
        }

        /// <summary>
        /// Switch the power units
        /// </summary>
        /// <param name="units">power units</param>
        private void SwitchPowerUnits(SAHardware.PowerUnitType units)
        {
            // Nothing happens when disconnected. After the unit change, reference level and
            // vertical position are read back so the control shows what the hardware now reports.
            // The unit itself is not written into the control here.
            if (HardwareHandle.Connected)
            {
                HardwareHandle.PowerUnits = units;
                saD.InternalReferenceLevel = HardwareHandle.ReferenceLevel;
                saD.InternalVerticalPosition = HardwareHandle.VerticalPosition;
            }
        }

        /// <summary>
        /// Method to update a part of the hardware
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ChangeSettingsEventArgs</param>
        private void UpdateSAHardware(object sender, ChangeSettingsEventArgs e)
        {
            // Hardware is touched only when it is connected and the control has a window handle,
            // which Invoke needs. Most cases write the hardware first and then read the value
            // back, so the control shows what the hardware accepted rather than what was asked
            // for.
            if (HardwareHandle.Connected && saD.IsHandleCreated)
            {
                saD.Invoke(new MethodInvoker(delegate
                {
                    // Matching is on the exact message text; a message not listed falls through
                    // and changes nothing.
                    switch (e.Message)
                    {
                        // Every span case sets e.NumDouble, and the label only selects the case;
                        // it is not parsed. So "Span 4kHz" carrying NumDouble 4000 sets a span of
                        // 4000, and any other number would be used exactly as given.
                        case "Span 1kHz":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Span 2kHz":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Span 4kHz":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Span 8kHz":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Span 16kHz":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Span Frequency":
                            {
                                HardwareHandle.SpanFrequency = e.NumDouble;
                                saD.InternalSpanFrequency = HardwareHandle.SpanFrequency;
                                break;
                            }
                        case "Center Frequency":
                            {
                                // Written to the hardware, then the hardware's own center value is
                                // copied into the control.
                                HardwareHandle.CenterFrequency = e.NumDouble;
                                saD.InternalCenterFrequency = HardwareHandle.CenterFrequency;
                                break;
                            }
                        case "Auto RBW On":
                            {
                                // Auto RBW is switched on before the ratio is set. Afterwards both
                                // the ratio and the RBW are read back, so the control follows the
                                // RBW the hardware reports under the new ratio.
                                HardwareHandle.AutoRBWState = true;
                                HardwareHandle.AutoRBWRatio = e.NumInt;
                                saD.InternalAutoRBWRatio = HardwareHandle.AutoRBWRatio;
                                saD.InternalRBW = HardwareHandle.RBW;
                                break;
                            }
                        case "Auto RBW Off":
                            {
                                // Only the RBW is read back; the control's ratio keeps its last
                                // value.
                                HardwareHandle.AutoRBWState = false;
                                saD.InternalRBW = HardwareHandle.RBW;
                                break;
                            }
                        case "RBW":
                            {
                                HardwareHandle.RBW = e.NumDouble;
                                saD.InternalRBW = HardwareHandle.RBW;
                                break;
                            }
                        case "Vertical Position":
                            {
                                HardwareHandle.VerticalPosition = e.NumInt;
                                saD.InternalVerticalPosition = HardwareHandle.VerticalPosition;
                                break;
                            }
                        case "Auto-Level":
                            {
                                // The one-second sleep runs inside Invoke, so the UI thread is
                                // blocked for that second before the four levels are read back.
                                HardwareHandle.DoAutoLevel();
                                System.Threading.Thread.Sleep(1000);
                                saD.InternalReferenceLevel = HardwareHandle.ReferenceLevel;
                                saD.InternalVerticalPosition = HardwareHandle.VerticalPosition;
                                saD.InternalPreAmpState = HardwareHandle.PreAmpState;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Reference Level":
                            {
                                // Example: NumInt -20 sets the reference to -20. The vertical
                                // position then takes whatever reference the hardware reports, and
                                // the control receives that read-back value for both fields.
                                HardwareHandle.ReferenceLevel = e.NumInt;
                                HardwareHandle.VerticalPosition = HardwareHandle.ReferenceLevel; //We're good EMC freinds, keep the vert position in line with the ref. No offset.
                                saD.InternalReferenceLevel = HardwareHandle.ReferenceLevel;
                                saD.InternalVerticalPosition = HardwareHandle.ReferenceLevel;
                                break;
                            }
                        // As with the spans, the five preset labels and Attenuation all write
                        // e.NumInt; the label carries no value of its own.
                        case "Atten0":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Atten1":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Atten2":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Atten3":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Atten4":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Attenuation":
                            {
                                HardwareHandle.Attenuation = e.NumInt;
                                saD.InternalAttenuation = HardwareHandle.Attenuation;
                                break;
                            }
                        case "Preamp On":
                            {
                                // Both preamp cases apply e.BoolState, so the label does not force
                                // the state: "Preamp On" with BoolState false turns the preamp
                                // off.
                                HardwareHandle.PreAmpState = e.BoolState;
                                saD.InternalPreAmpState = HardwareHandle.PreAmpState;
                                break;
                            }
                        case "Preamp Off":
                            {
                                HardwareHandle.PreAmpState = e.BoolState;
                                saD.InternalPreAmpState = HardwareHandle.PreAmpState;
                                break;
                            }
                        case "Units dBm":
                            {
                                // Each unit case passes a fixed unit to SwitchPowerUnits, which
                                // refreshes the two levels that depend on the hardware's reading.
                                SwitchPowerUnits(SAHardware.PowerUnitType.dBm);
                                break;
                            }
                        case "Units dBV":
                            {
                                SwitchPowerUnits(SAHardware.PowerUnitType.dBV);
                                break;
                            }
                        case "Units dBmV":
                            {
                                SwitchPowerUnits(SAHardware.PowerUnitType.dBmV);
                                break;
                            }
                        case "Units dBuV":
                            {
                                SwitchPowerUnits(SAHardware.PowerUnitType.dBuV);
                                break;
                            }
                        case "T1 Normal":
                            {
                                HardwareHandle.Trace1Type = SAHardware.TraceType.Normal;
                                saD.InternalTrace1Type = HardwareHandle.Trace1Type;
                                break;
                            }
                        case "T1 Average":
                            {
                                // The averaging count is set before the trace type, and both are
                                // read back into the control.
                                HardwareHandle.TraceAveragingCount = e.NumInt;
                                HardwareHandle.Trace1Type = SAHardware.TraceType.Average;
                                saD.TraceAveragingCount = HardwareHandle.TraceAveragingCount;
                                saD.InternalTrace1Type = HardwareHandle.Trace1Type;
                                break;
                            }
                        case "T1 Min Hold":
                            {
                                HardwareHandle.Trace1Type = SAHardware.TraceType.MinHold;
                                saD.InternalTrace1Type = HardwareHandle.Trace1Type;
                                break;
                            }
                        case "T1 Max Hold":
                            {
                                HardwareHandle.Trace1Type = SAHardware.TraceType.MaxHold;
                                saD.InternalTrace1Type = HardwareHandle.Trace1Type;
                                break;
                            }
                        // The trace 2 messages are accepted but change nothing on the hardware or
                        // the control here.
                        case "T2 Off":
                            {
                                break;
                            }
                        case "T2 Normal":
                            {
                                break;
                            }
                        case "T2 Average":
                            {
                                break;
                            }
                        case "T2 Min Hold":
                            {
                                break;
                            }
                        case "T2 Max Hold":
                            {
                                break;
                            }
                        case "Detector Positive":
                            {
                                HardwareHandle.DetectionMode = SAHardware.DetectionModeType.PositivePeak;
                                saD.InternalDetectionMode = HardwareHandle.DetectionMode;
                                break;
                            }
                        case "Detector Negative":
                            {
                                HardwareHandle.DetectionMode = SAHardware.DetectionModeType.NegativePeak;
                                saD.InternalDetectionMode = HardwareHandle.DetectionMode;
                                break;
                            }
                        case "Detector Average":
                            {
                                HardwareHandle.DetectionMode = SAHardware.DetectionModeType.Average;
                                saD.InternalDetectionMode = HardwareHandle.DetectionMode;
                                break;
                            }
                        case "Clear Min-Max":
                            {
                                // Only the hardware holds are reset; no value is read back into
                                // the control.
                                HardwareHandle.DoTraceResetHolds();
                                break;
                            }
                        case "Free Run":
                            {
                                // Free Run and Single both apply e.BoolState, so which label
                                // arrives does not decide the resulting state.
                                HardwareHandle.RunContinuousState = e.BoolState;
                                saD.InternalRunContinuousState = HardwareHandle.RunContinuousState;
                                break;
                            }
                        case "Single":
                            {
                                HardwareHandle.RunContinuousState = e.BoolState;
                                saD.InternalRunContinuousState = HardwareHandle.RunContinuousState;
                                break;
                            }
                        case "Take Trace":
                            {
                                // Starts a sweep on the hardware; no setting is read back.
                                HardwareHandle.DoTrace();
                                break;
                            }
                    }
                }));
            }
            else
            {
                // Reached when disconnected or when the control has no handle. Without a handle
                // the change is dropped entirely, since Invoke could not run.
                if (saD.IsHandleCreated)
                {
                    saD.Invoke(new MethodInvoker(delegate
                    {
                        //This won't get used very often, but if the spectrum analyzer gets disconnected, we still want to adjust the max level line.
                        if (e.Message == "Vertical Position") //Will be used to move the display line, but there is no SA hardware connected.
                        {
                            HardwareHandle.VerticalPosition = e.NumInt;
                            saD.InternalVerticalPosition = HardwareHandle.VerticalPosition;
                        }
                    }));
                }
            }
        }

        #endregion
    }
}
