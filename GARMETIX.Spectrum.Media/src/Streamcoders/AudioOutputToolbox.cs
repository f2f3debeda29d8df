/*
 * Plays a recorded file through one of two paths chosen by its extension. MP4 files go through a
 * StreamCoders MediaPipeline whose decoded samples are pushed into a WaveOutput. WAV files go
 * through NAudio: a WaveFileReader feeds a SampleChannel, then a metering provider, then
 * DirectSoundOut. _isLegacyFile records which path LoadFile took, and the other members branch on
 * it, so LoadFile must come before Play, Pause, position and volume calls. CloseFile releases
 * whatever that path created. On the MP4 path, the pipeline asks for buffer fullness and delivers
 * samples through two handlers, and samples become zeros while the shared
 * WaveAudioInterface.Squelched flag is set.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;

using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using GARMETIX.Spectrum.Media.Streamcoders.MediaPlayer;
using StreamCoders;
using StreamCoders.Wave;

namespace GARMETIX.Spectrum.Media.Streamcoders
{
    public class AudioOutputToolbox : Component
    {
        #region Methods

        public AudioOutputToolbox()
        {
            InitializeComponent();
        }

        public void CloseFile()
        {
            if (_isLegacyFile)
            {
                if (waveOutLegacy != null)
                {
                    // Playback stops before the reader it pulls from is closed, and the output
                    // device is disposed last.
                    waveOutLegacy.Stop();
                }

                if (fileWaveStream != null)
                {
                    fileWaveStream.Close();
                    fileWaveStream.Dispose();
                    fileWaveStream = null;
                }

                if (sampleChannel != null)
                {
                    sampleChannel = null;
                }

                if (waveOutLegacy != null)
                {
                    waveOutLegacy.Dispose();
                    waveOutLegacy = null;
                }
            }
            else
            {
                if (pipe != null)
                {
                    // Both handlers use waveOut, so they are detached before the pipeline stops
                    // and waveOut is dropped.
                    pipe.OnAudioSamples -= new OnAudioSamplesDelegate(pipe_OnAudioSamples);
                    pipe.OnGetAudioFullness -= new OnGetCurrentAudioFullnessDelegate(pipe_OnGetAudioFullness);
                    pipe.Stop();
                    pipe = null;
                }
                if (waveOut != null)
                {
                    waveOut.CloseDevice();
                    waveOut = null;
                }
            }
            // Loaded is cleared on both paths, even when nothing was open.
            Loaded = false;
        }


        public void LoadFile(string filename)
        {
            // For example, "clip.mp4" becomes "MP4". Any other extension leaves all state and
            // Loaded unchanged.
            string fileExt = Path.GetExtension(filename).ToUpper().Replace(".", string.Empty);
            if (fileExt == "MP4")
            {
                _isLegacyFile = false;
                audioConfig = null;
                pipe = new MediaPipeline(filename);
                // On a sanity or setup failure the method returns with Loaded unchanged and pipe
                // still assigned.
                if (pipe.CheckSanity() == false)
                {
                    Console.WriteLine("Unable to play resource.");
                    return;
                }

                if (pipe.Setup() == false)
                {
                    Console.WriteLine("Unable to set up playback.");
                    return;
                }

                audioConfig = pipe.GetAudioConfiguration();
                if (audioConfig != null)
                {
                    // The output format copies the track's bits per sample, channel count and
                    // sample frequency.
                    waveOut = new WaveOutput();
                    waveOut.BitsPerSample = audioConfig.BitsPerSample;
                    waveOut.Channels = audioConfig.Channels;
                    waveOut.SampleRate = audioConfig.SampleFrequency;
                    waveOut.Init();
                    if (waveOut.OpenDevice() == false)
                    {
                        Console.WriteLine("Unable to initialize audio device.");
                        pipe.Stop();
                        return;
                    }
                }
                pipe.OnAudioSamples += new OnAudioSamplesDelegate(pipe_OnAudioSamples);
                pipe.OnGetAudioFullness += new OnGetCurrentAudioFullnessDelegate(pipe_OnGetAudioFullness);
                // Starting and then pausing leaves the file ready but silent. Play's IsPaused
                // check depends on this state for its seek.
                pipe.Start();
                pipe.Pause();
                Loaded = true;
            }
            else if (fileExt == "WAV")
            {
                _isLegacyFile = true;
                // Nothing is loaded while a legacy output already exists, so a second WAV load
                // without CloseFile is ignored.
                if ((waveOutLegacy == null) && File.Exists(filename))
                {
                    try
                    {
                        fileWaveStream = new WaveFileReader(filename);
                    }
                    catch
                    {
                        return;     //Audio player has probably plugged into a wave feed
                    }
                    sampleChannel = new SampleChannel(fileWaveStream);

                    var meteringProvider = new MeteringSampleProvider(sampleChannel);

                    // 300 is the DirectSoundOut latency in milliseconds, on the default playback
                    // device.
                    waveOutLegacy = new DirectSoundOut(DirectSoundOut.DSDEVID_DefaultPlayback, 300);
                    waveOutLegacy.Init(new SampleToWaveProvider(meteringProvider));

                    Loaded = true;
                }
            }
        }

        public void Pause()
        {
            if (_isLegacyFile)
            {
                if ((waveOutLegacy != null) && (waveOutLegacy.PlaybackState == PlaybackState.Playing))
                {
                    waveOutLegacy.Pause();
                }
            }
            else
            {
                // The output device and the pipeline are paused together, and only while the
                // pipeline is active.
                if ((waveOut != null) && (pipe.IsActive == true))
                {
                    waveOut.Pause();
                    pipe.Pause();
                }
            }
        }


        public void Play(TimeSpan filePosition)
        {
            if (_isLegacyFile)
            {
                if (waveOutLegacy != null)
                {
                    // If playback is already running, the requested position is ignored.
                    if (waveOutLegacy.PlaybackState == PlaybackState.Playing)
                    {
                        return;
                    }
                    FilePosition = filePosition;
                    waveOutLegacy.Play();
                    isPlayingBack = true;
                }
            }
            else
            {
                // The seek is applied only while the pipeline is paused, so calling Play during
                // playback does not jump.
                if (pipe != null && pipe.IsActive == true && pipe.IsPaused)
                {
                    FilePosition = filePosition;
                }
                if ((waveOut != null) && (pipe.IsActive == true))
                {
                    waveOut.ResetDevice();
                    waveOut.Resume();
                    pipe.Resume();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion




        #region Properties


        public TimeSpan FileLength
        {
            get
            {
                if (_isLegacyFile)
                {
                    if (fileWaveStream == null)
                    {
                        return new TimeSpan(0);
                    }

                    // For WAV files, length comes from the reader's total time.
                    return fileWaveStream.TotalTime;
                }
                else
                {
                    if (audioConfig == null)
                    {
                        return new TimeSpan(0);
                    }
                    // Duration is in seconds. For example, 90.5 becomes 1 minute 30.5 seconds.
                    return TimeSpan.FromSeconds(audioConfig.Duration);
                }
            }
        }


        public TimeSpan FilePosition
        {
            get
            {
                if (_isLegacyFile)
                {
                    if (waveOutLegacy == null)
                    {
                        return new TimeSpan(0);
                    }
                    // Reads as zero until the first legacy Play. isPlayingBack is not cleared by
                    // CloseFile, so it stays true for later WAV loads.
                    if (isPlayingBack == false)
                    {
                        return new TimeSpan(0);
                    }

                    return fileWaveStream.CurrentTime;
                }
                else
                {
                    if (waveOut == null)
                    {
                        return new TimeSpan(0);
                    }

                    if (pipe.IsActive == false)
                    {
                        return new TimeSpan(0);
                    }

                    return TimeSpan.FromSeconds(pipe.Position);
                }
            }
            set
            {
                if (_isLegacyFile)
                {
                    if ((waveOutLegacy != null) && (fileWaveStream != null))
                    {
                        fileWaveStream.CurrentTime = value;
                        // Seeking to or past the end pauses output instead of leaving it running
                        // on an exhausted stream.
                        if (fileWaveStream.Position >= fileWaveStream.Length)
                        {
                            waveOutLegacy.Pause();
                        }
                    }
                }
                else
                {
                    if ((waveOut != null) && (pipe != null))
                    {
                        pipe.Position = value.TotalSeconds;
                        // This comparison reads audioConfig.Duration, so it depends on LoadFile
                        // having obtained a track configuration.
                        if (pipe.Position >= audioConfig.Duration)
                        {
                            pipe.Pause();
                        }
                    }
                }
            }
        }


        public bool Loaded
        {
            get;
            set;
        }


        public float Volume
        {
            get
            {
                // Legacy volume is the SampleChannel gain, which reads as 0 when nothing is
                // loaded.
                if (_isLegacyFile)
                {
                    if (sampleChannel == null)
                    {
                        return 0.0f;
                    }
                    return sampleChannel.Volume;
                }
                else
                {
                    // The MP4 path reads the shared WaveAudioInterface output, not this class's
                    // waveOut, and falls back to 1.0.
                    if (WaveAudioInterface.waveOut != null)
                    {
                        if (WaveAudioInterface.waveOut.Capabilities.Volume == true)
                        {
                            byte[] stream = BitConverter.GetBytes(WaveAudioInterface.waveOut.Volume);
                            return (float)((BitConverter.ToUInt16(new byte[] { stream[0], stream[1] }, 0)) / 65535.0);
                        }
                    }
                }
                return 1.0f;
            }
            set
            {
                if (_isLegacyFile)
                {
                    if (sampleChannel != null)
                    {
                        sampleChannel.Volume = value;
                        
                    }
                }
                else
                {
                    if (WaveAudioInterface.waveOut != null)
                    {
                        if (WaveAudioInterface.waveOut.Capabilities.Volume == true)
                        {
                            // The level is packed the same way as in AudioInputToolbox: 0.5 gives
                            // 0x7FFF7FFF.
                            byte[] bytes = BitConverter.GetBytes((short)(value * 0xFFFF));
                            int volume = BitConverter.ToInt32(new byte[] { bytes[0], bytes[1], bytes[0], bytes[1] }, 0);
                            WaveAudioInterface.waveOut.Volume = volume;
                        }
                    }
                }
            }
        }

        #endregion





        #region Private Methods


        private void pipe_OnAudioSamples(object sender, IMediaBuffer<byte> samples)
        {
            // While squelched, an all-zero buffer of the same length is queued, so the output
            // queue fills at the same rate as with real audio.
            if (WaveAudioInterface.Squelched == false)
            {
                waveOut.Enqueue((samples as MediaBuffer<byte>).Buffer.Array);
            }
            else
            {
                byte[] silence = new byte[(samples as MediaBuffer<byte>).Buffer.Array.Length];
                waveOut.Enqueue(silence);
            }
        }


        private double pipe_OnGetAudioFullness(object sender)
        {
            // Returns 0 unless the pipeline is active and a configured output exists. Otherwise
            // the output's unprepare step runs and then the seconds still queued are reported to
            // the pipeline.
            if ((pipe.IsActive == true) && (audioConfig != null) && (waveOut != null))
            {
                waveOut.UnprepareBuffers();
                return waveOut.QueuedSamplesInSeconds;
            }

            return 0d;
        }


        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion





        #region Private Member Variables

        private bool _isLegacyFile;
        private AudioTrack audioConfig;
        private WaveStream fileWaveStream;
        private volatile bool isPlayingBack;
        private MediaPipeline pipe;
        private SampleChannel sampleChannel;
        private StreamCoders.Wave.WaveOutput waveOut;
        private DirectSoundOut waveOutLegacy;

        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
