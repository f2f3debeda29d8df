/*
 * A static hub that pairs a serial link to the receiver with sound-card capture. Whatever the
 * sound card produces is passed to the registered drivers and to the public events. Connect stores
 * its arguments, opens the serial side first and then the sound card, and closes the serial side
 * again if the sound card fails. Close undoes both and tells the drivers. Bearing and trace
 * results are copied into two shared data objects that are reused for every measurement. All state
 * is static, so there is one connection per process, and the property getters need a sound card
 * that Connect has created.
 */
using System;
using System.Threading;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.Media.Streamcoders;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public static class Mk4Controller
    {
        /// <summary>
        /// These are the defaults for the driver overloads of Connect. Each call of the main
        /// Connect overwrites them, so SendReset can reconnect with the same values.
        /// </summary>
        private static int SettingSamples = 240;
        private static double SettingYFreq = 133.333334;
        /// <summary>
        /// 16000 / 80 = 200 Hz.
        /// </summary>
        private static double SettingXFreq = (double)16000 / 80;
        private static DFHardware.AntennaOrientationType SettingOrientation = DFHardware.AntennaOrientationType.Normal;

        // Serial Interface
        private static Serial InterfaceSerial;

        // Audio Input Interface
        private static SoundCard InterfaceSoundCard;

        // Defaults to receive the direction finding and/or spectrum analyzer data
        private static DFData dataDF = new DFData();
        /// <summary>
        /// One instance is reused for every measurement, so a subscriber that keeps a reference
        /// sees its fields overwritten by the next result.
        /// </summary>
        private static SAData dataSA = new SAData();

        /// <summary>
        /// The driver is set by the Connect overloads and is not cleared by Close, so a later
        /// Connect still notifies a driver registered earlier.
        /// </summary>
        private static DirectionFinder.Hardware.Mk4GARMETIX driverDF = null;
        private static SpectrumAnalyzer.Hardware.Mk4GARMETIX driverSA = null;

        private static String SettingSerialPort;
        private static int SettingFilterHalfOrder;
        #region Event Model Test
        public delegate void BearingReadyHandler(BearingMeasurement sample, DFData data);
        public static event BearingReadyHandler BearingReady;

        public delegate void TraceReadyHandler(SpectrumMeasurement sample, SAData data);
        public static event TraceReadyHandler TraceReady;

        public static event Serial.SerialMessageHandler SerialLogReady;
        #endregion Event Model Test

        public static void Debug_RequestExcelDump()
        {
            // Needs a sound card object; InterfaceSoundCard is null before Connect and after
            // Close.
            if (InterfaceSoundCard.Connected)
            {
                InterfaceSoundCard.Debug_RequestExcelDump();
            }
        }

        #region Properties
        public static SoundCard.AudioFilterType AudioFilter
        {
            get { return InterfaceSoundCard.AudioFilter; }
            private set { InterfaceSoundCard.AudioFilter = value; }
        }
        public static double Frequency
        {
            get { return InterfaceSoundCard.Frequency; }
            private set
            {
                // Values outside 50–900, or requests made while either interface is missing, are
                // dropped silently. For example, 1000 leaves both frequencies unchanged.
                if (value >= 50 && value <= 900 && InterfaceSerial != null && InterfaceSoundCard != null)
                {
                    // The serial side and the sound card are set together so their frequencies
                    // always match.
                    InterfaceSerial.Frequency = value;
                    InterfaceSoundCard.Frequency = value;
                }
            }
        }
        public static DFHardware.IntegrationTimeType IntegrationTime
        {
            get { return InterfaceSoundCard.IntegrationTime; }
            private set { InterfaceSoundCard.IntegrationTime = value; }
        }
        public static double Span
        {
            get { return InterfaceSoundCard.Span; }
            private set { InterfaceSoundCard.Span = value; }
        }
        #endregion Properties
        public static void Audio_FilterTypeChanged(SoundCard.AudioFilterType filter)
        {
            AudioFilter = filter;
        }

        public static void Close()
        {
            // Drivers hear about the disconnect before the interfaces close. Nulling the fields
            // afterward makes the internal handlers ignore anything that still arrives.
            UpdateSubscribers(false);

            // Close the audio connection
            if (InterfaceSoundCard != null)
            {
                InterfaceSoundCard.Close();
                InterfaceSoundCard = null;
            }

            // Close the serial connection
            if (InterfaceSerial != null)
            {
                InterfaceSerial.Close();
                InterfaceSerial = null;
            }
        }

        public static bool Connect(string serialPort, DirectionFinder.Hardware.Mk4GARMETIX driver)
        {
            driverDF = driver;
            // Both driver overloads reuse the stored settings with a fixed half order of 2048.
            return Connect(serialPort, SettingSamples, SettingYFreq, SettingXFreq, 2048);
        }

        public static bool Connect(string serialPort, SpectrumAnalyzer.Hardware.Mk4GARMETIX driver)
        {
            driverSA = driver;
            return Connect(serialPort, SettingSamples, SettingYFreq, SettingXFreq, 2048);
        }

        public static bool Connect(string serialPort, AudioInputToolbox audio)
        {
            // Sets up playback and 8 kHz mono loopback before the serial link and sound card are
            // connected.
            WaveAudioInterface.ManualStreamingDevice = WaveAudioInterface.ManualStreamingDeviceType.DF;
            WaveAudioInterface.BeginPlaybackFromByteStream();
            audio.SampleRate = 8000;
            audio.Channels = 1;
            audio.BeginLoopback(1);
            // Each -= removes one earlier subscription of the same handler and does nothing if
            // none is left. After up to four earlier calls, the += below leaves exactly one.
            AudioProcessor.AudioMessageReceived -= WaveAudioInterface.InjectAudioByteStream;
            AudioProcessor.AudioMessageReceived -= WaveAudioInterface.InjectAudioByteStream;
            AudioProcessor.AudioMessageReceived -= WaveAudioInterface.InjectAudioByteStream;
            AudioProcessor.AudioMessageReceived -= WaveAudioInterface.InjectAudioByteStream;
            AudioProcessor.AudioMessageReceived += WaveAudioInterface.InjectAudioByteStream;

            return Connect(serialPort, SettingSamples, SettingYFreq, SettingXFreq, 2048);
        }

        public static bool Connect(string serialPort, int samples, double yTone, double xTone, int filterHalfOrder = 2048)
        {
            // These values are stored before anything can fail, so SendReset reconnects with them.
            SettingSerialPort = serialPort;
            SettingSamples = samples;
            SettingXFreq = xTone;
            SettingYFreq = yTone;
            SettingFilterHalfOrder = filterHalfOrder;

            // If they happen to be connected already, keep the existing connection.
            if (InterfaceSerial != null && InterfaceSerial.Connected)
            {
                // Drivers are still notified, so a newly registered driver learns that the link is
                // up. No new sound card is created, and the new tone arguments are only stored.
                UpdateSubscribers(true);
                return true;
            }
            else
            {
                // A fresh Serial object, so the log handler below is attached once per instance.
                InterfaceSerial = new Serial(yTone, xTone);
            }

            // Establish a connection with the serial microcontroller
            InterfaceSerial.Address = serialPort;
            InterfaceSerial.SerialLogReady += InterfaceSerial_SerialLogReady;
            
            if (!InterfaceSerial.Connect())
            {
                UpdateSubscribers(false);
                return false;
            }
            
            // The sound card is created only after the serial link is up.
            InterfaceSoundCard = new SoundCard(samples, yTone, xTone, filterHalfOrder);
            InterfaceSoundCard.TraceReady += InterfaceSoundCard_TraceReady;
            InterfaceSoundCard.BearingReady += InterfaceSoundCard_BearingReady;
            InterfaceSoundCard.ResetRequested += InterfaceSoundCard_ResetRequested;

            // This goes through the property setter, which takes effect only because both
            // interfaces now exist. Span is 16000 / 1,000,000 = 0.016.
            Frequency = 127d;
            Span = 16000 / 1000000.0;
            // Blocks the caller for 250 ms before the sound card is connected.
            Thread.Sleep(250);

            if (!InterfaceSoundCard.Connect())
            {
                // The serial link is closed and cleared on a sound-card failure, so the next
                // Connect builds a new Serial instead of reusing this one.
                InterfaceSerial.Close();
                InterfaceSerial = null;
                UpdateSubscribers(false);
                return false;
            }

            UpdateSubscribers(true);
            return true;
        }

        private static void InterfaceSerial_SerialLogReady(string log)
        {
            SerialLogReady?.Invoke(log);
        }

        private static void InterfaceSoundCard_ResetRequested(object sender, EventArgs e)
        {
            // Runs SendReset on the thread that raised the sound-card event, blocking it for at
            // least 5.5 s.
            SendReset();
        }

        #region Driver Subscribers
        public static void DF_CenterChanged(double freq)
        {
            // Goes through the range-checked setter, so centres outside 50–900 are ignored.
            Frequency = freq;
        }

        public static void DF_IntegrationTimeChanged(DFHardware.IntegrationTimeType intTime)
        {
            IntegrationTime = intTime;
        }

        public static void Debug_DF_IntegrationTimeChanged(int intTime)
        {
            InterfaceSoundCard.Debug_IntegrationTime = intTime;
        }
        
        public static void DF_ModeChanged(DFHardware.ReceiverModeType mode)
        {
        }

        public static void DF_OrientationChanged(DFHardware.AntennaOrientationType orientation)
        {
            // Only read when a bearing is produced, so the change applies from the next
            // measurement.
            SettingOrientation = orientation;
        }

        public static void SA_CenterChanged(double freq)
        {
            Frequency = freq;
        }

        public static void SA_SpanChanged(double freq)
        {
            Span = freq;
        }
        #endregion

        public static void SetProcessedToneScaling(double x,double y)
        {
            if (InterfaceSoundCard!=null)
            {
                InterfaceSoundCard.ScaleXFactor = x;
                InterfaceSoundCard.ScaleYFactor = y;
            }
        }
        
        public static bool SoundCardName(out string[] names, out string dfName)
        {
            names = new string[0];
            dfName = "";
            if (InterfaceSoundCard!=null)
            {
                names = InterfaceSoundCard.SoundCardNames;
                dfName = InterfaceSoundCard.SoundCardDFName;
                return InterfaceSoundCard.Available;
            }
            return false;
        }

        /// <summary>
        /// For diagnostic purposes, you may want to reload the hardware from this side.
        /// Shouldn't be needed too often, but it has its uses.
        /// </summary>
        public static void SendReset()
        {
            // Does nothing without a serial object, for example after Close.
            if (InterfaceSerial!=null)
            {
                InterfaceSerial.DeviceSetReset();
                // The sequence is: reset command, 0.5 s wait, full Close, 5 s wait, then Connect
                // with the saved settings. The caller is blocked throughout, and the result of
                // Connect is discarded.
                Thread.Sleep(500);
                Close();
                Thread.Sleep(5000);
                Connect(SettingSerialPort, SettingSamples, SettingYFreq, SettingXFreq, SettingFilterHalfOrder);
            }
        }

        #region Internal Event Handlers

        private static void InterfaceSoundCard_BearingReady(object sender, BearingMeasurement sample)
        {
            // Measurements that arrive after Close, when InterfaceSerial is null, are dropped.
            if (InterfaceSerial != null)
            {
                double result = sample.Processed.AverageBearing;

                // Inverted orientation mirrors the bearing: 90 becomes 270, and 0 becomes 360.
                if (SettingOrientation == DFHardware.AntennaOrientationType.Inverted) { result = 360 - result; }

                dataDF.UpdateTime();
                dataDF.CenterFreq = Frequency;
                dataDF.ReceiverMode = "AM";
                // Squelch is 0 when no DF driver is registered.
                dataDF.SignalSquelch = driverDF == null ? 0 : driverDF.SignalSquelch;
                dataDF.IntegrationTime = IntegrationTime.ToString();
                dataDF.AntennaOrientation = SettingOrientation.ToString();

                dataDF.RelativeBearing = result;
                dataDF.Quality = sample.Processed.Quality;
                dataDF.SignalLevel = sample.Processed.SignalRelative;

                // This isn't currently included in the class.  Consider it a feature request.
                dataDF.Bandwidth = 0.016;
                
                // The driver receives the data before the event subscribers do.
                if (driverDF!=null) { driverDF.DataReceived(dataDF); }

                BearingReady?.Invoke(sample, dataDF);
            }
        }

        private static void InterfaceSoundCard_TraceReady(object sender, SpectrumMeasurement sample)
        {
            if (InterfaceSerial != null)
            {
                dataSA.UpdateTime();
                dataSA.CenterFreq = Frequency;
                // Divided by 1,000,000, so an RBW of 250 becomes 0.00025, on the same scale as
                // Span (16 kHz is stored as 0.016).
                dataSA.RBW = sample.RBW / 1000000;
                dataSA.RefLevel = -20;
                dataSA.Units = "dBm";
                dataSA.NumberOfRecords = sample.PowerAxis.Length;
                dataSA.Span = InterfaceSoundCard.Span;
                dataSA.Attenuation = 0;
                dataSA.PreAmp = false;
                dataSA.DetectionMode = "Average";
                dataSA.TraceNumber = 1;
                dataSA.TraceType = "Normal";
                // The trace shares the array object of the measurement rather than a copy.
                dataSA.Trace = sample.PowerAxis;

                if (driverSA!=null) { driverSA.DataReceived(dataSA); }

                TraceReady?.Invoke(sample, dataSA);
            }
        }

        private static void UpdateSubscribers(bool connectionStatus)
        {
            // Either driver, both or neither may be registered, and each registered one is told.
            if (driverDF!=null) { driverDF.ConnectionStatus(connectionStatus); }
            if (driverSA != null) { driverSA.ConnectionStatus(connectionStatus); }
        }
        #endregion Internal Event Handlers
    }
}
