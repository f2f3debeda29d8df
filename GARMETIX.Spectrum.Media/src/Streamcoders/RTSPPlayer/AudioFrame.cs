namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer
{
    /// <summary>
    /// Decoded audio samples along with their channel count and sample frequency.
    /// </summary>
    public class AudioFrame
    {
        public int Channels;
        public double Discontinuity; // If this is > 0, then we just switched to a new timeframe!
        public int Frequency;
        public byte[] RawBuffer;
    }
}
