// Stand-in for StreamCoders.Rtsp (not served): RTSP 1.0 message text (RFC 2326) and the '$'
// framing of RTP/RTCP interleaved on the RTSP connection (RFC 2326 10.12).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace StreamCoders.Rtsp
{
    public enum MessageTypes { Request, Response }
    public enum MethodTypes { Unknown, Options, Describe, Setup, Play, Teardown }
    public enum HeaderTypes { Other, CSeq, Session, Transport, Range, Location, UserAgent, RTPInfo, ContentType }
    public enum InterleaveContentType { TypeMessage, TypeRtpOrRtcp }

    public class URL
    {
        private readonly string text;

        public URL(string url)
        {
            text = url;
        }

        /// <summary>The part from the first '/' after the host ("/live/aac/1"); a relative URL as it is.</summary>
        public string Path
        {
            get
            {
                int scheme = text.IndexOf("://", StringComparison.Ordinal);
                if (scheme < 0)
                    return text;
                int slash = text.IndexOf('/', scheme + 3);
                return slash < 0 ? "/" : text.Substring(slash);
            }
        }

        public string Host { get { return Authority.Split(':')[0]; } }

        /// <summary>The port in the URL, else RTSP's 554.</summary>
        public int Port
        {
            get
            {
                string[] parts = Authority.Split(':');
                return parts.Length > 1 ? int.Parse(parts[1]) : 554;
            }
        }

        private string Authority
        {
            get
            {
                int start = text.IndexOf("://", StringComparison.Ordinal) + 3;
                int slash = text.IndexOf('/', start);
                return slash < 0 ? text.Substring(start) : text.Substring(start, slash - start);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ConnectionInfo
    {
        public EndPoint RemoteEndpoint { get; set; }
    }

    #region Headers

    public class BaseHeader
    {
        private static readonly Dictionary<string, HeaderTypes> Names = new Dictionary<string, HeaderTypes>(StringComparer.OrdinalIgnoreCase)
        {
            { "CSeq", HeaderTypes.CSeq }, { "Session", HeaderTypes.Session }, { "Transport", HeaderTypes.Transport },
            { "Range", HeaderTypes.Range }, { "Location", HeaderTypes.Location }, { "User-Agent", HeaderTypes.UserAgent },
            { "RTP-Info", HeaderTypes.RTPInfo }, { "Content-Type", HeaderTypes.ContentType }
        };

        public BaseHeader(HeaderTypes type, string name)
        {
            Type = type;
            Name = name;
        }

        public HeaderTypes Type { get; }
        public string Name { get; }
        public virtual string Value { get; set; }

        public override string ToString()
        {
            return Name + ": " + Value;
        }

        internal static BaseHeader Parse(string name, string value)
        {
            HeaderTypes type;
            if (!Names.TryGetValue(name, out type))
                type = HeaderTypes.Other;
            BaseHeader header = type == HeaderTypes.Transport ? new Transport()
                : type == HeaderTypes.Session ? new Session()
                : type == HeaderTypes.Range ? new Range()
                : new BaseHeader(type, name);
            header.Value = value;
            return header;
        }
    }

    public class UserAgent : BaseHeader
    {
        public UserAgent() : base(HeaderTypes.UserAgent, "User-Agent")
        {
            Value = "GARMETIX Spectrum";
        }
    }

    public class Session : BaseHeader
    {
        public Session() : base(HeaderTypes.Session, "Session")
        {
        }

        public string SessionID { get; set; }

        /// <summary>"12345678;timeout=60": the id is the part before ';'.</summary>
        public override string Value
        {
            get { return SessionID; }
            set { SessionID = value.Split(';')[0].Trim(); }
        }
    }

    public class Range : BaseHeader
    {
        public Range() : base(HeaderTypes.Range, "Range")
        {
        }

        /// <summary>The span after "npt=", e.g. "0.000-".</summary>
        public string Npt { get; set; }

        public override string Value
        {
            get { return "npt=" + Npt; }
            set { Npt = value.StartsWith("npt=", StringComparison.OrdinalIgnoreCase) ? value.Substring(4) : value; }
        }
    }

    public class Transport : BaseHeader
    {
        public Transport() : base(HeaderTypes.Transport, "Transport")
        {
        }

        public string TransportProtocol { get; set; }
        public string Scheme { get; set; }
        public string Interleaved { get; set; }
        public string Client_port { get; set; }
        public string Server_port { get; set; }

        /// <summary>"RTP/AVP/TCP;unicast;interleaved=0-1", or "RTP/AVP;unicast;client_port=5000-5001".</summary>
        public override string Value
        {
            get
            {
                var parts = new List<string> { TransportProtocol ?? "RTP/AVP" };
                if (Scheme != null) parts.Add(Scheme);
                if (Interleaved != null) parts.Add("interleaved=" + Interleaved);
                if (Client_port != null) parts.Add("client_port=" + Client_port);
                if (Server_port != null) parts.Add("server_port=" + Server_port);
                return string.Join(";", parts);
            }
            set
            {
                string[] parts = value.Split(';');
                TransportProtocol = parts[0].Trim();
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] kv = parts[i].Trim().Split(new[] { '=' }, 2);
                    switch (kv[0].ToLowerInvariant())
                    {
                        case "unicast":
                        case "multicast": Scheme = kv[0].ToLowerInvariant(); break;
                        case "interleaved": Interleaved = kv[1]; break;
                        case "client_port": Client_port = kv[1]; break;
                        case "server_port": Server_port = kv[1]; break;
                    }
                }
            }
        }
    }

    public class RTPInfoStreamURL
    {
        public URL Url { get; set; }
        public uint Sequence { get; set; }
        public int RtpTime { get; set; }

        public override string ToString()
        {
            return string.Format("url={0};seq={1};rtptime={2}", Url, (ushort)Sequence, (uint)RtpTime);
        }
    }

    public class RTPInfo : BaseHeader
    {
        public RTPInfo() : base(HeaderTypes.RTPInfo, "RTP-Info")
        {
        }

        public List<RTPInfoStreamURL> Tracks { get; } = new List<RTPInfoStreamURL>();

        public override string Value
        {
            get { return string.Join(",", Tracks); }
            set { }
        }
    }

    #endregion

    #region Messages

    public class BaseMessage
    {
        public List<BaseHeader> Headers { get; } = new List<BaseHeader>();

        /// <summary>The message body (the SDP of a DESCRIBE answer), null when there is none.</summary>
        public string Body { get; set; }

        public void AddBaseHeader(BaseHeader header)
        {
            Headers.Add(header);
        }

        public BaseHeader FindHeader(HeaderTypes type)
        {
            return Headers.Find(h => h.Type == type);
        }

        protected string Compose(string firstLine)
        {
            var text = new StringBuilder(firstLine).Append("\r\n");
            foreach (BaseHeader header in Headers)
                text.Append(header).Append("\r\n");
            if (!string.IsNullOrEmpty(Body))
                text.Append("Content-Length: ").Append(Encoding.ASCII.GetByteCount(Body)).Append("\r\n");
            return text.Append("\r\n").Append(Body).ToString();
        }
    }

    public class RequestHeader
    {
        public MethodTypes Method { get; set; }
        public string MethodName { get; set; }
        public URL RequestURL { get; set; }
    }

    public class RTSPRequest : BaseMessage
    {
        public RTSPRequest()
        {
        }

        public RTSPRequest(MethodTypes method, URL url)
        {
            RequestLine = new RequestHeader { Method = method, MethodName = method.ToString().ToUpperInvariant(), RequestURL = url };
        }

        public RequestHeader RequestLine { get; set; }

        public MethodTypes MethodType { get { return RequestLine.Method; } }

        public override string ToString()
        {
            return Compose(RequestLine.MethodName + " " + RequestLine.RequestURL + " RTSP/1.0");
        }
    }

    public class ResponseHeader
    {
        public int ResponseCode { get; set; }
        public string ResponseString { get; set; }

        public static string GetResponseCodeText(int code)
        {
            switch (code)
            {
                case 200: return "OK";
                case 301: return "Moved Permanently";
                case 302: return "Moved Temporarily";
                case 400: return "Bad Request";
                case 404: return "Not Found";
                case 454: return "Session Not Found";
                case 461: return "Unsupported transport";
                case 500: return "Internal Server Error";
                case 501: return "Not Implemented";
                default: return "Status " + code;
            }
        }
    }

    public class RTSPResponse : BaseMessage
    {
        public ResponseHeader ResponseLine { get; set; }

        /// <summary>An answer to the request: CSeq and Session are echoed (RFC 2326 12.17, 12.37); a body is SDP.</summary>
        public static RTSPResponse CreateFrom(RTSPRequest request, int code, string sdp, BaseHeader[] headers)
        {
            var response = new RTSPResponse
            {
                ResponseLine = new ResponseHeader { ResponseCode = code, ResponseString = ResponseHeader.GetResponseCodeText(code) },
                Body = sdp
            };
            foreach (HeaderTypes echoed in new[] { HeaderTypes.CSeq, HeaderTypes.Session })
            {
                BaseHeader header = request.FindHeader(echoed);
                if (header != null)
                    response.AddBaseHeader(header);
            }
            if (headers != null)
                response.Headers.AddRange(headers);
            if (sdp != null)
                response.AddBaseHeader(new BaseHeader(HeaderTypes.ContentType, "Content-Type") { Value = "application/sdp" });
            return response;
        }

        public override string ToString()
        {
            return Compose("RTSP/1.0 " + ResponseLine.ResponseCode + " " + ResponseLine.ResponseString);
        }
    }

    public class RTSPMessage
    {
        public MessageTypes MessageType { get; private set; }
        public RTSPRequest Request { get; private set; }
        public RTSPResponse Response { get; private set; }

        /// <summary>Parses one whole message; false when its first line or a header line is malformed.</summary>
        public bool Parse(string text)
        {
            int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = end < 0 ? text : text.Substring(0, end);
            string body = end < 0 ? "" : text.Substring(end + 4);
            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] first = lines[0].Split(new[] { ' ' }, 3);
            if (first.Length < 3)
                return false;

            BaseMessage message;
            if (first[0].StartsWith("RTSP/", StringComparison.Ordinal))
            {
                int code;
                if (!int.TryParse(first[1], out code))
                    return false;
                Response = new RTSPResponse { ResponseLine = new ResponseHeader { ResponseCode = code, ResponseString = first[2] } };
                MessageType = MessageTypes.Response;
                message = Response;
            }
            else
            {
                if (!first[2].StartsWith("RTSP/", StringComparison.Ordinal))
                    return false;
                MethodTypes method;
                if (!Enum.TryParse(first[0], true, out method) || method.ToString().ToUpperInvariant() != first[0])
                    method = MethodTypes.Unknown;
                Request = new RTSPRequest { RequestLine = new RequestHeader { Method = method, MethodName = first[0], RequestURL = new URL(first[1]) } };
                MessageType = MessageTypes.Request;
                message = Request;
            }

            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon <= 0)
                    return false;
                string name = lines[i].Substring(0, colon).Trim();
                if (!name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    message.AddBaseHeader(BaseHeader.Parse(name, lines[i].Substring(colon + 1).Trim()));
            }
            message.Body = body.Length > 0 ? body : null;
            return true;
        }
    }

    #endregion

    #region Interleaving

    public class InterleaveSlice
    {
        public InterleaveSlice(byte[] buffer, byte channelId, InterleaveContentType type)
        {
            Buffer = buffer;
            ChannelId = channelId;
            SliceType = type;
        }

        /// <summary>The message text, or the RTP/RTCP packet without the '$' frame.</summary>
        public byte[] Buffer { get; }
        public byte ChannelId { get; }
        public InterleaveContentType SliceType { get; }

        /// <summary>The slice as sent on the connection: a message as it is, a packet framed by '$', channel, 16-bit length.</summary>
        public byte[] ToByteArray()
        {
            if (SliceType == InterleaveContentType.TypeMessage)
                return Buffer;
            byte[] framed = new byte[Buffer.Length + 4];
            framed[0] = (byte)'$';
            framed[1] = ChannelId;
            framed[2] = (byte)(Buffer.Length >> 8);
            framed[3] = (byte)Buffer.Length;
            Array.Copy(Buffer, 0, framed, 4, Buffer.Length);
            return framed;
        }
    }

    /// <summary>Collects received bytes and cuts them into whole messages and '$' frames.</summary>
    public class InterleaveBuffer
    {
        private readonly int maxSize;
        private readonly Queue<InterleaveSlice> slices = new Queue<InterleaveSlice>();
        private byte[] data;
        private int count;

        public InterleaveBuffer(int initialSize, int maxSize)
        {
            data = new byte[initialSize];
            this.maxSize = maxSize;
        }

        public void AddBuffer(ArraySegment<byte> buffer)
        {
            if (count + buffer.Count > data.Length)
            {
                if (count + buffer.Count > maxSize)
                    throw new InvalidOperationException("Interleave buffer overflow");
                Array.Resize(ref data, Math.Min(maxSize, Math.Max(count + buffer.Count, data.Length * 2)));
            }
            Array.Copy(buffer.Array, buffer.Offset, data, count, buffer.Count);
            count += buffer.Count;
        }

        /// <summary>Cuts every complete slice out of the buffer; true when any slice is waiting.</summary>
        public bool ParseData()
        {
            while (count > 0)
            {
                int length;
                InterleaveSlice slice;
                if (data[0] == (byte)'$')
                {
                    if (count < 4 || count < 4 + ((data[2] << 8) | data[3]))
                        break;
                    length = 4 + ((data[2] << 8) | data[3]);
                    byte[] packet = new byte[length - 4];
                    Array.Copy(data, 4, packet, 0, packet.Length);
                    slice = new InterleaveSlice(packet, data[1], InterleaveContentType.TypeRtpOrRtcp);
                }
                else
                {
                    string text = Encoding.ASCII.GetString(data, 0, count);
                    int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (end < 0)
                        break;
                    length = end + 4 + ContentLength(text.Substring(0, end));
                    if (count < length)
                        break;
                    byte[] message = new byte[length];
                    Array.Copy(data, message, length);
                    slice = new InterleaveSlice(message, 0, InterleaveContentType.TypeMessage);
                }
                slices.Enqueue(slice);
                count -= length;
                Array.Copy(data, length, data, 0, count);
            }
            return slices.Count > 0;
        }

        public InterleaveSlice GetSlice()
        {
            return slices.Count > 0 ? slices.Dequeue() : null;
        }

        private static int ContentLength(string head)
        {
            foreach (string line in head.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    return int.Parse(line.Substring(15).Trim());
            }
            return 0;
        }
    }

    #endregion
}
