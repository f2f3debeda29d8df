/*
 * A component that wraps the static WaveAudioInterface for capture and live distribution. It
 * initialises the interface if that has not been done, starts an RTSP server endpoint when
 * constructed, and drives sampling, loopback to the output device and AAC recording. BeginReading
 * starts sampling on a device index and tears everything down if that fails. EndReading stops
 * loopback and recording and resets the interface. Reset chains these to restart on the last
 * device used. Volume converts between a 0 to 1 float and the packed output-device volume word.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using log4net;
using GARMETIX.Spectrum.Media.Streamcoders.RTSPServer;
using System.Net.Sockets;
using System.Net;

namespace GARMETIX.Spectrum.Media.Streamcoders
{
    public class AudioInputToolbox : Component
    {
        #region Methods

        public AudioInputToolbox()
        {
            InitializeComponent();
            CurrentDeviceIndex = -1;
            // The interface is process-wide, so it is initialised only if no earlier caller has
            // done so.
            if (!WaveAudioInterface.isInitialized)
            {
                WaveAudioInterface.Initialize(2048);
            }
            if (!isListening)
            {
                BeginRTSPServer();
            }
        }

        public void BeginLoopback(float volume)
        {
            Volume = volume;
            WaveAudioInterface.EnableLoopBack();
        }


        public bool BeginReading(int deviceIndex)
        {
            // The index is stored before the attempt, so Reset retries the same device even after
            // a failed start.
            CurrentDeviceIndex = deviceIndex;
            if (WaveAudioInterface.StartSamplingWaveIn(deviceIndex) == false)
            {
                // A failed start runs the full teardown of loopback, recording and interface.
                EndReading();

                return false;
            }

            return true;
        }

        public void BeginRTSPServer()
        {
            rtspEndpoint = new RtspServerEndPoint();
            Logger.Debug("New RTSPServerEndPoint, Starting...");
            if (!rtspEndpoint.Start())
            {
                Logger.Warn("Unable to listen on RTSP address/port pair");
            }
            else
            {
                Logger.Warn(string.Format("RTSP Server Listening ({0}:{1})", rtspEndpoint.LocalIp, rtspEndpoint.LocalPort));
            }
            // The flag is set whatever Start returned.
            isListening = true;

        }

        public void StopRTSPServer()
        {
            if (!rtspEndpoint.Stop())
            {
                Logger.Warn("Unable to stop RTSP address/port pair");
            }
            else
            {
                Logger.Warn(string.Format("RTSP Server Stopped"));
            }
            // Once the endpoint is dropped, BeginRTSPServer must run again before the whitelist or
            // streaming members are used.
            rtspEndpoint = null;
            isListening = false;
            Logger.Debug("Endpoint Null, Listening False");
        }


        public void BeginWavRecording(string filename)
        {
            // The writer must be initialised before it is started. EndWavRecording stops whichever
            // writer was created last.
            writer = new AacWriter(filename);
            writer.Init();
            writer.Start();
        }


        public void EndLoopback()
        {
            WaveAudioInterface.DisableLoopBack();
        }


        public void EndReading()
        {
            EndLoopback();
            EndWavRecording();
            WaveAudioInterface.ResetInterface();
        }

        public void EndWavRecording()
        {
            // Stop failures are ignored so that EndReading always goes on to reset the interface.
            try
            {
                if (writer != null)
                {
                    writer.Stop();
                }
            }
            catch
            {
                //NOTHING TO DO
            }
        }


        public bool Reset()
        {
            // result means "failed" and is inverted on return. If BeginReading fails, result
            // becomes true, the throw sends control to the catch, SampleRate becomes -1, and Reset
            // returns false. On success, loopback restarts at full volume and Reset returns true.
            bool result = false;
            int nextDevice = CurrentDeviceIndex;
            try
            {
                EndReading();
                // Rate and channels are read after the teardown, from the reset interface.
                SampleRate = WaveAudioInterface.SampleRate;
                Channels = WaveAudioInterface.Channels;
                result = !BeginReading(nextDevice);
                if (result == true)
                {
                    throw new Exception();
                }
                BeginLoopback(1.0f);
            }
            catch
            {
                EndReading();
                SampleRate = -1;
            }

            return !result;
        }

        public void RTSPConnectionAddress()
        {
            RTSPConnectionAddress("");
        }

        public void RTSPConnectionAddress(string ip)
        {
            IPAddress tempIp;
            // An empty or unparsable address is stored as the literal text "None".
            if (ip == "" || !IPAddress.TryParse(ip, out tempIp) )
            {
                ip = "None";
            }
            rtspEndpoint.WhiteListedIPAddress = ip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion



        #region Properties

        public int Channels
        {
            get { return channels; }
            set { channels = value; }
        }


        public int CurrentDeviceIndex
        {
            get;
            set;
        }


        public int InputDeviceCount
        {
            get
            {
                return WaveAudioInterface.WaveInputDeviceCount;
            }
        }


        public string[] InputDeviceNames
        {
            get
            {
                return WaveAudioInterface.WaveInputDeviceNames;
            }
        }

        public bool IsStreaming
        {
            //We can check if any of the clients are streaming
            get
            {
                // Null slots are skipped, and the loop returns true at the first client that is
                // streaming.
                foreach (RtspClient client in rtspEndpoint.clients)
                {
                    if (client != null)
                    {
                        if (client.IsStreaming == true)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public int SampleRate
        {
            get;
            set;
        }


        public string SelectedInputDeviceName
        {
            get
            {
                return WaveAudioInterface.SelectedInputDeviceName;
            }
            set
            {
                WaveAudioInterface.SelectedInputDeviceName = value;
            }
        }


        public float Volume
        {
            get
            {
                if (WaveAudioInterface.waveOut != null)
                {
                    if (WaveAudioInterface.waveOut.Capabilities.Volume == true)
                    {
                        byte[] stream = BitConverter.GetBytes(WaveAudioInterface.waveOut.Volume);
                        // Only the low 16 bits of the volume word are used. For example, a low
                        // word of 0x7FFF reads as 32767 / 65535, about 0.5.
                        return (float)((BitConverter.ToUInt16(new byte[] { stream[0], stream[1] }, 0)) / 65535.0);
                    }
                }

                return 1.0f;
            }
            set
            {
                if (WaveAudioInterface.waveOut != null)
                {
                    if (WaveAudioInterface.waveOut.Capabilities.Volume == true)
                    {
                        // The 16-bit level is repeated in both halves of the int. For example, 0.5
                        // gives 32767 (0x7FFF), which is written as 0x7FFF7FFF.
                        byte[] bytes = BitConverter.GetBytes((short)(value * 0xFFFF));
                        int volume = BitConverter.ToInt32(new byte[] { bytes[0], bytes[1], bytes[0], bytes[1] }, 0);
                        WaveAudioInterface.waveOut.Volume = volume;
                    }
                }
            }
        }


        public int WaveInDevice
        {
            get
            {
                return WaveAudioInterface.SelectedInputDeviceIndex;
            }
        }

        #endregion




        #region Private Member Variables

        /// <summary>
        /// Defaults to mono until Reset copies the interface's channel count.
        /// </summary>
        private int channels = 1;

        private bool isListening;
        private RtspServerEndPoint rtspEndpoint;
        private AacWriter writer;
        /// <summary>
        /// One static logger is shared by all instances.
        /// </summary>
        static readonly ILog Logger = LogManager.GetLogger("AudioInputToolbox");

        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
