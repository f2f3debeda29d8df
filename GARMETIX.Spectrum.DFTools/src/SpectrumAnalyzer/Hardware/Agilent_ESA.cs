/*
 * Drives an analyzer over a VISA message session. Connect opens the session at Address, sets the
 * trace transfer mode and byte order, reads the current settings back into the cached fields, and
 * starts a 250 ms Windows Forms timer. Each tick polls the status byte; when bit 7 is set it
 * clears status, fetches trace 1 under the VISA_SA lock, converts it to dBV if those units are
 * selected, and raises TraceReady. Close stops the timer and disposes the session, and because it
 * sets Disposing, later Connect calls return false.
 */
using System;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using static GARMETIX.Spectrum.Utilities.Conversions;
using NationalInstruments.VisaNS;
using Timer=System.Windows.Forms.Timer;
using ConversionPowerUnits=GARMETIX.Spectrum.Utilities.Conversions.PowerUnits;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public class Agilent_ESA : VISA_SA
    {
        /// <summary>
        /// Created in Connect; as a Windows Forms timer it ticks on the message-loop thread, so
        /// TraceTicker's instrument I/O runs there.
        /// </summary>
        private Timer traceTimer;

        public Agilent_ESA()
        {
        }

        internal override int ReferenceLevel
        {
            get
            {
                double returnValue;
                // The reply is parsed with invariant culture and rounded to an int before any dBV
                // conversion; an unparsable reply gives 0.
                if (double.TryParse(SendMessage(":DISPlay:WINDow:TRACe:Y:RLEVel?\n"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out returnValue))
                {
                    if (_powerUnits == PowerUnitType.dBV)
                        _refLevel = (int) ConvertPower.FromdBmTo(ConversionPowerUnits.dBV, Convert.ToInt32(returnValue));
                    else
                        _refLevel = Convert.ToInt32(returnValue);
                }
                else
                    _refLevel = 0;
                VerticalPosition = _refLevel; //this is here to force 0dBm units dBV calculation and force display update
                return _refLevel;
            }
            set { base.ReferenceLevel = value; }
        }

        internal override void Close()
        {
            try
            {
                traceTimer.Enabled = false;
                Disposing = true;
                _mbSession.Dispose();
                Thread.Sleep(500);
                Connected = false;
            }
            catch
            {
            }
        }

        internal override bool Connect()
        {
            // Once Close has set Disposing, this returns false without touching the instrument.
            if (!Disposing)
            {
                try
                {
                    _mbSession = (MessageBasedSession) ResourceManager.GetLocalManager().Open(Address);
                    SetTraceTransferMode();
                    SendMessage(":FORMat:BORDer SWAP\n");
                    _centerFreq = CenterFrequency;
                    _spanFreq = SpanFrequency;
                    _rBW = RBW;
                    // Units are set to dBm before ReferenceLevel is read, so its getter stores the
                    // raw value without dBV conversion.
                    PowerUnits = PowerUnitType.dBm;
                    _refLevel = ReferenceLevel;
                    _attenuation = Attenuation;
                    _preAmp = PreAmpState;
                    Trace1Type = TraceType.Normal;
                    _detectionMode = DetectionMode;
                    traceTimer = new Timer {Interval = 250};
                    traceTimer.Tick += TraceTicker;
                    traceTimer.Enabled = true;
                    Connected = true;
                }
                catch (Exception e)
                {
                    Connected = false;
                    // Any failure while opening or configuring is reported as a critical
                    // connection error, and Connect returns false.
                    RaiseErrorOccured(new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, e.Message));
                }
                return Connected;
            }
            return false;
        }

        internal override void DoAutoLevel()
        {
            var tempRefLevel = 0;
            SendMessage(":CALCulate:MARKer:PEAK:SEARch:MODE MAXimum\n:CALCulate:MARKer1:MAXimum");
            tempRefLevel = Convert.ToInt32(double.Parse(SendMessage(":CALCulate:MARKer1:Y?\n"), System.Globalization.CultureInfo.InvariantCulture));
            // The reference level goes 10 dB above the peak, but never below -50: a peak of -37.4
            // reads as -37 and gives -27, while -62 gives -50.
            if (tempRefLevel < -50)
                ReferenceLevel = -50;
            else
                ReferenceLevel = tempRefLevel + 10;
            // Reading ReferenceLevel here queries the instrument again.
            VerticalPosition = ReferenceLevel;
        }

        private bool IsNewTraceReady()
        {
            var status = byte.Parse(SendMessage("*STB?\n"));
            if ((status & 0x80) != 0) //Event Status Register is zero if not recieved desired command
            {
                // Clearing status keeps bit 7 clear until the instrument sets it again.
                SendMessage("*CLS\n");
                return true;
            }
            return false;
        }

        private void TraceTicker(object sender, EventArgs e)
        {
            try
            {
                if (IsNewTraceReady())
                {
                    SAData data;
                    lock (VISA_SA._locker)
                    {
                        data = QueryTrace("TRACe:DATA? TRACe1\n");
                    }
                    if (data != null)
                    {
                        if (_powerUnits == PowerUnitType.dBV)
                            data.Trace = ConvertPower.FromdBmArrayTo(ConversionPowerUnits.dBV, data.Trace);
                        RaiseTraceReady(data);
                    }
                }
            }
            catch (Exception ex)
            {
                // The timer keeps running after an error, so a failing instrument reports once per
                // tick.
                RaiseErrorOccured(new ErrorEventArgs(ErrorLevel.critical, ErrorType.sweep,
                                                     "Instrument I/O Error: " + ex.Message));
            }
        }
    }
}
