// Stand-in for the field node program that FoxhuntRT connects to (no node hardware or node software is here). It
// listens with Foxhunt.Core's NetNode, streams the readings of Core's TestNode fakes once a second, applies settings
// through TestNode's own NodeInterface and records what it streams with Core's FileWriter. With an audio port it serves a
// tone through Media's RtspServerEndPoint, fed as the Mk4 DF unit feeds WaveAudioInterface (no sound device here).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.FileInterface;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.Core.TestNode;
using GARMETIX.Spectrum.Media.Streamcoders;
using GARMETIX.Spectrum.Media.Streamcoders.RTSPServer;
using GMap.NET;
using Ionic.Zip;
using log4net;
using ProtoBuf;

namespace FoxhuntNode
{
    /// <summary>
    /// One node on one data port. Frames go out as header byte + protobuf (MessageHeader numbers), replies to the
    /// client's NetChatMessage commands likewise.
    /// </summary>
    public class FieldNode
    {
        private static readonly ILog Logger = LogManager.GetLogger("FoxhuntNode");

        private readonly NetNode Connection = new NetNode();
        public readonly FakeGPS GPS;
        private readonly FakeDirectionFinder DF;
        private readonly FakeSpectrumAnalyzer SA;
        private readonly FakeRadioReceiver RX;
        private readonly MessageEventHandler ApplySettings;
        private readonly Random rand = new Random();
        private readonly object recordingLock = new object();
        private Timer Ticker;
        private Timer AudioTicker;
        private RtspServerEndPoint Audio;
        private int audioSample;

        /// <summary>
        /// The user the node reports as holding it when it asks for a PIN (its PIN is Pin).
        /// </summary>
        private static readonly UserInformation Owner = new UserInformation { FirstName = "Field", LastName = "Operator", EmailAddress = "operator@node.example" };

        public double Bearing;
        // Metres a second along the GPS heading (0: the node stands still).
        public double Speed;
        private readonly GMapRFIMarker Target;
        public double BearingDeviation = 2;
        public string Version = "3.4";
        public string Pin;
        public string RecordingsFolder;
        public string LogsFolder;
        public int AudioPort;

        private bool pinAccepted;
        private bool rejectSent;
        private bool dmmConfigSent;
        private int rxVolume = 50;
        private UserInformation user;
        // Set by RecordingStartRequest; cleared when the recording ends or is overridden.
        private NetConnectionHostDetails recording;
        private FileWriter writer;
        private string writerFile;

        public FieldNode(int port, double lat, double lng, double targetLat, double targetLng)
        {
            Connection.Port = port;
            GPS = new FakeGPS(lat, lng, 0);
            DF = new FakeDirectionFinder(118.0, "AM", "MS1000", port);
            SA = new FakeSpectrumAnalyzer(118.0, .02, 0.000020, 0);
            RX = new FakeRadioReceiver(118.0, "AM", 0, port) { Bandwidth = RXHardware.BandwidthType.kHz3.ToString() };

            // Aimed the way the program aims its simulated nodes at the RFI marker.
            Target = new GMapRFIMarker(new PointLatLng(targetLat, targetLng));
            Bearing = Target.GetBearing(lat, lng);

            // SA_*, DF_*, RX_* and SB are applied to the fakes by TestNode's NodeInterface (internal to Foxhunt.Core):
            // it is made by reflection and its handler gets those commands; its own NetNode never listens.
            Type ni = typeof(FoxhuntTestNode).Assembly.GetType("GARMETIX.Spectrum.Foxhunt.Core.TestNode.NodeInterface");
            object nodeInterface = Activator.CreateInstance(ni, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { port, lat, lng, DF, SA, GPS, RX }, null);
            ApplySettings = (MessageEventHandler)Delegate.CreateDelegate(typeof(MessageEventHandler), nodeInterface,
                ni.GetMethod("MessageReceivedEvent", BindingFlags.Instance | BindingFlags.NonPublic));

            Connection.MessageReceived += MessageReceivedEvent;
            Connection.NodeStatusChanged += NodeStatusChangedEvent;
        }

