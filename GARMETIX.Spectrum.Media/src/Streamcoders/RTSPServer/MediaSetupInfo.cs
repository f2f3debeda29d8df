namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     What a media endpoint offers: the SDP answered to DESCRIBE and the tracks it describes.
    /// </summary>
    public class MediaSetupInfo
    {
        public string SetupResponseSdp;

        public System.Collections.Generic.List<TrackDetail> Tracks = new System.Collections.Generic.List<TrackDetail>();

        /// <summary>
        ///     The first track (the live stream has one audio track).
        /// </summary>
        public TrackDetail Detail
        {
            get { return this.Tracks.Count > 0 ? this.Tracks[0] : null; }
        }

        /// <summary>
        ///     The interleaved track whose RTP or RTCP channel carried the slice.
        /// </summary>
        public TrackDetail FindTrackDetail(StreamCoders.Rtsp.InterleaveSlice slice)
        {
            return this.Tracks.Find(t => t.Interleaved
                && (t.RtpInterleaveChannel == slice.ChannelId || t.RtcpInterleaveChannel == slice.ChannelId));
        }

        public TrackDetail FindTrackDetail(int rtspTrackId)
        {
            return this.Tracks.Find(t => t.RtspTrackId == rtspTrackId);
        }

        /// <summary>
        ///     The set-up (active) track of the category, null before SETUP.
        /// </summary>
        public TrackDetail FindTrackDetail(StreamCoders.TrackCategories category)
        {
            return this.Tracks.Find(t => t.Category == category && t.Active);
        }
    }
}
