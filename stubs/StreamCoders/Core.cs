// Stand-in for the StreamCoders media library (not served): media buffers, track categories and
// the AAC codec. The codec is a plain stand-in: no AAC encoder is served, so an "access unit"
// carries the PCM block unchanged and decoding gives it back.
using System;

namespace StreamCoders
{
    public enum TrackCategories { Audio }

    public interface IMediaBuffer<T>
    {
        ArraySegment<T> Buffer { get; }
    }

    public class MediaBuffer<T> : IMediaBuffer<T>
    {
        public MediaBuffer(T[] data) : this(new ArraySegment<T>(data))
        {
        }

        public MediaBuffer(ArraySegment<T> data)
        {
            Buffer = data;
        }

        public ArraySegment<T> Buffer { get; }
    }
}

namespace StreamCoders.Codecs
{
    public class AacEncoder
    {
        public byte[] Encode(ArraySegment<byte> pcm)
        {
            byte[] au = new byte[pcm.Count];
            Array.Copy(pcm.Array, pcm.Offset, au, 0, pcm.Count);
            return au;
        }
    }

    public class AacDecoder
    {
        public byte[] Decode(byte[] au, int offset, int count)
        {
            byte[] pcm = new byte[count];
            Array.Copy(au, offset, pcm, 0, count);
            return pcm;
        }
    }
}
