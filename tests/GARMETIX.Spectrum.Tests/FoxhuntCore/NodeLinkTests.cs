/*
 * The first two tests check PacketProtocol's length-prefixed framing directly. The third runs a
 * simulated node on a free local port and connects NetClient to it. Replies are gathered into
 * blocking collections and searched by their first byte, the message header. The protobuf body
 * follows that byte.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.TestNode;
using ProtoBuf;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntCore
{
    public class NodeLinkTests
    {
        /// <summary>
        /// Feeds the stream either whole or one byte per call and collects every message raised, so
        /// both tests see the reassembly.
        /// </summary>
        private static List<byte[]> Unwrap(PacketProtocol pp, byte[] data, bool byteByByte)
        {
            var got = new List<byte[]>();
            pp.MessageArrived = m => got.Add(m);
            if (byteByByte)
                foreach (byte b in data) pp.DataReceived(new[] { b });
            else
                pp.DataReceived(data);
            return got;
        }

        [Fact]
        public void PacketProtocol_JoinsSplitFramesAndDropsKeepAlives()
        {
            byte[] a = { 1, 2, 3 }, b = new byte[300];
            b[299] = 9;
            byte[] stream = PacketProtocol.WrapMessage(a).Concat(PacketProtocol.WrapMessage(new byte[0]))
                .Concat(PacketProtocol.WrapMessage(b)).ToArray();
            // A frame is a 4-byte little-endian length followed by the payload.
            Assert.Equal(new byte[] { 3, 0, 0, 0, 1, 2, 3 }, stream.Take(7));
            // The empty message frames to 4 zero bytes, so b's frame starts at 7 + 4 = 11; 300 is
            // 0x012C, written as 44, 1, 0, 0.
            Assert.Equal(new byte[] { 44, 1, 0, 0 }, stream.Skip(11).Take(4));

            foreach (bool split in new[] { true, false })
            {
                // A limit of 0 lets the 300-byte message through here.
                var got = Unwrap(new PacketProtocol(0), stream, split);
                // The zero-length keep-alive frame is consumed but never delivered.
                Assert.Equal(2, got.Count);
                Assert.Equal(a, got[0]);
                Assert.Equal(b, got[1]);
            }
        }

        [Fact]
        public void PacketProtocol_RejectsAFrameOverItsLimit()
        {
            // 101 bytes against a limit of 100.
            Assert.Throws<ProtocolViolationException>(() => Unwrap(new PacketProtocol(100), PacketProtocol.WrapMessage(new byte[101]), false));
        }

        /// <summary>
        /// Serializes without a header byte; the client's send call is given only the protobuf
        /// body.
        /// </summary>
        private static byte[] Chat(NetChatMessage m)
        {
            var ms = new MemoryStream();
            Serializer.Serialize(ms, m);
            return ms.ToArray();
        }

        private static T Payload<T>(byte[] message)
        {
            // Skips the one-byte header that each received message starts with.
            return Serializer.Deserialize<T>(new MemoryStream(message, 1, message.Length - 1));
        }

        private static byte[] WaitFor(BlockingCollection<byte[]> messages, Func<byte[], bool> match)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            // Non-matching messages are thrown away. The remaining time is clamped to zero, since
            // TryTake rejects a negative timeout other than -1 ms.
            while (messages.TryTake(out byte[] m, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
                if (match(m))
                    return m;
            throw new TimeoutException("No matching message from the node");
        }

        [Fact]
        public void NetClient_TalksToTheSimulatedNode()
        {
            // NetClient takes ports up to 32767 only: a free one below that.
            int port = 20000;
            // Tries random ports until a listener can bind. The probe is stopped again, so the
            // node can take the port.
            for (bool free = false; !free; )
            {
                port = new Random().Next(20000, 32000);
                var probe = new TcpListener(IPAddress.Any, port);
                try { probe.Start(); free = true; } catch (SocketException) { }
                probe.Stop();
            }

            var node = new FoxhuntTestNode(port, 41.06, -73.71, 90, 0, 100);
            var client = new NetClient();
            var status = new BlockingCollection<string>();
            var messages = new BlockingCollection<byte[]>();
            client.ConnectionStatusChanged += e => status.Add(e.Message);
            // Only the first Length bytes are copied, since the message buffer may be longer.
            client.MessageReceived += e => messages.Add(e.Message.Take(e.Length).ToArray());
            try
            {
                client.Connect("127.0.0.1", port);
                Assert.Equal("Connecting...", status.Take());
                Assert.True(status.TryTake(out string connected, 10000));
                Assert.Equal("Connected", connected);

                // The "Handshake" chat message asks the node for its handshake reply.
                client.SendChatMessage(Chat(new NetChatMessage("Handshake")));
                NetHandshake hs = Payload<NetHandshake>(WaitFor(messages, m => m[0] == MessageHeader.Handshake));
                Assert.Equal("Sim 1.0", hs.Version);
                Assert.Equal(41.06, hs.Latitude);

                // Waits for one SA and one GPS message to show the node streams both; older
                // messages are discarded on the way.
                foreach (byte header in new[] { MessageHeader.SAData, MessageHeader.GPSData })
                    WaitFor(messages, m => m[0] == header);
                DFData df = Payload<DFData>(WaitFor(messages, m => m[0] == MessageHeader.DFData));
                Assert.Equal(118.0, df.CenterFreq);
                Assert.Equal(90.0, df.RelativeBearing);

                // The older 118 MHz records are skipped until a DF record reports the new centre
                // frequency.
                client.SendChatMessage(Chat(new NetChatMessage("DF_F", 150.5)));
                WaitFor(messages, m => m[0] == MessageHeader.DFData && Payload<DFData>(m).CenterFreq == 150.5);
            }
            finally
            {
                // In finally, so the node's port is released even after a failed assertion.
                client.Disconnect();
                node.Close();
            }
        }
    }
}
