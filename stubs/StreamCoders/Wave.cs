// Stand-in for StreamCoders.Wave (winmm wave in/out, Windows only). There is no sound device here:
// WaveInput lists no devices, and WaveOutput is a null device that consumes its queue in real time,
// so queue lengths and delays behave as with a card but nothing is heard.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace StreamCoders.Wave
{
    public class WaveDevice
    {
        public string Name { get; set; }
    }

    public class WaveInput
    {
        public int BitsPerSample { get; set; }
        public int SampleRate { get; set; }
        public int Channels { get; set; }
        public int TransferBufferSize { get; set; }
        public int TransferBufferCount { get; set; }
        public List<WaveDevice> Devices { get; } = new List<WaveDevice>();
        public int BytesAvailable { get { return 0; } }

        public bool Init()
        {
            return true;
        }

        public bool OpenDevice(string name)
        {
            return Devices.Exists(d => d.Name == name);
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void ClearBuffers()
        {
        }

        public bool WaitSamplesAvailable(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
            return false;
        }

        public byte[] GetNextData()
        {
            return new byte[0];
        }
    }

    public class WaveCapabilities
    {
        public bool Volume { get { return true; } }
    }

    public class WaveOutput : IDisposable
    {
        private readonly Stopwatch clock = new Stopwatch();
        private readonly object locker = new object();
        private double queuedSeconds;

        public int BitsPerSample { get; set; }
        public int Channels { get; set; }
        public int SampleRate { get; set; }
        public int Volume { get; set; } = -1;
        public WaveCapabilities Capabilities { get; } = new WaveCapabilities();

        public double QueuedSamplesInSeconds
        {
            get { lock (locker) { Drain(); return queuedSeconds; } }
        }

        public bool Init()
        {
            return BitsPerSample > 0 && Channels > 0 && SampleRate > 0;
        }

        public bool OpenDevice()
        {
            clock.Restart();
            return true;
        }

        public void CloseDevice()
        {
            ResetDevice();
            clock.Stop();
        }

        public bool Pause()
        {
            lock (locker) { Drain(); clock.Stop(); }
            return true;
        }

        public void Resume()
        {
            lock (locker) { clock.Restart(); }
        }

        public void ResetDevice()
        {
            lock (locker) { queuedSeconds = 0; }
        }

        public void Enqueue(byte[] samples)
        {
            lock (locker)
            {
                Drain();
                queuedSeconds += samples.Length / (double)(SampleRate * Channels * (BitsPerSample / 8));
            }
        }

        /// <summary>Inserts a gap of the given seconds of silence into the queue.</summary>
        public void AddConstantTimeOffset(double seconds)
        {
            lock (locker) { queuedSeconds += seconds; }
        }

        public void UnprepareBuffers()
        {
            lock (locker) { Drain(); }
        }

        public void Dispose()
        {
            CloseDevice();
        }

        private void Drain()
        {
            if (clock.IsRunning)
            {
                queuedSeconds = Math.Max(0, queuedSeconds - clock.Elapsed.TotalSeconds);
                clock.Restart();
            }
        }
    }
}
