/*
 * Drives a serial-connected radio receiver through short text commands, exposing tuning,
 * demodulation, bandwidth, volume, squelch and memory settings as RXHardware members. Connect
 * fills the mode code tables, opens the port at 9600 baud and then probes for the fastest rate
 * that answers, while Close stops polling and shuts the port. Property getters send a query and
 * parse the reply line, and setters format a command and write it, all through
 * PerformCompleteInstruction, which pauses the background polling thread around each exchange so
 * only one conversation uses the port at a time. While RunContinuousState is true, that thread
 * reads the signal meter every 250 ms, updates the squelch-break flag and raises RxDataReady with
 * the cached settings. Serial failures in the open, close and query paths are reported through
 * ErrorOccured as FaultEventArgs.
 */
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Classes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware
{
    /// <summary>
    /// Receiver driver whose commands vary with the Type property: one hardware case uses LM, AG
    /// and IF, and every other value uses LMX, VL and BW. Address and Type must be set before
    /// Connect, because Connect opens the port named by Address and the command choices read _type.
    /// </summary>
    public class AOR5001D : RXHardware
    {
        #region Constructor

        /// <summary>
        /// Does no work; the port, the mode code tables and the hardware type are set up later by
        /// Address, Type and Connect.
        /// </summary>
        public AOR5001D()
           
        {
        }

        #endregion

        #region Private Members

        private int _demodIndex;

        private RXHardware.DemodModeType _demodMode;

        private RXHardware.BandwidthType _bandwidth;

        private double _frequency;

        private int _memoryBank;

        /// <summary>
        /// Replaced by each OpenPort and set to null by CloseSerialPortCleanly, so the instrument
        /// helpers check it for null before any I/O.
        /// </summary>
        private SerialPort _port;

        private string _portName;

        private RXHardware.ReceiverModes _ReceiverMode;

        /// <summary>
        /// Kept in the 0 to 100 range by the RFSquelchSetting setter and compared against
        /// _signalMeter on every poll.
        /// </summary>
        private int _RFSquelchSetting;

        /// <summary>
        /// When true, PerformCompleteInstruction stops the polling thread before each exchange and
        /// starts a new one afterwards.
        /// </summary>
        private bool _RunContinuousState;

        private bool _SearchingState;

        /// <summary>
        /// Last meter reading scaled by readSignalMeter; it keeps its previous value when a poll
        /// gets an empty reply.
        /// </summary>
        private int _signalMeter;

        private RXHardware.HardwareType _type;

        private double _vfoFrequencyA;

        private double _vfoFrequencyB;

        private double _vfoFrequencyStepSize;

        private bool Disposing;

        /// <summary>
        /// Held by the polling loop for a whole poll, including the pause after it; only ReadRxData
        /// takes it.
        /// </summary>
        private readonly object _heartbeatLocker = new object();

        /// <summary>
        /// Pause in milliseconds after each poll, so a new reading arrives about every 250 ms plus
        /// the time the query takes.
        /// </summary>
        private readonly int _heartbeatTimerInterval = 250;

        private readonly object ChangeSettingLock = new object();

        /// <summary>
        /// Lower and upper limits that the Frequency setter clamps to; index 0 is the minimum and
        /// index 1 the maximum.
        /// </summary>
        private double[] _frequencyRange = { 0.005d, 3000.0d };

        /// <summary>
        /// Starts true so that data sent before the first meter reading reports an open squelch.
        /// </summary>
        private bool _RFSquelchBreak = true;

        /// <summary>
        /// Static, so ClosePort calls on every instance of this class are serialized against each
        /// other, not just calls on one receiver.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// A single instance reused for every poll; handlers that keep the reference will see it
        /// change on the next update.
        /// </summary>
        private RXData _rxData = new RXData();

        /// <summary>
        /// Background thread running ReadRxData; replaced on each StartGettingRxData.
        /// </summary>
        private Thread RxDataThread;

        private bool _automode;

        /// <summary>
        /// Selects which helper PerformCompleteInstruction uses: write only, write and pause, or
        /// write and read one reply line.
        /// </summary>
        private enum CommunicationType : int
        {
            Command = 0,
            Set = 1,
            Get = 2
        }

        /// <summary>
        /// Receiver mode codes filled by setRxType; positions 0 to 4 stand for FM, AM, LSB, USB and
        /// CW in the DemodMode property.
        /// </summary>
        private List<int> RXMode = new List<int>();

        /// <summary>
        /// Bandwidth codes filled by setRxType; positions 0 to 5 stand for kHz3, kHz15, kHz30,
        /// kHz110, kHz220 and hz500 in the Bandwidth property.
        /// </summary>
        private List<int> BWMode = new List<int>();

        #endregion

        #region Events

        /// <summary>
        /// Raised with a FaultEventArgs marked Minor or Critical when opening, closing, querying or
        /// polling fails.
        /// </summary>
        public override event ErrorHandler ErrorOccured;

        /// <summary>
        /// Raised once per poll from the polling thread, not the caller's thread, with _rxData as
        /// the event argument.
        /// </summary>
        public override event EventHandler RxDataReady;

        #endregion



        #region Methods

        /// <summary>
        /// Returns true whether or not the port was open; if _port is null, reading IsOpen throws
        /// and the catch reports a Critical fault and returns false.
        /// </summary>
        public bool ClosePort()
        {
            try
            {
                if (_port.IsOpen == true)
                {
                    lock (_locker)
                    {
                        // The close runs on its own thread while this one waits a second holding
                        // the static lock, so no other instance can start a close during that
                        // time.
                        new Thread(new ThreadStart(this.CloseSerialPortCleanly)).Start();

                        Thread.Sleep(1000);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs err = new FaultEventArgs(FaultConditions.Critical, "The RS-232 port did not close properly. " + "\r\n" + "\r\n" + ex.Message);
                if (ErrorOccured != null) { ErrorOccured(this, err); }

                return false;
            }

        }

        public bool OpenPort()
        {
            try
            {
                if (_port != null)
                {
                    // An already open port is closed on a separate thread and given 500 ms before
                    // a new SerialPort replaces the field.
                    if (_port.IsOpen == true)
                    {
                        
                        new Thread(new ThreadStart(this.CloseSerialPortCleanly)).Start();
                        
                        Thread.Sleep(500);
                    }
                }

                // Always starts at 9600 baud, 8 data bits, no parity and one stop bit; SetMaxBaud
                // may raise the rate afterwards. WriteLine and ReadLine use CR LF, and both time
                // out after 2000 ms.
                _port = new SerialPort(_portName, 9600, Parity.None, 8, StopBits.One)
                {

                   Handshake = Handshake.RequestToSend,
                    NewLine = "\r\n",
                    ReadBufferSize = 4800,
                    ReadTimeout = 2000,
                    WriteTimeout = 2000

                };
                _port.Open();

                // Clears anything the receiver sent before the port was ready so the first reply
                // read belongs to the first query.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                return true;
            }
            catch (Exception ex)
            {
                FaultEventArgs err = new FaultEventArgs(FaultConditions.Critical, "Unable establish RS-232 connection with the Receiver. " + ex.Message);
                if (ErrorOccured != null) { ErrorOccured(this, err); }

                
                return false;
            }

        }

        /// <summary>
        /// After this call Disposing stays true, so any later Connect on this instance returns
        /// false without touching the port.
        /// </summary>
        internal override void  Close()
        {
            Disposing = true;

            // Going through the property stops the polling thread before the port is closed under
            // it.
            RunContinuousState = false;

            ClosePort();
            
            Connected = false;
        }

        /// <summary>
        /// Order matters: the code tables must exist before any mode or bandwidth property runs,
        /// and the baud rate must be settled before the first settings are written. Returns the
        /// final Connected value, false on any failure.
        /// </summary>
        internal override bool Connect()
        {
            if (Disposing == false)
            {
                try
                {
                    // Each call appends to RXMode and BWMode again; lookups read only the first
                    // five or six positions, so repeated connects keep the same codes.
                    if (!setRxType())
                    {
                        return false;
                    }

                    if (OpenPort() == true)
                    {
                        // A receiver that answers at no rate leaves the port open, so it is closed
                        // here before reporting failure.
                        if (!SetMaxBaud())
                        {
                            ClosePort();
                            return false;
                        }

                        // Sends a DB command for squelch 0 as part of connecting, so the receiver
                        // starts with its squelch at the lowest setting.
                        RFSquelchSetting = 0;

                        Connected = true;

                        // Writes AU0 to the receiver, then the getter immediately queries AU
                        // again.
                        Automode = false;

                        if (Automode == true)
                        {
                        }
                    }
                    else
                    {
                        Connected = false;
                        FaultEventArgs err1 = new FaultEventArgs(FaultConditions.Minor, "Unable establish RS-232 connection with the Receiver.");
                        if (ErrorOccured != null) { ErrorOccured(this, err1); }
                    }
                }
                catch (Exception ex2)
                {
                    FaultEventArgs err2 = new FaultEventArgs(FaultConditions.Critical, ex2.Message);
                    if (ErrorOccured != null) { ErrorOccured(this, err2); }

                    Connected = false;
                }

                return Connected;
            }

            return false;
        }
      

        /// <summary>
        /// Runs on a worker thread started by ClosePort or OpenPort; any exception from Close or
        /// Dispose is swallowed, so the caller only learns the outcome by waiting.
        /// </summary>
        private void CloseSerialPortCleanly()
        {
            try
            {
                if (_port != null)
                {
                    if (_port.IsOpen == true)
                    {
                        _port.Close();
                        _port.Dispose();
                        _port = null;
                    }
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Fire-and-forget write: nothing is read back and there is no pause. Returns false if the
        /// port is missing, closed, or the write throws (for example after the 2000 ms write
        /// timeout).
        /// </summary>
        private bool CommandInstrument(string command)
        {
            string response;
            bool status = true;

            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen == false)
            {
                return false;
            }

            try
            {
                // Discarding both buffers drops leftovers from an earlier exchange so the receiver
                // sees only this command.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                _port.WriteLine(command);

                status = true;
            }
            catch
            {
                status = false;
                
            }

            return status;
        }

        /// <summary>
        /// Multi-line variant of QueryInstrument: reads count lines and joins them with CR LF and
        /// no trailing separator, so count 3 gives "a\r\nb\r\nc". Each ReadLine waits up to the
        /// 2000 ms read timeout.
        /// </summary>
        private bool mQueryInstrument(string query, int count, out string reply)
        {
            StringBuilder sb = new StringBuilder();
            bool status = true;
            reply = string.Empty;
            int i;

            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen == false)
                return false;

            
            try
            {
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                _port.WriteLine(query);



                Thread.Sleep(100);
                // An empty line gets one more read; if that is also empty, the empty text is still
                // appended, so the joined reply keeps its line count.
                for (i = 0; i < count; i++)
                {
                    reply = _port.ReadLine();
                    if (reply == string.Empty)
                    {
                        //wait a little and try again
                        reply = _port.ReadLine();

                    }
                        sb.Append(reply);
                        if (i < count -1)
                        {
                            sb.Append("\r\n");
                        }
                        
                    
                }

                reply = sb.ToString();
                status = true;
            }
            catch (Exception ex)
            {
                // Reports the failure unless the polling thread is being aborted, which keeps
                // shutdown from producing fault events.
                if (this.RxDataThread == null || this.RxDataThread.ThreadState != System.Threading.ThreadState.AbortRequested)
                {
                    FaultEventArgs err = new FaultEventArgs(FaultConditions.Minor, "Unable to complete query. " + ex.Message);
                    if (ErrorOccured != null) { ErrorOccured(this, err); }

                }
                
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Wraps every property exchange. Stopping polling first prevents the heartbeat query and
        /// this one from writing and reading the port at the same time; polling restarts afterwards
        /// only if continuous mode is still on. The helper's bool result is not passed on, so
        /// Response stays empty after a failed query.
        /// </summary>
        private void PerformCompleteInstruction(CommunicationType type, string Instruction, out string Response)
        {
            Response = string.Empty;

            // Are we running continuously
            if (_RunContinuousState == true)
            {
                // Stop the thread
                StopGettingRxData();
            }

            // Command writes only, Set writes and then waits 100 ms, and Get writes and reads one
            // reply line.
            switch (type)
            {
                case CommunicationType.Command:
                    CommandInstrument(Instruction);
                    break;

                case CommunicationType.Set:
                    SetInstrument(Instruction);
                    break;

                case CommunicationType.Get:
                    QueryInstrument(Instruction, out Response);
                    break;
            }

            if (_RunContinuousState == true)
            {
                // Restart the thread
                StartGettingRxData();
            }
        }

        /// <summary>
        /// Same pause and restart around mQueryInstrument, for replies that span count lines.
        /// </summary>
        private void PerformCompletemInstruction(string Instruction, int count, out string Response)
        {
            Response = string.Empty;

            // Are we running continuously
            if (_RunContinuousState == true)
            {
                // Stop the thread
                StopGettingRxData();
            }

            mQueryInstrument(Instruction, count, out Response);
            if (_RunContinuousState == true)
            {
                // Restart the thread
                StartGettingRxData();
            }
        }

        /// <summary>
        /// Writes the query, waits 100 ms, and reads one CR LF terminated line, retrying once if
        /// the line is empty. On a timeout or other error reply stays empty, a Minor fault is
        /// raised and false is returned.
        /// </summary>
        private bool QueryInstrument(string query, out string reply)
        {
            bool status = true;

            reply = string.Empty;

            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen == false)
            {
                return false;
            }

            try
            {
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                _port.WriteLine(query);

                Thread.Sleep(100);
                reply = _port.ReadLine();
                if (reply == string.Empty)
                {
                    //wait a little and try again
                    reply = _port.ReadLine();

                }

                status = true;
            }
            catch (Exception ex)
            {
                if (this.RxDataThread == null || this.RxDataThread.ThreadState != System.Threading.ThreadState.AbortRequested)
                {
                    FaultEventArgs err = new FaultEventArgs(FaultConditions.Minor, "Unable to complete query. " + ex.Message);
                    if (ErrorOccured != null) { ErrorOccured(this, err); }

                }
               
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Polling loop run on RxDataThread: read the meter, publish the data, pause, repeat until
        /// GetRxDataWorker is cleared. The flag is tested only after a full pass, so stopping can
        /// take one poll plus the 250 ms pause.
        /// </summary>
        private void ReadRxData()
        {
            do
            {
                // TryEnter does not block; if the lock is already held, this pass does nothing and
                // the loop tests the flag again.
                if (System.Threading.Monitor.TryEnter(_heartbeatLocker))
                {
                    try
                    {
                        this.readSignalMeter();
                        this.sendRXData();
                    }
                    catch (ThreadAbortException)
                    {
                        // An abort ends the loop at once by clearing the flag and leaving,
                        // skipping the next test.
                        GetRxDataWorker = false;
                        break;
                    }
                    catch (Exception ex)
                    {
                        FaultEventArgs err = new FaultEventArgs(FaultConditions.Minor, "Heartbeat Error " + ex.Message);
                        if (ErrorOccured != null) { ErrorOccured(this, err); }
                    }
                    finally
                    {
                        // The pause happens while the lock is still held, so the whole poll and
                        // its pause form one locked unit.
                        Thread.Sleep(_heartbeatTimerInterval);
                        System.Threading.Monitor.Exit(_heartbeatLocker);
                    }
                }
            }
            while (GetRxDataWorker == true);

            // Final short wait before the thread ends.
            Thread.Sleep(200);
        }

        /// <summary>
        /// Queries the meter, scales the reply to 0 to 100 into _signalMeter, then decides whether
        /// the signal breaks squelch. An empty reply skips the scaling and reuses the old reading.
        /// </summary>
        private void readSignalMeter()
        {
            string reply = string.Empty;
            string cmd;
            // LM goes to one hardware case, and LMX to the other case and any other Type value.
            switch (this._type)
            {
                case RXHardware.HardwareType.AOR2300:
                  cmd = string.Format("LM");
                  break;
                case RXHardware.HardwareType.AOR5001D:
                default:
              cmd = string.Format("LMX");
              break;
            }
            

            this.QueryInstrument(cmd, out reply);
            if (reply != string.Empty)
            {
              
                // Removes every leading L or M character, leaving the value part of the reply.
                string number = reply.TrimStart(new char[] { 'L', 'M' });
                // A reply with a decimal point is taken as a decimal number of its first five
                // characters and mapped from the 123 to 63 range to 0 to 100 through
                // MathHelper.Interpolate.
                if (number.Contains("."))
                {
                    // contains a . read as a double not as hex
                    number = number.Substring(0, 5);
                    this._signalMeter = (int)Math.Round(MathHelper.Interpolate(double.Parse(number, CultureInfo.InvariantCulture), 123d, 63d, 0, 100), MidpointRounding.AwayFromZero);
                }
                else
                {
                    // Otherwise the first character left after trimming is skipped and the next
                    // three are read as hexadecimal, for example 0FF as 255, then mapped from 0 to
                    // 255 onto 0 to 100. A reply too short for the substring throws, which
                    // ReadRxData reports as a heartbeat error.
                    number = number.Substring(1, 3);
                    this._signalMeter = (int)Math.Round(MathHelper.Interpolate(int.Parse(number, NumberStyles.AllowHexSpecifier), 0d, 255d, 0, 100), MidpointRounding.AwayFromZero);

                }
            }

            // Squelch stays closed only when the setting exceeds the meter by more than 4: with
            // squelch 50, a meter of 45 gives false and a meter of 46 gives true.
            if (this._RFSquelchSetting > this._signalMeter + 4)
            {
                this._RFSquelchBreak = false;
            }
            else
            {
                this._RFSquelchBreak =  true;
            }
        }
        /// <summary>
        /// Copies the cached settings, not fresh queries, into the shared RXData and raises
        /// RxDataReady; demod mode and bandwidth are sent as enum names.
        /// </summary>
        private void sendRXData()
        {
            _rxData.UpdateTime();
            _rxData.Frequency = this._frequency;
            _rxData.DemodMode = _demodMode.ToString();
            _rxData.RFSquelchSetting = this._RFSquelchSetting;
            _rxData.SignalMeter = this._signalMeter;
            _rxData.RFSquelchBreak = this._RFSquelchBreak;
            _rxData.Bandwidth = this._bandwidth.ToString();
            

            if (RxDataReady != null) { RxDataReady(this, _rxData); }
        }

        /// <summary>
        /// Like CommandInstrument but followed by a 100 ms pause for the receiver to act. It has no
        /// try block, so a write exception goes out through PerformCompleteInstruction to the
        /// property setter.
        /// </summary>
        private bool SetInstrument(string message)
        {
            if (_port == null)
            {
                return false;
            }

            if (_port.IsOpen == false)
            {
                return false;
            }

            _port.DiscardInBuffer();
            _port.DiscardOutBuffer();

            _port.WriteLine(message);

            Thread.Sleep(100);

            return true;
        }
        /// <summary>
        /// Loops thru baudrates and tries to set the max baudrate
        /// if a response is detected at the new baudrate it returns true
        /// otherwise it returns false
        /// </summary>
        /// <returns></returns>
        private bool SetMaxBaud()
        {
            // set to the fatest rate
            int[] baudRates = { 9600, 19200,38400,57600, 115200 };
            string reply = string.Empty;
            
            int maxBaud = baudRates[baudRates.Length - 1];
            
            // Starts at 115200 and works down to 9600; the first rate that gets a non-empty reply
            // to ZP00 is kept on the port and true is returned. A read timeout at a rate is caught
            // and the next lower rate is tried.
            for (int i = baudRates.Length - 1; i >= 0; i--)
            {
                try
                {
                    this._port.BaudRate = maxBaud = baudRates[i];
                    _port.DiscardInBuffer();
                    _port.DiscardOutBuffer();

                    _port.WriteLine("ZP00"); //get the Firmware Data
                    Thread.Sleep(100);

                    reply = _port.ReadLine();
                    if (reply.Length > 0)
                    {
                        return true;
                    }
                }
                catch
                {
                    // it doesn't really matter.  We are causing errors on purpose here; gathering info.
                }

            }
            
           return false;
        }


        /// <summary>
        /// set up the radio modes based on the receiver type
        /// the reps are in order of the field view on the main DF software
        /// </summary>
        /// <returns></returns>
        private bool setRxType()
        {
            // set up the transmission modes first
            bool status = true;
            // The positions of these codes matter more than their order: DemodMode and Bandwidth
            // translate between enum values and codes by index into these lists.
            this.RXMode.AddRange(new int[] { 0, 2, 5, 4, 6 });

            this.BWMode.AddRange(new int[] { 3, 5, 6, 7, 8, 1 });


            this._demodIndex = 4;

            return status;
        }

        /// <summary>
        /// Any running thread is stopped and dropped before the flag is raised and a new thread
        /// started, so there is at most one polling thread per instance.
        /// </summary>
        private void StartGettingRxData()
        {
            // If there is a thread object
            if (RxDataThread != null)
            {
                // If the thread is running
                if (RxDataThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    // Stop it
                    StopGettingRxData();
                }

                // Release the thread
                RxDataThread = null;
            }

            GetRxDataWorker = true;

            RxDataThread = new Thread(() =>
            {
                ReadRxData();
            });

            RxDataThread.Start();
        }

        private void StopGettingRxData()
        {
            if (GetRxDataWorker == true)
            {
                GetRxDataWorker = false;

                // Waits at most 3000 ms for the loop to finish; if the thread is still mid-poll at
                // that point, Join returns and the caller goes on.
                RxDataThread.Join(3000);
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Each instance has its own flag, so stopping polling on one receiver leaves the others polling.
        /// </summary>
        private volatile bool GetRxDataWorker = false;

        #endregion

        /// <summary>
        /// Chooses between the two command sets used by readSignalMeter, Volume and Bandwidth; any
        /// value other than the first hardware case gets the default set.
        /// </summary>
        public RXHardware.HardwareType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }



        /// <summary>
        /// Setting true starts the polling thread and false stops it, even if the value did not
        /// change.
        /// </summary>
        internal override bool RunContinuousState
        {
            get
            {
                return _RunContinuousState;
            }
            set
            {

               

                _RunContinuousState = value;

                if (_RunContinuousState == true)
                {
                    StartGettingRxData();
                }
                else
                {
                    StopGettingRxData();
                }
            }
        }

        /// <summary>
        /// The setter stores the flag first, then sends the receiver one command; the getter only
        /// returns the cached flag.
        /// </summary>
        internal override bool SearchingState
        {
            get
            {
                return _SearchingState;
            }
            set
            {
                _SearchingState = value;

                string cmd = string.Empty;
                string reply = string.Empty;

                if (_SearchingState == true)
                {
                    // The format string has no placeholder, so the command text is exactly VS here
                    // and exactly VA in the other branch.
                    cmd = string.Format("VS", _RFSquelchSetting);
                    reply = string.Empty;
                    this.PerformCompleteInstruction(CommunicationType.Set,
                   cmd, out reply);
                }
                else
                {
                    cmd = string.Format("VA", _RFSquelchSetting);
                    reply = string.Empty;
                    this.PerformCompleteInstruction(CommunicationType.Set,
                   cmd, out reply);
                }
            }
        }

      
        /// <summary>
        /// Built afresh on each read. Keys are DemodModeType names, which is how the Bandwidth
        /// getter looks them up with _demodMode.ToString(). The first entry of each list is the
        /// fallback bandwidth: kHz3, or Fixed for CW.
        /// </summary>
        internal override Dictionary<string, List<RXHardware.BandwidthType>> PermittedIFBandwidths{ get{
        
            return new Dictionary< string, List<RXHardware.BandwidthType>>
            {
                {"FM",new List < RXHardware.BandwidthType > { BandwidthType.kHz3, BandwidthType.kHz15, BandwidthType.kHz30, BandwidthType.kHz110, BandwidthType.kHz220 }

                }, 
                {"AM",new List < RXHardware.BandwidthType > { BandwidthType.kHz3, BandwidthType.kHz15, BandwidthType.kHz30 }
                },
                {"LSB",new List < RXHardware.BandwidthType > { BandwidthType.kHz3, BandwidthType.kHz15, BandwidthType.kHz30 }},
                {"USB",new List < RXHardware.BandwidthType > { BandwidthType.kHz3, BandwidthType.kHz15, BandwidthType.kHz30 }},
                {"CW",new List < RXHardware.BandwidthType > { BandwidthType.Fixed }}
            };
        }}
       

        /// <summary>
        /// Serial port name passed to the SerialPort constructor by OpenPort; it has to be set
        /// before Connect.
        /// </summary>
        internal override string Address
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
            }
        }

        /// <summary>
        /// The getter queries AU and takes the digit right after AU, so AU0 gives false and any
        /// other digit true; an empty or unparsable reply also gives false.
        /// </summary>
        private bool Automode
        {
            get
            {
                string reply = string.Empty;
                string cmd = string.Format("AU");
                
                int intValue;
                int value = 0;
                this.PerformCompleteInstruction(CommunicationType.Get,
                cmd, out reply);
                if (reply != string.Empty)
                {
                        // we are looking for AUX where x = 0 or 1
                    if (reply.Contains("AU") == true && int.TryParse(reply.Substring(2,1), out intValue))
                    {
                       
                        value = intValue;
                    }
                        
                }

                if (value == 0) { return false; }
                else {return true;}
               
                
            }
            set
            {
                // True becomes AU1 and false becomes AU0; _automode caches the value but the
                // getter always asks the receiver.
                int Value = value ? 1 : 0;

                string cmd = string.Format("AU{0}", Value.ToString());
                string reply = string.Empty;

                this.PerformCompleteInstruction(CommunicationType.Set,
                    cmd, out reply);

                _automode = value;
            }
        }

        /// <summary>
        /// The getter returns the last known base.Volume when the reply is empty or does not parse,
        /// so a failed query does not change the value.
        /// </summary>
        internal override int Volume
        {
            get
            {
                string reply = string.Empty;
                string cmd;
                switch (this._type)
                {
                    case RXHardware.HardwareType.AOR2300:
                        cmd = string.Format("AG");
                        break;
                    case RXHardware.HardwareType.AOR5001D:
                        default:
                    cmd = string.Format("VL");
                        break;
                } 

                this.PerformCompleteInstruction(CommunicationType.Get,
                    cmd, out reply);

                    int value;
                    if (reply != string.Empty)
                    {
                        // TrimStart removes every leading character found in the command, so VL050
                        // becomes 050 and parses as 50.
                        if (reply.Contains(cmd) == true && int.TryParse(reply.TrimStart(cmd.ToCharArray()), out value)==true)
                        {
                            base.Volume = value;
                        }
                    }

                return base.Volume;
            }
            set
            {
                string cmd;
                switch (this._type)
                {
                    case RXHardware.HardwareType.AOR2300:
                        cmd = string.Format("AG");
                        break;
                    case RXHardware.HardwareType.AOR5001D:
                    default:
                        cmd = string.Format("VL");
                        break;
                } 
                    // Formats as at least three digits: 7 becomes VL007 and 255 becomes VL255,
                    // while 1000 gives four digits. base.Volume is updated without waiting for a
                    // reply.
                    cmd += value.ToString("000");
                    string reply = string.Empty;
                    PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
                    base.Volume = value;
            }
        }

        /// <summary>
        /// The getter expects a reply like MD05, parses the two characters after MD, and finds the
        /// code in RXMode: 5 is RXMode[2], so LSB. An empty reply leaves the cached mode unchanged,
        /// and an unknown code gives Error.
        /// </summary>
        internal override RXHardware.DemodModeType DemodMode
        {
            get
            {
                
                string reply = string.Empty;
                string cmd = string.Format("MD");
            int value=0;
                this.PerformCompleteInstruction(CommunicationType.Get,
                cmd, out reply);
                
                 if (reply != string.Empty)
                {
                    int intValue;
                    //expected response is MD01 where 01 is the mod type
                    if (int.TryParse(reply.Substring(2,2), out intValue)== true)
                    {
                        value = intValue;
                        if (value == RXMode[0])
                        {
                            _demodMode = RXHardware.DemodModeType.FM;
                        }
                        else if (value == RXMode[1])
                        {
                            _demodMode = RXHardware.DemodModeType.AM;
                        }
                        else if (value == RXMode[2])
                        {
                            _demodMode = RXHardware.DemodModeType.LSB;
                        }
                        else if (value == RXMode[3])
                        {
                            _demodMode = RXHardware.DemodModeType.USB;
                        }
                        else if (value == RXMode[4])
                        {
                            _demodMode = RXHardware.DemodModeType.CW;
                        }
                        else
                        {
                            _demodMode = RXHardware.DemodModeType.Error;

                        }
                    }
                    else
                    {
                         _demodMode = RXHardware.DemodModeType.Error;
                    }
                }

                
                return this._demodMode;
            }
            set
            {
                // The requested mode is cached before the command is sent, so sendRXData reports
                // it even if the receiver did not change.
                _demodMode = value;
                    int i = 0;
                    switch (_demodMode)
                    {
                        case DemodModeType.FM:
                            i = this.RXMode[0];
                            break;
                        case DemodModeType.AM:
                            i = this.RXMode[1];
                            break;
                        case DemodModeType.LSB:
                            i = this.RXMode[2];
                            break;
                        case DemodModeType.USB:
                            i = this.RXMode[3];
                            break;
                        case DemodModeType.CW:
                            i = this.RXMode[4];
                            break;
                        // Error and any other unmapped value leave the code at 0, so the command
                        // is MD00, which is the FM code in RXMode.
                        default:
                            break;
                    }

                    // Codes are padded to two digits: USB gives RXMode[3] = 4 and the command
                    // MD04.
                    string cmd = string.Format("MD{0}", i.ToString().PadLeft(2, '0'));
                    string reply = string.Empty;
                    this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
            }
        }
      

        /// <summary>
        /// The getter reads IF or BW depending on Type, converts the code through BWMode, and falls
        /// back to the first permitted bandwidth for the cached demod mode when the result is
        /// Error.
        /// </summary>
        internal override RXHardware.BandwidthType Bandwidth
        {
            get
            {
                string reply = string.Empty;
                string cmd;
                switch (this._type)
                {
                    case RXHardware.HardwareType.AOR2300:
                        cmd = string.Format("IF");
                        break;
                    case RXHardware.HardwareType.AOR5001D:
                    default:
                        cmd = string.Format("BW");
                        break;
                } 
             
                int value = 0;
                this.PerformCompleteInstruction(CommunicationType.Get,
                cmd, out reply);
                if (reply != string.Empty)
                {
                    int intValue;

                    // Trim removes the command's letters from both ends, so BW6 becomes 6, which
                    // is BWMode[2], giving kHz30.
                    bool intBool = int.TryParse(reply.Trim(cmd.ToCharArray()), out intValue);
                    
                    if (intBool == true)
                    {
                        value = intValue;
                        if (value == this.BWMode[0])
                        {
                            _bandwidth = RXHardware.BandwidthType.kHz3;
                        }
                        else if (value == this.BWMode[1])
                        {
                            _bandwidth = RXHardware.BandwidthType.kHz15;
                        }
                        else if (value == this.BWMode[2])
                        {
                            _bandwidth = RXHardware.BandwidthType.kHz30;
                        }
                        else if (value == this.BWMode[3])
                        {
                            _bandwidth = RXHardware.BandwidthType.kHz110;
                        }
                        else if (value == this.BWMode[4])
                        {
                            _bandwidth = RXHardware.BandwidthType.kHz220;
                        }
                        else if (value == this.BWMode[5])
                        {
                            _bandwidth = RXHardware.BandwidthType.hz500;
                        }
                        else
                        {
                            _bandwidth = RXHardware.BandwidthType.Error;

                        }
                    }
                    else
                    {
                        _bandwidth = RXHardware.BandwidthType.Error;
                    }
                }
                if (_bandwidth == BandwidthType.Error)
                {
                    List<BandwidthType> bts = new List<BandwidthType>();
                    PermittedIFBandwidths.TryGetValue(_demodMode.ToString(), out bts);
                    // bts is null when the cached _demodMode name has no entry in
                    // PermittedIFBandwidths (Error, for example), and the bandwidth then stays
                    // Error. The cached mode is used here, not a fresh MD query.
                    // Assigning through the property sends a BW command and waits 500 ms.
                    if (bts != null) { Bandwidth = bts[0]; } //bandwidth is always set to 3kHz when demodmode is changed
                }
                return _bandwidth;
                        
            }
            set
            {
                _bandwidth = value;

                int i = 0;
                // Unlisted values, including Fixed and Error, fall to the default and are stored
                // and sent as kHz15. The CW fallback from the getter therefore ends up sending
                // code 5.
                switch (_bandwidth)
                {
                    case BandwidthType.kHz3:
                         i = this.BWMode[0];
                        break;
                    case BandwidthType.kHz15:
                        i = this.BWMode[1];
                        break;
                    case BandwidthType.kHz30:
                        i = this.BWMode[2];
                        break;
                    case BandwidthType.kHz110:
                        i = this.BWMode[3];
                        break;
                    case BandwidthType.kHz220:
                        i = this.BWMode[4];
                        break;
                    case BandwidthType.hz500:
                        i = this.BWMode[5];
                        break;
                    default:
                        i = this.BWMode[1];
                        _bandwidth = BandwidthType.kHz15;
                        break;
                }

                string cmd;
                // The first hardware case pads to two digits (IF05), and the default pads to one,
                // which leaves a single digit unchanged (BW5).
                switch (this._type)
                {
                    case RXHardware.HardwareType.AOR2300:
              cmd = string.Format("IF") + i.ToString().PadLeft(2, '0');
              break;
                    case RXHardware.HardwareType.AOR5001D:
                    default:cmd = string.Format("BW") + i.ToString().PadLeft(1, '0');
              break;
                }
                string reply = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
                System.Threading.Thread.Sleep(500); //!sure why but need a bit alag from changing BW before return the reply... hmm... better then pausing the reply parser!

               
            }

        }

      

        /// <summary>
        /// The getter sends RX and parses the second space-separated field; the setter clamps the
        /// value to _frequencyRange and sends RF with a fixed-width number.
        /// </summary>
        internal override double Frequency
        {
            get
            {
                string reply = string.Empty;
                string cmd = string.Format("RX");
                this.PerformCompleteInstruction(CommunicationType.Get, cmd, out reply);
                if (reply != string.Empty)
                {
                    // The reply needs at least one space; the second field has every leading R and
                    // F character removed before parsing as a number.
                    string[] temp = reply.Split(' ');//ADF1.000000RF00144.355000ST025.000MD01BW3---- CR/LF
                    _frequency = Convert.ToDouble(temp[1].TrimStart(new char[] { 'R', 'F' }), CultureInfo.InvariantCulture);
                    // A value with no decimal point is taken as a whole number and divided by one
                    // million, so 144355000 becomes 144.355.
                    if (temp[1].Contains(".") == false)
                    {
                        this._frequency = this._frequency / 1000000;
                    }
                    

                   
                }
            
                return _frequency;

            }
            set
            {
                string cmd = string.Empty;

                double tempFreq = value;
                // Values outside the range are clamped to its ends: with the default range, 5000
                // is sent as RF3000.000000 and 0.001 as RF0000.005000.
                if (value < _frequencyRange[0])
                {
                    tempFreq = _frequencyRange[0];

                }

                if (value > _frequencyRange[1])
                {
                    tempFreq = _frequencyRange[1];
                }
                _frequency = tempFreq;
                // Four integer digits and six decimals, so 144.355 gives RF0144.355000.
                string freq =_frequency.ToString("0000.000000", CultureInfo.InvariantCulture);
                cmd = string.Format("RF{0}", freq);

                string reply = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
                
            }
        }

       

        /// <summary>
        /// The setter replaces the array itself; the Frequency setter reads indexes 0 and 1, so a
        /// new array must have at least two elements.
        /// </summary>
        internal override double[] FrequencyRange
        {
            get
            {
                return _frequencyRange;
            }
            set
            {
                _frequencyRange = value;

            }
        }

        /// <summary>
        /// Bank number used only by PresetFrequencies to build its MA command; it is stored locally
        /// and nothing is sent to the receiver.
        /// </summary>
        internal override int MemoryBank
        {
            get
            {
                return _memoryBank;
            }
            set
            {
                _memoryBank = value;
            }
        }
        /// <summary>
        /// The getter reads ten memory lines from the selected bank and returns ten comma-separated
        /// values with three decimals each; it also stores that text in base.PresetFrequencies. The
        /// setter only stores text locally.
        /// </summary>
        internal override string PresetFrequencies
        {
            get
            {
                string cmd = string.Empty;
                string freq = string.Empty;
                double value;


                string reply = string.Empty;
                // Banks are padded to two digits: bank 3 gives MA03, while bank 123 gives MA123.
                cmd = string.Format("MA{0}", _memoryBank.ToString().PadLeft(2, '0'));
                freq = string.Empty;

                StringBuilder sb = new StringBuilder();
                this.PerformCompletemInstruction(cmd, 10, out reply);
                if (reply != string.Empty)
                {
                    string[] linesRead = reply.Split(new string[]{"\n","\r\n"}, StringSplitOptions.RemoveEmptyEntries);
                    // Expects ten non-empty lines, each with a second space-separated field, or
                    // temp[1] throws. Fewer than ten lines leave the result empty. If the query
                    // failed partway, reply holds only the last single line read.
                    for (int i = 0; i < 10 && linesRead.Length >= 10; i++)
                    {
                        string[] temp = linesRead[i].Split(' ');//ADF1.000000RF00144.355000ST025.000MD01BW3---- CR/LF
                        if (temp[1].Substring(0,2) =="RF")
                        {
                            // Nine characters after RF are parsed, so RF0144.3550 gives 0144.3550,
                            // which is output as 144.355.
                            value = double.Parse(temp[1].Substring(2, 9), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            value = 0;
                        }
                        
                        // A line whose second field does not start with RF adds 0.000, so the
                        // output always has ten values when ten lines were read.
                        sb.Append(value.ToString("F3", CultureInfo.InvariantCulture));
                            if (i < 9)
                            {
                                sb.Append(',');
                            }

                    }
                }

                base.PresetFrequencies = sb.ToString();
                return base.PresetFrequencies;
            }
            set
            {
                base.PresetFrequencies = value;
            }
        }
        
        /// <summary>
        /// The setter caches the mode and sends VF for Monitor or VA for Search; Scan and any other
        /// value send nothing. The getter returns the cached mode only.
        /// </summary>
        internal override RXHardware.ReceiverModes ReceiverMode
        {
            get
            {
                return _ReceiverMode;
            }
            set
            {
                // Changed locally so change on the box
                _ReceiverMode = value;

                string cmd = string.Empty;
                string reply = string.Empty;

                switch (_ReceiverMode)
                {
                    case RXHardware.ReceiverModes.Scan:
                        break;
                    case RXHardware.ReceiverModes.Monitor:
                        cmd = string.Format("VF", _RFSquelchSetting);
                        reply = string.Empty;
                        this.PerformCompleteInstruction(CommunicationType.Set,
                       cmd, out reply);
                        break;
                    case RXHardware.ReceiverModes.Search:
                      cmd = string.Format("VA", _RFSquelchSetting);
                        reply = string.Empty;
                        this.PerformCompleteInstruction(CommunicationType.Set,
                       cmd, out reply);
                        break;
                       
                }
            }
        }

        /// <summary>
        /// The value is clamped to 0 to 100, so -5 becomes 0 and 150 becomes 100, then mapped onto
        /// 0 to 255 with MathHelper.Interpolate and sent as DB followed by the rounded whole
        /// number.
        /// </summary>
        internal override int RFSquelchSetting
        {
            get
            {
                return _RFSquelchSetting;
            }
            set
            {

                string reply = string.Empty;
                if (value < 0)
                {
                    _RFSquelchSetting = 0;
                }
                else if (value > 100)
                {
                    _RFSquelchSetting = 100;
                }
                else
                {
                    _RFSquelchSetting = value;
                }

                int noiseSQ = (int) (Math.Round(
                    MathHelper.Interpolate(_RFSquelchSetting, 0, 100, 0, 0xFF), MidpointRounding.AwayFromZero));
                string cmd = string.Format("DB{0}", noiseSQ); ;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
                    
                }
        }
      
       
       
        /// <summary>
        /// The getter returns the last value set here and does not query the receiver.
        /// </summary>
        internal override double VFOFrequencyA
        {
            get
            {
                return _vfoFrequencyA;
                
            }
            set
            {
                string cmd = string.Empty;
                string freq = string.Empty;
                

                _vfoFrequencyA = value;
                // Same fixed width as Frequency but with no range clamp: 145.5 gives
                // VA0145.500000.
                freq=_vfoFrequencyA.ToString("0000.000000", CultureInfo.InvariantCulture);
                cmd = string.Format("VA{0}", freq);
            
                string reply = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
               
            }
        }

        /// <summary>
        /// Same as VFOFrequencyA, but with the VB command and its own cached value.
        /// </summary>
        internal override double VFOFrequencyB
        {
            get
            {
                return _vfoFrequencyB;
            }
            set
            {
                string cmd = string.Empty;
                string freq = string.Empty;

                _vfoFrequencyB = value;
                freq = _vfoFrequencyB.ToString("0000.000000", CultureInfo.InvariantCulture);
                cmd = string.Format("VB{0}", freq);

                string reply = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
            
            }
        }
        /// <summary>
        /// RX command is what clears the LED that says a stepsize is entered
        /// thus having to parse both.  This can maybe be fixed via Print Buffer
        /// if it is not experimented with
        /// </summary>
        internal override double VFOFrequencyStepSize
        {
            // Queries RX and takes the first space-separated field containing ST; if none does,
            // the cached step size is returned.
            get
            {

                string cmd = string.Empty;
                string stepSize = string.Empty;


                string reply = string.Empty;
                cmd = string.Format("RX");// STxxx.xxx
                stepSize = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Get, cmd, out reply);
                if (reply != string.Empty)
                {
                    string[] results = reply.Split(' ');//firt is ADF1.000000RF00(f).000000ST with f varying, second is stepsize depending on if key was pressed by user or 35ST025.000
                    foreach (string result in results)
                    {
                        if (result.Contains("ST"))
                        {
                            // TrimStart removes every leading S and T character, so ST025.000
                            // becomes 025.000, which parses as 25.
                            string trimmed = result.TrimStart("ST".ToCharArray());
                            this._vfoFrequencyStepSize = double.Parse(trimmed, CultureInfo.InvariantCulture);
                            break;
                        }
                    }
                }

                return this._vfoFrequencyStepSize;
            }
            set
            {
                string cmd = string.Empty;
                string step = string.Empty;


                this._vfoFrequencyStepSize = value;
                // Three integer digits and three decimals, so 12.5 gives ST012.500.
                step = this._vfoFrequencyStepSize.ToString("000.000", CultureInfo.InvariantCulture);
                cmd = string.Format("ST{0}", step);

                string reply = string.Empty;
                this.PerformCompleteInstruction(CommunicationType.Set, cmd, out reply);
            }
        }
    }
}
