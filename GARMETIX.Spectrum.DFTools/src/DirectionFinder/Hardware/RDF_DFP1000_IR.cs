/*
 * Drives a direction-finding unit over a serial line, turning its text replies into bearing events
 * and keeping a cached copy of its settings. Connect opens the port, attaches DataReceived, runs
 * the handshake that checks the model and sets default mode, bandwidth, gain and VATN, then starts
 * two timers and sends START. DataReceived sorts incoming lines into a bearing queue ("B" lines)
 * and a reply queue. The command helpers clear the reply queue, write, sleep a fixed time and then
 * read what arrived, so a reply is matched to its command by timing alone. The integration timer
 * averages queued bearing lines into one DFData and raises DFReady, and the tune timer uses
 * averaged T-meter readings to adjust FT; a separate receiver object supplies frequency and
 * demodulation mode.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using GARMETIX.Spectrum.Utilities;
using GARMETIX.Spectrum.DFTools;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.GeoLocationLib;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using MathNet;
using MathNet.Numerics.Statistics;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using log4net;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    public class RDF_DFP1000_IR : DFHardware
    {
        /// <summary>
        /// Its fields are static, so every instance of this class pushes into the same 667-sample
        /// window of bearings, and the mean and standard deviation are refreshed after each parsed
        /// bearing line.
        /// </summary>
        public struct Averaging
        {
            public static MovingStatistics Bearing = new MovingStatistics(667);
            public static double BearingSTD = 0;
            public static double BearingAVG = 0;
        };

        /// <summary>
        /// The VATN offset and the 17 per-gain values are combined by NormalizeMagnitude as
        /// amplitude decibels; att_gain is indexed by gain setting 0 to 16.
        /// </summary>
        private readonly double att_vatn = 12.27597;
        private readonly double[] att_gain = { 38.65776, 29.69077, 25.30152, 22.39949, 20.12853, 18.44328, 16.99101, 15.77106, 14.61722, 13.68320, 12.81434, 12.04012, 11.28630, 10.63240, 10.01812, 9.45600, 0.00000 };

        static readonly ILog Logger = LogManager.GetLogger("DFP-1000B-IR");

        public override event DFHardware.EventHandler DFReady;
        public override event DFHardware.ErrorHandler ErrorOccured;

        private RXHardware receiver = new RXHardware();
        private DFData myDFData = new DFData();
        private System.IO.Ports.SerialPort port = null;
        private bool disposing = false;

        private DFHardware.IntegrationTimeType integrationTime = DFHardware.IntegrationTimeType.MS200;

        /// <summary>
        /// DataReceived fills these on the serial port's event thread while timer and caller
        /// threads drain them, so the synchronized wrappers serialize each Enqueue, Dequeue and
        /// Clear.
        /// </summary>
        private Queue bStringQueue = Queue.Synchronized(new Queue());
        private Queue messageQueue = Queue.Synchronized(new Queue());

        /// <summary>
        /// The X, Y and S-meter lists are cleared at the start of each ParseStringType_B pass, but
        /// tMeter keeps growing across passes until AdjustTuneMeter averages and clears it.
        /// </summary>
        private List<int> lob = new List<int>();
        private List<int> xxxx = new List<int>();
        private List<int> yyyy = new List<int>();
        private List<int> sMeter = new List<int>();
        private List<int> tMeter = new List<int>();

        private List<double> xNorm = new List<double>();
        private List<double> yNorm = new List<double>();

        /// <summary>
        /// Both timers are set up in the constructor but only started by Connect; intTimer's period
        /// is the integration time.
        /// </summary>
        private System.Timers.Timer intTimer = new System.Timers.Timer();
        private System.Timers.Timer tuneTimer = new System.Timers.Timer();

        /// <summary>
        /// Values are milliseconds; SendCMDandConfirm looks up the wait by the command name with
        /// Enum.Parse, so any command sent through it needs a member here or Enum.Parse throws.
        /// </summary>
        private enum DELAY
        {
            GORMT = 10000,
            BAND = 300,
            DOFF = 300,
            GAIN = 300,
            MODE = 300,
            MUTE = 100,
            START = 200,
            STOP = 100,
            TONE = 100,
            BINT = 100,
            FT = 100,
            IFBW = 300,
            MODEL = 200,
            SQUIRT = 400,
            STATUS = 400,
            THLD = 100,
            VATN = 200,
            PASSTHRU_ON = 100,
            PASSTHRU_OFF = 100,
            RX_QUERY = 150,
            RF_SET = 150,
            OK_TO_ASTRING = 100
        }

        /// <summary>
        /// In these device enums each member's implicit value is the number sent in a command or
        /// read back from a status reply, so members must keep their order and no member may be
        /// inserted.
        /// </summary>
        private enum VATN
        {
            HI_GAIN,                                      // 0
            LO_GAIN                                       // 1
        }

        private enum IFBW
        {
            kHz6,                                           // 0
            kHz15,                                          // 1
            kHz30,                                          // 2
            kHz200                                          // 3
        }

        private enum TONE
        {
            low_axis,                                       // 0
            med_axis,		                                 // 1
            high_axis,		                                // 2
            super_high_axis,	                            // 3
        }

        private enum BINT
        {
            ms35,                                          // 0
            ms50,                                          // 1
            ms80,                                          // 2
            ms100,                                         // 3
            ms160,                                         // 4
            ms200,                                         // 5
            ms275,                                         // 6
            ms400		                                  // 7
        }

        private enum MODE
        {
            SSB_Med,                                       // 0
            SSB_Slow,                                      // 1
            CW_Ultra,                                      // 2
            CW_Very,                                       // 3
            CW_Fast,                                       // 4
            S2,                                            // 5
            S1,                                            // 6
            CW_Med,                                        // 7
            CW_Slow,                                       // 8
            AM_Med,                                        // 9
            AM_Slow,                                       // 10
            FM_Med,                                        // 11
            FM_Slow,                                       // 12
            S3,                                            // 13
            S4,                                            // 14
        }

        private enum MUTE
        {
            enableAudio,                                  // 0
            disableAudio                                  // 1
        }

        private enum DOFF
        {
            ON,                                            // 0
            OFF                                           // 1
        }

        private enum RXATT
        {
            OFF,                                         // 0
            ON                                           // 1
        }

        private enum THLD
        {
            disable,                                     // 0
            enable                                       // 1
        }

        /// <summary>
        /// Device settings cached from the last parsed STATUS reply and updated by the setters
        /// after they send a command; frequency is only refreshed by the Frequency getter.
        /// </summary>
        private double frequency;
        private bool attenuation;

        private int bint;
        private int doff;
        private int ifbw;
        private int band;
        private int gain;
        private int mode;
        private int mute;
        private int thld;
        private int tone;
        private int ft;
        private int vatn;

        /// <summary>
        /// Defaults to a 200 ms integration period to match integrationTime's initial MS200, and
        /// re-tunes FT every 5 seconds once connected.
        /// </summary>
        public RDF_DFP1000_IR()
        {
            this.SignalSquelch = 1;
            this.QualitySquelch = 0;
            this.AntennaOrientation = AntennaOrientationType.Normal;

            this.intTimer.Elapsed += IntTimer_Elapsed;
            this.intTimer.Interval = 200;

            this.tuneTimer.Elapsed += TuneTimer_Elapsed;
            this.tuneTimer.Interval = 5000;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this pass runs alongside
        /// DataReceived and the tune timer.
        /// </summary>
        private void IntTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ParseStringType_B();
        }

        private void TuneTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            AdjustTuneMeter();
        }

        /// <summary>
        /// Turns the average T-meter reading into a new FT value, clamps it to 50–150 and sends it
        /// only when the reading is outside a small band around the zero point; send failures or
        /// exceptions are only logged.
        /// </summary>
        private void AdjustTuneMeter()
        {
            try
            {
                if (tMeter.Count > 0)
                {
                    // The average is truncated to int, and the samples are cleared whether or not
                    // a new FT is sent, so each 5-second pass starts fresh.
                    int avgTune = (int)tMeter.Average();
                    tMeter.Clear();
                    // Example: ft = 100 and avgTune = 60 give (13.878 − 11.302) / 0.1 = 25.76,
                    // truncated to 25, so newFT = 75; the correction crosses zero near avgTune ≈
                    // 48.9.
                    var newFT = ft - (int)((0.2313 * avgTune - 11.302) / 0.1);   // point = ( 0.2313 , -11.302 )
                    if (newFT < 50)
                    {
                        newFT = 50;
                    }
                    else if (newFT > 150)
                    {
                        newFT = 150;
                    }

                    if (newFT != ft)
                    {
                        // Averages of 48, 49 and 50 are left alone even when the formula differs
                        // (avgTune = 50 gives newFT = ft − 2), which keeps FT from hunting around
                        // the zero point.
                        if (avgTune <= 47 || avgTune >= 51)
                        {
                            SendCMDandConfirm("FT", newFT, false);
                            SendCommand("START");
                            ft = newFT;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Couldn't set FT", ex);
            }
        }

        /// <summary>
        /// Unlike AdjustTuneMeter, the value is not clamped; it is sent zero-padded to four digits
        /// (75 becomes "FT=0075"), followed by START as the other setting paths do, and ft is
        /// updated regardless of the confirmation result.
        /// </summary>
        public void ChangeFT(int val)
        {
            SendCMDandConfirm("FT", val, false);
            SendCommand("START");
            ft = val;
        }

        /// <summary>
        /// Rescales a magnitude measured at one gain/VATN pair to what it would read at another,
        /// returning 0 when any gain is outside 0–16 or any VATN is not 0 or 1.
        /// </summary>
        private double NormalizeMagnitude(double magnitude, int gain_in, int vatn_in, int gain_out, int vatn_out)
        {
            if (gain_in < 0 || gain_in > 16 || vatn_in < 0 || vatn_in > 1
                || gain_out < 0 || gain_out > 16 || vatn_out < 0 || vatn_out > 1)
            {
                return 0;
            }

            // The VATN offset only applies when the two VATN settings differ: +12.27597 when going
            // from 1 to 0, −12.27597 when going from 0 to 1.
            bool vatn_flag = !(vatn_in == vatn_out);

            double vatn_offset = 0;
            if (vatn_flag)
            {
                vatn_offset = (vatn_in == 1) ? this.att_vatn : -this.att_vatn;
            }

            double gain_att = this.att_gain[gain_in] - this.att_gain[gain_out] + vatn_offset;

            // Dividing by 10^(−x/20) multiplies by 10^(x/20); example: gain 0 to gain 8 at the
            // same VATN gives x = 38.65776 − 14.61722 = 24.04054, about ×15.9.
            return magnitude / Math.Pow(10, (-gain_att) / 20);
        }

        /// <summary>
        /// The getter caches the receiver's frequency into the field that ParseStringType_B writes
        /// into each DFData, so bearings carry the frequency from the last time this getter ran
        /// while a receiver was connected, or 0 if that never happened.
        /// </summary>
        internal override double Frequency
        {
            get
            {
                if (receiver.Connected)
                {
                    frequency = receiver.Frequency;
                    return frequency;
                }
                else
                {
                    // The field is left unchanged on this path.
                    return 123.456789;
                }
            }
            set
            {
                // The setter does not touch the cached field; the next get refreshes it.
                receiver.Frequency = value;
            }
        }

        /// <summary>
        /// The getter always reports false and the setter has no effect on the device.
        /// </summary>
        internal override bool RxAttenuation
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The getter sends STATUS (blocking for roughly half a second), restarts bearing output
        /// and then maps the cached mode and IFBW, which may itself send correcting commands.
        /// </summary>
        internal override DFHardware.ReceiverModeType ReceiverMode
        {
            get
            {
                QueryStatus(true);
                return ParseModeAndIFBW();
            }
            set
            {
                // Each receiver mode is sent as a MODE plus IFBW pair and mirrored to the attached
                // receiver's demodulation mode; confirmation results are ignored.
                switch (value)
                {
                    case DFHardware.ReceiverModeType.AM:                      // see Repspec p.26 Sect3 4.1.2.3.4
                        {
                            SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                            receiver.DemodMode = RXHardware.DemodModeType.AM;
                            break;
                        }
                    case DFHardware.ReceiverModeType.CW:
                        {
                            SendCMDandConfirm("MODE", (int)MODE.CW_Med, false);
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                            receiver.DemodMode = RXHardware.DemodModeType.CW;
                            break;
                        }
                    case DFHardware.ReceiverModeType.FMN:
                        {
                            SendCMDandConfirm("MODE", (int)MODE.FM_Med, false);
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                            receiver.DemodMode = RXHardware.DemodModeType.FM;
                            break;
                        }
                    // FMN and FMW differ only in IFBW, 15 kHz versus 200 kHz, which is how
                    // ParseModeAndIFBW tells them apart when reading back.
                    case DFHardware.ReceiverModeType.FMW:
                        {
                            SendCMDandConfirm("MODE", (int)MODE.FM_Med, false);
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz200, false);
                            receiver.DemodMode = RXHardware.DemodModeType.FM;
                            break;
                        }
                    // Any unlisted mode falls back to the same settings as AM.
                    default:                                                          // see Repspec p.26 Sect3 4.1.2.3.4
                        {
                            SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                            receiver.DemodMode = RXHardware.DemodModeType.AM;
                            break;
                        }
                }

                // Refreshes the cached mode and IFBW from the device and sends START.
                QueryStatus(true);
            }
        }

        /// <summary>
        /// Only changes how often intTimer drains the bearing queue, and with it how many lines go
        /// into each average; nothing is sent to the device.
        /// </summary>
        internal override DFHardware.IntegrationTimeType IntegrationTime
        {
            get
            {
                return integrationTime;
            }
            set
            {
                switch (value)
                {
                    case DFHardware.IntegrationTimeType.MS200:
                        {
                            this.intTimer.Interval = 200;
                            break;
                        }
                    case DFHardware.IntegrationTimeType.MS400:
                        {
                            this.intTimer.Interval = 400;
                            break;
                        }
                    case DFHardware.IntegrationTimeType.MS600:
                        {
                            this.intTimer.Interval = 600;
                            break;
                        }
                    case DFHardware.IntegrationTimeType.MS800:
                        {
                            this.intTimer.Interval = 800;
                            break;
                        }
                    case DFHardware.IntegrationTimeType.MS1000:
                        {
                            this.intTimer.Interval = 1000;
                            break;
                        }
                    // Unrecognized values are stored as MS200 so the getter matches the 200 ms
                    // period actually in use.
                    default:
                        {
                            this.intTimer.Interval = 200;
                            value = IntegrationTimeType.MS200;
                            break;
                        }
                }

                integrationTime = value;
            }
        }

        /// <summary>
        /// The getter issues STATUS and restarts bearing output before returning the cached gain.
        /// </summary>
        internal override int GainValue
        {
            get
            {
                QueryStatus(true);
                return gain;
            }
            set
            {
                // Clamped to 0–16, the index range of att_gain: 20 becomes 16 and −3 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 16)
                {
                    value = 16;
                }

                // GAIN expects an "OK" reply followed by an "A" line; the cached gain is updated
                // even if that confirmation fails.
                SendCMDandConfirm("GAIN", value, true);
                gain = value;
            }
        }

        /// <summary>
        /// Only 0 and 1 are sent; any other value is ignored without a command or error.
        /// </summary>
        internal override int VATNValue
        {
            get
            {
                QueryStatus(true);
                return vatn;
            }
            set
            {
                if (value == 0 || value == 1)
                {
                    SendCMDandConfirm("VATN", value, true);
                    vatn = value;
                }
            }
        }

        /// <summary>
        /// Sends STOP, drains whatever bearing lines arrived (which can still raise DFReady), and
        /// repeats once if more came in; returns whether the bearing queue ended up empty.
        /// </summary>
        private bool StopCollectingBearings()
        {
            if (port != null)
            {
                this.SendCommand("STOP");
                Thread.Sleep(100);
                ParseStringType_B();
                Thread.Sleep(100);

                if (bStringQueue.Count > 0)
                {
                    this.SendCommand("STOP");
                    Thread.Sleep(100);
                    ParseStringType_B();
                }
            }

            // With no port, nothing is sent and the result only reflects whatever is already
            // queued.
            return (bStringQueue.Count == 0);
        }

        /// <summary>
        /// Clearing first means the only reply read is one that arrived after STATUS was sent; the
        /// wait includes SendCommand's 130 ms plus 400 ms.
        /// </summary>
        private bool QueryStatus(bool startBstrings)
        {
            messageQueue.Clear();
            this.SendCommand("STATUS");
            Thread.Sleep(400);

            bool sDone = false;

            // Only the first queued reply is parsed; if none arrived, or it does not start with
            // "S", the result is false and the cached settings stay as they were.
            if (messageQueue.Count > 0)
            {
                string s = messageQueue.Dequeue() as string;
                sDone = ParseStringType_S(s);
            }

            // The handshake passes false here because Connect sends START itself once setup is
            // complete.
            if (startBstrings)
            {
                this.SendCommand("START");
            }

            return sDone;
        }

        /// <summary>
        /// Sends "CMD=value" and reports success only when the first reply starts with "OK" and,
        /// for commands flagged as having an A string, the next reply starts with "A".
        /// </summary>
        private bool SendCMDandConfirm(string cmd, int value, bool hasAString)
        {
            messageQueue.Clear();
            // Values are zero-padded to two digits, four for FT: GAIN 8 becomes "GAIN=08", FT 75
            // becomes "FT=0075"; longer values are sent unpadded.
            int FTstringDelay = 2;
            if (cmd == "FT")
            {
                FTstringDelay = 4;
            }

            SendCommand(string.Format("{0}={1}", cmd, value.ToString().PadLeft(FTstringDelay, '0')));

            // The wait comes from the DELAY member of the same name, on top of SendCommand's own
            // 130 ms.
            Thread.Sleep((int)Enum.Parse(typeof(DELAY), cmd));

            bool Done = false;
            if (messageQueue.Count > 0)
            {
                Done = (messageQueue.Dequeue() as string).StartsWith("OK");
            }

            // The "A" line gets another 100 ms to arrive; if nothing is queued by then, the
            // command counts as failed.
            if (Done & hasAString)
            {
                Thread.Sleep((int)DELAY.OK_TO_ASTRING);
                if (messageQueue.Count > 0)
                {
                    Done = (messageQueue.Dequeue() as string).StartsWith("A");
                }
                else { Done = false; }
            }

            return Done;
        }

        /// <summary>
        /// Maps the cached mode and IFBW from the last STATUS to a receiver mode, and sends
        /// MODE/IFBW corrections plus START when the bandwidth does not match the mode.
        /// </summary>
        private ReceiverModeType ParseModeAndIFBW()
        {
            switch ((MODE)mode)
            {
                case MODE.AM_Med:
                case MODE.AM_Slow:
                    {
                        if ((int)IFBW.kHz15 != ifbw)
                        {
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                            SendCommand("START");
                        }
                        return ReceiverModeType.AM;
                    }
                case MODE.CW_Fast:
                case MODE.CW_Med:
                case MODE.CW_Slow:
                case MODE.CW_Ultra:
                case MODE.CW_Very:
                    {
                        if ((int)IFBW.kHz6 != ifbw)
                        {
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                            SendCommand("START");
                        }
                        return ReceiverModeType.CW;
                    }
                // FM is reported as wide at 200 kHz and narrow at 15 kHz; any other bandwidth is
                // forced to 15 kHz and reported as FMN.
                case MODE.FM_Med:
                case MODE.FM_Slow:
                    {
                        if ((int)IFBW.kHz200 == ifbw)
                        {
                            return ReceiverModeType.FMW;
                        }
                        else if ((int)IFBW.kHz15 == ifbw)
                        {
                            return ReceiverModeType.FMN;
                        }
                        else
                        {
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz15, false);
                            SendCommand("START");
                            return ReceiverModeType.FMN;
                        }
                    }
                // SSB, the S modes and out-of-range codes are forced to AM_Med, and IFBW is set to
                // 6 kHz if not already.
                default:
                    {
                        SendCMDandConfirm("MODE", (int)MODE.AM_Med, false);
                        if ((int)IFBW.kHz6 != ifbw)
                        {
                            SendCMDandConfirm("IFBW", (int)IFBW.kHz6, false);
                        }
                        SendCommand("START");
                        return ReceiverModeType.AM;
                    }
            }
        }

        /// <summary>
        /// Converts centred X/Y components to a bearing in [0, 360) degrees, measured from the +Y
        /// axis toward +X; Inverted orientation mirrors X.
        /// </summary>
        private double CalculateAzimuth(double x, double y)
        {
            // Avoids division by zero; x = 0, y = 0 then yields 0°.
            if (y == 0.0)
            {
                y = 0.0001;
            }

            double Azimuth;
            if (this.AntennaOrientation == AntennaOrientationType.Normal)
            {
                // Atan only covers −90° to +90°, and 57.29578 converts radians to degrees.
                Azimuth = Math.Atan(x / (double)y) * 57.29578;
            }
            else
            {
                Azimuth = Math.Atan((-x) / (double)y) * 57.29578;
            }

            // Moves results for negative Y into the lower half-plane: x = 100, y = −100 gives
            // atan(−1) = −45°, plus 180 = 135°.
            if (y < 0)
            {
                Azimuth += 180;
            }

            // Wraps into [0, 360): x = −100, y = 100 gives −45°, which becomes 315°.
            if (Azimuth >= 360)
            {
                Azimuth -= 360;
            }
            else if (Azimuth < 0)
            {
                Azimuth += 360;
            }

            return Azimuth;
        }

        /// <summary>
        /// Drains every queued bearing line, feeds each valid one into the shared moving
        /// statistics, then averages the batch into one DFData and raises DFReady.
        /// </summary>
        private void ParseStringType_B()
        {
            xxxx.Clear();
            yyyy.Clear();
            xNorm.Clear();
            yNorm.Clear();
            sMeter.Clear();
            while (bStringQueue.Count > 0)
            {
                string bString = bStringQueue.Dequeue() as string;
                // A valid bearing line is exactly 16 characters: X in 1–4, Y in 5–8, a meter tag
                // at 9 and a two-digit meter value at 10–11; characters 12–15 are not read.
                if (bString == null || bString.Length != 16)
                {
                    continue;
                }

                int x = 0;
                int y = 0;
                int meter = 0;

                // Any field that fails to parse skips the whole line; the exceptions only serve to
                // jump to the catch.
                try
                {
                    if (!int.TryParse(bString.Substring(1, 4), out x))
                    {
                        throw new Exception("B String XXXX Parse: ");
                    }
                    if (!int.TryParse(bString.Substring(5, 4), out y))
                    {
                        throw new Exception("B String YYYY Parse: ");
                    }
                    if (!int.TryParse(bString.Substring(10, 2), out meter))    // Repspec 1.2 B string has only two chars for mV.
                    {
                        throw new Exception("B String mVoltage Parse: ");
                    }
                }
                catch
                {
                    continue;
                }

                xxxx.Add(x);
                yyyy.Add(y);

                // An "S" tag marks a signal-meter reading used for SignalLevel; any other tag is
                // treated as a T-meter reading for AdjustTuneMeter.
                if (bString.Substring(9, 1).StartsWith("S")) //S meter value.
                {
                    sMeter.Add(meter);
                }
                else  //T-meter value
                {
                    tMeter.Add(meter);
                }

                // 2048 is subtracted to centre each component: "B21481948S42…" gives x = 100, y =
                // −100 and a 135° bearing.
                double brng = CalculateAzimuth(x - 2048, y - 2048);

                xNorm.Add(Math.Cos(brng / 57.29578));
                yNorm.Add(Math.Sin(brng / 57.29578));

                // Every valid line is pushed individually, so the shared window tracks single
                // bearings, not per-interval averages.
                Averaging.Bearing.Push(brng);
                Averaging.BearingSTD = Averaging.Bearing.StandardDeviation;
                Averaging.BearingAVG = Averaging.Bearing.Mean;
            }

            // A batch with no S-meter reading, including one made only of T-meter lines, produces
            // no event.
            if (this.Connected)
            {
                if (xxxx.Count == 0 || yyyy.Count == 0 || sMeter.Count == 0)
                {
                    return;
                }

                // X and Y are averaged before the angle is taken, so 350° and 10° average to about
                // 0° rather than 180°; the averages are truncated to int.
                int x = (int)xxxx.Average();
                int y = (int)yyyy.Average();
                int meter = (int)sMeter.Average();

                double bpre = x - 2048;
                double bpim = y - 2048;
                double b = CalculateAzimuth(bpre, bpim);

                double magnitude = Math.Pow((Math.Pow(bpre, 2) + Math.Pow(bpim, 2)), 0.5);
                // The reference point of gain 8 and VATN 1 matches the defaults set in
                // HardwareHandshake, so quality is comparable across gain settings.
                double normalized_magnitude = this.NormalizeMagnitude(magnitude, this.gain, this.vatn, 8, 1);
                // Scales 0–700 onto 0–100 with clamping: a magnitude of 141.4 at gain 8, VATN 1
                // gives 20.
                int quality = (int)Math.Round(Scale(normalized_magnitude, 0, 700, 0, 100));

                double ssi = Math.Round(Scale(magnitude, 0, 2000, 0, 100));


                // The same DFData instance is reused each pass, so DFReady handlers get an object
                // that the next interval overwrites.
                myDFData.UpdateTime();
                myDFData.CenterFreq = frequency;
                // This can send MODE/IFBW corrections with their sleeps from inside the timer
                // callback.
                myDFData.ReceiverMode = ParseModeAndIFBW().ToString();
                myDFData.SignalSquelch = 0;
                myDFData.IntegrationTime = integrationTime.ToString();
                myDFData.AntennaOrientation = AntennaOrientation.ToString();
                myDFData.RelativeBearing = b;
                myDFData.Quality = BearingQualityResolver.BuildComplexQuality(quality, quality);

                myDFData.SignalLevel = meter;

                // Raised on the timer's thread-pool thread.
                if (DFReady != null)
                {
                   DFReady(this, myDFData);
                }

            }
        }

        /// <summary>
        /// Reads settings from a STATUS reply at fixed offsets: two-digit fields every 8 characters
        /// from 7 to 71, a four-digit FT at 93 and VATN at 103.
        /// </summary>
        private bool ParseStringType_S(string msg)
        {
            if (!msg.StartsWith("S"))
            {
                return false;
            }

            // On a failed parse, TryParse sets the out field to 0, so the cached setting becomes 0
            // rather than keeping its old value; failures are only logged.
            if (!int.TryParse(msg.Substring(7, 2), out mode))
            {
                Logger.Info("S_Parse MODE Fail, MSG=" + msg.Substring(7, 2));
            }

            if (!int.TryParse(msg.Substring(15, 2), out ifbw))
            {
                Logger.Info("S_Parse IFBW Fail, MSG=" + msg.Substring(15, 2));
            }

            if (!int.TryParse(msg.Substring(23, 2), out band))
            {
                Logger.Info("S_Parse BAND Fail, MSG=" + msg.Substring(23, 2));
            }

            if (!int.TryParse(msg.Substring(31, 2), out gain))
            {
                Logger.Info("S_Parse GAIN Fail, MSG=" + msg.Substring(31, 2));
            }

            if (!int.TryParse(msg.Substring(39, 2), out thld))
            {
                Logger.Info("S_Parse THLD Fail, MSG=" + msg.Substring(39, 2));
            }

            if (!int.TryParse(msg.Substring(47, 2), out mute))
            {
                Logger.Info("S_Parse MUTE Fail, MSG=" + msg.Substring(47, 2));
            }

            if (!int.TryParse(msg.Substring(55, 2), out doff))
            {
                Logger.Info("S_Parse DOFF Fail, MSG=" + msg.Substring(55, 2));
            }

            if (!int.TryParse(msg.Substring(63, 2), out tone))
            {
                Logger.Info("S_Parse TONE Fail, MSG=" + msg.Substring(63, 2));
            }

            if (!int.TryParse(msg.Substring(71, 2), out bint))
            {
                Logger.Info("S_Parse BINT Fail, MSG=" + msg.Substring(71, 2));
            }

            // A reply shorter than 105 characters makes Substring throw, and the exception goes up
            // to the caller.
            if (!int.TryParse(msg.Substring(93, 4), out ft))
            {
                Logger.Info("S_Parse FT Fail, MSG=" + msg.Substring(93, 2));
            }

            if (!int.TryParse(msg.Substring(103, 2), out vatn))
            {
                Logger.Info("S_Parse VATN Fail, MSG=" + msg.Substring(103, 2));
            }

            // Any reply starting with "S" counts as parsed, even if some fields failed.
            return true;
        }//ParseStringType_S

        /// <summary>
        /// Maps value linearly from [min, max] onto [minScale, maxScale] and clamps: Scale(350, 0,
        /// 700, 0, 100) = 50, and 900 clamps to 100.
        /// </summary>
        private double Scale(double value, double min, double max, int minScale, int maxScale)
        {
            double val = (double)minScale + ((value - min) / (max - min)) * (double)(maxScale - minScale);

            if (val < minScale)
            {
                val = minScale;
            }
            else if (val > maxScale)
            {
                val = maxScale;
            }

            return val;
        }

        /// <summary>
        /// Returns true immediately when already connected; otherwise any failure raises
        /// ErrorOccured and closes the port.
        /// </summary>
        internal override bool Connect()
        {
            if (!this.Connected)
            {
                bool portOpened = OpenPort();
                if (portOpened)
                {
                    // CloseSerialPortCleanly sets disposing when an older port is replaced, so it
                    // must be reset here or DataReceived would ignore all input.
                    disposing = false;
                    port.DataReceived += this.DataReceived;
                    // The handshake reads replies through DataReceived, so the handler has to be
                    // attached before it runs.
                    if (this.HardwareHandshake() == false)
                    {
                        FaultEventArgs fe = new FaultEventArgs(FaultConditions.Minor, "Unable RS-232 DF: HardwareHandshake Failed...");
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, fe);
                        }
                        this.ClosePort();

                        return false;
                    }

                    intTimer.Start();
                    tuneTimer.Start();

                    // Starts bearing output, which the handshake left stopped.
                    this.SendCommand("START");
                    portOpened = true;
                    this.Connected = true;
                }
                else
                {
                    FaultEventArgs fe = new FaultEventArgs(FaultConditions.Minor, "Unable RS-232 DF: OpenPort Failed...");
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, fe);
                    }
                }
                if (!portOpened)
                {
                    this.ClosePort();
                }
                return portOpened;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Replaces the current receiver with an implementation for the driver type; both AOR types
        /// use the AOR5001D class with Type set, and unknown types fall back to a plain RXHardware.
        /// </summary>
        internal override bool ReceiverConnect(RXHardware.HardwareType Driver, string Address)
        {
            switch (Driver)
            {
                case RXHardware.HardwareType.None:
                    receiver = new RXHardware();
                    break;
                case RXHardware.HardwareType.AOR5001D:
                    AOR5001D ar5k = new AOR5001D()
                    {
                        Type = RXHardware.HardwareType.AOR5001D
                    };
                    receiver = ar5k;
                    break;
                case RXHardware.HardwareType.AOR2300:
                    AOR5001D ar23 = new AOR5001D()
                    {
                        Type = RXHardware.HardwareType.AOR2300
                    };
                    receiver = ar23;
                    break;
                default:
                    Driver = RXHardware.HardwareType.None;
                    receiver = new RXHardware();
                    break;
            }

            try
            {
                receiver.Address = Address;

                if (receiver.Connect())
                {
                    // Continuous running is enabled only after a successful connect; any exception
                    // from setting the address or connecting returns false.
                    receiver.RunContinuousState = true;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        internal override void Close()
        {
            // Set first so DataReceived ignores input that arrives during shutdown.
            disposing = true;

            if (receiver.Connected)
            {
                receiver.Close();
            }

            if (port != null && port.IsOpen)
            {
                // Stops the integration timer before sending STOP so no averaging pass runs while
                // the port is being torn down.
                intTimer.Stop();
                this.SendCommand("STOP");
                Thread.Sleep(100);

                port.DataReceived -= this.DataReceived;
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
            // ClosePort runs even when the port was not open, and returns after its own 1-second
            // wait.
            ClosePort();

            this.Connected = false;
        }

        /// <summary>
        /// Checks the model up to twice, then sets AM_Med, 15 kHz IFBW, gain 8 and VATN 1 and reads
        /// STATUS back; any failure or exception returns false.
        /// </summary>
        private bool HardwareHandshake()
        {
            try
            {
                bool modelObtained = false;
                for (int e = 0; e < 2; e++)                            // try twice to get the model value if needed.
                {
                    this.SendCommand("STOP");
                    Thread.Sleep(100);                                 // but need to send stop first and let flush.

                    this.SendCommand("MODEL");
                    Thread.Sleep((int)DELAY.MODEL);
                    // Scans every reply queued so far, stopping at the first that starts with one
                    // of the two accepted model names.
                    while (messageQueue.Count > 0)
                    {
                        string ms = messageQueue.Dequeue() as string;
                        modelObtained = ms.StartsWith("DFP-1000B") || ms.StartsWith("DFP-1010B");
                        if (modelObtained)
                        {
                            break;
                        }
                    }
                    if (modelObtained)
                    {
                        break;
                    }

                    // Sent after each failed model check, each followed by a 10-second wait, so
                    // two failed attempts block for over 20 seconds.
                    this.SendCommand("GORMT");
                    Thread.Sleep((int)DELAY.GORMT);
                }
                if (!modelObtained)  
                {
                    return false;
                }

                messageQueue.Clear();
                // MODE, IFBW and GAIN must each be answered by "OK" and then an "A" line, while
                // VATN only needs "OK".
                if (!SendCMDandConfirm("MODE", (int)MODE.AM_Med, true))
                {
                    return false;
                }

                if (!SendCMDandConfirm("IFBW", (int)IFBW.kHz15, true))
                {
                    return false;
                }

                if (!SendCMDandConfirm("GAIN", 8, true))
                {
                    return false;
                }

                if (!SendCMDandConfirm("VATN", (int)VATN.LO_GAIN, false))
                {
                    return false;
                }

                // verify the settings
                if (!QueryStatus(false))
                {
                    // Reached when the STATUS reply is missing or not an "S" line; the parsed
                    // values are cached but not compared with what was just set.
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Also covers a short STATUS reply making ParseStringType_S throw.
                FaultEventArgs fe = new FaultEventArgs(FaultConditions.Minor, "DataReceived: RS-232 DF HS Error: " + ex.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, fe);
                }
                return false;
            }
            return true;
        }//HardwareHandshake

        /// <summary>
        /// Opens the com port for dealing with the DF.
        /// </summary>
        /// <returns>bool portOpened</returns>
        public bool OpenPort()
        {
            // An open port is closed on a background thread with a 500 ms grace period before a
            // new one is created on Address.
            try
            {
                if (port != null && port.IsOpen == true)
                {
                    new Thread(CloseSerialPortCleanly).Start();
                    Thread.Sleep(500);  //give a moment for it to close...
                }

                // 19200 baud, 8N1 with no flow control and DTR/RTS asserted; NewLine makes
                // WriteLine append CRLF and ReadLine split on it, and the 6-second timeouts bound
                // each read or write.
                port = new System.IO.Ports.SerialPort(Address, 19200,
                                                         System.IO.Ports.Parity.None,
                                                         8,
                                                         System.IO.Ports.StopBits.One)
                {
                    Handshake = System.IO.Ports.Handshake.None,
                    DtrEnable = true,
                    RtsEnable = true,
                    NewLine = "\r\n",
                    ReadTimeout = 6000,
                    WriteTimeout = 6000
                };
                port.Open();
                // Discards bytes left over from before opening so they are not parsed as replies.
                this.port.DiscardInBuffer();
                this.port.DiscardOutBuffer();
                return true;
            }
            catch (Exception ex)
            {
                // Fire Error Event
                FaultEventArgs fe = new FaultEventArgs(FaultConditions.Major, "RS-232 DF OpenPort Error: " + ex.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, fe);
                }
                return false;
            }//OpenPort catch
        }//OpenPort

        /// <summary>
        /// Closes the com port.
        /// </summary>
        /// <returns>bool portClosed</returns>
        public bool ClosePort()
        {
            // Returns true once the background close has had 1 second, whether or not it finished;
            // exceptions raise a Critical fault.
            try
            {
                if (port != null
                    && port.IsOpen == true)
                {
                    new Thread(CloseSerialPortCleanly).Start();
                    Thread.Sleep(1000);  //give a moment for it to close...
                }

                return true;
            }
            catch (Exception ex)
            {
                // Fire Error Event
                FaultEventArgs fe = new FaultEventArgs(FaultConditions.Critical, "RS-232 DF ClosePort Error: " + ex.Message);
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, fe);
                }
                return false;
            }
        }//ClosePort

        /// <summary>
        /// Close port and dispose of object.
        /// </summary>
        private void CloseSerialPortCleanly()
        {
            try
            {
                // Also stops DataReceived from processing input; Connect sets it back to false.
                disposing = true;
                if (port != null && port.IsOpen == true)  //user had it open...
                {
                    port.DataReceived -= this.DataReceived;
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    port.Close();
                    port.Dispose();
                    port = null;
                }
            }
            catch
            {
                //Exception may be normal because ClosePort can be called twice.
            }
        }//CloseSerialPortCleanly

        /// <summary>
        /// Sends a preformed message to the DF via serial port.
        /// and returns true or false, successful or not.
        /// </summary>
        /// <param name="message">command to send to the attached open port</param>
        /// <returns>bool success</returns>
        private bool SendCommand(string message)
        {
            //Catch null case for Port and avoid exception.
            if (this.port == null)
            {
                return false;
            }

            bool ret;
            if (this.port.IsOpen)
            {
                try
                {
                    // WriteLine appends CRLF, and the 130 ms sleep afterwards means every command
                    // blocks its caller for at least that long.
                    port.WriteLine(message);
                    Thread.Sleep(130);
                    ret = true;
                }
                catch
                {
                    // A write timeout or other write exception yields false; most callers ignore
                    // the result.
                    ret = false;
                }//try
            }
            else
            {
                return false;
            }//if
            return ret;
        }//SendCommand

        /// <summary>
        /// Reads the received lines and queues bearing strings and command replies.
        /// </summary>
        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the serial port's event thread and reads complete lines while bytes are
            // pending; ReadLine can block up to 6 seconds waiting for CRLF, and that timeout is
            // reported as a Minor fault.
            if (port != null && port.IsOpen && !disposing)
            {
                try
                {
                    while (port.BytesToRead != 0)
                    {
                        string msg = port.ReadLine();
                        // "B" lines go to the bearing queue; lines starting with "A", "O" (as in
                        // "OK"), "S", "V" or "DFP" go to the reply queue, and any other line is
                        // dropped.
                        if (msg.StartsWith("B"))
                        {
                            bStringQueue.Enqueue(msg);
                        }
                        else if (msg.StartsWith("A") || msg.StartsWith("O") || msg.StartsWith("S")
                            || msg.StartsWith("V") || (msg.Length > 3 && msg.StartsWith("DFP")))
                        {
                            messageQueue.Enqueue(msg);
                        }
                    }
                }       //try
                catch (Exception ex)
                {
                    FaultEventArgs fe = new FaultEventArgs(FaultConditions.Minor, "RS-232 DF DR Error: " + ex.Message);
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, fe);
                    }
                    Logger.Error("Data RX", ex);
                }
            }
        }//DataReceived  event handler


    }
}
