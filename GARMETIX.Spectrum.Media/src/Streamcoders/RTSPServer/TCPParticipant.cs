/*
 * Carries RTP and RTCP for one track over the client's RTSP TCP connection, on two interleave
 * channel numbers chosen at SETUP. Outgoing packets are wrapped as interleave slices on the RTP or
 * RTCP channel and written to the socket. Incoming slices arrive through AddSlice from RtspClient
 * and are raised as OnRtpReceive or OnRtcpReceive according to their channel. Every sent RTP
 * packet updates the sender statistics. After ForceSenderReportAfterNextUpdate, the next RTP
 * packet is followed by a sender report built from those statistics.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     This is a convenience class to implement a TCP interleaved RTCP Participant
    /// </summary>
    internal class TCPParticipant : StreamCoders.Rtp.IRTPParticipant
    {
        private readonly byte rtcpChannel;
        private readonly byte rtpChannel;
        private StreamCoders.Network.TcpNetworkClient client;
        /// <summary>
        /// One-shot flag, consumed by the next RTP Send.
        /// </summary>
        private bool ForceSenderReportNext;

        private StreamCoders.Rtp.ParticipantSenderInformation senderInformation
            = new StreamCoders.Rtp.ParticipantSenderInformation();

        public TCPParticipant(
            StreamCoders.Network.TcpNetworkClient client,
            byte rtpChannel,
            byte rtcpChannel)
        {
            this.client = client;
            this.rtpChannel = rtpChannel;
            this.rtcpChannel = rtcpChannel;
            // A random SSRC from a clock-seeded Random.
            this.SSRC = (uint)new System.Random((int)System.DateTime.Now.Ticks).Next();
        }

        public StreamCoders.Rtp.RTPParticipantInfo LocalInfo { get; set; }

        public StreamCoders.Rtp.RTPParticipantInfo RemoteInfo { get; set; }

        public uint SSRC { get; set; }
        public event StreamCoders.Rtp.RtpParticipantRtcpPacketHandler OnRtcpReceive;
        public event StreamCoders.Rtp.RtpParticipantRtpPacketHandler OnRtpReceive;

        /// <summary>
        /// Slices on any other channel are ignored. RTCP slices are raised only when they parse as
        /// a compound packet.
        /// </summary>
        public void AddSlice(StreamCoders.Rtsp.InterleaveSlice slice)
        {
            if (slice.ChannelId == this.rtpChannel)
            {
                var raw = slice.ToByteArray();
                var pack = new StreamCoders.Rtp.RTPPacket(raw);

                /*
                 * We cannot determine which remote endpoint the packet is coming from.
                 * As such we cannot fire the event with the remote endpoint, and cannot fill the rtp remote info structure
                 */
                this.OnRtpReceive?.Invoke(this, pack, new System.ArraySegment<byte>(raw, 0, raw.Length), null);
                return;
            }

            if (slice.ChannelId == this.rtcpChannel)
            {
                var raw = slice.ToByteArray();
                var pack = new StreamCoders.Rtp.RTCPCompoundPacket();
                uint len = 0;

                if (pack.ParseData(raw, ref len) != null)
                {
                    this.OnRtcpReceive?.Invoke(
                        this,
                        pack,
                        new System.ArraySegment<byte>(raw, 0, raw.Length),
                        null);
                }
            }
        }

        public void ForceSenderReportAfterNextUpdate()
        {
            this.ForceSenderReportNext = true;
        }

        /// <summary>
        /// True when the slice belongs to either of this participant's channels.
        /// </summary>
        public bool IsDesignatedParticipant(StreamCoders.Rtsp.InterleaveSlice slice)
        {
            return this.rtpChannel == slice.ChannelId || this.rtcpChannel == slice.ChannelId;
        }

        /// <summary>
        /// Statistics are updated before sending, so a report generated right after includes this
        /// packet. The flag is cleared before the report is sent.
        /// </summary>
        public bool Send(StreamCoders.Rtp.RTPPacket packet)
        {
            this.senderInformation.Update(packet);
            var slice
                = new StreamCoders.Rtsp.InterleaveSlice(
                    packet.ToByteArray(),
                    this.rtpChannel,
                    StreamCoders.Rtsp.InterleaveContentType.TypeRtpOrRtcp);
            this.client.Send(slice.ToByteArray());

            if (this.ForceSenderReportNext)
            {
                this.ForceSenderReportNext = false;
                this.Send(this.senderInformation.GenerateSenderReport());
            }

            return true;
        }

        /// <summary>
        ///     Packetize and transmit a frame.
        /// </summary>
        /// <param name="frame">
        ///     The frame to transmit
        /// </param>
        public void Send(StreamCoders.Rtp.RTPFrame frame)
        {
            // Relies on GetNextPacket reducing PacketCount; the loop ends once the frame has no
            // packets left.
            while (frame.PacketCount > 0)
            {
                this.Send(frame.GetNextPacket());
            }
        }

        public bool Send(StreamCoders.Rtp.RTCPCompoundPacket packet)
        {
            var slice
                = new StreamCoders.Rtsp.InterleaveSlice(
                    packet.ToByteArray(),
                    this.rtcpChannel,
                    StreamCoders.Rtsp.InterleaveContentType.TypeRtpOrRtcp);
            this.client.Send(slice.ToByteArray());
            return true;
        }

        /// <summary>
        /// Start and Stop do nothing, since the socket belongs to the RTSP connection.
        /// </summary>
        public bool Start()
        {
            return true;
        }

        public void Stop()
        {
        }
    }
}
