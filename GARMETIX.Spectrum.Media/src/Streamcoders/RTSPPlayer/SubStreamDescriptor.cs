/*
 * Receives one AAC track over the shared RTSP connection and hands it out as ordered PCM frames.
 * Setup asks for interleaved channels and keeps the ones the server grants. Attach then hooks the
 * session's interleaved data, whose handler decodes each RTP packet into the JitterBuffer.
 * Meanwhile a delivery thread takes frames out in sequence order, stamps each with the gap before
 * it and raises OnAudioFrame. Stop unhooks the handler and ends the thread, which then raises
 * OnAudioFrame once more with null and true.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer
{
    public delegate void AudioFrameHandler(AudioFrame frame, bool isTerminated);

    /// <summary>
    ///     One AAC track of an RTSP session: SETUP over the RTSP connection (RTP interleaved), then
    ///     its RTP packets are unpacked (RFC 3640), decoded and ordered in the jitter buffer, and a
    ///     delivery thread raises OnAudioFrame for each frame in turn.
    /// </summary>
    public class SubStreamDescriptor
    {
        public StreamCoders.Rtsp.Extensions.DeliveryMethod deliveryMethod;
        public JitterBuffer jitter = new JitterBuffer();
        public int mediaPort; // RTP port for UDP delivery; ReliableUnicast uses the RTSP connection

        internal int Channels = 1;
        internal string Control;
        internal int Frequency;

        private readonly string baseUrl;
        private readonly StreamCoders.Codecs.AacDecoder decoder = new StreamCoders.Codecs.AacDecoder();
        private readonly StreamCoders.Rtsp.Extensions.ClientSession session;
        private System.Threading.Thread deliveryThread;
        private volatile bool isRunning;
        private byte rtpChannel;

        public SubStreamDescriptor(StreamCoders.Rtsp.Extensions.ClientSession session, string baseUrl, int index)
        {
            this.session = session;
            this.baseUrl = baseUrl;
            // RTP goes on the even channel of the pair and its control traffic on the odd one, so
            // track index 1 asks for 2-3.
            this.rtpChannel = (byte)(2 * index);
        }

        public event AudioFrameHandler OnAudioFrame;

        public bool IsRunning
        {
            get { return this.isRunning; }
        }

        public int JitterFullness
        {
            get { return this.jitter.Count; }
        }

        /// <summary>
        ///     The track's URL: an absolute control as it is, else relative to the session URL.
        /// </summary>
        private string ControlUrl
        {
            get
            {
                if (string.IsNullOrEmpty(this.Control) || this.Control == "*")
                {
                    return this.baseUrl;
                }

                return this.Control.Contains("://") ? this.Control : this.baseUrl.TrimEnd('/') + "/" + this.Control;
            }
        }

        public bool Setup()
        {
            var request = new StreamCoders.Rtsp.RTSPRequest(StreamCoders.Rtsp.MethodTypes.Setup, new StreamCoders.Rtsp.URL(this.ControlUrl));
            request.AddBaseHeader(new StreamCoders.Rtsp.Transport
                                  {
                                      TransportProtocol = "RTP/AVP/TCP",
                                      Scheme = "unicast",
                                      Interleaved = this.rtpChannel + "-" + (this.rtpChannel + 1)
                                  });
            var response = this.session.Send(request).Response;
            if (response == null || response.ResponseLine.ResponseCode != 200)
            {
                return false;
            }

            // The server may pick other channels than those asked for.
            var transport = response.FindHeader(StreamCoders.Rtsp.HeaderTypes.Transport) as StreamCoders.Rtsp.Transport;
            if (transport != null && !string.IsNullOrEmpty(transport.Interleaved))
            {
                // A reply of 4-5 makes the data handler accept channel 4 instead of the requested
                // one.
                this.rtpChannel = byte.Parse(transport.Interleaved.Split('-')[0]);
            }

            return true;
        }

        public void Attach()
        {
            this.session.OnInterleavedData += this.Session_OnInterleavedData;
            this.isRunning = true;
            this.deliveryThread = new System.Threading.Thread(this.DeliveryThreadProc)
                                  { IsBackground = true, Name = "SubStreamDelivery" };
            this.deliveryThread.Start();
        }

        public void Stop()
        {
            this.session.OnInterleavedData -= this.Session_OnInterleavedData;
            this.isRunning = false;
            // The thread check keeps Stop from joining itself when it is called from an
            // OnAudioFrame handler, which runs on the delivery thread. The join waits at most 1000
            // ms.
            if (this.deliveryThread != null && this.deliveryThread != System.Threading.Thread.CurrentThread)
            {
                this.deliveryThread.Join(1000);
            }
        }

        private void DeliveryThreadProc()
        {
            long lastEnd = -1; // RTP time right after the last frame delivered
            while (this.isRunning)
            {
                uint timestamp;
                var frame = this.jitter.Take(out timestamp);
                if (frame == null)
                {
                    System.Threading.Thread.Sleep(5);
                    continue;
                }

                // A later start than the last frame's end means audio is missing in between.
                var gap = lastEnd < 0 ? 0 : (int)(timestamp - (uint)lastEnd);
                frame.Discontinuity = gap > 0 ? gap / (double)this.Frequency : 0;
                lastEnd = (uint)(timestamp + frame.RawBuffer.Length / (2 * this.Channels));

                var handler = this.OnAudioFrame;
                if (handler != null)
                {
                    handler(frame, false);
                }
            }

            var last = this.OnAudioFrame;
            if (last != null)
            {
                // Raised once after the loop ends so that listeners learn the stream has stopped.
                last(null, true);
            }
        }

        private void Session_OnInterleavedData(object sender, StreamCoders.Rtsp.InterleaveSlice slice)
        {
            // Slices on other channels, including this track's odd control channel, are ignored.
            if (slice.ChannelId != this.rtpChannel)
            {
                return;
            }

            var packet = new StreamCoders.Rtp.RTPPacket(slice.Buffer);
            var payload = packet.Payload;

            // AU-headers-length in bits, then 16-bit AU-headers (13-bit size, 3-bit index), then the AUs.
            var headerBits = (payload[0] << 8) | payload[1];
            // Example: headerBits 16 means one 2-byte AU-header, so the first unit starts at
            // offset 4. Header bytes 01 00 give a 32-byte unit.
            var offset = 2 + (headerBits + 7) / 8;
            var pcm = new System.Collections.Generic.List<byte>();
            for (var header = 2; header < 2 + headerBits / 8; header += 2)
            {
                var size = ((payload[header] << 8) | payload[header + 1]) >> 3;
                // All units of the packet are decoded into one PCM frame, filed under the packet's
                // sequence number and timestamp.
                pcm.AddRange(this.decoder.Decode(payload, offset, size));
                offset += size;
            }

            this.jitter.Add(
                packet.SequenceNumber,
                packet.Timestamp,
                new AudioFrame { Channels = this.Channels, Frequency = this.Frequency, RawBuffer = pcm.ToArray() });
        }
    }

    /// <summary>
    ///     Holds received frames in RTP sequence order. Frames that come after a later one was taken,
    ///     or that waited longer than FrameExpiry, are dropped.
    /// </summary>
    public class JitterBuffer
    {
        /// <summary>
        /// MaxValue turns expiry off until a caller sets a shorter span.
        /// </summary>
        public System.TimeSpan FrameExpiry = System.TimeSpan.MaxValue;

        private readonly System.Collections.Generic.SortedList<long, Entry> frames
            = new System.Collections.Generic.SortedList<long, Entry>();

        /// <summary>
        /// Both start at -1, meaning nothing has been added or taken yet. The taken field holds the
        /// highest extended number handed out or skipped.
        /// </summary>
        private long highest = -1;
        private long taken = -1;

        public int Count
        {
            get
            {
                // Add runs on the receiving thread and Take on the delivery thread, so every
                // access locks the list.
                lock (this.frames)
                {
                    return this.frames.Count;
                }
            }
        }

        public void Add(ushort sequence, uint timestamp, AudioFrame frame)
        {
            lock (this.frames)
            {
                // Extend the 16-bit sequence number across wrap-arounds.
                var extended = this.highest < 0 ? sequence : this.highest + (short)(sequence - (ushort)this.highest);
                // Duplicates and numbers at or below the last taken one are dropped, so a packet
                // that arrives after its successors were taken never plays.
                if (extended <= this.taken || this.frames.ContainsKey(extended))
                {
                    return;
                }

                this.highest = System.Math.Max(this.highest, extended);
                this.frames.Add(extended, new Entry { Frame = frame, Timestamp = timestamp, Arrival = System.DateTime.UtcNow });
            }
        }

        public AudioFrame Take(out uint timestamp)
        {
            lock (this.frames)
            {
                // The lowest number present is taken at once without waiting for missing ones.
                // Expired entries are removed and marked taken while the loop moves on to the
                // next.
                while (this.frames.Count > 0)
                {
                    var key = this.frames.Keys[0];
                    var entry = this.frames.Values[0];
                    this.frames.RemoveAt(0);
                    this.taken = key;
                    if (System.DateTime.UtcNow - entry.Arrival <= this.FrameExpiry)
                    {
                        timestamp = entry.Timestamp;
                        return entry.Frame;
                    }
                }
            }

            timestamp = 0;
            return null;
        }

        private class Entry
        {
            public System.DateTime Arrival;
            public AudioFrame Frame;
            public uint Timestamp;
        }
    }
}