        public void Start()
        {
            pinAccepted = Pin == null;
            Directory.CreateDirectory(RecordingsFolder);
            Connection.StartListening();
            Ticker = new Timer(Tick, null, 1000, 1000);
            if (AudioPort > 0)
            {
                // Live audio as the node serves it (rtsp://node:AudioPort/live/aac/...), open to the connected client only.
                WaveAudioInterface.ManualStreamingDevice = WaveAudioInterface.ManualStreamingDeviceType.DF;
                WaveAudioInterface.BeginPlaybackFromByteStream();
                Audio = new RtspServerEndPoint { LocalPort = AudioPort };
                Log(Audio.Start() ? "Audio (RTSP) on port " + AudioPort : "Audio port " + AudioPort + " not available");
                AudioTicker = new Timer(AudioTick, null, 0, 128);
            }
            Log(string.Format("Port {0}, at {1}, {2}, bearing {3:0.0}, recordings in {4}{5}", Connection.Port, GPS.Latitude, GPS.Longitude,
                Bearing, RecordingsFolder, Pin == null ? "" : ", PIN required"));
        }

        /// <summary>
        /// Closes the recording and tells the clients the node is closing (they disconnect).
        /// </summary>
        public void Stop()
        {
            Ticker.Dispose();
            if (Audio != null)
            {
                AudioTicker.Dispose();
                Audio.Stop();
            }
            lock (recordingLock)
                CloseWriter();
            Connection.CloseConnection(true);
        }

        private void Log(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
            Logger.Warn(text);
        }

