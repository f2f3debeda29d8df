// Stand-in for StreamCoders.Network (not served): event-driven TCP server and client over plain
// sockets. OnAccept is raised before the client starts receiving, so handlers can subscribe first.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StreamCoders.Network
{
    public class TransportCompletionParameters
    {
        public ArraySegment<byte> Buffer { get; set; } = new ArraySegment<byte>(new byte[0]);
        public EndPoint RemoteEndpoint { get; set; }
    }

    public class TcpTransportCompletionParameters : TransportCompletionParameters
    {
    }

    public delegate void TcpAcceptHandler(object sender, TcpNetworkClient client, TcpTransportCompletionParameters parameters);
    public delegate void TransportCompletionHandler(object sender, TransportCompletionParameters parameters);
    public delegate void TransportErrorHandler(object sender, TransportCompletionParameters parameters, SocketError error);

    public class TcpNetworkServer
    {
        private readonly TcpListener listener;

        public TcpNetworkServer(IPEndPoint localEndpoint)
        {
            listener = new TcpListener(localEndpoint);
        }

        public event TcpAcceptHandler OnAccept;

        public bool StartListening()
        {
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                return false;
            }
            new Thread(AcceptLoop) { IsBackground = true, Name = "TcpNetworkServer" }.Start();
            return true;
        }

        public void Close()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                var client = new TcpNetworkClient(socket);
                OnAccept?.Invoke(this, client, new TcpTransportCompletionParameters { RemoteEndpoint = socket.RemoteEndPoint });
                client.BeginReceiving();
            }
        }
    }

    public class TcpNetworkClient
    {
        private readonly Socket socket;
        private readonly object sendLock = new object();
        private readonly EndPoint remote;

        public TcpNetworkClient(Socket socket)
        {
            this.socket = socket;
            remote = socket.RemoteEndPoint;
        }

        public event TransportCompletionHandler OnReceive;
        public event TransportCompletionHandler OnDisconnect;
        public event TransportErrorHandler OnError;

        public void Send(byte[] data)
        {
            lock (sendLock)
            {
                socket.Send(data);
            }
        }

        public void Send(string text)
        {
            Send(Encoding.ASCII.GetBytes(text));
        }

        public void Shutdown(SocketShutdown how)
        {
            socket.Shutdown(how);
        }

        public void Close()
        {
            socket.Close();
        }

        internal void BeginReceiving()
        {
            new Thread(ReceiveLoop) { IsBackground = true, Name = "TcpNetworkClient" }.Start();
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];
            while (true)
            {
                int count;
                try
                {
                    count = socket.Receive(buffer);
                }
                catch (SocketException e)
                {
                    OnError?.Invoke(this, new TransportCompletionParameters { RemoteEndpoint = remote }, e.SocketErrorCode);
                    return;
                }
                catch (ObjectDisposedException)
                {
                    count = 0;
                }
                if (count == 0)
                {
                    OnDisconnect?.Invoke(this, new TransportCompletionParameters { RemoteEndpoint = remote });
                    return;
                }
                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                OnReceive?.Invoke(this, new TransportCompletionParameters { Buffer = new ArraySegment<byte>(data), RemoteEndpoint = remote });
            }
        }
    }
}
