// Stand-in for StreamCoders.Rtsp.Extensions (not served): the client side of an RTSP connection.
// Requests get a CSeq and the session id, answers are matched back by CSeq, and interleaved
// RTP/RTCP frames are handed on to listeners.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StreamCoders.Rtsp.Extensions
{
    public enum DeliveryMethod { ReliableUnicast }

    public class RtspTransaction
    {
        public RTSPRequest Request { get; set; }

        /// <summary>The answer, null when none came in time.</summary>
        public RTSPResponse Response { get; set; }
    }

    public class DiscoveryReport
    {
        public bool Successful { get; set; }
        public bool TransportEstablished { get; set; }
        public RtspTransaction Transaction { get; set; }
        public ClientSession Session { get; set; }
    }

    public delegate void InterleavedDataHandler(object sender, InterleaveSlice slice);

    public class ClientSession
    {
        private readonly Dictionary<int, RtspTransaction> pending = new Dictionary<int, RtspTransaction>();
        private readonly InterleaveBuffer received = new InterleaveBuffer(65536, 1 << 20);
        private TcpClient connection;
        private int sequence;
        private bool closed;

        public ClientSession(URL url)
        {
            Url = url;
        }

        public URL Url { get; }

        /// <summary>The id the server gave in its first Session header.</summary>
        public string SessionId { get; private set; }

        public event InterleavedDataHandler OnInterleavedData;

        public bool Connect(int timeoutMilliseconds)
        {
            connection = new TcpClient();
            try
            {
                if (!connection.ConnectAsync(Url.Host, Url.Port).Wait(timeoutMilliseconds))
                    return false;
            }
            catch (AggregateException)
            {
                return false;
            }
            new Thread(ReceiveLoop) { IsBackground = true, Name = "RtspClientSession" }.Start();
            return true;
        }

        /// <summary>Sends the request and waits for its answer; Response stays null after the timeout or a lost connection.</summary>
        public RtspTransaction Send(RTSPRequest request, int timeoutMilliseconds = 5000)
        {
            var transaction = new RtspTransaction { Request = request };
            int cseq = Interlocked.Increment(ref sequence);
            request.AddBaseHeader(new BaseHeader(HeaderTypes.CSeq, "CSeq") { Value = cseq.ToString() });
            if (SessionId != null && request.FindHeader(HeaderTypes.Session) == null)
                request.AddBaseHeader(new Session { SessionID = SessionId });
            lock (pending)
                pending[cseq] = transaction;
            try
            {
                byte[] text = Encoding.ASCII.GetBytes(request.ToString());
                connection.GetStream().Write(text, 0, text.Length);
                DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
                lock (pending)
                {
                    TimeSpan left;
                    while (transaction.Response == null && !closed && (left = deadline - DateTime.UtcNow) > TimeSpan.Zero)
                        Monitor.Wait(pending, left);
                }
            }
            catch (Exception)
            {
                // Connection lost: the transaction has no answer.
            }
            lock (pending)
                pending.Remove(cseq);
            return transaction;
        }

        public bool Play()
        {
            RTSPResponse response = Send(new RTSPRequest(MethodTypes.Play, Url)).Response;
            return response != null && response.ResponseLine.ResponseCode == 200;
        }

        public void Teardown()
        {
            if (connection != null && connection.Connected)
                Send(new RTSPRequest(MethodTypes.Teardown, Url), 1000);
            Close();
        }

        public void Close()
        {
            if (connection != null)
                connection.Close();
        }

        private void ReceiveLoop()
        {
            byte[] buffer = new byte[65536];
            try
            {
                NetworkStream stream = connection.GetStream();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    received.AddBuffer(new ArraySegment<byte>(buffer, 0, count));
                    received.ParseData();
                    InterleaveSlice slice;
                    while ((slice = received.GetSlice()) != null)
                    {
                        if (slice.SliceType == InterleaveContentType.TypeRtpOrRtcp)
                            OnInterleavedData?.Invoke(this, slice);
                        else
                            Answer(Encoding.ASCII.GetString(slice.Buffer));
                    }
                }
            }
            catch (Exception)
            {
                // The connection was closed.
            }
            lock (pending)
            {
                closed = true;
                Monitor.PulseAll(pending);
            }
        }

        private void Answer(string text)
        {
            var message = new RTSPMessage();
            if (!message.Parse(text) || message.MessageType != MessageTypes.Response)
                return;
            RTSPResponse response = message.Response;
            var session = response.FindHeader(HeaderTypes.Session) as Session;
            if (session != null && SessionId == null)
                SessionId = session.SessionID;
            BaseHeader cseq = response.FindHeader(HeaderTypes.CSeq);
            int id;
            lock (pending)
            {
                RtspTransaction transaction;
                if (cseq != null && int.TryParse(cseq.Value, out id) && pending.TryGetValue(id, out transaction))
                {
                    transaction.Response = response;
                    Monitor.PulseAll(pending);
                }
            }
        }
    }
}
