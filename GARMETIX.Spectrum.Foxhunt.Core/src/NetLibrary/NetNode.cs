/*
 * Runs a TCP server that keeps a locked list of connected clients, each with its own
 * PacketProtocol so framing state never mixes between streams. StartListening opens the socket and
 * chains asynchronous accepts, and each accepted client gets a chained receive that feeds its
 * decoder. SendChatMessage broadcasts to the list, and a send or receive failure removes the
 * client through DropClient. Port must be set before StartListening.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using log4net;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
    /// <summary>
    /// Listening side of the node link. Clients connect on Port; every message sent goes to each
    /// connected client as header byte + payload inside a PacketProtocol frame, and every frame a
    /// client sends is raised as MessageReceived.
    /// </summary>
    public class NetNode
    {
        private static readonly ILog Logger = LogManager.GetLogger("NetNode");

        /// <summary>
        /// Read and changed only under lock(clients), since accept, receive and send run on
        /// different threads.
        /// </summary>
        private readonly List<ClientInfo> clients = new List<ClientInfo>();
        /// <summary>
        /// Set to null on close, and the callbacks compare against it to tell a shutdown from a
        /// real failure.
        /// </summary>
        private Socket listener;

        public int Port;

        public event MessageEventHandler MessageReceived;

        public event StatusUpdateEventHandler NodeStatusChanged;

        public void StartListening()
        {
            try
            {
                listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(new IPEndPoint(IPAddress.Any, Port));
                // Binds all IPv4 interfaces with a backlog of 10 pending connections. A bind
                // failure, such as the port already in use, is reported through NodeStatusChanged
                // instead of thrown.
                listener.Listen(10);
                listener.BeginAccept(AcceptCallback, listener);
                InvokeStatusUpdate(0, "Listening");
            }
            catch (Exception ex)
            {
                InvokeStatusUpdate(0, "Failure: " + ex.Message);
            }
        }

        /// <summary>
        /// With AlertClients set, each client first gets the NodeClosing message with its
        /// confirmation bytes, so it closes its side as well.
        /// </summary>
        public void CloseConnection(bool AlertClients)
        {
            // The alert goes out first, while the client sockets are still open to carry it.
            if (AlertClients)
                SendChatMessage(MessageHeader.NodeClosing, MessageHeader.NodeClosingConfirmationMessage);

            Socket closingListener = listener;
            // Clearing the field before Close lets the failing accept and receive callbacks see a
            // shutdown and skip logging.
            listener = null;
            if (closingListener != null)
                closingListener.Close();

            lock (clients)
            {
                foreach (ClientInfo info in clients)
                    info.client.Close();
                clients.Clear();
            }

            InvokeStatusUpdate(0, "Closed");
        }

        public void SendChatMessage(byte header, byte[] message)
        {
            // Prefixes the header, so a 3-byte message becomes a 4-byte msg and, after
            // WrapMessage, an 8-byte packet starting 04 00 00 00.
            byte[] msg = new byte[message.Length + 1];
            msg[0] = header;
            message.CopyTo(msg, 1);
            byte[] packet = PacketProtocol.WrapMessage(msg);

            // One lock for all sends keeps frames from different timer threads whole.
            lock (clients)
            {
                // ToArray iterates over a copy because DropClient removes from clients inside this
                // loop; the lock is reentrant, so DropClient can take it again on the same thread.
                foreach (ClientInfo info in clients.ToArray())
                {
                    try
                    {
                        info.client.Send(packet, packet.Length, SocketFlags.None);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Port " + Port + " SendData Exception", ex);
                        DropClient(info);
                    }
                }
            }
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            Socket acceptingListener = (Socket)ar.AsyncState;
            try
            {
                ClientInfo info = new ClientInfo();
                info.client = acceptingListener.EndAccept(ar);
                // A limit of 0 takes messages of any length, and MessageReceived fires on the
                // socket callback thread with the payload only.
                info.pp = new PacketProtocol(0) { MessageArrived = m => MessageReceived?.Invoke(new ByteMessageEventArgs(m, m.Length)) };

                // The client is listed before its first receive, so a drop from ReceiveData finds
                // it.
                lock (clients)
                    clients.Add(info);
                InvokeStatusUpdate(1, "Client Connected: " + info.client.RemoteEndPoint);

                info.client.BeginReceive(info.buffer, 0, SocketInfo.bufferSize, SocketFlags.None, ReceiveData, info);
                acceptingListener.BeginAccept(AcceptCallback, acceptingListener);
            }
            catch (Exception ex)
            {
                // A closed listener ends here; that is the expected way out.
                if (listener == acceptingListener)
                    Logger.Warn("Port " + Port + " Accept Exception", ex);
            }
        }

        private void ReceiveData(IAsyncResult result)
        {
            ClientInfo info = (ClientInfo)result.AsyncState;
            try
            {
                int bytes = info.client.EndReceive(result);

                // Zero bytes: the client closed its side.
                if (bytes == 0)
                {
                    DropClient(info);
                    return;
                }

                // The bytes are copied out because info.buffer goes straight back into the next
                // BeginReceive.
                byte[] temp = new byte[bytes];
                Array.Copy(info.buffer, 0, temp, 0, bytes);
                // A bad length prefix throws ProtocolViolationException here and ends in the
                // catch, which drops the client.
                info.pp.DataReceived(temp);

                info.client.BeginReceive(info.buffer, 0, SocketInfo.bufferSize, SocketFlags.None, ReceiveData, info);
            }
            catch (Exception ex)
            {
                if (listener != null)
                    Logger.Warn("Port " + Port + " ReceiveData Exception", ex);
                DropClient(info);
            }
        }

        private void DropClient(ClientInfo info)
        {
            // Only the call that actually removes the client closes it and reports the disconnect,
            // so a send failure and a receive failure on one client report once.
            bool removed;
            lock (clients)
                removed = clients.Remove(info);

            if (removed)
            {
                info.client.Close();
                InvokeStatusUpdate(0, "Client Disconnected");
            }
        }

        private void InvokeStatusUpdate(int status, string message)
        {
            NodeStatusChanged?.Invoke(new StatusUpdateEventArgs(status, message));
        }

        private class ClientInfo : SocketInfo
        {
            public PacketProtocol pp;
        }
    }
}
