namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPServer
{
    /// <summary>
    ///     The state of one RTSP client connection: its socket, session and negotiated tracks.
    /// </summary>
    public class ClientInfo
    {
        public StreamCoders.Network.TcpNetworkClient Client;
        public StreamCoders.Rtsp.ConnectionInfo ConnectionInfo;
        public int SessionId; // 0 until the first SETUP
        public MediaSetupInfo SetupInfo;
        public bool streamPaused = true;

        public void SendToClient(StreamCoders.Rtsp.RTSPResponse response)
        {
            this.Client.Send(response.ToString());
        }
    }

    public class ClientDropEventArgs : System.EventArgs
    {
        public ClientDropEventArgs(string endpoint, string reason)
        {
            this.Endpoint = endpoint;
            this.Reason = reason;
        }

        public string Endpoint { get; private set; }

        public string Reason { get; private set; }
    }
}
