// Stand-in for StreamCoders.Rtp (not served): RTP and RTCP packets (RFC 3550), sender reports, and
// a UDP participant on plain sockets.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StreamCoders.Rtp
{
    public enum RTCPType { SR = 200, RR = 201, SDES = 202, Bye = 203, APP = 204 }

    public delegate void RtpParticipantRtpPacketHandler(object sender, RTPPacket packet, ArraySegment<byte> rawPacket, EndPoint remoteEndpoint);
    public delegate void RtpParticipantRtcpPacketHandler(object sender, RTCPCompoundPacket packet, ArraySegment<byte> rawPacket, EndPoint remoteEndpoint);

    public class RTPPacket
    {
        public RTPPacket()
        {
        }

        /// <summary>Parses a packet; one still in its '$' interleave frame (never a valid RTP first byte) is unframed first.</summary>
        public RTPPacket(byte[] raw)
        {
            int start = raw[0] == (byte)'$' ? 4 : 0;
            int end = raw.Length;
            if ((raw[start] & 0x20) != 0)
                end -= raw[end - 1];
            Marker = (raw[start + 1] & 0x80) != 0;
            PayloadType = raw[start + 1] & 0x7F;
            SequenceNumber = (ushort)((raw[start + 2] << 8) | raw[start + 3]);
            Timestamp = ReadUInt(raw, start + 4);
            SSRC = ReadUInt(raw, start + 8);
            int header = start + 12 + 4 * (raw[start] & 0x0F);
            if ((raw[start] & 0x10) != 0)
                header += 4 + 4 * ((raw[header + 2] << 8) | raw[header + 3]);
            Payload = new byte[end - header];
            Array.Copy(raw, header, Payload, 0, Payload.Length);
        }

        public bool Marker { get; set; }
        public int PayloadType { get; set; }
        public ushort SequenceNumber { get; set; }
        public uint Timestamp { get; set; }
        public uint SSRC { get; set; }
        public byte[] Payload { get; set; } = new byte[0];

        public byte[] ToByteArray()
        {
            byte[] raw = new byte[12 + Payload.Length];
            raw[0] = 0x80;
            raw[1] = (byte)((Marker ? 0x80 : 0) | (PayloadType & 0x7F));
            raw[2] = (byte)(SequenceNumber >> 8);
            raw[3] = (byte)SequenceNumber;
            WriteUInt(raw, 4, Timestamp);
            WriteUInt(raw, 8, SSRC);
            Array.Copy(Payload, 0, raw, 12, Payload.Length);
            return raw;
        }

        internal static uint ReadUInt(byte[] b, int i)
        {
            return (uint)((b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]);
        }

        internal static void WriteUInt(byte[] b, int i, uint v)
        {
            b[i] = (byte)(v >> 24);
            b[i + 1] = (byte)(v >> 16);
            b[i + 2] = (byte)(v >> 8);
            b[i + 3] = (byte)v;
        }
    }

    /// <summary>The packets of one media frame, sent in order.</summary>
    public class RTPFrame
    {
        private readonly Queue<RTPPacket> packets;

        public RTPFrame(IEnumerable<RTPPacket> packets)
        {
            this.packets = new Queue<RTPPacket>(packets);
        }

        public int PacketCount { get { return packets.Count; } }

        public RTPPacket GetNextPacket()
        {
            return packets.Dequeue();
        }
    }

    /// <summary>An RTCP compound packet: the raw RTCP packets it holds, each with its type.</summary>
    public class RTCPCompoundPacket
    {
        private readonly List<KeyValuePair<RTCPType, byte[]>> packets = new List<KeyValuePair<RTCPType, byte[]>>();

        public void Add(RTCPType type, byte[] packet)
        {
            packets.Add(new KeyValuePair<RTCPType, byte[]>(type, packet));
        }

        public bool Contains(RTCPType type)
        {
            return packets.Exists(p => p.Key == type);
        }

        /// <summary>
        /// Reads the packets in raw (a '$' frame is unframed first); length gets the bytes read.
        /// Returns this, or null when raw is not RTCP version 2.
        /// </summary>
        public RTCPCompoundPacket ParseData(byte[] raw, ref uint length)
        {
            int i = raw.Length > 0 && raw[0] == (byte)'$' ? 4 : 0;
            while (i + 4 <= raw.Length)
            {
                int size = 4 + 4 * ((raw[i + 2] << 8) | raw[i + 3]);
                if ((raw[i] >> 6) != 2 || raw[i + 1] < 200 || raw[i + 1] > 204 || i + size > raw.Length)
                    return null;
                byte[] packet = new byte[size];
                Array.Copy(raw, i, packet, 0, size);
                Add((RTCPType)raw[i + 1], packet);
                i += size;
            }
            length = (uint)i;
            return packets.Count > 0 ? this : null;
        }

        public byte[] ToByteArray()
        {
            var raw = new List<byte>();
            foreach (var packet in packets)
                raw.AddRange(packet.Value);
            return raw.ToArray();
        }
    }

    /// <summary>What a sender has sent, for its RTCP sender reports.</summary>
    public class ParticipantSenderInformation
    {
        private uint ssrc, lastTimestamp, packetCount, octetCount;

        public void Update(RTPPacket packet)
        {
            ssrc = packet.SSRC;
            lastTimestamp = packet.Timestamp;
            packetCount++;
            octetCount += (uint)packet.Payload.Length;
        }

        public RTCPCompoundPacket GenerateSenderReport()
        {
            byte[] sr = new byte[28];
            sr[0] = 0x80;
            sr[1] = (byte)RTCPType.SR;
            sr[3] = 6;
            RTPPacket.WriteUInt(sr, 4, ssrc);
            double ntp = (DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            RTPPacket.WriteUInt(sr, 8, (uint)ntp);
            RTPPacket.WriteUInt(sr, 12, (uint)((ntp - Math.Floor(ntp)) * 4294967296.0));
            RTPPacket.WriteUInt(sr, 16, lastTimestamp);
            RTPPacket.WriteUInt(sr, 20, packetCount);
            RTPPacket.WriteUInt(sr, 24, octetCount);
            var compound = new RTCPCompoundPacket();
            compound.Add(RTCPType.SR, sr);
            return compound;
        }
    }

    public class RTPParticipantInfo
    {
        public IPEndPoint Rtp { get; set; }
        public IPEndPoint Rtcp { get; set; }
    }

    public interface IRTPParticipant
    {
        RTPParticipantInfo LocalInfo { get; set; }
        RTPParticipantInfo RemoteInfo { get; set; }
        uint SSRC { get; set; }
        event RtpParticipantRtcpPacketHandler OnRtcpReceive;
        event RtpParticipantRtpPacketHandler OnRtpReceive;
        void ForceSenderReportAfterNextUpdate();
        bool Send(RTPPacket packet);
        void Send(RTPFrame frame);
        bool Send(RTCPCompoundPacket packet);
        bool Start();
        void Stop();
    }

    public static class ParticipantHelper
    {
        /// <summary>A participant on two UDP sockets (RTP, RTCP) that sends to remotePort and remotePort + 1.</summary>
        public static IRTPParticipant CreateUdpParticipant(IPAddress localAddress, int localPort, IPAddress remoteAddress, int remotePort)
        {
            return new UdpParticipant(localAddress, localPort, remoteAddress, remotePort);
        }
    }

    internal class UdpParticipant : IRTPParticipant
    {
        private readonly UdpClient rtp, rtcp;
        private readonly ParticipantSenderInformation senderInformation = new ParticipantSenderInformation();
        private bool forceSenderReport;

        public UdpParticipant(IPAddress localAddress, int localPort, IPAddress remoteAddress, int remotePort)
        {
            rtp = new UdpClient(new IPEndPoint(localAddress, localPort));
            rtcp = new UdpClient(new IPEndPoint(localAddress, localPort == 0 ? 0 : localPort + 1));
            LocalInfo = new RTPParticipantInfo { Rtp = (IPEndPoint)rtp.Client.LocalEndPoint, Rtcp = (IPEndPoint)rtcp.Client.LocalEndPoint };
            RemoteInfo = new RTPParticipantInfo { Rtp = new IPEndPoint(remoteAddress, remotePort), Rtcp = new IPEndPoint(remoteAddress, remotePort + 1) };
            SSRC = (uint)new Random().Next();
        }

        public RTPParticipantInfo LocalInfo { get; set; }
        public RTPParticipantInfo RemoteInfo { get; set; }
        public uint SSRC { get; set; }
        public event RtpParticipantRtcpPacketHandler OnRtcpReceive;
        public event RtpParticipantRtpPacketHandler OnRtpReceive;

        public void ForceSenderReportAfterNextUpdate()
        {
            forceSenderReport = true;
        }

        public bool Send(RTPPacket packet)
        {
            senderInformation.Update(packet);
            byte[] raw = packet.ToByteArray();
            rtp.Send(raw, raw.Length, RemoteInfo.Rtp);
            if (forceSenderReport)
            {
                forceSenderReport = false;
                Send(senderInformation.GenerateSenderReport());
            }
            return true;
        }

        public void Send(RTPFrame frame)
        {
            while (frame.PacketCount > 0)
                Send(frame.GetNextPacket());
        }

        public bool Send(RTCPCompoundPacket packet)
        {
            byte[] raw = packet.ToByteArray();
            rtcp.Send(raw, raw.Length, RemoteInfo.Rtcp);
            return true;
        }

        public bool Start()
        {
            new Thread(ReceiveRtcp) { IsBackground = true, Name = "UdpParticipant" }.Start();
            return true;
        }

        public void Stop()
        {
            rtp.Close();
            rtcp.Close();
        }

        private void ReceiveRtcp()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] raw = rtcp.Receive(ref from);
                    uint length = 0;
                    RTCPCompoundPacket packet = new RTCPCompoundPacket().ParseData(raw, ref length);
                    if (packet != null)
                        OnRtcpReceive?.Invoke(this, packet, new ArraySegment<byte>(raw), from);
                }
            }
            catch (Exception)
            {
                // The sockets were closed by Stop.
            }
        }
    }
}
