namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     A resource the RTSP server streams: describes its tracks and turns media buffers into RTP.
    /// </summary>
    public interface IMediaEndpoint
    {
        bool CheckSanity();

        MediaSetupInfo GetMediaDescription();

        void CompleteInitialization(TrackDetail track);

        void Seek(System.TimeSpan position, MediaSetupInfo setupInfo);

        StreamCoders.Rtp.RTPPacket GetNextPacket(TrackDetail track, StreamCoders.MediaBuffer<byte> data);

        void Close();
    }
}
