/*
 * Drives a receiver over a TCP text link and a UDP audio stream. Connect opens the socket, starts
 * async receive loops on both links and sends start-up commands; through SetTimers it also starts
 * a heartbeat timer and a background thread that keeps sending DF, spectrum, signal strength and
 * GPS queries. Replies arrive in ReceiveData, which buffers partial text until a chunk ends in CR
 * LF and then hands it to parseResponse. parseResponse raises the DF, spectrum and query events
 * and signals the wait handles that the property getters and query helpers block on. Every member
 * is static, so one receiver is served per process, and ShutdownRedrock sends its stop commands
 * while the socket is still open, before Close releases both sockets.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace GARMETIX.Spectrum.DFTools.AllInOne.RedRock
{
    /// <summary>
    /// Inclusive bounds that CenterFrequency clamps to.
    /// </summary>
    public class FrequencyRange
    {
        public int Max;
        public int Min;

        public FrequencyRange(int min, int max)
        {
            Min = min;
            Max = max;
        }
    }

    public class SettingChangedEventArgs
    {
        public Properties property;
        public double value;

        public SettingChangedEventArgs(Properties property, double value)
        {
            this.property = property;
            this.value = value;
        }
    }

    public static class RedRockInterface
    {
        #region delegates

        public delegate void AudioMessageEventHandler(byte[] data);

        public delegate void ClearToSendEventHandler();

        public delegate void CommunicationErrorEventHandler(object sender, PropertyChangedEventArgs e);

        public delegate void DFMessageEventHandler(string data);

        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);

        public delegate void QueryResponseEventHandler(string data);

        public delegate void SAMessageEventHandler(string data);

        public delegate void SettingChangedEventHandler(SettingChangedEventArgs e);

        #endregion delegates

        #region Private Attributes and Objects

        /// <summary>
        /// Size of the audio receive buffer. Connect also assigns this value to the audio
        /// endpoint's port before the first receive.
        /// </summary>
        private const int audioBufferSize = 1024;

        /// <summary>
        /// Size of the TCP receive buffer. Each receive reads at most this many bytes, so longer
        /// replies arrive in several chunks.
        /// </summary>
        private const int bufferSize = 4096;
        private const int HEARTBEAT_TIMEOUT = 4000;
        private static readonly int _localPort = 4201; //unique value

        // These are the receiver commands that should not be changed - added
        // the const variables to make it easier for programmer.
        public const string ENABLE_ATTENUATOR = "ATT";
        public const string ENABLE_AUDIO = "OPM";
        public const string ENABLE_AUDIO_RESAMPLING = "RSP";
        public const string ENABLE_DF_OPERATION = "DFO";
        public const string QUERY_DF_MEASUREMENTS = "DFI";
        public const string QUERY_DIGITAL_DATA = "DDO";
        public const string QUERY_ERROR_REGISTER = "CDE";
        public const string QUERY_GPS = "GPS";
        public const string QUERY_IF_ATTENUATOR_SETTING = "ATR";
        public const string QUERY_SIGNAL_STRENGTH = "SGS";
        public const string SET_ANTENNA_ORIENTATION = "";
        public const string SET_BANDWIDTH = "BWC";
        public const string SET_DIGITAL_DATA_MODE = "DDM";
        public const string SET_INTEGRATION_LOB = "$DFT";
        public const string SET_INTEGRATION_TIME = "DFT";
        public const string SET_RECEIVER_MODE = "DET";
        public const string SET_SIGNAL_SQUELCH = "SQL";
        public const string SET_TUNED_FREQUENCY = "FRQ";

        /// <summary>
        /// Milliseconds the Bandwidth and CenterFrequency getters wait for a reply before falling
        /// back to the cached value.
        /// </summary>
        private static readonly int QUERY_TIMEOUT = 200;
        private static readonly AutoResetEvent ReceiveOperationEvent = new AutoResetEvent(false);
        private static readonly object RedRockLock = new object();
        private static readonly object SAtimerLockout = new object();
        private static double _Bandwidth;
        private static double _CenterFreq;
        private static int _DFRefreshInterval;
        private static int _HeartbeatTimerInterval = 200; //heatbeat

        private static bool _Disposing; // set during shutdown to suppress message events

        private static FrequencyRange _Range = new FrequencyRange(2, 3000);
        private static IPEndPoint _remoteSender; //remote endpoint of the UDP audio stream
        private static double _SARefenceLevel;
        private static double _SpanFreq;
        private static byte[] audioBuffer;
        private static Queue audioBufferQueue;
        private static UdpClient audioClient;
        private static AutoResetEvent BandwidthQuery = new AutoResetEvent(false);
        private static byte[] buffer;
        /// <summary>
        /// Holds received text that has not yet reached a CR LF. GetResponse puts it in front of
        /// new text, and parseResponse empties it.
        /// </summary>
        private static Queue bufferQueue;
        private static AutoResetEvent CenterFreqQuery = new AutoResetEvent(false);
        private static Socket client;
        private static AutoResetEvent connectDone;
        private static AutoResetEvent DFQuery;
        private static object DFtimerLockout;
        private static Thread GetDataThread;
        /// <summary>
        /// Loop flag for the poller thread; it is volatile so the thread sees the write from
        /// StopGettingData.
        /// </summary>
        private static volatile bool GetDataWorker = false;
        private static Timer HeartbeatTimer;
        private static bool isInitialized = false;
        private static object locker; // guards the receive buffer and queue
        private static AutoResetEvent sendDone;
        private static AutoResetEvent SendOperationEvent = new AutoResetEvent(false);
        private static AutoResetEvent SpanFreqQuery = new AutoResetEvent(false);
        private static AutoResetEvent SpectrumQuery;

        public static Encoding _encoding { get; set; }

        #endregion Private Attributes and Objects

        #region Event Handlers

        public static event AudioMessageEventHandler AudioMessageReceived;

        public static event ClearToSendEventHandler ClearToSendEvent;

        public static event DFMessageEventHandler DFMessageReceived;

        public static event EventHandler Error;

        public static event QueryResponseEventHandler QueryResponseReceived;

        public static event SAMessageEventHandler SAMessageReceived;

        public static event SettingChangedEventHandler SettingChangedEvent;

        #endregion Event Handlers

        #region Public Attributes and Objects

        /// <summary>
        /// Set true only after Connect finishes its whole start-up; Close sets it false.
        /// </summary>
        public static bool Connected = false;
        public static bool DF_Enabled = false;

        public static int DFAudioPort = 4201;

        public static int DFDataPort = 8084;

        public static int messagePort = 8081;

        /// <summary>
        /// True from the time a query is sent until parseResponse finishes handling the next reply.
        /// </summary>
        public static bool QueryInProgress = false;

        public static int ReceiveTimeout = 4000;

        public static int SendTimeout = 2000;

        public static double SignalStrength = 0;
        public static double VerticalPosition = 0;

        #endregion Public Attributes and Objects

        #region Public Methods and Properties

        public static double Bandwidth
        {
            get
            {
                // Waits up to QUERY_TIMEOUT for parseResponse to store a BWC reply; on timeout the
                // last cached value is used.
                Send(string.Format("{0}?\r\n", SET_BANDWIDTH), true);
                BandwidthQuery.WaitOne(QUERY_TIMEOUT);
                // Maps bandwidth to a noise floor. From 0.001 to 0.005 gives -125, above that up
                // to 0.02 gives -120, above that up to 0.100 gives -115, and above 0.100 gives
                // -105. For example, 0.0125 gives -120, and values below 0.001 leave
                // IdealNoiseFloor unchanged.
                if (_Bandwidth >= 0.001 && _Bandwidth <= 0.005)
                {
                    IdealNoiseFloor = -125;
                }
                if (_Bandwidth > 0.005 && _Bandwidth <= 0.02)
                {
                    IdealNoiseFloor = -120;
                }
                if (_Bandwidth > 0.02 && _Bandwidth <= 0.100)
                {
                    IdealNoiseFloor = -115;
                }
                if (_Bandwidth > 0.100)
                {
                    IdealNoiseFloor = -105;
                }
                return _Bandwidth;
            }
            set
            {
                _Bandwidth = value;
                // Formats with the invariant culture, so 0.0125 goes out as BWC 0.0125 whatever
                // the locale; the same noise-floor tiers as the getter follow.
                Send(string.Format("{0} {1}\r\n", SET_BANDWIDTH, _Bandwidth.ToString(System.Globalization.CultureInfo.InvariantCulture)), false);
                if (_Bandwidth >= 0.001 && _Bandwidth <= 0.005)
                {
                    IdealNoiseFloor = -125;
                }
                if (_Bandwidth > 0.005 && _Bandwidth <= 0.02)
                {
                    IdealNoiseFloor = -120;
                }
                if (_Bandwidth > 0.02 && _Bandwidth <= 0.100)
                {
                    IdealNoiseFloor = -115;
                }
                if (_Bandwidth > 0.100)
                {
                    IdealNoiseFloor = -105;
                }

                // Subscribers receive the new bandwidth as the event value.
                SettingChangedEventArgs args = new SettingChangedEventArgs(Properties.SpanFrequency, _Bandwidth);
                SettingChangedEvent?.Invoke(args);
            }
        }

        public static double CenterFrequency
        {
            get
            {
                // Waits up to QUERY_TIMEOUT for an FRQ reply parsed in parseResponse, otherwise
                // returns the last stored value.
                Send(string.Format("{0}?\r\n", SET_TUNED_FREQUENCY), true);
                CenterFreqQuery.WaitOne(QUERY_TIMEOUT);
                return _CenterFreq;
            }
            set
            {
                _CenterFreq = value;
                // Clamps to _Range before sending. For example, 5000 is sent as FRQ 3000 and 1 as
                // FRQ 2, and both the stored value and the event carry the clamped figure.
                if (_CenterFreq < _Range.Min)
                {
                    _CenterFreq = _Range.Min;
                }
                else if (_CenterFreq > _Range.Max)
                {
                    _CenterFreq = _Range.Max;
                }
                Send(string.Format("{0} {1}\r\n", SET_TUNED_FREQUENCY, _CenterFreq.ToString(System.Globalization.CultureInfo.InvariantCulture)), false);
                SettingChangedEventArgs args = new SettingChangedEventArgs(Properties.CenterFrequency, _CenterFreq);
                SettingChangedEvent?.Invoke(args);
            }
        }

        public static int DFRefreshInterval
        {
            get
            {
                return _DFRefreshInterval;
            }
            set
            {
                _DFRefreshInterval = value;
                // The heartbeat timer must exist, which happens in Connect through
                // initHeartbeatTimer. The same value also paces the GPS query in GetRedRockData,
                // and System.Timers.Timer rejects an interval of zero or less.
                HeartbeatTimer.Interval = _DFRefreshInterval;
            }
        }

        public static double SA_ReferenceLevel
        {
            get
            {
                return _SARefenceLevel;
            }
            set
            {
                _SARefenceLevel = value;
            }
        }

        public static void Close()
        {
            // Failures, such as calling this before Connect created the sockets, are swallowed.
            // ShutdownRedrock sends over this socket, so it has to run before Close for its stop
            // commands to reach the receiver.
            try
            {
                Connected = false;
                client.Shutdown(SocketShutdown.Both);
                client.Close();
                audioClient.Close();
                Thread.Sleep(1000);
            }
            catch
            {
            }
        }

        public static bool Connect(string IP)
        {
            try
            {
                // A call made while already connected returns true without doing anything.
                if (!Connected)
                {
                    _Disposing = false;

                    // Buffers, queues and wait handles are created once per process; they must
                    // exist before the receive loop below starts.
                    if (!isInitialized)
                    {
                        Initialize();
                    }

                    client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse(IP), messagePort);
                    client.BeginConnect(ipEndPoint, EndMainConnect, connectDone);

                    // Waits up to two seconds for EndMainConnect; a timeout returns false and
                    // leaves Connected false.
                    if (connectDone.WaitOne(2000))
                    {
                        _encoding = Encoding.Default;

                        _remoteSender.Port = audioBufferSize;
                        _remoteSender.Address = IPAddress.Parse(IP);

                        audioClient = new UdpClient(_localPort);
                        // The timer has to exist before SetTimers starts it.
                        initHeartbeatTimer();

                        // Starts the TCP and UDP receive loops; each callback re-arms itself.
                        client.BeginReceive(buffer, 0, bufferSize, SocketFlags.None, new AsyncCallback(ReceiveData), client);
                        audioClient.BeginReceive(new AsyncCallback(ReceiveAudioData), null);

                        // Sends DFO 1, ATT 0 and RSP 1, then starts streaming and polling. Any
                        // exception along the way returns false.
                        Send("DFO 1\r\n", false);
                        Send("ATT 0\r\n", false);   //No attenuation
                        Send("RSP 1\r\n", false); //audio resampling on
                        SetTimers(true);
                        Connected = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a repeating timer, at 200 ms at first, whose ticks raise ClearToSendEvent.
        /// </summary>
        public static void initHeartbeatTimer()
        {
            HeartbeatTimer = new System.Timers.Timer();
            HeartbeatTimer.Interval = _HeartbeatTimerInterval;
            HeartbeatTimer.AutoReset = true;
            HeartbeatTimer.Elapsed += HeartbeatTimer_Tick;
        }

        public static bool Send(string sentence, bool isQuery)
        {
            try
            {
                // Marks a query as pending; parseResponse clears the flag in its finally block.
                if (isQuery)
                {
                    QueryInProgress = true;
                }
                // Commands are encoded as ASCII, while replies are decoded with _encoding.
                byte[] byteData = System.Text.Encoding.ASCII.GetBytes(sentence);
                client.BeginSend(byteData, 0, byteData.Length, SocketFlags.None, EndSendData, client);
                // Waits up to 500 ms for EndSendData to signal that the send has finished.
                if (SendOperationEvent.WaitOne(500))
                {
                    return false;
                }
                return true;
            }
            catch (NullReferenceException ex)
            {
                var message = ex.Message;
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static void ShutdownRedrock()
        {
            // Set first so that replies arriving during shutdown raise no events, do not restart
            // the heartbeat and do not re-arm the TCP receive.
            _Disposing = true;
            SetTimers(false);
            Send("DFO 0\r\n", false);
            Send("ATT 0\r\n", false); //No attenuation
            Send("RSP 0\r\n", false); //audio resampling off
            // Gives the last commands time to leave before a following Close.
            System.Threading.Thread.Sleep(200);
        }

        #endregion Public Methods and Properties

        #region Private Methods and Properties

        private static double dBmToWattsFormula(double dBm)
        {
            // For example, 30 dBm gives 10^3 / 1000 = 1 W, and 0 dBm gives 0.001 W.
            return (Math.Pow(10, dBm / 10) / 1000);
        }

        private static void EndMainConnect(IAsyncResult iar)
        {
            try
            {
                // Completes the TCP connect and wakes Connect. On failure the event stays unset
                // and Connect times out.
                client.EndConnect(iar);
                connectDone.Set();
            }
            catch
            {
            }
        }

        private static void EndSendData(IAsyncResult iar)
        {
            try
            {
                // Completes a send and wakes Send. Failures are swallowed, which leaves Send to
                // time out.
                int sent = client.EndSend(iar);
                SendOperationEvent.Set();
            }
            catch
            {
            }
        }

        private static void GetRedRockData()
        {
            // Runs on the poller thread until GetDataWorker is cleared. TryEnter does not block,
            // so a pass is skipped while another holder has RedRockLock.
            var dataTimer = DateTime.Now;
            var dfTimer = DateTime.Now;
            do
            {
                if (Monitor.TryEnter(RedRockLock))
                {
                    try
                    {
                        // Each pass first sends a DF query and blocks for up to two seconds
                        // waiting for the DFI reply.
                        QueryDF();
                        // Spectrum and signal strength are queried at most once every 100 ms.
                        if (DateTime.Now >= dataTimer.Add(TimeSpan.FromMilliseconds(100)))
                        {
                            QuerySpectrum();
                            dataTimer = DateTime.Now;
                            Send(string.Format("{0}?\r\n", QUERY_SIGNAL_STRENGTH), true);
                        }
                        // GPS is queried once DFRefreshInterval milliseconds have passed; with an
                        // interval of 0, that is every pass.
                        if (DateTime.Now >= dfTimer.Add(TimeSpan.FromMilliseconds(_DFRefreshInterval)))
                        {
                            Send(string.Format("{0}?\r\n", QUERY_GPS), true);
                            dfTimer = DateTime.Now;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(RedRockLock);
                    }
                }
            } while (GetDataWorker);
            Thread.Sleep(100);
        }

        private static string GetResponse(IAsyncResult iar)
        {
            var response = string.Empty;
            try
            {
                int bytesRead = client.EndReceive(iar);
                // Zero bytes means the peer closed the connection; the empty result stops
                // ReceiveData from re-arming.
                if (bytesRead == 0)
                {
                    return string.Empty;
                }
                lock (locker)
                {
                    response = _encoding.GetString(buffer, 0, bytesRead);
                }
                // Fragments still queued are put in front of the new text, oldest first. The queue
                // itself is left for parseResponse to clear.
                var bufferData = string.Empty;
                if (bufferQueue != null && bufferQueue.Count > 0)
                {
                    lock (locker)
                    {
                        foreach (string sBuffer in bufferQueue)
                        {
                            bufferData += sBuffer;
                        }
                    }
                }
                response = bufferData + response;
            }
            catch (NullReferenceException NRE)
            {
                var message = NRE.Message;
            }
            catch (ObjectDisposedException ODE)
            {
                var message = ODE.Message;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
            return response;
        }

        private static void HeartbeatTimer_Tick(object sender, EventArgs e)
        {
            // Runs on a timer thread at each interval while the timer is running.
            ClearToSendEvent?.Invoke();
        }

        private static void Initialize()
        {
            // Wait handles not created in field initializers are created here. The flag below
            // makes later Connect calls reuse them.
            DFtimerLockout = new object();
            buffer = new byte[bufferSize];
            bufferQueue = new Queue();
            audioBuffer = new byte[audioBufferSize];
            audioBufferQueue = new Queue();
            locker = new object();

            connectDone = new AutoResetEvent(false);
            sendDone = new AutoResetEvent(false);
            SpectrumQuery = new AutoResetEvent(false);
            DFQuery = new AutoResetEvent(false);

            _remoteSender = new IPEndPoint(IPAddress.Any, 4001);

            isInitialized = true;
        }

        private static void parseResponse(string response)
        {
            try
            {
                // Splits on CR LF and drops empty pieces, so a trailing CR LF adds no message.
                var messages = (from x in Regex.Split(response, "\r\n") where !string.IsNullOrEmpty(x) select x).ToArray(); // extra line when ghost messages

                foreach (var msg in messages)
                {
                    // DFI is tested first, so a line containing both DFI and DDO goes to the DF
                    // handler.
                    if (msg.Contains(QUERY_DF_MEASUREMENTS))
                    {
                        // The wait handle is set only when a handler is subscribed; without one,
                        // QueryDF waits its full two seconds, and QuerySpectrum does the same for
                        // DDO.
                        if (DFMessageReceived != null)
                        {
                            if (!_Disposing)
                            {
                                DFMessageReceived(msg);
                            }
                            DFQuery.Set();
                        }
                    }
                    else if (msg.Contains(QUERY_DIGITAL_DATA))
                    {
                        if (SAMessageReceived != null)
                        {
                            if (!_Disposing)
                            {
                                SAMessageReceived(msg);
                            }
                            SpectrumQuery.Set();
                        }
                    }
                    else
                    {
                        // Other replies are keyed on their first three characters. A line shorter
                        // than that throws ArgumentOutOfRangeException, which is caught below as
                        // an ArgumentException, and the remaining lines of this response are
                        // skipped.
                        switch (msg.Substring(0, 3))
                        {
                            case RedRockInterface.SET_TUNED_FREQUENCY:
                                {
                                    // Drops the prefix and one separator, e.g. "FRQ 146.52" gives
                                    // 146.52, parsed with the invariant culture.
                                    _CenterFreq = Convert.ToDouble(msg.Remove(0, RedRockInterface.SET_TUNED_FREQUENCY.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
                                    CenterFreqQuery.Set();
                                    break;
                                }
                            case RedRockInterface.SET_BANDWIDTH:
                                {
                                    // For example, BWC 0.0125 stores 0.0125 as both bandwidth and
                                    // span and wakes both waiters.
                                    _Bandwidth = Convert.ToDouble(msg.Remove(0, RedRockInterface.SET_BANDWIDTH.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
                                    _SpanFreq = _Bandwidth;// SpanFreq same as Bandwidth
                                    BandwidthQuery.Set();
                                    SpanFreqQuery.Set();
                                    break;
                                }
                        }
                        // Every line that is not DF or spectrum data, including FRQ and BWC
                        // replies, is also passed on as a query response.
                        if (QueryResponseReceived != null && !_Disposing)
                        {
                            QueryResponseReceived(msg);
                        }
                    }
                }
            }
            catch (ArgumentNullException ANE)
            {
                var message = ANE.Message;
            }
            catch (NullReferenceException NRE)
            {
                var message = NRE.Message;
            }
            catch (ObjectDisposedException ODE)
            {
                var message = ODE.Message;
            }
            catch (ArgumentException AE)
            {
                var message = AE.Message;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
            finally
            {
                // Clears the pending-query flag, restarts the heartbeat unless shutting down, and
                // drops queued fragments because this text has now been handled.
                QueryInProgress = false;
                if (!_Disposing)
                {
                    HeartbeatTimer.Start();
                }
                lock (locker)
                {
                    bufferQueue.Clear();
                }
            }
        }

        private static void ProduceError(Exception e)
        {
            // Puts the full exception text in the event's PropertyName and raises Error with a
            // null sender.
            var args = new PropertyChangedEventArgs(e.ToString());
            Error?.Invoke(null, args);
        }

        private static void QueryDF()
        {
            Send(string.Format("{0}?\r\n", QUERY_DF_MEASUREMENTS), true);
            DFQuery.WaitOne(2000);
        }

        private static void QuerySpectrum()
        {
            // Sets digital data mode 2,3, then sends DDO;DDO512? and waits up to two seconds for a
            // DDO reply.
            Send(string.Format("{0} 2,3\r\n", SET_DIGITAL_DATA_MODE), false);
            Send(string.Format("{0};{0}512?\r\n", QUERY_DIGITAL_DATA), true);
            SpectrumQuery.WaitOne(2000);
        }

        private static void ReceiveAudioData(IAsyncResult iar)
        {
            try
            {
                // EndReceive overwrites _remoteSender with the datagram's source. The loop re-arms
                // only after a datagram is handled, so any exception, such as after Close disposes
                // the client, ends it.
                byte[] response = audioClient.EndReceive(iar, ref _remoteSender);
                if (AudioMessageReceived != null)
                {
                    AudioMessageReceived(response);
                }
                audioClient.BeginReceive(new AsyncCallback(ReceiveAudioData), iar.AsyncState);
            }
            catch (NullReferenceException NRE)
            {
                var message = NRE.Message;
            }
            catch (ObjectDisposedException ODE)
            {
                var message = ODE.Message;
            }
            catch
            {
            }
        }

        private static void ReceiveData(IAsyncResult iar)
        {
            try
            {
                var response = GetResponse(iar);
                if (response.Length == 0)
                {
                    return;
                }
                // Only text ending in CR LF is parsed; anything else is queued to be joined with
                // later chunks.
                if (response.EndsWith("\r\n"))
                {
                    parseResponse(response);
                }
                else
                {
                    lock (locker)
                    {
                        bufferQueue.Enqueue(response);
                    }
                }
                // Zeroes the buffer before reuse. Re-arming stops once _Disposing is set or client
                // is null.
                Array.Clear(buffer, 0, bufferSize);
                if (!_Disposing && client != null)
                {
                    client.BeginReceive(buffer, 0, bufferSize, SocketFlags.None, new AsyncCallback(ReceiveData), client);
                }
            }
            catch
            {
            }
        }

        private static void SetTimers(bool onoff)
        {
            if (onoff)
            {
                // Sends OPM 1 (ENABLE_AUDIO), then pauses 500 ms before polling starts.
                Send("OPM 1\r\n", false);

                Thread.Sleep(500);
                // The flag check keeps a second poller thread from being started.
                if (!GetDataWorker)
                {
                    StartGettingData();
                }

                HeartbeatTimer.Start();
            }
            else
            {
                // The heartbeat and poller are stopped before OPM 0 is sent, so polling has ended,
                // or the thread has been aborted, by then.
                HeartbeatTimer.Stop();
                StopGettingData();

                Send("OPM 0\r\n", false);
                Thread.Sleep(500);
            }
        }

        private static void StartGettingData()
        {
            // The flag is set before the thread starts so that the do-while loop keeps running
            // past its first pass.
            GetDataWorker = true;
            GetDataThread = new Thread(new ThreadStart(() =>
            {
                GetRedRockData();
            }));
            GetDataThread.Start();
        }

        private static void StopGettingData()
        {
            if (GetDataWorker)
            {
                GetDataWorker = false;
                // Gives the loop up to two seconds to finish its current pass, which can include a
                // two-second DF wait, before aborting the thread.
                if (!GetDataThread.Join(2000))
                {
                    GetDataThread.Abort();
                }
            }
        }

        #endregion Private Methods and Properties

        /// <summary>
        /// Set from the Bandwidth tiers. It keeps its previous value, initially 0, whenever
        /// bandwidth is below 0.001.
        /// </summary>
        public static double IdealNoiseFloor;
    }
}
