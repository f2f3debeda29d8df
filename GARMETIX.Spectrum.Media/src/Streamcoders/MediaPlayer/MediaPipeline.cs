using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using StreamCoders;
using StreamCoders.Codecs;

namespace GARMETIX.Spectrum.Media.Streamcoders.MediaPlayer
{
    public delegate void OnAudioSamplesDelegate(object sender, IMediaBuffer<byte> samples);

    /// <summary>
    /// Asks the listener how many seconds of audio it still has queued.
    /// </summary>
    public delegate double OnGetCurrentAudioFullnessDelegate(object sender);

    public class AudioTrack
    {
        public int BitsPerSample;
        public int Channels;
        public int SampleFrequency;
        public double Duration; // seconds
    }

    /// <summary>
    /// Plays a recording of ADTS-framed AAC (as AacWriter writes it): its own thread decodes frame
    /// by frame into 16-bit PCM for OnAudioSamples, keeping the listener about half a second ahead
    /// (OnGetAudioFullness).
    /// </summary>
    public class MediaPipeline
    {
        private const double AheadSeconds = 0.5;

        private readonly AacDecoder decoder = new AacDecoder();
        private readonly string filename;
        private readonly List<Frame> frames = new List<Frame>();
        private byte[] content;
        private volatile int next;
        private Thread thread;
        private AudioTrack track;
        private volatile bool stopping;

        public MediaPipeline(string filename)
        {
            this.filename = filename;
        }

        public event OnAudioSamplesDelegate OnAudioSamples;
        public event OnGetCurrentAudioFullnessDelegate OnGetAudioFullness;

        public bool IsActive { get; private set; }

        public bool IsPaused { get; private set; }

        /// <summary>
        /// Seconds from the start to the next frame to be decoded; setting it moves to the first
        /// frame at or after the value (past the end: Duration).
        /// </summary>
        public double Position
        {
            get
            {
                int index = next;
                return index < frames.Count ? frames[index].Start : track.Duration;
            }
            set
            {
                int index = frames.FindIndex(f => f.Start >= value);
                next = index < 0 ? frames.Count : index;
            }
        }

        /// <summary>
        /// The file exists and starts with an ADTS sync word.
        /// </summary>
        public bool CheckSanity()
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            content = File.ReadAllBytes(filename);
            return content.Length > 7 && content[0] == 0xFF && (content[1] & 0xF0) == 0xF0;
        }

        /// <summary>
        /// Indexes the frames and reads the format from the first header; false when the file holds
        /// no whole frame.
        /// </summary>
        public bool Setup()
        {
            frames.Clear();
            int position = 0;
            double start = 0;
            int channels = 0, sampleRate = 0;
            while (position + 7 <= content.Length && content[position] == 0xFF && (content[position + 1] & 0xF0) == 0xF0)
            {
                int headerLength = (content[position + 1] & 1) == 1 ? 7 : 9;
                int frameLength = ((content[position + 3] & 3) << 11) | (content[position + 4] << 3) | (content[position + 5] >> 5);
                int index = (content[position + 2] >> 2) & 0x0F;
                if (frameLength < headerLength || position + frameLength > content.Length || index >= AacWriter.SamplingFrequencies.Length)
                {
                    break;
                }
                sampleRate = AacWriter.SamplingFrequencies[index];
                channels = ((content[position + 2] & 1) << 2) | (content[position + 3] >> 6);
                var frame = new Frame { Offset = position + headerLength, Length = frameLength - headerLength, Start = start };
                frames.Add(frame);
                start += Decode(frame).Length / (2.0 * channels * sampleRate);
                position += frameLength;
            }
            if (frames.Count == 0 || channels == 0)
            {
                return false;
            }
            track = new AudioTrack { BitsPerSample = 16, Channels = channels, SampleFrequency = sampleRate, Duration = start };
            return true;
        }

        public AudioTrack GetAudioConfiguration()
        {
            return track;
        }

        public void Start()
        {
            stopping = false;
            IsPaused = false;
            IsActive = true;
            thread = new Thread(DecodingThreadProc) { IsBackground = true, Name = "MediaPipeline" };
            thread.Start();
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void Stop()
        {
            stopping = true;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
            thread = null;
            IsActive = false;
        }

        private byte[] Decode(Frame frame)
        {
            return decoder.Decode(content, frame.Offset, frame.Length);
        }

        private void DecodingThreadProc()
        {
            while (!stopping)
            {
                int index = next;
                if (IsPaused || index >= frames.Count || (OnGetAudioFullness != null && OnGetAudioFullness(this) > AheadSeconds))
                {
                    Thread.Sleep(10);
                    continue;
                }
                byte[] pcm = Decode(frames[index]);
                next = index + 1;
                OnAudioSamples?.Invoke(this, new MediaBuffer<byte>(pcm));
            }
        }

        private class Frame
        {
            public int Offset;
            public int Length;
            public double Start;
        }
    }
}
