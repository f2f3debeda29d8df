/*
 * Drives the RTSP control side for one URL. Discover connects and sends OPTIONS then DESCRIBE,
 * ParseSession turns the returned SDP into SubStreamDescriptors, and Teardown stops them and ends
 * the session. ParseSession depends on the DiscoveryReport that Discover stores, and GetDescriptor
 * hands out the first parsed track. All descriptors share the one ClientSession created in
 * Discover, so Discover must run first.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer
{
    /// <summary>
    ///     The client side of one RTSP stream: OPTIONS and DESCRIBE (Discover), the SDP's AAC audio
    ///     tracks (ParseSession) and TEARDOWN. Each track is set up and received by its SubStreamDescriptor.
    /// </summary>
    public class RtspPlayerSession
    {
        private readonly string url;
        private System.Collections.Generic.List<SubStreamDescriptor> descriptors;
        private StreamCoders.Rtsp.Extensions.ClientSession session;

        public RtspPlayerSession(string url)
        {
            this.url = url;
        }

        public StreamCoders.Rtsp.Extensions.DiscoveryReport DiscoveryReport { get; private set; }

        public System.Action<string> Log { get; set; }

        /// <summary>
        ///     Connects and asks for the session description. TransportEstablished tells whether the
        ///     connection was made, Successful whether DESCRIBE answered 200 with a description.
        /// </summary>
        public StreamCoders.Rtsp.Extensions.DiscoveryReport Discover(StreamCoders.Rtsp.Extensions.DeliveryMethod method)
        {
            this.session = new StreamCoders.Rtsp.Extensions.ClientSession(new StreamCoders.Rtsp.URL(this.url));
            this.DiscoveryReport = new StreamCoders.Rtsp.Extensions.DiscoveryReport { Session = this.session };
            this.DiscoveryReport.TransportEstablished = this.session.Connect(5000);
            // When Connect fails, the report keeps Successful false, so ParseSession later returns
            // null.
            if (!this.DiscoveryReport.TransportEstablished)
            {
                this.Write("Cannot connect to " + this.url);
                return this.DiscoveryReport;
            }

            // The OPTIONS reply is not examined; only the DESCRIBE transaction is kept in the
            // report.
            this.session.Send(new StreamCoders.Rtsp.RTSPRequest(StreamCoders.Rtsp.MethodTypes.Options, new StreamCoders.Rtsp.URL(this.url)));
            var describe = new StreamCoders.Rtsp.RTSPRequest(StreamCoders.Rtsp.MethodTypes.Describe, new StreamCoders.Rtsp.URL(this.url));
            describe.AddBaseHeader(new StreamCoders.Rtsp.BaseHeader(StreamCoders.Rtsp.HeaderTypes.Other, "Accept") { Value = "application/sdp" });
            this.DiscoveryReport.Transaction = this.session.Send(describe);

            var response = this.DiscoveryReport.Transaction.Response;
            // Both a 200 code and a body are required, because ParseSession reads the SDP from
            // that body.
            this.DiscoveryReport.Successful = response != null && response.ResponseLine.ResponseCode == 200
                                              && response.Body != null;
            this.Write("DESCRIBE: " + (response == null ? "no answer" : response.ResponseLine.ResponseCode.ToString()));
            return this.DiscoveryReport;
        }

        /// <summary>
        ///     One descriptor per mpeg4-generic audio track of the description; null when discovery
        ///     failed or there is none.
        /// </summary>
        public System.Collections.Generic.List<SubStreamDescriptor> ParseSession()
        {
            if (this.DiscoveryReport == null || !this.DiscoveryReport.Successful)
            {
                return null;
            }

            var list = new System.Collections.Generic.List<SubStreamDescriptor>();
            SubStreamDescriptor current = null;
            // Splitting on '\n' and trimming each line also strips the '\r' of CRLF line endings.
            foreach (var raw in this.DiscoveryReport.Transaction.Response.Body.Split('\n'))
            {
                var line = raw.Trim();
                if (line.StartsWith("m="))
                {
                    // Each m= line opens a media section, and a non-audio section sets current to
                    // null so its attributes are skipped. The descriptor's index is the number of
                    // tracks accepted so far, which sets its interleaved channels: the first
                    // accepted track asks for 0-1, the second for 2-3.
                    current = line.StartsWith("m=audio") ? new SubStreamDescriptor(this.session, this.url, list.Count) : null;
                }
                else if (current != null && line.StartsWith("a=rtpmap:"))
                {
                    // a=rtpmap:96 mpeg4-generic/8000/1
                    var encoding = line.Substring(line.IndexOf(' ') + 1).Split('/');
                    if (encoding[0].Equals("mpeg4-generic", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // In the example, the text after the space splits into mpeg4-generic, 8000
                        // and 1, giving Frequency 8000 and Channels 1. Without the third part, one
                        // channel is assumed.
                        current.Frequency = int.Parse(encoding[1]);
                        current.Channels = encoding.Length > 2 ? int.Parse(encoding[2]) : 1;
                        list.Add(current);
                    }
                }
                else if (current != null && line.StartsWith("a=control:"))
                {
                    // Because the descriptor is already in the list, a control line that follows
                    // the rtpmap still reaches it.
                    current.Control = line.Substring("a=control:".Length);
                }
            }

            this.descriptors = list;
            return list.Count > 0 ? list : null;
        }

        public SubStreamDescriptor GetDescriptor()
        {
            return this.descriptors != null && this.descriptors.Count > 0 ? this.descriptors[0] : null;
        }

        public void Teardown()
        {
            // Stopping each descriptor first unhooks its data handler and ends its delivery thread
            // before the session is torn down.
            if (this.descriptors != null)
            {
                foreach (var descriptor in this.descriptors)
                {
                    descriptor.Stop();
                }
            }

            if (this.session != null)
            {
                this.session.Teardown();
            }
        }

        private void Write(string text)
        {
            if (this.Log != null)
            {
                this.Log(text);
            }
        }
    }
}
