/*
 * Serves the live audio input as one RTSP track. GetMediaDescription builds the track with random
 * RTP offsets, keeps it in setupInfo and returns an SDP offering mpeg4-generic AAC-hbr.
 * GetNextPacket encodes each PCM buffer into one access unit, puts an AU-header section in front
 * of it and wraps it in an RTP packet. Sequence number and timestamp come from the endpoint's own
 * counters, which are guarded by locker. Close has an effect only after GetMediaDescription has
 * stored setupInfo.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     The live input as the RTSP resource /live/aac/...: one AAC track (RFC 3640, AAC-hbr), each
    ///     input buffer encoded as one access unit and sent as one RTP packet.
    /// </summary>
    public class AacMediaEndpoint : IMediaEndpoint
    {
        /// <summary>
        /// RTP payload types 96 to 127 are dynamic, so the rtpmap line in the SDP is what binds 96
        /// to this AAC format.
        /// </summary>
        private const int PayloadType = 96;
        private readonly StreamCoders.Codecs.AacEncoder encoder = new StreamCoders.Codecs.AacEncoder();
        private readonly object locker = new object();
        private readonly StreamCoders.Rtsp.URL url;
        /// <summary>
        /// This count is added to SequenceNumberOffset to give each packet's sequence number.
        /// </summary>
        private uint packetCount;
        /// <summary>
        /// The total number of PCM samples sent, which is the RTP timestamp advance at the 8000 Hz
        /// MediaClock.
        /// </summary>
        private uint samplesSent;
        private MediaSetupInfo setupInfo;

        public AacMediaEndpoint(string url)
        {
            this.url = new StreamCoders.Rtsp.URL(url);
        }

        public bool CheckSanity()
        {
            return this.url.Path.StartsWith("/live/aac", System.StringComparison.OrdinalIgnoreCase);
        }

        public MediaSetupInfo GetMediaDescription()
        {
            // Random starting sequence numbers and timestamps follow RTP practice. The sequence
            // offset lies in 0..65535.
            var random = new System.Random();
            var track = new TrackDetail
                        {
                            Category = StreamCoders.TrackCategories.Audio,
                            ContainerTrackId = -1,
                            RtspTrackId = 1,
                            PayloadType = PayloadType,
                            MediaClock = WaveAudioInterface.SampleRate,
                            SequenceNumberOffset = (uint)random.Next(0x10000),
                            TimestampOffset = random.Next()
                        };
            // The Recent values start at the offsets, and GetNextPacket moves them to the next
            // packet's values.
            track.RecentSequenceNumber = track.SequenceNumberOffset;
            track.RecentTimestamp = track.TimestampOffset;

            // AudioSpecificConfig: AAC-LC (2), sampling frequency index, channel configuration.
            var config = (2 << 11) | (AacWriter.SamplingFrequencyIndex(WaveAudioInterface.SampleRate) << 7)
                         | (WaveAudioInterface.Channels << 3);
            // setupInfo is kept so Close can reach the track. The SDP writes config as four hex
            // digits: if the sampling-frequency index is 11, config is 0x1000 | 0x580 | 0x8,
            // written as 1588.
            this.setupInfo = new MediaSetupInfo();
            this.setupInfo.Tracks.Add(track);
            // sizelength=13 and indexlength=3 must match the AU-header that GetNextPacket writes.
            // The trailing empty element makes the text end with CRLF.
            this.setupInfo.SetupResponseSdp = string.Join(
                "\r\n",
                "v=0",
                "o=- " + random.Next() + " 1 IN IP4 0.0.0.0",
                "s=GARMETIX live audio",
                "t=0 0",
                "a=control:*",
                "m=audio 0 RTP/AVP " + PayloadType,
                string.Format("a=rtpmap:{0} mpeg4-generic/{1}/{2}", PayloadType, WaveAudioInterface.SampleRate, WaveAudioInterface.Channels),
                string.Format("a=fmtp:{0} streamtype=5;profile-level-id=15;mode=AAC-hbr;sizelength=13;indexlength=3;indexdeltalength=3;config={1:X4}", PayloadType, config),
                "a=control:trackID=" + track.RtspTrackId,
                "");
            return this.setupInfo;
        }

        public void CompleteInitialization(TrackDetail track)
        {
            // Once Active is set, FindTrackDetail(category) can find this track.
            track.Active = true;
        }

        public void Seek(System.TimeSpan position, MediaSetupInfo setupInfo)
        {
            // A live input has no earlier or later position: playback always starts at now.
        }

        public StreamCoders.Rtp.RTPPacket GetNextPacket(TrackDetail track, StreamCoders.MediaBuffer<byte> data)
        {
            var au = this.encoder.Encode(data.Buffer);

            // AU-headers-length (16 bits: one AU-header), then the AU-header: 13-bit size, 3-bit index 0.
            var payload = new byte[4 + au.Length];
            // Byte 0 stays 0, so the AU-headers-length is 16 bits. Example: an AU of 300 bytes
            // (0x12C) gives byte 2 = 0x09 and byte 3 = (byte)0x960 = 0x60, and 0x0960 >> 3 is 300.
            // The 13-bit field holds sizes up to 8191.
            payload[1] = 16;
            payload[2] = (byte)(au.Length >> 5);
            payload[3] = (byte)(au.Length << 3);
            System.Array.Copy(au, 0, payload, 4, au.Length);

            // The lock keeps the counters and the track's Recent values consistent when callers
            // run concurrently.
            lock (this.locker)
            {
                var packet = new StreamCoders.Rtp.RTPPacket
                             {
                                 Marker = true,
                                 PayloadType = track.PayloadType,
                                 SequenceNumber = (ushort)(track.SequenceNumberOffset + this.packetCount),
                                 Timestamp = (uint)track.TimestampOffset + this.samplesSent,
                                 SSRC = track.SynchronizationSource,
                                 Payload = payload
                             };
                this.packetCount++;
                // Samples are bytes / (16 / 8 × 1), so a 320-byte buffer adds 160, which is 20 ms
                // at 8000 Hz.
                this.samplesSent += (uint)(data.Buffer.Count
                                           / (WaveAudioInterface.BitsPerSample / 8 * WaveAudioInterface.Channels));
                // After this, the Recent values describe the next packet to be sent, not the one
                // being returned.
                track.RecentSequenceNumber = (ushort)(track.SequenceNumberOffset + this.packetCount);
                track.RecentTimestamp = (int)((uint)track.TimestampOffset + this.samplesSent);
                return packet;
            }
        }

        public void Close()
        {
            // When GetMediaDescription was never called, there is no track to stop.
            if (this.setupInfo == null)
            {
                return;
            }

            foreach (var track in this.setupInfo.Tracks)
            {
                track.Active = false;
                if (track.rtpParticipant != null)
                {
                    track.rtpParticipant.Stop();
                }
            }
        }
    }
}
