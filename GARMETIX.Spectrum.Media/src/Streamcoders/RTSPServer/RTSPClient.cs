/*
 * Serves one RTSP client connection, streaming live audio captured by WaveAudioInterface. Received
 * TCP bytes go into an interleave buffer that splits them into RTSP messages and interleaved
 * RTP/RTCP slices. Messages pass through ParseMessage and ParseRequest, which answer OPTIONS,
 * DESCRIBE, SETUP, PLAY and TEARDOWN; slices go to the TCPParticipant of their track. DESCRIBE
 * must precede SETUP, which needs the media description it stores, and SETUP must precede PLAY,
 * which reads the set-up track. After PLAY, each captured audio buffer is packetized on its own
 * thread and sent, and a disconnect, socket error or TEARDOWN closes the session and raises Drop.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     This class handles a specific RTSP Client on a specific port
    /// </summary>
    public class RtspClient
    {
        private static readonly log4net.ILog ConnectionLogger = log4net.LogManager.GetLogger("IP");
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("RTSPClient");
        /// <summary>
        /// Next free interleave channel for SETUP requests that name none. Each such request takes
        /// two values, so the first gets channels 0-1 and the second gets 2-3.
        /// </summary>
        private byte interleaveChannelIncrementor;
        private readonly object locker = new object();
        /// <summary>
        /// Per-connection state: socket, remote endpoint, session id, the media description from
        /// DESCRIBE and the paused flag.
        /// </summary>
        private ClientInfo info = new ClientInfo();
        /// <summary>
        /// Collects bytes across calls to Client_OnReceive and hands them out as slices once
        /// ParseData finds complete units.
        /// </summary>
        private StreamCoders.Rtsp.InterleaveBuffer interleaveBuffer
            = new StreamCoders.Rtsp.InterleaveBuffer(200000, 200000);

        /// <summary>
        /// Created on DESCRIBE. SETUP, PLAY, packet generation and CloseSession all use it.
        /// </summary>
        private IMediaEndpoint mediaEndpoint;
        /// <summary>
        /// Source of the session id, seeded from the clock.
        /// </summary>
        private readonly System.Random randomizer = new System.Random((int)System.DateTime.Now.Ticks);

        /// <summary>
        /// Wires up a newly accepted connection. When the accept already carries data (a pushed
        /// connection whose first request has arrived), that request is processed before the
        /// receive handler is attached, and the client is marked as streaming.
        /// </summary>
        public RtspClient(
            StreamCoders.Network.TcpNetworkClient client,
            StreamCoders.Network.TcpTransportCompletionParameters CompletionParameters)
        {
            info.Client = client;
            info.ConnectionInfo = new StreamCoders.Rtsp.ConnectionInfo
                                  {
                                      RemoteEndpoint = CompletionParameters.RemoteEndpoint
                                  };

            /*
             * This is the case where the client request the connection with an Open_Port parameter
             * and the RTSP Server is in the case of a firewall push.
             * The first request has already arrived
             */
            if (CompletionParameters.Buffer.Count > 0)
            {
                var test = new byte[CompletionParameters.Buffer.Count];
                System.Array.Copy(CompletionParameters.Buffer.Array, 0, test, 0, test.Length);
                Client_OnReceive(client, CompletionParameters);
                this.IsStreaming = true;
            }

            info.Client.OnReceive += this.Client_OnReceive;
            info.Client.OnDisconnect += this.Client_OnDisconnect;
            info.Client.OnError += this.Client_OnError;

            this.Host = CompletionParameters.RemoteEndpoint.ToString();
        }

        public string Host { get; set; }

        public bool IsStreaming { get; set; }

        public event System.EventHandler<ClientDropEventArgs> Drop;

        /// <summary>
        /// Sends a reply with no body and the given status, built from the request by CreateFrom.
        /// Nothing is sent if CreateFrom returns null.
        /// </summary>
        public void RespondWith(StreamCoders.Rtsp.RTSPRequest request, int statusCode)
        {
            var answer = StreamCoders.Rtsp.RTSPResponse.CreateFrom(
               request,
               statusCode,
               null,
               new StreamCoders.Rtsp.BaseHeader[]
               {
                   new StreamCoders.Rtsp.UserAgent()
               });

            if (answer == null)
                return;

            info.SendToClient(answer);
        }

        /// <summary>
        /// The session is closed before Drop is raised, so IsStreaming is already false when the
        /// server handles the drop.
        /// </summary>
        private void Client_OnDisconnect(object sender, StreamCoders.Network.TransportCompletionParameters CompletionParameters)
        {
            this.IsStreaming = false;
            Logger.Warn("Disconnected: " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
            this.CloseSession();
            this.Drop?.Invoke(this, new ClientDropEventArgs(this.Host, "Disconnected"));
        }

        /// <summary>
        /// Handles a socket error with the same shutdown as a disconnect; the drop reason carries
        /// the socket error.
        /// </summary>
        private void Client_OnError(
            object sender,
            StreamCoders.Network.TransportCompletionParameters CompletionParameters,
            System.Net.Sockets.SocketError Error)
        {
            Logger.Error("Connection Error: " + Error + " | " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
            this.CloseSession();
            this.Drop?.Invoke(this, new ClientDropEventArgs(this.Host, "Error" + Error));
        }

        /// <summary>
        /// Every slice found in the buffered bytes is handled in arrival order. RTP/RTCP slices are
        /// matched to a track by channel and given to its TCPParticipant; RTSP messages are decoded
        /// as ASCII and dispatched. Exceptions are logged and swallowed, so one bad read does not
        /// end the handler.
        /// </summary>
        private void Client_OnReceive(
            object sender,
            StreamCoders.Network.TransportCompletionParameters completion)
        {
            try
            {
                this.interleaveBuffer.AddBuffer(completion.Buffer);
                StreamCoders.Rtsp.InterleaveSlice slice = null;

                if (this.interleaveBuffer.ParseData())
                {
                    while ((slice = this.interleaveBuffer.GetSlice()) != null)
                    {
                        // Check everything that is not a message as an RTP/RTCP packet
                        if (slice.SliceType == StreamCoders.Rtsp.InterleaveContentType.TypeRtpOrRtcp)
                        {
                            // Needs SetupInfo from DESCRIBE. A slice on a channel that no track
                            // owns is reported and skipped.
                            var track = info.SetupInfo.FindTrackDetail(slice);
                            if (track == null)
                            {
                                System.Console.WriteLine(
                                    "Error: Cannot find appropriate track detail for slice. Ch {0}",
                                    slice.ChannelId);
                                continue;
                            }

                            (track.rtpParticipant as TCPParticipant).AddSlice(slice);
                        }

                        if (slice.SliceType == StreamCoders.Rtsp.InterleaveContentType.TypeMessage)
                        {
                            var msg = new StreamCoders.Rtsp.RTSPMessage();
                            var text = System.Text.Encoding.ASCII.GetString(slice.Buffer, 0, slice.Buffer.Length);

                            if (msg.Parse(text))
                            {
                                // A false result ends the connection: receiving is shut down
                                // first, and the socket is closed one second later.
                                if (!this.ParseMessage(msg, completion))
                                {
                                    try
                                    {
                                        var client = sender as StreamCoders.Network.TcpNetworkClient;
                                        client.Shutdown(System.Net.Sockets.SocketShutdown.Receive);
                                    }
                                    catch (System.Exception e)
                                    {
                                        Logger.Error("Client Shutdown Error", e);
                                    }

                                    System.Threading.Thread.Sleep(1000);
                                    Logger.Info("Sleep 1000 in Client_OnReceive()");
                                    (sender as StreamCoders.Network.TcpNetworkClient).Close();
                                }
                            }
                            else
                            {
                                // Malformed request
                                var responseCode = 500;
                                // Text that cannot be parsed gets a bare 500 response, and the
                                // connection is closed at once.
                                var resp = new StreamCoders.Rtsp.RTSPResponse
                                           {
                                               ResponseLine = new StreamCoders.Rtsp.ResponseHeader
                                                              {
                                                                  ResponseCode = responseCode,
                                                                  ResponseString
                                                                      = StreamCoders.Rtsp.ResponseHeader.GetResponseCodeText(
                                                                          responseCode)
                                                              }
                                           };
                                var client = sender as StreamCoders.Network.TcpNetworkClient;
                                client.Send(resp.ToString());
                                client.Close();
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.Error("OnReceive Total Fail", e);
            }
        }

        /// <summary>
        /// Unsubscribes from captured audio and from receives, then closes the media endpoint.
        /// IsStreaming is cleared first, so it stays false even if a later step throws; exceptions
        /// are only logged. Drop is not raised here, so callers that need it raise it themselves.
        /// </summary>
        private void CloseSession()
        {
            this.IsStreaming = false;

            try
            {
                WaveAudioInterface.WaveInDataReceived -=
                    this.WaveAudioInterface_WaveInDataReceived;

                this.info.Client.OnReceive -= this.Client_OnReceive;
                this.mediaEndpoint.Close();
                this.IsStreaming = false;
                Logger.Warn("Session Closed: " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
                ConnectionLogger.Info("Port: RTSP | Session Closed: " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
            }
            catch (System.Exception e)
            {
                Logger.Error("Could not Close Session - Exception Occurred", e);
            }
        }

        /// <summary>
        /// The result says whether the connection stays open; responses and unknown message types
        /// close it.
        /// </summary>
        private bool ParseMessage(
            StreamCoders.Rtsp.RTSPMessage msg,
            StreamCoders.Network.TransportCompletionParameters completion)
        {
            if (msg.MessageType == StreamCoders.Rtsp.MessageTypes.Request)
            {
                System.Console.WriteLine("Request:\n{0}", msg.Request.ToString());
                return this.ParseRequest(msg.Request, completion);
            }

            if (msg.MessageType == StreamCoders.Rtsp.MessageTypes.Response)
            {
                return this.ParseResponse(msg.Response, completion);
            }

            return false;
        }

        /// <summary>
        /// Returns true to keep the connection open. A false return closes the socket in
        /// Client_OnReceive; this happens after TEARDOWN, for any method not handled here and after
        /// a failed check.
        /// </summary>
        private bool ParseRequest(
            StreamCoders.Rtsp.RTSPRequest request,
            StreamCoders.Network.TransportCompletionParameters completion)
        {
            // Determine what kind of request we got in and choose how to handle it
            if (request.MethodType == StreamCoders.Rtsp.MethodTypes.Options)
            {
                this.RespondWith(request, 200);
                return true;
            }

            if (request.MethodType == StreamCoders.Rtsp.MethodTypes.Describe)
            {
                var requestedResource = request.RequestLine.RequestURL.ToString();
                // The requested URL names the resource. A failed sanity check answers 500 and ends
                // the connection.
                this.mediaEndpoint = new AacMediaEndpoint(requestedResource);

                if (!this.mediaEndpoint.CheckSanity())
                {
                    this.RespondWith(request, 500);
                    return false;
                }

                // The media description is kept for SETUP and PLAY, and its SDP becomes the
                // DESCRIBE body.
                info.SetupInfo = this.mediaEndpoint.GetMediaDescription();
                var sdp = info.SetupInfo.SetupResponseSdp;

                info.SendToClient(
                    StreamCoders.Rtsp.RTSPResponse.CreateFrom(
                        request,
                        200,
                        sdp,
                        new StreamCoders.Rtsp.BaseHeader[]
                        {
                            new StreamCoders.Rtsp.UserAgent()
                        }));
                return true;
            }

            if (request.MethodType == StreamCoders.Rtsp.MethodTypes.Setup)
            {
                // According to RFC2326, the server must generate a unique session id;
                // we choose to have a randomized session ID
                if (info.SessionId == 0)
                {
                    // One id per connection: it is generated on the first SETUP and reused for
                    // later tracks. Random.Next is non-negative, and 0 means no id has been
                    // assigned yet.
                    info.SessionId = this.randomizer.Next();
                }

                var requestUrl = request.RequestLine.RequestURL;
                // This containment test is case-sensitive. A URL without "trackID=" gets 404, and
                // the connection is closed.
                if (requestUrl.Path.IndexOf("trackID=") == -1)
                {
                    this.RespondWith(request, 404);
                    return false;
                }

                // Finds the path segment holding the track id, ignoring case. For example, segment
                // "trackID=1" gives Substring(8, 1) = "1", so trackID is 1. Without a match,
                // trackID stays -1.
                var split = requestUrl.Path.Split('/');
                var srch = "TRACKID=";
                var trackID = -1;
                foreach (var sp in split)
                {
                    if (sp.ToUpper().IndexOf(srch) != -1)
                    {
                        trackID = System.Int32.Parse(sp.Substring(sp.ToUpper().IndexOf(srch) + srch.Length,
                            sp.Length - srch.Length));
                    }
                }

                var transport
                    = (request as StreamCoders.Rtsp.BaseMessage).FindHeader(
                        StreamCoders.Rtsp.HeaderTypes.Transport)
                    as StreamCoders.Rtsp.Transport;


                // Only unicast is served. Anything else gets 461, and the connection is closed.
                if (transport.Scheme != "unicast")
                {
                    this.RespondWith(request, 461); // RFC 2326: Unsupported transport
                    return false;
                }

                var track = info.SetupInfo.FindTrackDetail(trackID);
                var setupResponse
                    = StreamCoders.Rtsp.RTSPResponse.CreateFrom(
                        request,
                        200,
                        null,
                        new StreamCoders.Rtsp.BaseHeader[]
                        {
                            new StreamCoders.Rtsp.UserAgent
                            {
                            }
                        });

                // In interleaved TCP mode, RTP and RTCP share the RTSP connection on two channel
                // numbers.
                if (transport.TransportProtocol
                    == "RTP/AVP/TCP")
                {
                    track.Interleaved = true;

                    // These are channels chosen by the client. For example, "4-5" gives RTP 4 and
                    // RTCP 5, and a single "4" gives RTCP 5.
                    if (!string.IsNullOrEmpty(transport.Interleaved))
                    {
                        var split2 = transport.Interleaved.Split('-');
                        if (split2.Length > 0)
                        {
                            var rtpInterleave = byte.Parse(split2[0]);
                            var rtcpInterleave = (byte)(rtpInterleave + 1);
                            if (split2.Length == 2)
                            {
                                rtcpInterleave = byte.Parse(split2[1]);
                            }

                            track.RtpInterleaveChannel = rtpInterleave;
                            track.RtcpInterleaveChannel = rtcpInterleave;
                        }
                    }
                    else
                    {
                        // The client named no channels, so the next two free ones are assigned.
                        track.RtpInterleaveChannel = this.interleaveChannelIncrementor++;
                        track.RtcpInterleaveChannel = this.interleaveChannelIncrementor++;
                    }


                    // Create the TCP Participant
                    var participant
                        = new TCPParticipant(
                            info.Client,
                            track.RtpInterleaveChannel,
                            track.RtcpInterleaveChannel);

                    // Incoming RTCP may close the session. The first RTP packet sent is followed
                    // by a sender report.
                    participant.OnRtcpReceive += this.Part_OnRtcpReceive;
                    participant.Start();
                    participant.ForceSenderReportAfterNextUpdate();

                    // The track takes the participant's SSRC and the participant itself;
                    // StreamInThread later sends through that participant.
                    track.SynchronizationSource = participant.SSRC;
                    track.rtpParticipant = participant;
                    this.mediaEndpoint.CompleteInitialization(track);

                    // The reply echoes the transport protocol and the channels actually used.
                    var response
                        = new StreamCoders.Rtsp.Transport
                          {
                              TransportProtocol = transport.TransportProtocol,
                              Interleaved
                                  = string.Format(
                                      "{0}-{1}",
                                      track.RtpInterleaveChannel,
                                      track.RtcpInterleaveChannel)
                          };

                    setupResponse.AddBaseHeader(response);
                }
                else
                {
                    // In UDP mode, media goes to this connection's remote address, on the track's
                    // RTP port.
                    track.Interleaved = false;

                    // Perhaps Client_Port was set, perhaps not.
                    if (!string.IsNullOrEmpty(transport.Client_port))
                    {
                        // For example, "5000-5001" gives RTP 5000 and RTCP 5001, and a single
                        // "5000" gives RTCP 5001. Without client_port, the track's ports keep
                        // their previous values.
                        var split2 = transport.Client_port.Split('-');
                        if (split2.Length > 0)
                        {
                            var rtpPort = System.Int32.Parse(split2[0]);
                            var rtcpPort = rtpPort + 1;
                            if (split2.Length == 2)
                            {
                                rtcpPort = System.Int32.Parse(split2[1]);
                            }

                            track.RtpPort = rtpPort;
                            track.RtcpPort = rtcpPort;
                        }
                    }

                    // Create the UDP Participant
                    var participant
                        = StreamCoders.Rtp.ParticipantHelper.CreateUdpParticipant(
                            System.Net.IPAddress.Any,
                            0,
                            (completion.RemoteEndpoint as System.Net.IPEndPoint).Address,
                            track.RtpPort);

                    // Incoming RTCP is handled the same way as in the TCP branch, and a sender
                    // report follows the first RTP packet.
                    participant.OnRtcpReceive += this.Part_OnRtcpReceive;
                    participant.Start();
                    participant.ForceSenderReportAfterNextUpdate();

                    track.SynchronizationSource = participant.SSRC;
                    track.rtpParticipant = participant;
                    this.mediaEndpoint.CompleteInitialization(track);

                    // server_port reports the local RTP and RTCP ports the participant ended up
                    // with.
                    var response
                        = new StreamCoders.Rtsp.Transport
                          {
                              Server_port
                                  = string.Format(
                                      "{0}-{1}",
                                      participant.LocalInfo.Rtp.Port,
                                      participant.LocalInfo.Rtcp.Port)
                          };

                    setupResponse.AddBaseHeader(response);
                }

                // Every SETUP reply carries this connection's session id.
                var session = new StreamCoders.Rtsp.Session
                              {
                                  SessionID = info.SessionId.ToString()
                              };
                setupResponse.AddBaseHeader(session);

                info.SendToClient(setupResponse);

                return true;
            }

            // PLAY does an optional seek, sends an RTP-Info reply, and then starts the live audio.
            if (request.MethodType == StreamCoders.Rtsp.MethodTypes.Play)
            {
                // Check for a Range header - and Seek
                var header = (request as StreamCoders.Rtsp.BaseMessage).FindHeader(
                    StreamCoders.Rtsp.HeaderTypes.Range);

                if (header != null)
                {
                    // An npt value such as "10.5-" splits into "10.5" and "", so the endpoint
                    // seeks to 10.5 s; the end of the range is ignored.
                    var split = (header as StreamCoders.Rtsp.Range).Npt.Split('-');
                    if (split.Length > 0)
                    {
                        var start = double.Parse(split[0]);
                        this.mediaEndpoint.Seek(System.TimeSpan.FromSeconds(start), info.SetupInfo);
                    }
                }

                // Reports the recent RTP timestamp and sequence number of the described track,
                // along with its track id.
                var rtpinfo = new StreamCoders.Rtsp.RTPInfo();
                var rtpinfo_url = new StreamCoders.Rtsp.RTPInfoStreamURL
                                  {
                                      RtpTime = info.SetupInfo.Detail.RecentTimestamp,
                                      Sequence = info.SetupInfo.Detail.RecentSequenceNumber,
                                      Url = new StreamCoders.Rtsp.URL(
                                          string.Format("trackID={0}", info.SetupInfo.Detail.RtspTrackId))
                                  };

                rtpinfo.Tracks.Add(rtpinfo_url);

                var resp = StreamCoders.Rtsp.RTSPResponse.CreateFrom(
                    request,
                    200,
                    null,
                    new StreamCoders.Rtsp.BaseHeader[]
                    {
                        new StreamCoders.Rtsp.UserAgent()
                    });
                resp.AddBaseHeader(rtpinfo);

                info.SendToClient(resp);

                // And trigger the transmission of media packets
                WaveAudioInterface.WaveInDataReceived -=
                    this.WaveAudioInterface_WaveInDataReceived;
                // The handler is removed just before it is added, so a repeated PLAY does not
                // subscribe twice and send every buffer twice.
                WaveAudioInterface.WaveInDataReceived +=
                    this.WaveAudioInterface_WaveInDataReceived;
                info.streamPaused = false;
                this.IsStreaming = true;

                return true;
            }

            // TEARDOWN answers 200, closes the session and raises Drop. It then falls through to
            // return false, so the socket is closed as well.
            if (request.MethodType == StreamCoders.Rtsp.MethodTypes.Teardown)
            {
                Logger.Warn("Teardown Requested: " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
                this.RespondWith(request, 200);
                this.CloseSession();

                this.Drop?.Invoke(this, new ClientDropEventArgs(this.Host, "Teardown"));
            }

            return false;
        }

        /// <summary>
        /// Responses from the client are only printed; returning false closes the connection.
        /// </summary>
        private bool ParseResponse(
            StreamCoders.Rtsp.RTSPResponse response,
            StreamCoders.Network.TransportCompletionParameters completion)
        {
            System.Console.WriteLine("*** Response received:\n{0}", response.ToString());

            return false;
        }

        /// <summary>
        /// Each RTCP packet from the client makes the participant add a sender report after its
        /// next RTP packet. An RTCP BYE closes the session without raising Drop.
        /// </summary>
        private void Part_OnRtcpReceive(
            object sender,
            StreamCoders.Rtp.RTCPCompoundPacket Packet,
            System.ArraySegment<byte> RawPacket,
            System.Net.EndPoint remoteEndpoint)
        {
            (sender as StreamCoders.Rtp.IRTPParticipant).ForceSenderReportAfterNextUpdate();

            if (Packet.Contains(StreamCoders.Rtp.RTCPType.Bye))
            {
                Logger.Warn("RTCP-BYE Received: " + info?.ConnectionInfo?.RemoteEndpoint?.ToString());
                this.CloseSession();
            }
        }

        /// <summary>
        /// Packetizes one captured buffer for the audio track through the media endpoint and sends
        /// it via that track's participant. Nothing is sent when there is no audio track.
        /// </summary>
        private void StreamInThread(StreamCoders.MediaBuffer<byte> data)
        {
            // ReSharper disable once PossibleNullReferenceException
            var track = info.SetupInfo.FindTrackDetail(
                StreamCoders.TrackCategories.Audio);
            if (track != null)
            {
                var pack = this.mediaEndpoint.GetNextPacket(track, data);
                track.rtpParticipant.Send(pack);
            }
        }

        /// <summary>
        /// Runs for every captured buffer after PLAY. Each buffer is sent on a new thread, so this
        /// code does not order the sends of consecutive buffers.
        /// </summary>
        private void WaveAudioInterface_WaveInDataReceived(object sender, StreamCoders.MediaBuffer<byte> data)
        {
            new System.Threading.Thread(() =>
                                        {
                                            this.StreamInThread(data);
                                        }).Start();
        }
    }
}
