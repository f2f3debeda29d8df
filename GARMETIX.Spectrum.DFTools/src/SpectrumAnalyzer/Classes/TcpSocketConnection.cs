namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// </summary>
    public class TcpSocketConnection
    {
        #region Fields

        /// <summary>
        /// </summary>
        private Socket client;

        /// <summary>
        /// </summary>
        private IPEndPoint remoteEP;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpSocketConnection"/> class. 
        /// </summary>
        public TcpSocketConnection()
        {
            // Encoding.Default is the system ANSI code page and only decodes replies in Receive;
            // Send always encodes ASCII whatever this property holds.
            this.Encoding = Encoding.Default;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);

        #endregion

        #region Public Events

        /// <summary>
        /// </summary>
        public event EventHandler Error;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Encoding.
        /// </summary>
        public Encoding Encoding { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The close.
        /// </summary>
        public void Close()
        {
            try
            {
                // Exceptions are swallowed, so Close before Connect or on a socket already closed
                // does nothing.
                this.client.Shutdown(SocketShutdown.Both);
                this.client.Close();
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// The connect.
        /// </summary>
        /// <param name="ip">
        /// The ip.
        /// </param>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <returns>
        /// True if success, false otherwise
        /// </returns>
        public bool Connect(string ip, int port)
        {
            try
            {
                IPAddress ipAddress = IPAddress.Parse(ip);
                this.remoteEP = new IPEndPoint(ipAddress, port);
                // IPv4 only. The 4-second timeouts make Receive and Send throw instead of
                // blocking, which ends in ProduceError and closes the socket.
                this.client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 4000, SendTimeout = 4000 };

                this.client.Connect(this.remoteEP);
                return true;
            }
            catch (Exception ex)
            {
                // A failed connect is reported only through the false return; Error is not raised.
                string error = ex.Message;
            }
            
            return false;
        }

        /// <summary>
        /// The receive.
        /// </summary>
        /// <returns>
        /// The received string, empty string if failed
        /// </returns>
        public string Receive()
        {
            try
            {
                // One call reads at most 1024 bytes; a longer reply arrives over several calls.
                var data = new byte[1024];

                int length = this.client.Receive(data);

                string returnS = this.Encoding.GetString(data, 0, length);                
                if (returnS.Equals("\n"))
                {
                    // A reply that is only a newline is skipped and reading repeats; each repeat
                    // is a further recursive call.
                    return this.Receive(); // continue receiving until we get full reply
                }

                return returnS;
            }
            catch (NullReferenceException nre)
            {
                // A null socket means Connect never succeeded; an empty string is returned without
                // closing or raising Error.
                string error = nre.Message;
            }
            catch (Exception ex)
            {
                this.ProduceError(ex);
            }
            
            return string.Empty;
        }

        /// <summary>
        /// The send.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public void Send(string data)
        {
            try
            {
                // Characters outside ASCII are sent as '?'.
                byte[] toSend = System.Text.Encoding.ASCII.GetBytes(data);
                this.client.Send(toSend);               
            }
            catch (NullReferenceException ne)
            {
                string error = ne.Message;
            }
            catch (Exception ex)
            {
                this.ProduceError(ex);                
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The produce error.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ProduceError(Exception e)
        {
            // The socket is closed before Error is raised, so handlers see a dead connection and
            // must Connect again.
            this.Close();
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(e.ToString());
            if (this.Error != null)
            {
                this.Error(this, args);
            }
        }

        #endregion
    }
}
