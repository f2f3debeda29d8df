namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.IO.Ports;

    #endregion

    /// <summary>
    /// </summary>
    public class SerialConnection
    {
        #region Fields

        /// <summary>
        /// </summary>
        private readonly SerialPort MySerialPort = new SerialPort();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialConnection"/> class. 
        /// </summary>
        public SerialConnection()
            : this(9600, Parity.None, StopBits.One, 8, "COM1")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialConnection"/> class. 
        /// </summary>
        /// <param name="baud">
        /// The baud.
        /// </param>
        /// <param name="par">
        /// The par.
        /// </param>
        /// <param name="sBits">
        /// The s bits.
        /// </param>
        /// <param name="dBits">
        /// The d bits.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        public SerialConnection(int baud, Parity par, StopBits sBits, int dBits, string name)
        {
            // Each setting is written straight into the SerialPort, so the port object holds the
            // only copy of the configuration.
            this.BaudRate = baud;
            this.Parity = par;
            this.StopBits = sBits;
            this.DataBits = dBits;
            this.PortName = name;

            // A Read that gets no byte for five seconds throws TimeoutException, which ReadData
            // reports through Error and a false return.
            this.MySerialPort.ReadTimeout = 5000;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// </summary>
        public event EventHandler Error;

        #endregion

        #region Public Delegates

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

        #region Public Properties

        /// <summary>
        /// Gets or sets BaudRate.
        /// </summary>
        public int BaudRate { get => this.MySerialPort.BaudRate; set => this.MySerialPort.BaudRate = value; }

        /// <summary>
        /// Gets or sets DataBits.
        /// </summary>
        public int DataBits { get => this.MySerialPort.DataBits; set => this.MySerialPort.DataBits = value; }

        /// <summary>
        /// Gets or sets Parity.
        /// </summary>
        public Parity Parity { get => this.MySerialPort.Parity; set => this.MySerialPort.Parity = value; }

        /// <summary>
        /// Gets or sets PortName.
        /// </summary>
        public string PortName { get => this.MySerialPort.PortName; set => this.MySerialPort.PortName = value; }

        /// <summary>
        /// Gets or sets StopBits.
        /// </summary>
        public StopBits StopBits { get => this.MySerialPort.StopBits; set => this.MySerialPort.StopBits = value; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The close port.
        /// </summary>
        /// <returns>
        /// True if success, false otherwise
        /// </returns>
        public bool ClosePort()
        {
            try
            {
                // Closing only when open makes repeated ClosePort calls return true.
                if (this.MySerialPort.IsOpen)
                {
                    this.MySerialPort.Close();
                }

                return true;
            }
            catch (Exception)
            {
            }

            // Reached only when Close throws; this path raises no Error event, unlike the other
            // methods.
            return false;
        }

        /// <summary>
        /// The open port.
        /// </summary>
        /// <returns>
        /// True if success, false otherwise
        /// </returns>
        public bool OpenPort()
        {
            try
            {
                // An already open port is closed first, so OpenPort reopens it with the current
                // settings instead of throwing because it is in use.
                if (this.MySerialPort.IsOpen)
                {
                    this.MySerialPort.Close();
                }

                this.MySerialPort.Open();
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, travels as the PropertyName of
                // the args; handlers read it from there.
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(ex.ToString());
                // Error is raised on the calling thread; with no subscriber the failure shows only
                // as the false return.
                if (this.Error != null)
                {
                    this.Error(this, args);
                }
            }

            return false;
        }

        /// <summary>
        /// The read data.
        /// </summary>
        /// <param name="responseBytes">
        /// The response bytes.
        /// </param>
        /// <returns>
        /// True if success, false otherwise
        /// </returns>
        public bool ReadData(byte[] responseBytes)
        {
            try
            {
                // SerialPort.Read may return fewer bytes than asked, so the loop advances the
                // offset until the whole buffer is filled. Example: a 10-byte buffer read as 4
                // then 6 bytes moves offset 0, 4, 10 and ends with toRead 0.
                int toRead = responseBytes.Length;
                int offset = 0;

                while (toRead > 0)
                {
                    int bytesRead = this.MySerialPort.Read(responseBytes, offset, toRead);

                    if (bytesRead <= 0)
                    {
                        break; //EOS
                    }

                    offset += bytesRead;
                    toRead -= bytesRead;
                }

                // True only when every byte arrived; an empty buffer returns true without reading.
                return toRead == 0;
            }
            catch (Exception ex)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(ex.ToString());
                if (this.Error != null)
                {
                    this.Error(this, args);
                }
            }

            return false;
        }

        /// <summary>
        /// The write data.
        /// </summary>
        /// <param name="bytes">
        /// The bytes.
        /// </param>        
        /// <returns>
        /// True if success, false otherwise
        /// </returns>
        public bool WriteData(byte[] bytes)
        {
            try
            {
                // The whole array goes out in one call; a null array ends in the catch and raises
                // Error.
                this.MySerialPort.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(ex.ToString());
                if (this.Error != null)
                {
                    this.Error(this, args);
                }
            }

            return false;
        }

        #endregion
    }
}
