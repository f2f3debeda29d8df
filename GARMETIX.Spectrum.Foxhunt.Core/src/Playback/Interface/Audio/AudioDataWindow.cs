using System;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Audio
{
    /// <summary>
    /// Audio page of standalone playback: the recording's waveform around the playback position,
    /// drawn by MediaHelper from min/max bins of its samples.
    /// </summary>
    public partial class AudioDataWindow : UserControl
    {
        private const int SampleBinSize = 256;
        private const int BinsPerPixel = 4;

        private long DurationTicks;
        private ScreenParams LastParams = new ScreenParams();
        private float[] MaxData;
        private float[] MinData;

        public AudioDataWindow()
        {
            InitializeComponent();
        }

        public bool HasData { get; private set; }

        public void CurrentTime(long ticks)
        {
            labelTime.Text = TimeSpan.FromTicks(ticks).ToString(@"hh\:mm\:ss\.fff");
            if (MinData != null && MinData.Length > 0 && DurationTicks > 0)
            {
                int binPosition = (int)(MinData.Length * Math.Min(1.0, Math.Max(0.0, (double)ticks / DurationTicks)));
                MediaHelper.DrawNormalizedAudio(ref MinData, ref MaxData, BinsPerPixel, binPosition, LastParams, pictureBox);
            }
        }

        public void Release()
        {
            MinData = MaxData = null;
            if (pictureBox.Image != null)
                pictureBox.Image.Dispose();
            pictureBox.Image = null;
            HasData = false;
        }

        /// <summary>
        /// Takes the audio file beside the data file and the data file's length in ticks. The
        /// waveform is read from WAV files; other audio (the node's .mp4) is played but not drawn.
        /// </summary>
        public void Setup(string filename, long durationTicks)
        {
            DurationTicks = durationTicks;
            if (Path.GetExtension(filename).Equals(".wav", StringComparison.OrdinalIgnoreCase))
            {
                using (var reader = new AudioFileReader(filename))
                using (var samples = new MemoryStream())
                {
                    // AudioFileReader gives 32-bit float samples, the layout MediaHelper reads.
                    reader.CopyTo(samples);
                    samples.Position = 0;
                    MediaHelper.AudioStreamToFloatArray(samples, ref MinData, ref MaxData, SampleBinSize);
                }
            }
            HasData = true;
            CurrentTime(0);
        }
    }
}
