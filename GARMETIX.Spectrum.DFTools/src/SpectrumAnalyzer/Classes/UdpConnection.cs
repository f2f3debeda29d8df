namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// </summary>
    public class UdpConnection
    {
        #region Fields

        /// <summary>
        /// </summary>
        private UdpClient _client;

        /// <summary>
        /// </summary>
        private int _localPort = 21010;

        /// <summary>
        /// </summary>
        private IPEndPoint _remoteSender = new IPEndPoint(IPAddress.Any, 4001);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpConnection"/> class. 
        /// </summary>
        public UdpConnection()
        {
            // Encoding.Default, the system ANSI code page, decodes each datagram into the string
            // passed to Ready.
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
        public event EventHandler Ready;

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
                this._client.Close();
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
        /// <param name="lp">
        /// The lp.
        /// </param>
        public void Connect(string ip, int lp)
        {
            this._localPort = lp;
            // EndReceive overwrites this endpoint with the sender of each datagram, so the address
            // and port set here only seed it.
            this._remoteSender.Port = 4001;
            this._remoteSender.Address = IPAddress.Parse(ip);

            // Binds the local port on all interfaces; a port already in use throws out of Connect.
            this._client = new UdpClient(this._localPort);
            // DataReceived runs on a thread-pool thread, so Ready handlers do not run on the
            // Windows Forms UI thread.
            this._client.BeginReceive(this.DataReceived, null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The data received.
        /// </summary>
        /// <param name="ar">
        /// The ar.
        /// </param>
        private void DataReceived(IAsyncResult ar)
        {
            try
            {
                byte[] receivedBytes = this._client.EndReceive(ar, ref this._remoteSender);

                // Convert to string
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(this.Encoding.GetString(receivedBytes));
                if (this.Ready != null)
                {
                    this.Ready(this, args);
                }

                // The next receive starts only after Ready handlers return. The exception after
                // Close ends the loop silently; any other exception starts the next receive.
                this._client.BeginReceive(this.DataReceived, ar.AsyncState);
            }
            catch (ObjectDisposedException)
            {
            }
            catch
            {
                try
                {
                    this._client.BeginReceive(this.DataReceived, ar.AsyncState);
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
