// Stand-in for NmeaParser (not served here): devices that read NMEA lines from a stream on a
// background thread and raise MessageReceived for each sentence that parses.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NmeaParser
{
    public sealed class NmeaMessageReceivedEventArgs : EventArgs
    {
        internal NmeaMessageReceivedEventArgs(NmeaMessage message)
        {
            Message = message;
        }

        public NmeaMessage Message { get; }
    }

    public abstract class NmeaDevice : IDisposable
    {
        private Stream stream;
        private Thread reader;
        private volatile bool running;

        public event EventHandler<NmeaMessageReceivedEventArgs> MessageReceived;

        public bool IsOpen { get; private set; }

        protected abstract Stream OpenStream();

        protected virtual void CloseStream(Stream stream)
        {
        }

        public Task OpenAsync()
        {
            if (IsOpen)
                return Task.FromResult(true);
            stream = OpenStream();
            running = true;
            IsOpen = true;
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "NMEA reader" };
            reader.Start();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reads what the stream has; at its end (a stream still being written to) waits and
        /// reads again. Lines that do not parse are skipped.
        /// </summary>
        private void ReadLoop()
        {
            var line = new StringBuilder();
            var buffer = new byte[1024];
            while (running)
            {
                int count;
                try
                {
                    count = stream.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    if (!running)
                        break;
                    count = 0;
                }
                if (count <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                for (int i = 0; i < count; i++)
                {
                    char c = (char)buffer[i];
                    if (c != '\n' && c != '\r')
                    {
                        line.Append(c);
                        continue;
                    }
                    if (line.Length > 0)
                        OnLine(line.ToString());
                    line.Clear();
                }
            }
        }

        private void OnLine(string text)
        {
            NmeaMessage message;
            try
            {
                message = NmeaMessage.Parse(text);
            }
            catch (Exception)
            {
                return;
            }
            // Each parsed sentence is raised as soon as it arrives, GSV parts included; the
            // library's device instead holds the parts of a multi-sentence message and raises it
            // once it is complete.
            MessageReceived?.Invoke(this, new NmeaMessageReceivedEventArgs(message));
        }

        public void Dispose()
        {
            running = false;
            if (IsOpen)
            {
                IsOpen = false;
                CloseStream(stream);
                reader.Join(1000);
            }
        }
    }

    /// <summary>NMEA from any readable stream (file, memory, network).</summary>
    public class StreamDevice : NmeaDevice
    {
        private readonly Stream source;

        public StreamDevice(Stream stream)
        {
            source = stream;
        }

        protected override Stream OpenStream()
        {
            return source;
        }
    }

    /// <summary>NMEA from a serial port; opens the port if it is not open yet.</summary>
    public class SerialPortDevice : NmeaDevice
    {
        private readonly SerialPort port;

        public SerialPortDevice(SerialPort port)
        {
            this.port = port;
        }

        protected override Stream OpenStream()
        {
            if (!port.IsOpen)
                port.Open();
            return port.BaseStream;
        }

        protected override void CloseStream(Stream stream)
        {
            port.Close();
        }
    }
}
