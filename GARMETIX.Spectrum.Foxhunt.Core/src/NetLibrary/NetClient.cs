/*
 * Connects asynchronously over TCP to an IPv4 endpoint, reports progress through
 * ConnectionStatusChanged, and sends byte payloads framed by PacketProtocol.WrapMessage. Received
 * chunks are copied out of the shared SocketInfo buffer and fed to a PacketProtocol instance,
 * whose MessageArrived callback raises MessageReceived for each message it reports. Sends do
 * nothing until Connect has set a socket, and each receive callback starts the next receive, so
 * one receive chain runs per connection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using log4net;

#nullable enable

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

public class NetClient
{
    private static readonly ILog Logger = LogManager.GetLogger("NetClient");
    public int NodeID = 0;

    private readonly SocketInfo _info;
    private readonly PacketProtocol _pp;

    public NetClient()
    {
        _info = new SocketInfo();
        _pp = new PacketProtocol(0) { MessageArrived = NewMessageArrived };
    }

    public event StatusUpdateEventHandler? ConnectionStatusChanged;

    public event MessageEventHandler? MessageReceived;

    public void Connect(string IP, int port)
    {
        // Ports outside 2 to 32767 are rejected before any socket is created; for example, 40000
        // yields only an "Invalid Port" status.
        if (port <= 32767 && port >= 2)
        {
            InvokeConnectionUpdate(0, "Connecting...");

            try
            {
                // An earlier socket is disposed before being replaced, so calling Connect again
                // abandons the previous connection.
                _info.client?.Dispose();

                _info.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // IPAddress.Parse throws on a malformed address, and the catch below turns that
                // into a Failure status.
                var address = new IPEndPoint(IPAddress.Parse(IP), port);
                // The socket itself is passed as state, so ConnectCallback finishes the connect on
                // this instance even if _info.client is replaced meanwhile.
                _info.client.BeginConnect(address, ConnectCallback, _info.client);
            }

            catch (Exception ex)
            {
                InvokeConnectionUpdate(0, "Failure: " + ex.Message);
            }
        }
        else
        {
            InvokeConnectionUpdate(0, "Invalid Port");
        }
    }

    public void Disconnect()
    {
        try
        {
            if (_info.client != null)
            {
                if (_info.client.Connected)
                    _info.client.Disconnect(false);

                _info.client.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.Warn("Node #" + NodeID + " Disconnect Exception", ex);
        }

        // Cleared even when disconnecting throws, so later sends become no-ops and ReceiveData
        // stays silent about the closed socket.
        _info.client = null;
    }

    public void SendChatMessage(byte[] message)
    {
        if (_info.client != null)
            try
            {
                var msg = PacketProtocol.WrapMessage(message);
                _info.client.Send(msg, msg.Length, SocketFlags.None);
            }
            catch (Exception ex)
            {
                Logger.Warn("Node #" + NodeID + " SendData Exception | " + message, ex);
            }
    }

    public void SendChatMessage(byte header, byte[] message)
    {
        if (_info.client != null)
            try
            {
                // The header byte is prepended: header 7 with payload {1,2} gives {7,1,2} before
                // framing.
                var msg = new byte[message.Length + 1];
                msg[0] = header;
                message.CopyTo(msg, 1);
                var packet = PacketProtocol.WrapMessage(msg);
                _info.client.Send(packet, packet.Length, SocketFlags.None);
            }
            catch (Exception ex)
            {
                Logger.Warn("Node #" + NodeID + " SendData Exception | " + header + message, ex);
            }
    }

    private void ConnectCallback(IAsyncResult ar)
    {
        try
        {
            var client = (Socket) ar.AsyncState!;
            client.EndConnect(ar);
            // Receiving starts only after EndConnect succeeds.
            client.BeginReceive(_info.buffer, 0, SocketInfo.bufferSize, SocketFlags.None, ReceiveData, _info);
            InvokeConnectionUpdate(0, "Connected");
        }
        catch (Exception ex)
        {
            InvokeConnectionUpdate(0, "Failure: " + ex.Message);
        }
    }

    private void InvokeConnectionUpdate(int status, string message)
    {
        // Every call in this class passes status 0, so listeners can tell states apart only by the
        // message text.
        ConnectionStatusChanged?.Invoke(new StatusUpdateEventArgs(status, message));
    }

    private void NewMessageArrived(byte[] message)
    {
        MessageReceived?.Invoke(new ByteMessageEventArgs(message, message.Length));
    }

    private void ReceiveData(IAsyncResult result)
    {
        var info = (SocketInfo) result.AsyncState!;
        try
        {
            var bytes = info.client!.EndReceive(result);

            // Zero bytes: the node closed its side. No new receive is issued; the owner's
            // watchdog then times the node out and disconnects it.
            if (bytes == 0)
                return;

            // Only the bytes actually received are copied, because the next receive reuses the
            // shared buffer.
            var temp = new byte[bytes];
            Array.Copy(info.buffer, 0, temp, 0, bytes);
            _pp.DataReceived(temp);

            info.buffer.Initialize();

            info.client.BeginReceive(info.buffer, 0, SocketInfo.bufferSize, SocketFlags.None, ReceiveData, info);
        }
        catch (Exception ex)
        {
            // A failing receive is logged only while the client is still set, since Disconnect
            // clears it first.
            if (info.client != null)
                Logger.Warn("Node #" + NodeID + " ReceiveData Exception", ex);
        }
    }
}
