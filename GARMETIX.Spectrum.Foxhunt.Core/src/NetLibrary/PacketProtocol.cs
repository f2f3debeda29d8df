using System;
using System.Net;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
    /// <summary>
    /// Length-prefixed framing used by both ends of the node link: each message travels as a
    /// 4-byte little-endian length followed by that many payload bytes. A length of zero is a
    /// keep-alive and delivers no message.
    /// </summary>
    public class PacketProtocol
    {
        private readonly byte[] lengthBuffer = new byte[sizeof(int)];
        private readonly int maxMessageSize;
        private byte[] dataBuffer;
        private int bytesReceived;

        /// <summary>
        /// A maxMessageSize of 0 accepts any length.
        /// </summary>
        public PacketProtocol(int maxMessageSize)
        {
            this.maxMessageSize = maxMessageSize;
        }

        /// <summary>
        /// Called once for each whole message, with the payload only.
        /// </summary>
        public Action<byte[]> MessageArrived { get; set; }

        public static byte[] WrapMessage(byte[] message)
        {
            byte[] packet = new byte[message.Length + sizeof(int)];
            int length = message.Length;
            for (int i = 0; i < sizeof(int); i++)
                packet[i] = (byte)(length >> (8 * i));
            message.CopyTo(packet, sizeof(int));
            return packet;
        }

        /// <summary>
        /// Takes bytes as they come off the socket: one call may hold part of a message or
        /// several messages.
        /// </summary>
        public void DataReceived(byte[] data)
        {
            int i = 0;
            while (i != data.Length)
            {
                byte[] target = dataBuffer ?? lengthBuffer;
                int count = Math.Min(target.Length - bytesReceived, data.Length - i);
                Array.Copy(data, i, target, bytesReceived, count);
                i += count;
                bytesReceived += count;

                if (bytesReceived == target.Length)
                    ReadCompleted();
            }
        }

        private void ReadCompleted()
        {
            bytesReceived = 0;
            if (dataBuffer == null)
            {
                int length = lengthBuffer[0] | lengthBuffer[1] << 8 | lengthBuffer[2] << 16 | lengthBuffer[3] << 24;
                if (length < 0 || (maxMessageSize > 0 && length > maxMessageSize))
                    throw new ProtocolViolationException("Message length " + length + " is not allowed");

                // Keep-alive
                if (length == 0)
                    return;

                dataBuffer = new byte[length];
            }
            else
            {
                byte[] message = dataBuffer;
                dataBuffer = null;
                if (MessageArrived != null)
                    MessageArrived(message);
            }
        }
    }
}