        private void Send<T>(byte header, T value)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, value);
            Connection.SendChatMessage(header, stream.ToArray());
        }

        private void NodeStatusChangedEvent(StatusUpdateEventArgs e)
        {
            Log(e.Message);

            // Each new client says who it is (NeedHostDetails) and gets the meter configuration.
            if (e.Status == 1)
            {
                user = null;
                dmmConfigSent = false;
                rejectSent = false;
            }
            if (Audio != null)
                Audio.WhiteListedIPAddress = e.Status == 1 ? e.Message.Substring(e.Message.IndexOf(": ") + 2).Split(':')[0] : "None";
        }

        /// <summary>
        /// 1024 samples (128 ms) of an 800 Hz tone, 16-bit 8 kHz mono, the block size of the node's wave input.
        /// </summary>
        private void AudioTick(object state)
        {
            byte[] block = new byte[2048];
            for (int i = 0; i < 1024; i++, audioSample++)
                BitConverter.GetBytes((short)(8000 * Math.Sin(2 * Math.PI * 800 * audioSample / WaveAudioInterface.SampleRate))).CopyTo(block, 2 * i);
            WaveAudioInterface.InjectAudioByteStream(block);
        }

        private void Tick(object state)
        {
            try
            {
                // A node that asks for a PIN sends nothing until a client has given it.
                if (!pinAccepted)
                    return;

                if (Speed > 0)
                {
                    // A node on the move keeps its DF aimed at the target (bearing relative to its heading).
                    GPS.Latitude += Speed * Math.Cos(GPS.Heading * Math.PI / 180) / 111320;
                    GPS.Longitude += Speed * Math.Sin(GPS.Heading * Math.PI / 180) / (111320 * Math.Cos(GPS.Latitude * Math.PI / 180));
                    Bearing = Target.GetBearing(GPS.Latitude, GPS.Longitude);
                }
                GPSData gps = GPS.GetDataObject();
                DFData df = DF.GetDataObject(Bearing - GPS.Heading, BearingDeviation, 60, 5);
                SAData sa = SA.GetDataObject();
                RXData rx = RX.GetDataObject(40 + rand.Next(10));
                DMMData dmm = new DMMData(1, new[] { new DMMDataValue(DMMHardware.DMMChannels.R1, Math.Round(12 + rand.NextDouble(), 3), "V") });

                Send(MessageHeader.GPSData, gps);
                Send(MessageHeader.DFData, df);
                Send(MessageHeader.SAData, sa);
                Send(MessageHeader.RXData, rx);
                Send(MessageHeader.DMMData, dmm.ToString());

                lock (recordingLock)
                {
                    UpdateRecording();
                    if (writer != null)
                    {
                        writer.AddGPSData(this, gps);
                        writer.AddDFData(this, df);
                        writer.AddSAData(this, sa);
                        if (recording.RecordingInfo.RX)
                            writer.AddRXData(this, rx);
                        if (recording.RecordingInfo.DMM)
                            writer.AddDMMData(this, dmm);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Tick", ex);
            }
        }

        /// <summary>
        /// Opens the chunk file that GetFileName names for now, closing the one before; ends a scheduled recording at
        /// StartTime + Duration (a DVR recording runs until overridden).
        /// </summary>
        private void UpdateRecording()
        {
            if (recording == null)
                return;

            RecordingInformation ri = recording.RecordingInfo;
            DateTime now = DateTime.Now;
            if (ri.Duration != DVRStorage.InDVRMode && now >= ri.StartTime + ri.Duration)
            {
                Log("Recording finished");
                CloseWriter();
                recording = null;
                return;
            }

            string name = now >= ri.StartTime ? recording.GetFileName(now) : null;
            if (name == writerFile)
                return;

            CloseWriter();
            if (name == null)
                return;

            DFHardware dfHardware = new DFHardware();
            RXHardware rxHardware = new RXHardware();
            SAHardware saHardware = new SAHardware();
            DMMHardware dmmHardware = new DMMHardware();
            writer = new FileWriter { SaveDF = ri.DF, SaveSA = ri.SA };
            writer.Configure(dfHardware, rxHardware, saHardware, dmmHardware);
            writer.StartWriting(Path.Combine(RecordingsFolder, name));
            writer.StoreHardware(dfHardware, rxHardware, saHardware, dmmHardware);
            writerFile = name;
            Log("Recording into " + name);
        }

        private void CloseWriter()
        {
            if (writer != null)
            {
                writer.StopWriting();
                Log("Closed " + writerFile);
            }
            writer = null;
            writerFile = null;
        }

        private void SendHandshake()
        {
            NetHandshake hs;
            lock (recordingLock)
            {
                hs = new NetHandshake
                {
                    ProgramState = "Connected", SpectrumAnalyzerType = "Sim SA", DirectionFinderType = "Sim DF", GPSType = "Sim GPS",
                    RadioReceiverType = "Sim RX", DMMType = "Sim DMM", Version = Version, CodeConformance = "3.4",
                    Latitude = GPS.Latitude, Longitude = GPS.Longitude, AudioSamplesPerSecond = Audio == null ? 0 : WaveAudioInterface.SampleRate, NeedHostDetails = user == null,
                    RecordingSet = recording != null, RecordingNow = writer != null, SupportRemoteRecording = true
                };
            }
            Send(MessageHeader.Handshake, hs);

            // After the handshake, so the client has verified the node when the configuration arrives.
            if (!dmmConfigSent)
            {
                Send(MessageHeader.DMMConfig, new DMMHardware().ChannelStd.ToDictionary(c => c.Key, c => c.Value.ToString()));
                dmmConfigSent = true;
            }
        }

        private void SendHostDetails()
        {
            NetConnectionHostDetails details;
            lock (recordingLock)
                details = recording ?? new NetConnectionHostDetails { UserInfo = user ?? new UserInformation() };
            Send(MessageHeader.HostDetails, details);
        }

        private void SendErrorLogs()
        {
            try
            {
                MemoryStream zipped = new MemoryStream();
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddDirectory(LogsFolder);
                    zip.Save(zipped);
                }
                Send(MessageHeader.ErrorLog, zipped.ToArray());
            }
            catch (Exception ex)
            {
                Logger.Warn("Error logs", ex);
                Connection.SendChatMessage(MessageHeader.ErrorLogFailed, new byte[0]);
            }
        }

        private void MessageReceivedEvent(ByteMessageEventArgs e)
        {
            try
            {
                NetChatMessage msg = Serializer.Deserialize<NetChatMessage>(new MemoryStream(e.Message, 0, e.Length));
                NetConnectionHostDetails details = msg.ValConnectionHostDetails;
                if (msg.Message != "Handshake")
                    Log(string.Format("Received {0} (bool {1}, int {2}, double {3}, string \"{4}\")", msg.Message, msg.ValBool, msg.ValInt, msg.ValDouble, msg.ValString));

                switch (msg.Message)
                {
                    case "Handshake":
                        if (pinAccepted)
                            SendHandshake();
                        else if (!rejectSent)
                        {
                            // Once a connection: the program's override form counts down TimeOutinMS less a minute.
                            rejectSent = true;
                            Send(MessageHeader.ConnectionRejected, new NetConnectionHostDetails { UserInfo = new UserInformation { FirstName = Owner.FirstName, LastName = Owner.LastName, EmailAddress = Owner.EmailAddress, SecurityPin = Pin }, OverrideAllowed = true, TimeOutinMS = 120000 });
                        }
                        break;
                    case "PinAttempt":
                        pinAccepted |= details.UserInfo.SecurityPin == Pin;
                        Log(pinAccepted ? "PIN accepted" : "PIN refused");
                        break;
                    case "UserInformation":
                        user = details.UserInfo;
                        Log("User: " + user.FullName());
                        break;
                    case "SendHostDetails":
                        SendHostDetails();
                        break;
                    case "RecordingStartRequest":
                        lock (recordingLock)
                        {
                            CloseWriter();
                            recording = details;
                        }
                        var files = details.GetAllFileNames();
                        Log(string.Format("Recording set by {0}: {1} file(s) from \"{2}\"", details.UserInfo.FullName(), files.Count,
                            files.Select(f => f.Item3).FirstOrDefault()));
                        SendHostDetails();
                        break;
                    case "RecordingPinAttempt":
                        bool overridden = false;
                        lock (recordingLock)
                        {
                            if (recording != null && details.UserInfo.SecurityPin == recording.UserInfo.SecurityPin)
                            {
                                CloseWriter();
                                recording = null;
                                overridden = true;
                            }
                        }
                        Log(overridden ? "Recording overridden" : "Recording PIN refused");
                        // The reply to the attempt is the node's host details (RT drops its old ones on sending it and,
                        // until they come, asks for them while its last handshake said a recording is set).
                        SendHostDetails();
                        break;
                    case "RequestSQ":
                        Send(MessageHeader.DFSquelch, DF.SignalSquelch);
                        break;
                    case "RequestRXVolume":
                        Send(MessageHeader.RXVolume, rxVolume);
                        break;
                    case "RequestRXBandwidth":
                        Send(MessageHeader.RXBandwidth, RX.Bandwidth);
                        break;
                    case "DF_SQ":
                        DF.SignalSquelch = msg.ValInt;
                        break;
                    case "RX_Vol":
                        rxVolume = msg.ValInt;
                        break;
                    case "SA_AutoLevel":
                        // Reference level to the 10 dB step above the peak.
                        SA.RefLevel = (int)Math.Ceiling(SA.GetDataObject().Trace.Max() / 10) * 10;
                        break;
                    case "ErrorLogs":
                        SendErrorLogs();
                        break;
                    // Only logged: Disconnect, RestartApplication, UpdateApplication; SA_TAC, SA_RC, SA_VP have no place in
                    // the fakes' data.
                    case "Disconnect":
                    case "RestartApplication":
                    case "UpdateApplication":
                    case "SA_TAC":
                    case "SA_RC":
                    case "SA_VP":
                        break;
                    default:
                        ApplySettings(e);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Message", ex);
            }
        }
    }
}
