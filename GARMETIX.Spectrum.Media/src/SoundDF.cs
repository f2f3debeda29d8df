/*
 * Finds a capture device whose name contains "DF Receiver", configures it through one static
 * WaveInput, and offers blocking sample reads from it. Initialize must run first. It builds and
 * initialises the input, scans the device list for a match and, if it finds one, sets each
 * matching mixer recording line to the left channel at full volume. Connect then opens the matched
 * device by name and starts capture. GetSamples, ClearBuffers and Restart all use the same static
 * Input, so they also depend on Initialize having run.
 */
using System;
using System.Threading;
using GARMETIX.Spectrum.Media.Streamcoders;
using StreamCoders.Wave;
using WaveLib.AudioMixer;

namespace GARMETIX.Spectrum.Media
{
    public class SoundDF
    {
        #region Methods

        public static void Initialize(int bitsPerSample, int sampleRate, int channels, int bufferSize)
        {
            Discovered = false;
            Running = false;

            Input = new WaveInput();
            Input.BitsPerSample = bitsPerSample;
            Input.SampleRate = sampleRate;
            Input.Channels = channels;
            Input.TransferBufferSize = bufferSize;
            // Integer division: 44100 / 2048 gives 21 buffers. A bufferSize larger than sampleRate
            // gives 0, and a bufferSize of 0 throws DivideByZeroException.
            Input.TransferBufferCount = (sampleRate / bufferSize);

            Input.Init();

            for (int i = 0; i < Input.Devices.Count; i++)
            {
                // Name is overwritten on every pass, so when nothing matches it holds the last
                // device's name. SoundCardDFName guards against this by checking Discovered.
                Name = Input.Devices[i].Name;
                if (Name.Contains("DF Receiver"))
                {
                    Discovered = true;
                    break;
                }
            }

            if (Discovered == true)
            {
                // Any mixer failure is swallowed, and Discovered stays true.
                try
                {
                    Mixers waveMixer = new Mixers(true);
                    foreach (MixerLine line in waveMixer.Recording.UserLines)
                    {
                        if (line.Mixer.DeviceDetail.MixerName.Contains("DF Receiver") == true)
                        {
                            line.Channel = Channel.Left;
                            line.Volume = line.VolumeMax;
                        }
                    }
                }
                catch
                {
                    
                }
            }
        }


        public static bool Connect()
        {
            // Because of short-circuit evaluation, OpenDevice is not attempted when no matching
            // device was found.
            if (Discovered == false || Input.OpenDevice(Name) == false)
            {
                return false;
            }

            Input.Start();
            // Anything buffered before capture started is discarded.
            Input.ClearBuffers();

            return true;
        }

        #endregion 

        #region Properties

        public static string SoundCardDFName
        {
            get
            {
                if (Discovered == true)
                {
                    return Name;
                }
                else
                {
                    return "NOT FOUND";
                }
            }
        }


        public static string[] SoundCardNames
        {
            get
            {
                if (Input != null)
                {
                    string[] names = new string[Input.Devices.Count];
                    for (int i = 0; i < Input.Devices.Count; i++)
                    {
                        names[i] = Input.Devices[i].Name;
                    }

                    return names;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        public static bool GetSamples(int time, out byte[] samples)
        {
            if (Input.WaitSamplesAvailable(time) == true)
            {
                samples = Input.GetNextData();
                // After the next block is taken, a backlog larger than eight transfer buffers is
                // dropped so reads stay close to live audio. For example, with TransferBufferSize
                // 2048 the threshold is 16384 bytes.
                if (Input.BytesAvailable > (Input.TransferBufferSize * 8))
                {
                    Input.ClearBuffers();
                }

                return true;
            }
            else
            {
                // On timeout the caller gets an empty array, not null.
                samples = new byte[0];
                return false;
            }
        }


        public static void ClearBuffers()
        {
            Input.ClearBuffers();
        }


        public static void Restart()
        {
            // Capture is restarted on the device that is already open; the device is not reopened.
            Input.Stop();
            Input.Start();
        }

        #region Members

        public static bool Discovered;
        public static WaveInput Input;
        public static string Name;
        public static bool Running;
        public static Thread SamplingThread;
        #endregion
    }
}
