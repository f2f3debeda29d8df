/*
 * Adapts a device driven through the static Mk4Controller to the SAHardware interface. Connect
 * hands this instance to the controller. DataReceived caches the latest SAData, and
 * ConnectionStatus updates the connection state. Frequency and span go straight to the controller,
 * while the other settings are read from the cached data, with fixed defaults before any data
 * arrives. Traces reach TraceReady in two ways: a 512 ms timer re-sends the cached data while
 * connected in continuous mode, and DoTrace arms a one-shot send on the next DataReceived.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public class Mk4GARMETIX : SAHardware
    {
        public override event SAHardware.EventHandler TraceReady;

        readonly Timer UpdateTimer = new Timer();
        SAData data;
        bool SingleTraceRequested = false;

        public Mk4GARMETIX()
        {
            UpdateTimer.Interval = 512;
            UpdateTimer.Tick += UpdateTimer_Tick;

            // Going through the overridden setter already enables the timer here; ticks send
            // nothing until Connected becomes true.
            RunContinuousState = true;
            VerticalPosition = -20;
        }

        void UpdateTimer_Tick(object sender, EventArgs e)
        {
            if (data != null && Connected)
                TraceReady?.Invoke(this, data);
        }

        internal override bool Connect()
        {
            Connected = Mk4Controller.Connect(Address,this);
            // The timer follows the continuous-run state whatever the connect result, because the
            // tick checks Connected itself.
            UpdateTimer.Enabled = RunContinuousState;
            return Connected;
        }

        public void ConnectionStatus(bool connected)
        {
            Connected = connected;
            
             // Unlike Connect, this stops the timer when the link drops, and restarts it on
             // reconnection only if continuous run is on.
             UpdateTimer.Enabled = Connected && RunContinuousState;
        }

        internal override void Close()
        {
            // The timer is stopped before the controller closes, so no tick fires against a
            // closing connection.
            UpdateTimer.Enabled = false;
            Mk4Controller.Close();
            Connected = false;
        }

        internal override double CenterFrequency
        {
            get
            {
                // Reads come back from the controller, not from a value stored here.
                return Mk4Controller.Frequency;
            }
            set
            {
                Mk4Controller.SA_CenterChanged(value);
            }
        }

        internal override double SpanFrequency
        {
            get
            {
                return Mk4Controller.Span;
            }
            set
            {
                Mk4Controller.SA_SpanChanged(value);
            }
        }

        internal override double RBW
        {
            get
            {
                // Before the first DataReceived, these getters return fixed defaults: 0 RBW, -20
                // reference level, 0 attenuation, dBm, preamp off, Normal trace, Average
                // detection.
                if(data==null)
                     return 0.0;
                return data.RBW;
            }
        }

        internal override int ReferenceLevel
        {
            get {
                if (data == null)
                    return -20;
                return data.RefLevel;
                }
        }

        internal override int Attenuation
        {
            get
            {
                if (data == null)
                    return 0;

                return data.Attenuation;
            }
        }

        internal override GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.PowerUnitType PowerUnits
        {
            get {
                if (data == null)
                    return SAHardware.PowerUnitType.dBm;

                // Enum.Parse here is case-sensitive and throws if the device's text matches no
                // member name; the same holds for the trace and detection parses below.
                return (SAHardware.PowerUnitType)Enum.Parse(typeof(SAHardware.PowerUnitType), data.Units);
            }
        }

        internal override bool PreAmpState
        {
            get {
                if (data == null)
                    return false;
                return data.PreAmp;
            }
        }

        internal override GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.TraceType Trace1Type
        {
            get {
                if (data == null)
                    return SAHardware.TraceType.Normal;
                return (SAHardware.TraceType)Enum.Parse(typeof(SAHardware.TraceType), data.TraceType);
            }
        }

        internal override GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.DetectionModeType DetectionMode
        {
            get {
                if (data == null)
                    return SAHardware.DetectionModeType.Average;
                return (SAHardware.DetectionModeType)Enum.Parse(typeof(SAHardware.DetectionModeType), data.DetectionMode);
            }
        }

        internal override void DoTrace()
        {
            // Only sets a flag; the trace is sent by DataReceived when fresh data arrives, not
            // from the cached data.
            SingleTraceRequested = true;
        }

        internal override bool RunContinuousState
        {
            get
            {
                return base.RunContinuousState;
            }
            set
            {
                base.RunContinuousState = value;
                // The timer is toggled without checking Connected; the tick's own Connected check
                // keeps it silent while disconnected.
                UpdateTimer.Enabled = value;
            }
        }

        public void DataReceived(SAData dataIn)
        {
            // The cache is replaced on every call, even with no single trace pending, so the timer
            // and the getters always see the newest values.
            data = dataIn;

            if (SingleTraceRequested)
            {
                // The flag is cleared before the event is raised, so each DoTrace yields at most
                // one event.
                SingleTraceRequested = false;
                if (TraceReady != null)
                    TraceReady(this, data);
            }
        }
    }
}
