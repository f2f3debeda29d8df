// Stand-in for NationalInstruments.VisaNS (NI-VISA for .NET), which is not served here.
// Only socket resources ("TCPIP[board]::host::port::SOCKET") can be opened; they are plain TCP
// connections. There is no VISA bus library, so no GPIB/USB/serial instruments are found.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace NationalInstruments.VisaNS
{
    /// <summary>A session to one instrument resource.</summary>
    public abstract class Session : IDisposable
    {
        public abstract void Dispose();
    }

    /// <summary>Message-based session over a TCP socket.</summary>
    public class MessageBasedSession : Session
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        internal MessageBasedSession(string host, int port)
        {
            client = new TcpClient(host, port) { ReceiveTimeout = 2000, SendTimeout = 2000 };
            stream = client.GetStream();
        }

        public void Write(string message)
        {
            byte[] data = Encoding.ASCII.GetBytes(message);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>Reads up to and including the '\n' termination character.</summary>
        public string ReadString()
        {
            var text = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                text.Append((char)b);
                if (b == '\n')
                    break;
            }
            if (text.Length == 0)
                throw new IOException("No reply from instrument");
            return text.ToString();
        }

        public string ReadString(int count)
        {
            return Encoding.ASCII.GetString(ReadByteArray(count));
        }

        /// <summary>Reads exactly count bytes (binary data may hold '\n').</summary>
        public byte[] ReadByteArray(int count)
        {
            byte[] data = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(data, done, count - done);
                if (n <= 0)
                    throw new IOException("Instrument closed the connection");
                done += n;
            }
            return data;
        }

        public override void Dispose()
        {
            client.Close();
        }
    }

    public class ResourceManager
    {
        private static readonly ResourceManager local = new ResourceManager();

        public static ResourceManager GetLocalManager()
        {
            return local;
        }

        public Session Open(string resourceName)
        {
            // TCPIP[board]::host::port::SOCKET
            string[] parts = resourceName.Split(new[] { "::" }, StringSplitOptions.None);
            if (parts.Length == 4 && parts[0].StartsWith("TCPIP", StringComparison.OrdinalIgnoreCase)
                && parts[3].Equals("SOCKET", StringComparison.OrdinalIgnoreCase))
            {
                return new MessageBasedSession(parts[1], int.Parse(parts[2]));
            }
            throw new ArgumentException("Resource not found: " + resourceName);
        }

        /// <summary>Lists attached bus instruments matching the expression; none without a VISA bus library.</summary>
        public string[] FindResources(string expression)
        {
            return new string[0];
        }
    }
}
