/*
 * Accepts RTSP connections on LocalIp:LocalPort and keeps one RtspClient per admitted connection.
 * Start creates the TCP listener and hooks Listener_OnAccept. Each accepted connection is checked
 * against WhiteListedIPAddress, wrapped in an RtspClient and added to clients, and Client_OnDrop
 * removes it when the client raises Drop. Stop unhooks and closes the listener and empties the
 * list.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    public class RtspServerEndPoint
    {
        private static readonly log4net.ILog ConnectionLogger = log4net.LogManager.GetLogger("IP");
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("RtspServerEndPoint");

        /// <summary>
        /// Grows on each admitted connection and shrinks when Client_OnDrop removes a client.
        /// </summary>
        public System.Collections.Generic.List<RtspClient> clients
            = new System.Collections.Generic.List<RtspClient>();

        private StreamCoders.Network.TcpNetworkServer listener;

        public System.Net.IPAddress LocalIp = System.Net.IPAddress.Any;

        public int LocalPort = 9201;

        /// <summary>
        /// Address prefix checked by IsWhiteListed. The default "None" matches no dotted IPv4
        /// address.
        /// </summary>
        public string WhiteListedIPAddress = "None";

        /// <summary>
        /// Returns false when the listener cannot be created or started; the error is logged.
        /// </summary>
        public bool Start()
        {
            var result = false;

            try
            {
                this.listener
                    =
                    new StreamCoders.Network.TcpNetworkServer(
                        new System.Net.IPEndPoint(this.LocalIp,
                            this.LocalPort));
                Logger.Debug("New TcpNetworkServer");
                this.listener.OnAccept += this.Listener_OnAccept;
                result = this.listener.StartListening();
            }
            catch (System.Exception e)
            {
                Logger.Error("There was an error launching RTSP server", e);
            }

            return result;
        }

        /// <summary>
        /// Clients are only removed from the list here, not closed. Without a prior Start, the null
        /// listener throws, which is logged, and Stop returns false.
        /// </summary>
        public bool Stop()
        {
            bool result = false;
            try
            {
                this.listener.OnAccept -= this.Listener_OnAccept;
                this.listener.Close();

                this.clients.Clear();

                this.listener = null;
                Logger.Debug("TcpNetworkServer nulled");

                result = true;
            }
            catch (System.Exception e)
            {
                Logger.Error("There was an error closing RTSP server", e);
            }

            return result;
        }

        private void Listener_OnAccept(
            object sender,
            StreamCoders.Network.TcpNetworkClient client,
            StreamCoders.Network.TcpTransportCompletionParameters CompletionParameters)
        {
            try
            {
                // Connections from addresses that fail the check are only logged, and no
                // RtspClient is created for them.
                if (this.IsWhiteListed(((System.Net.IPEndPoint)CompletionParameters.RemoteEndpoint).Address.ToString()))
                {
                    var newrtspclient = new RtspClient(client, CompletionParameters);
                    newrtspclient.Drop += this.Client_OnDrop;
                    this.clients.Add(newrtspclient);
                    Logger.Info("Port: " + this.LocalPort + " | Connected: " + CompletionParameters.RemoteEndpoint + " | Total Clients: " + this.clients.Count);
                    ConnectionLogger.Info("Port: " + this.LocalPort + " | Connected: " + CompletionParameters.RemoteEndpoint + " | Total Clients: " + this.clients.Count);
                }
                else
                {
                    Logger.Warn("Port: " + this.LocalPort + " | Invalid: " + CompletionParameters.RemoteEndpoint);
                    ConnectionLogger.Info("Port: " + this.LocalPort + " | Invalid: " + CompletionParameters.RemoteEndpoint);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error("Couldn't Accept RTSP Connection", e);
            }
        }

        private bool IsWhiteListed(string address)
        {
            var allowed = this.WhiteListedIPAddress;
            if (!address.StartsWith(allowed, System.StringComparison.InvariantCultureIgnoreCase))
                return false;
            if (allowed.Length == 0 || address.Length == allowed.Length)
                return true;
            var last = allowed[allowed.Length - 1];
            var next = address[allowed.Length];
            return last == '.' || next == '.';
        }

        /// <summary>
        /// A client that still reports IsStreaming stays in the list. CloseSession clears that flag
        /// before the client raises Drop, so clients closed by a disconnect, an error or TEARDOWN
        /// are removed.
        /// </summary>
        private void Client_OnDrop(object sender, ClientDropEventArgs args)
        {
            try
            {
                var isStreaming = (sender as RtspClient).IsStreaming;
                var endPoint = args.Endpoint;
                var reason = args.Reason;

                if (isStreaming)
                    return;
                
                (sender as RtspClient).Drop -= this.Client_OnDrop;
                this.clients.Remove(sender as RtspClient);
                Logger.Info("Disconnected: " + endPoint + " - " + reason + " | Total Clients: " + this.clients.Count);
                ConnectionLogger.Info("Disconnected: " + endPoint + " - " + reason + " | Total Clients: " + this.clients.Count);
            }
            catch (System.Exception e)
            {
                Logger.Error("Couldn't drop Client", e);
            }

        }
    }
}
