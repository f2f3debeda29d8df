/*
 * Encodes each live input buffer into one AAC access unit and appends it to a file behind a 7-byte
 * ADTS header. Init creates the file, and Start and Stop subscribe to and leave
 * WaveAudioInterface.WaveInDataReceived. A lock shared by the handler and Stop keeps a write from
 * meeting the close. Buffers that arrive before Init or after Stop are encoded but not written.
 */
using System;
using System.IO;

using StreamCoders;
using StreamCoders.Codecs;

namespace GARMETIX.Spectrum.Media.Streamcoders
{
    /// <summary>
    /// Records the live input (WaveAudioInterface.WaveInDataReceived) to a file of ADTS-framed AAC, one
    /// frame per input buffer. MediaPipeline plays such files.
    /// </summary>
    public class AacWriter
    {
        #region Methods

        public AacWriter(string filename)
        {
            this.filename = filename;
        }

        public void Init()
        {
            file = new FileStream(filename, FileMode.Create, FileAccess.Write);
        }

        public void Start()
        {
            WaveAudioInterface.WaveInDataReceived += WaveAudioInterface_WaveInDataReceived;
        }

        public void Stop()
        {
            WaveAudioInterface.WaveInDataReceived -= WaveAudioInterface_WaveInDataReceived;
            lock (locker)
            {
                if (file != null)
                {
                    file.Close();
                    file = null;
                }
            }
        }

        /// <summary>
        /// The 7-byte ADTS header (no CRC) of an AAC-LC frame holding auLength bytes.
        /// </summary>
        internal static byte[] AdtsHeader(int auLength, int sampleRate, int channels)
        {
            // Example: a 100-byte unit at 8000 Hz mono gives frameLength 107, index 11 and the
            // header FF F1 6C 40 0D 7F FC. The 0xF1 marks MPEG-4 with no CRC, and the 1 in bits
            // 6-7 of byte 2 is the AAC-LC profile. The trailing 0x1F and 0xFC bits hold the
            // variable-rate buffer fullness and one raw block.
            int frameLength = auLength + 7;
            int index = SamplingFrequencyIndex(sampleRate);
            return new byte[]
            {
                0xFF, 0xF1,
                (byte)((1 << 6) | (index << 2) | (channels >> 2)),
                (byte)(((channels & 3) << 6) | (frameLength >> 11)),
                (byte)(frameLength >> 3),
                (byte)(((frameLength & 7) << 5) | 0x1F),
                0xFC
            };
        }

        internal static int SamplingFrequencyIndex(int sampleRate)
        {
            // The table is in ADTS index order, so 44100 gives 4 and 8000 gives 11.
            // MediaPipeline.Setup maps the index back through the same array.
            return Array.IndexOf(SamplingFrequencies, sampleRate);
        }

        private void WaveAudioInterface_WaveInDataReceived(object sender, MediaBuffer<byte> data)
        {
            byte[] au = encoder.Encode(data.Buffer);
            byte[] header = AdtsHeader(au.Length, WaveAudioInterface.SampleRate, WaveAudioInterface.Channels);
            lock (locker)
            {
                if (file != null)
                {
                    file.Write(header, 0, header.Length);
                    file.Write(au, 0, au.Length);
                }
            }
        }

        #endregion

        #region Private Member Variables

        internal static readonly int[] SamplingFrequencies = { 96000, 88200, 64000, 48000, 44100, 32000, 24000, 22050, 16000, 12000, 11025, 8000, 7350 };

        private readonly AacEncoder encoder = new AacEncoder();
        private readonly string filename;
        private readonly object locker = new object();
        private FileStream file;

        #endregion
    }
}
