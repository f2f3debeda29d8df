/*
 * Drives a device over a serial line with short text commands, each ended by a newline, and reads
 * each reply up to a '>' prompt. Connect must run first: it creates the log, opens the port at
 * Address at 115200 baud with 8 data bits, no parity and one stop bit, waits, and then sets tone
 * mode and the two tone frequencies. Every command method pairs SerialSendCommand, which records
 * LastSentMessage, with SerialGetAcknowledge, which checks the echo against it and resends on a
 * mismatch. Each send and read also adds to the log and raises SerialLogReady with the log text.
 */
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class Serial
    {
		public delegate void SerialMessageHandler(string log);

		public event SerialMessageHandler SerialLogReady;

		private const int SLEEP_DELAY = 150;

		readonly double tone1Hz;
		readonly double tone2Hz;
		SerialPort port;
		string LastSentMessage;
        public string Address;

        private SerialCommunication serialLog;

        private double settingFrequency;

        public bool Connected;

        public Serial()
            : this(yToneHz: 133.0d, xToneHz: 200.0d)
        {
        }

        /// <summary>
        /// The x tone becomes tone 1 and the y tone becomes tone 2, so the default constructor
        /// gives tone 1 200 Hz and tone 2 133 Hz.
        /// </summary>
        public Serial(double yToneHz, double xToneHz)
        {
            tone1Hz = xToneHz;
            tone2Hz = yToneHz;
        }

        public double Frequency
        {
            get
            {
                // The value is stored before the command is sent, so this reports the last
                // requested frequency whether or not the device acknowledged it.
                return settingFrequency;
            }

            set
            {
                DeviceSetFrequency(value);
            }
        }

        public void Close()
        {
            if (port != null && port.IsOpen)
            {
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
            SerialClosePort();
            Connected = false;
        }

        public bool Connect()
        {
            if(Connected) return true;
            else
            {
                // Each connection attempt replaces the old log object with a new one.
                serialLog = new SerialCommunication();
			    var hardwareConnected = SerialOpenPort();
			    if (hardwareConnected)
			    {
			    	var handshake = HardwareHandshake();
			    	if (!handshake)
			    	{
			    		SerialClosePort();
			    		return false;
			    	}
			    	hardwareConnected = true;
			    	Connected = true;
			    }

			    // This is reached with false only when the port failed to open, and closing then
			    // does nothing unless a port is still open.
			    if (!hardwareConnected)
			    {
			    	SerialClosePort();
			    }
			    return hardwareConnected;
            }

        }

        /// <summary>
        /// Sends the reset command without waiting for an acknowledgement, then closes the port,
        /// and always returns true.
        /// </summary>
        public bool DeviceSetReset()
        {
            SerialSendCommand("0");
            Close();
            return (true);
        }

        private bool DeviceSetFrequency(double f)
        {
            settingFrequency = f;
            // Up to six decimals with no trailing zeros, always using '.' as the decimal
            // separator. For example, 146.52 is sent as "T146.52".
            SerialSendCommand("T" + f.ToString("0.######", CultureInfo.InvariantCulture));
            return (SerialGetAcknowledge());
        }

        private bool DeviceSetHello()
        {
            // An empty command sends just the newline, which gets the device to send its '>'
            // prompt again.
            SerialSendCommand("");
            return (SerialGetAcknowledge());
        }

        private bool DeviceSetToneFrequency(int tone, double freqHz)
        {
            // With tone 1 at 200 Hz, this sends "A1S200.000000".
            SerialSendCommand("A" + tone.ToString(CultureInfo.InvariantCulture) + "S" + freqHz.ToString("0.000000", CultureInfo.InvariantCulture));
            return (SerialGetAcknowledge());
        }

        private bool DeviceSetToneMode(string m)
        {
            SerialSendCommand("A" + m);
            return (SerialGetAcknowledge());
        }

        private bool HardwareHandshake()
        {
            try
            {
                // The device gets three seconds after the port opens before the first command.
                // Only the tone-mode acknowledgement decides the result, and the two
                // tone-frequency results are not checked.
                Thread.Sleep(3000);

                bool lockAssigned = DeviceSetToneMode(m: "W");
                if (lockAssigned)
                {
                    DeviceSetToneFrequency(tone: 1, freqHz: tone1Hz);
                    DeviceSetToneFrequency(tone: 2, freqHz: tone2Hz);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool SerialClosePort()
        {
            try
            {
				if (port != null && port.IsOpen)
				{
					// Closing runs on its own thread, and this waits a fixed second without
					// joining it, so true only means the close was started. That thread also sets
					// port to null.
					Thread closePortThread = new Thread(SerialClosePortCleanly);
					closePortThread.Start();
					Thread.Sleep(1000);
				}

                return (true);
            }
            catch
            {
                return (false);
            }
        }

        private void SerialClosePortCleanly()
        {
            try
            {
                if (port != null && port.IsOpen)
                {
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    port.Close();
                    port.Dispose();
                    port = null;
                }
            }
            catch { }
        }

        private bool SerialOpenPort()
		{
			try
			{
                if (port != null && port.IsOpen)
                {
                    Thread closePortThread = new Thread(SerialClosePortCleanly);
                    closePortThread.Start();
                    Thread.Sleep(500);
                }

				// ReadTimeout makes ReadTo throw after four seconds without a '>', which
				// SerialGetAcknowledge turns into false. A bad or busy Address makes Open throw,
				// and this method then returns false.
				port = new System.IO.Ports.SerialPort(Address, 115200, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One)
				{
				 Handshake = System.IO.Ports.Handshake.None,
				 NewLine = "\n",
				 ReadTimeout = 4000,
				 WriteTimeout = 4000,
				};

				// Now open the port
				//
				port.Open();
				port.DiscardInBuffer();
				port.DiscardOutBuffer();
				return (true);
			}
			catch
			{
				return (false);
			}
		}

		private bool SerialGetAcknowledge()
		{
			string s = "";

            if (port == null)
            {
                return false;
            }
            if (port.IsOpen)
			{
				try
				{
					// The device should eventually echo back the sent command (w/ opening
					// of the '>'), followed by some return values (or an error).
					s = port.ReadTo(">") + ">";
					serialLog.Output(s);
					SerialLogReady?.Invoke(serialLog.Log);

                    // StartsWith with an empty LastSentMessage is always true, so the reply to
                    // DeviceSetHello always passes the echo test.
                    if (!s.StartsWith(LastSentMessage) || s.Contains("ERROR - Invalid Parameter"))
                    {
                        // This happens when we level set and there is a resultant leftover string in the buffer. We just flush and
                        // resend the command.
                        //
                        serialLog.Error("Command failed to send properly. Resending last command.");
                        SerialLogReady?.Invoke(serialLog.Log);
                        Thread.Sleep(SLEEP_DELAY);
                        SerialSendCommand(LastSentMessage);
                        return (SerialGetAcknowledge());
                    }
                    else if (s.Contains("USB byte"))
                    {
                        // We need to flush the system to get back on track
                        // Teensy might get stuck in the buffer and need reset
                        // 
                        serialLog.Error("USB-byte error detected. Flushing and resending last command.");
                        SerialLogReady?.Invoke(serialLog.Log);
                        Thread.Sleep(SLEEP_DELAY);
                        // DeviceSetHello overwrites LastSentMessage with an empty string, so the
                        // command to resend is saved here first.
                        string save = LastSentMessage;
                        DeviceSetHello();
                        SerialSendCommand(save);
                        return (SerialGetAcknowledge());
                    }

                    // Read any further responses still waiting on the port
                    Thread.Sleep(SLEEP_DELAY);
					// Anything else that arrived during the pause is read by a further call, so
					// the result is the outcome of the last reply read.
					if (port.BytesToRead > 0)
					{
						return (SerialGetAcknowledge());
					}

					else
						return (true);
				}
				catch
				{
					return (false);
				}
			}
			else
				return (false);
		}

		private bool SerialSendCommand(string message)
		{
            if (port == null)
            {
                return false;
            }
            if (port.IsOpen)
			{
				try
				{
					foreach (char c in message.ToCharArray())
						port.Write(c.ToString());

					// We always send a \n, even if the command is empty, so
					// we can get the device to re-send the '>' if we really nedd to.
					//
					port.Write("\n");

					// This is recorded only after every write succeeds; if a write throws,
					// LastSentMessage still holds the previous command.
					LastSentMessage = message;

					serialLog.Input(message);
					SerialLogReady?.Invoke(serialLog.Log);
					return (true);
				}
				catch
				{
					return (false);
				}
			}
			else
				return (false);
		}
    }
}
