namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    public class TrackDetail
    {
        /*
         *  Track description
         */

        /// <summary>
        ///     Determines if this track is relevant and must be summoned on play calls
        /// </summary>
        public bool Active;

        /// <summary>
        ///     The general category of the track. This determines what NetCoders-decoders can decode this track.
        /// </summary>
        public StreamCoders.TrackCategories Category;

        public int ContainerTrackId; // Container Demuxer Track ID, -1 if unknown
        public System.TimeSpan InitialPresentationTime;

        /// <summary>
        /// 90000 ticks per second, so a 40 ms video frame advances the timestamp by 3600.
        /// </summary>
        public int MediaClock = 90000; // Always defaults to RTP standard, 90KHZ clock for A/V
        public int PayloadType; // Payload type of outgoing packets of this track
        public uint RecentSequenceNumber; // Sequence number after playback has begun
        public int RecentTimestamp; // RTP-Timestamp after playback has begun
        public System.TimeSpan RecentPresentationTime = System.TimeSpan.FromSeconds(0);

        public StreamCoders.Rtp.ParticipantSenderInformation SenderInformation
            = new StreamCoders.Rtp.ParticipantSenderInformation();

        public int RtcpPort; // Only applicable if Interleaved is false
        public StreamCoders.Rtp.IRTPParticipant rtpParticipant; // Reference to the participant handling this track
        public int RtpPort; // Only applicable if Interleaved is false
        public int RtspTrackId; // RTSP Track ID, -1 if unknown
        public uint SequenceNumberOffset; // RTP sequence number offset. THis is randomly decided
        public uint SynchronizationSource; // The SSRC assigned to this track
        public int TimestampOffset; // RTP timestamp offset. This is randomly decided
        public bool Interleaved { get; set; }
        public byte RtcpInterleaveChannel { get; set; }
        public byte RtpInterleaveChannel { get; set; }

        /// <summary>
        /// True while the media sent runs less than threshold ahead of wall-clock playback. For
        /// example, Initial 0 s and Recent 12 s with playback started 10 s ago give diff 2 s, and
        /// with a threshold of 3 s it returns true. A negative diff means sending has fallen
        /// behind, and it is also true.
        /// </summary>
        public bool CanBufferAhead(System.DateTime startTime, System.TimeSpan threshold)
        {
            var playbackTime = System.DateTime.Now - startTime;

            var diff = (this.RecentPresentationTime - this.InitialPresentationTime) - playbackTime;

            return diff < threshold;
        }
    }
}
