using System;
using System.IO;
using System.Net.Sockets;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using ProtoBuf;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
    #region Class to store user and callback data

    /// <summary>
    /// Class used to pass data between asynchronous send and receive
    /// functions. Also used to store the data that is transmitted and
    /// received from the socket.
    /// </summary>
    public class SocketInfo
    {
        /// <summary>
        /// Each SocketInfo owns its own buffer of this size, so one receive into it yields at most
        /// 6000 bytes.
        /// </summary>
        public const int bufferSize = 6000;

        public Socket client;
        public byte[] buffer;

        public SocketInfo()
        {
            buffer = new byte[bufferSize];
        }
    }

    #endregion

    #region Class to send byte messages

    /// <summary>
    /// This class is used to send byte messages to foxhunt node
    /// client members.
    /// </summary>
    public class ByteMessageEventArgs : EventArgs
    {
        /// <summary>
		/// This variable stores the number of bytes in the message
		/// array.
		/// </summary>
		public int Length;

        /// <summary>
        /// This array stores the bytes that are to be passed on
        /// among the nodes.
		/// </summary>
        public byte[] Message;

        /// <summary>
        /// The constructor for the byte message event arguement.
        /// It initializes the bye message and its length.
		/// </summary>
        /// <param name="Message">Static Byte Message</param>
        /// <param name="Length">Length of byte message</param>
        public ByteMessageEventArgs(byte[] Message, int Length)
        {
            // Keeps the caller's array reference. Receivers should read only the first Length
            // bytes, since Message may be longer.
            this.Message = Message;
            this.Length = Length;
        }
    }

    #endregion

    #region Class to send network status updates

    // This class is used to send network status updates

    /// <summary>
    /// Class to store network udates.
    /// </summary>
    public class StatusUpdateEventArgs : EventArgs
    {
        /// <summary>
		/// This variable stores the message that is generated.
		/// </summary>
		public string Message;

        /// <summary>
        /// This is the status value of the update.
		/// </summary>
        public int Status;

        /// <summary>
        /// This constructor initializes the status and
        /// the message to be displayed for network udates.
		/// </summary>
        /// <param name="Status">Status Value</param>
        /// <param name="Message">Network Update Message</param>
        public StatusUpdateEventArgs(int Status, string Message)
        {
            this.Status = Status;
            this.Message = Message;
        }
    }

    #endregion 

    #region Message Header Definitions

    /// <summary>
    /// These constants specify the values of the header of 
    /// different byte array messages at the time of sending,
    /// which is then parsed at the time of reception to evaluate
    /// the source and meaning of the message.
    /// </summary>
    public static class MessageHeader
    {
        /// <summary>
        /// This constant values specifies that a client
        /// is requesting handshake from the monitor node.
        /// Only the protobuf serialized NetHandshake class
        /// is sent with this header.
        /// </summary>
        public const byte Handshake = 255;

        /// <summary>
        /// This constant value specifies that a spectrum
        /// trace message just follows this header. The message
        /// is of a serialized SpectrumSnapshot C# class.
        /// </summary>
        public const byte SAData = 1;

        /// <summary>
        /// This constant value specifies that a DF trace
        /// message just follows this header. The message
        /// is of a serialized DFSnapshot C# class.
        /// </summary>
        public const byte DFData = 2;

        /// <summary>
        /// This constant value specifies that a GPS information
        /// value just follows this header. The message
        /// is of a serialized GPSEssentials C# class.
        /// </summary>
        public const byte GPSData = 3;

        /// <summary>
        /// This constant value specifies that an audio sample
        /// collection just follows this header. The message
        /// is of a serialized collection of byte values that
        /// represent the received audio from the RF switch.
        /// </summary>
        public const byte Audio = 4;

        /// <summary>
        /// This constant value specifies that the server has
        /// rejected the connection request from a client.
        /// </summary>
        public const byte ConnectionRejected = 5;

        /// <summary>
        /// This message is used to signal all the nodes that
        /// the current program is closing. It allows the receiving
        /// modes to also shut down properly.
        /// </summary>
        public const byte NodeClosing = 6;

        /// <summary>
        /// This message is used to send the host machine and user
        /// details to the client.
        /// </summary>
        public const byte HostDetails = 7;

        /// <summary>
        /// This message is used to send the DF Squelch Level
        /// to a client.
        /// </summary>
        public const byte DFSquelch = 8;

        /// <summary>
        /// This message is used to send the information about
        /// the RX snapshot.
        /// </summary>
        public const byte RXData = 9;

        /// <summary>
        /// This message is used to signal all the nodes that
        /// an error has occurred.
        /// </summary>
        public const byte ErrorLog = 10;

        /// <summary>
        /// This message is used to signal all the nodes that
        /// an error has occurred, but the log failed to store on
        /// the hard drive.
        /// </summary>
        public const byte ErrorLogFailed = 11;

        /// <summary>
        /// This message is used to send just the SAAlert information to the Client.
        /// </summary>
        public const byte SAAlert = 12;

        /// <summary>
        /// This message is used to send just the RXVolume information to a Monitor.
        /// </summary>
        public const byte RXVolume = 13;

        /// <summary>
        /// This message is used to send the RXBandwidth information to a Monitor.
        /// </summary>
        public const byte RXBandwidth = 14;

        /// <summary>
        /// This message is used to send the DMM data to the client.
        /// </summary>
        public const byte DMMData = 15;

        /// <summary>
        /// This message is used to send the DMM config to the client.
        /// </summary>
        public const byte DMMConfig = 16;

        /// <summary>
        /// This message is used to send the SA config to the client.
        /// </summary>
        public const byte SAConfig = 17;

        /// <summary>
        /// This message is used to send the DF config to the client.
        /// </summary>
        public const byte DFConfig = 18;

        /// <summary>
        /// This message is used to send the GPS config to the client.
        /// </summary>
        public const byte GPSConfig = 19;

        /// <summary>
        /// This 2-byte message is used to terminate long messages such
        /// as SA Trace.
        /// </summary>
        public static readonly byte[] MessageTerminator = { 19, 16 };

        /// <summary>
        /// This is the checksum that matches the value of the
        /// node closing message when it is being sent.
        /// </summary>
        public static readonly byte[] NodeClosingConfirmationMessage =
            {0x75, 0xA5, 0x15, 0x19, 0xA0, 0x2E, 0xD9, 0x37, 0xB0, 0x4D};
    }

    #endregion

    #region Protobuff information messages

    /// <summary>
    /// ProtoMember numbers are the wire tags. Renumbering or reusing one breaks exchange with
    /// stations built against the current numbers, so new fields need new tags.
    /// </summary>
    [ProtoContract]
    public class NetHandshake
    {
        [ProtoMember(1)]
        public string ProgramState = string.Empty;
        [ProtoMember(2)]
        public string SpectrumAnalyzerType = string.Empty;
        [ProtoMember(3)]
        public string DirectionFinderType = string.Empty;
        [ProtoMember(4)]
        public string GPSType = string.Empty;
        [ProtoMember(5)]
        public string Version = string.Empty;
        [ProtoMember(6)]
        public double Latitude = 0f;                        // In Decimal Degrees, for timebase
        [ProtoMember(7)]
        public double Longitude = 0f;                       // In Decimal Degress, for timebase
        [ProtoMember(8)]
        public int AudioSamplesPerSecond;                   // Actual frequency at which audio samples are collected.
        [ProtoMember(9)]
        public bool NeedHostDetails = true;                 // If we need the host details.
        [ProtoMember(10)]
        public bool RecordingSet = false;                   // If we are supposed to record right now.
        [ProtoMember(11)]
        public bool RecordingNow = false;                   // If we are recording right now.
        [ProtoMember(12)]
        public string RadioReceiverType = string.Empty;     // New radio receiver
        [ProtoMember(13)]
        public string CodeConformance = string.Empty;
        [ProtoMember(14)]
        public bool SupportRemoteRecording = false;         // Support remote recording
        [ProtoMember(15)]
        public string DMMType = string.Empty;               // DMM
    }

    [ProtoContract]
    public class NetConnectionHostDetails
    {
        [ProtoMember(1)]
        public UserInformation UserInfo = new UserInformation();

        [ProtoMember(2)]
        public double TimeOutinMS = 0;                                // Time out for connections.

        [ProtoMember(3)]
        public bool OverrideAllowed = false;                          // Determines if client can start new recording

        [ProtoMember(4)]
        public RecordingInformation RecordingInfo = new RecordingInformation();

        /// <summary>
        /// Stays DateTime.MinValue until it is set.
        /// </summary>
        [ProtoMember(5)]
        public DateTime DateTimeAtRT = DateTime.MinValue;             // AT round trip

        /// <summary>
        /// Sent nested inside this message, so the host details carry the shared receiver and
        /// analyzer settings along with them.
        /// </summary>
        [ProtoMember(6)]
        public NetSettingsBundle Settings = new NetSettingsBundle();

        /// <summary>
        /// This field has no ProtoMember, so it is never sent, and each received copy builds its
        /// own list.
        /// </summary>
        private System.Collections.Generic.List<System.Tuple<DateTime, DateTime, string>> filenames;
        /// <summary>
        /// The list is built once and cached. Later changes to RecordingInfo do not rebuild it;
        /// only the DVR retry does. When GetAllFileNames returns null, every access tries again.
        /// </summary>
        private System.Collections.Generic.List<System.Tuple<DateTime, DateTime, string>> Filenames
        {
            get
            {
                if (filenames == null)
                    filenames = GetAllFileNames();
                return filenames;
            }
        }


        /// <summary>
        /// This overload reads only the cached list. Until a lookup by DateTime has built it, every
        /// index returns string.Empty.
        /// </summary>
        public string GetFileName(int index)
        {
            if (filenames != null && index >= 0 && index < filenames.Count)
                return Filenames[index].Item3;
            
            return string.Empty;
        }

        public string GetFileName(DateTime dt)
        {
            return GetFileName(Filenames, dt);
        }
        /// <summary>
        /// Slices are half-open, [Item1, Item2), and the first match wins. Returns null when
        /// RecordingInfo or the list is null, or when nothing matches.
        /// </summary>
        public string GetFileName(System.Collections.Generic.List<System.Tuple<DateTime, DateTime, string>> filenames , DateTime dt)
        {
            if (RecordingInfo != null && filenames != null)
            {
                foreach ( var lc in filenames )
                {
                    if (dt >= lc.Item1 && dt < lc.Item2) return lc.Item3;
                }
            }

            return null;
        }
        public int GetFileNameIndexFromDateTime(DateTime dt)
        {
            return GetFileNameIndexFromDateTime(Filenames, dt);
        }

        /// <summary>
        /// Returns -1 when fnames is null or no slice matches. In DVR mode a miss first drops the
        /// cached list and retries against a rebuilt one, because that window's end comes from
        /// DateTime.Now and an older list stops short of recent times.
        /// </summary>
        public int GetFileNameIndexFromDateTime(System.Collections.Generic.List<System.Tuple<DateTime, DateTime, string>> fnames , DateTime dt)
        {
            if (fnames != null)
            {
                for (int i = 0; i < fnames.Count; i++)
                {
                    if (dt >= fnames[i].Item1 && dt < fnames[i].Item2) return i;
                }
            }
            else
            {
                return -1;
            }

            if (RecordingInfo != null && UserInfo != null && RecordingInfo.Duration == DVRStorage.InDVRMode)
            {
                if (filenames != null) filenames.Clear();
                filenames = null;
                var rebuilt = Filenames;
                return rebuilt == null ? -1 : rebuilt.FindIndex(f => dt >= f.Item1 && dt < f.Item2);
            }
            
            return -1;
            
        }


        /// <summary>
        /// Returns null when RecordingInfo or UserInfo is null. Otherwise returns a new list of
        /// (start, end, file name) slices covering the recording.
        /// </summary>
        public System.Collections.Generic.List<System.Tuple<DateTime, DateTime, string>> GetAllFileNames()
        {
            if (RecordingInfo != null && UserInfo != null)
            {
                System.Collections.Generic.List<Tuple<DateTime , DateTime,  string>> retValue = new System.Collections.Generic.List<Tuple<DateTime,DateTime, string>>();

                DateTime sTime = RecordingInfo.StartTime;
                // This sum is computed even in DVR mode, so StartTime plus Duration must stay
                // within the DateTime range. The constructor defaults, MinValue plus a negative
                // MinValue, throw ArgumentOutOfRangeException here.
                DateTime end = RecordingInfo.StartTime + RecordingInfo.Duration;

                if (RecordingInfo.Duration == DVRStorage.InDVRMode)
                {
                    // In DVR mode the window runs from five hours before DVRStorage.StartTime to
                    // now plus DVRStorage.Capacity plus two days. It therefore depends on when it
                    // is built.
                    sTime = DVRStorage.StartTime(RecordingInfo.StartTime) - TimeSpan.FromHours(5);
                    end = DateTime.Now + DVRStorage.Capacity + TimeSpan.FromDays(2);
                }

                var ctime = TimeSpan.FromHours(RecordingInfo.ChunkTimeInHours);

                // ChunkTimeInHours must be greater than zero, or time never advances and the loop
                // never ends. For example, a start of 08:00, a Duration of 1h15 and a
                // ChunkTimeInHours of 0.5 give the slices 08:00-08:30, 08:30-09:00 and
                // 09:00-09:15.
                for ( DateTime time = sTime; time < end; time += ctime) 
                {
                    var timeEnd = time + ctime;

                    // Clips the final slice so that no file reaches past end.
                    if (timeEnd > end)
                        timeEnd = end;

                    // Each slice's name is LastName followed by its start and end, each formatted
                    // as yyyy-MM-dd_HH.mm, with a ".db" suffix. Two recordings for the same last
                    // name with the same slice times get the same name.
                    retValue.Add(Tuple.Create(time, timeEnd,
                        string.Format("{0} {1} to {2}.db", UserInfo.LastName, time.ToString("yyyy-MM-dd_HH.mm"),
                            timeEnd.ToString("yyyy-MM-dd_HH.mm"))));
                }

                return retValue;
            }

            return null;
        }
    }

    [ProtoContract]
    public class UserInformation
    {
        [ProtoMember(1)]
        public string FirstName { get; set; }
        [ProtoMember(2)]
        public string MiddleName { get; set; }
        [ProtoMember(3)]
        public string LastName { get; set; }
        [ProtoMember(4)]
        public string EmailAddress { get; set; }
        [ProtoMember(5)]
        public string PhoneNumber { get; set; }
        [ProtoMember(6)]
        public string SecurityPin { get; set; }
        
        public UserInformation()
        {
            this.FirstName = this.MiddleName = this.LastName = this.EmailAddress = this.PhoneNumber = this.SecurityPin = "";
        }

        public string FullName()
        {
            if (!string.IsNullOrEmpty(MiddleName))
                return string.Format("{0} {1} {2}", FirstName, MiddleName, LastName);
            else
                return string.Format("{0} {1}", FirstName, LastName);
        }

        /// <summary>
        /// All six fields take part in equality, including SecurityPin.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserInformation userInfo = obj as UserInformation;
            if (userInfo == null || FirstName != userInfo.FirstName || MiddleName != userInfo.MiddleName
                 || LastName != userInfo.LastName || EmailAddress != userInfo.EmailAddress
                 || PhoneNumber != userInfo.PhoneNumber || SecurityPin != userInfo.SecurityPin)
                return false;

            return true;
        }

        /// <summary>
        /// Every property must be non-null here, or this throws NullReferenceException. The
        /// constructor sets them to "", but the setters accept null.
        /// </summary>
        public override int GetHashCode()
        {
            return FirstName.GetHashCode ()^ MiddleName.GetHashCode ()^  LastName.GetHashCode ()^  EmailAddress.GetHashCode ()^  PhoneNumber.GetHashCode()^  SecurityPin.GetHashCode();
        }

    }

    [ProtoContract]
    public class RecordingInformation
    {
        [ProtoMember(1)]
        public DateTime StartTime { get; set; }
        [ProtoMember(2, IsRequired = true)]
        public TimeSpan Duration { get; set; }                       // For the purpose of this class this is a timespan 
        [ProtoMember(3)]
        public double ChunkTimeInHours { get; set; }                 // In hours, roll over DB every half hour or so.
        [ProtoMember(4)]
        public bool DF { get; set; }
        [ProtoMember(5)]
        public bool SA { get; set; }
        [ProtoMember(6)]
        public bool Audio { get; set; }
        [ProtoMember(7)]
        public TimeSpan Delta { get; set; }                          // This is the difference between the starttime at the client and AT START time at monitor.
        [ProtoMember(8)]
        public bool RX { get; set; }                                 // RX Enabled?
        [ProtoMember(9)]
        public bool DMM { get; set; }
        public string DirectoryName { get; set; }                    // Storage Directory, monitors do not need to send it.


        /// <summary>
        /// DMM and DirectoryName are left at their defaults, false and null. DirectoryName has no
        /// ProtoMember, so it is also null on received copies.
        /// </summary>
        public RecordingInformation()
        {
            StartTime = DateTime.MinValue;
            Duration = TimeSpan.MinValue;
            ChunkTimeInHours = 0; SA = DF = Audio = RX = false;
            Delta = TimeSpan.Zero;
        }

        /// <summary>
        /// Compares only the three fields that determine the file list. The DF, SA, Audio, RX and
        /// DMM flags, Delta and DirectoryName do not affect equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            RecordingInformation recinfo = obj as RecordingInformation;
            if (recinfo == null || StartTime != recinfo.StartTime || Duration != recinfo.Duration
                || ChunkTimeInHours != recinfo.ChunkTimeInHours)
                return false;

            return true;
        }

        /// <summary>
        /// Uses the same three fields as Equals, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return StartTime.GetHashCode()^ Duration.GetHashCode() ^ ChunkTimeInHours.GetHashCode();
        }
    }

    [ProtoContract]
    public class NetSettingsBundle
    {
        [ProtoMember(1)]
        public double dfCenterFreq;
        [ProtoMember(2)]
        public string dfReceiverMode = String.Empty;
        [ProtoMember(3)]
        public string dfIntegrationTime = String.Empty;
        [ProtoMember(4)]
        public string dfAntennaOrientation = String.Empty;
        [ProtoMember(5)]
        public double saCenterFreq;
        [ProtoMember(6)]
        public double saSpan;
        [ProtoMember(7)]
        public double saRBW;
        [ProtoMember(8)]
        public int saRefLevel;
        [ProtoMember(9)]
        public int saAttenuation = 0;
        [ProtoMember(10)]
        public string saUnits = String.Empty;
        [ProtoMember(11)]
        public bool saPreAmp = false;
        [ProtoMember(12)]
        public string saDetectionMode = String.Empty;
        [ProtoMember(13)]
        public string saTraceType = String.Empty;
        [ProtoMember(14)]
        public double rxFrequency;
        [ProtoMember(15)]
        public string rxReceiverMode = String.Empty;
        [ProtoMember(16)]
        public int rxRFSquelchSetting = 0;
        [ProtoMember(17)]
        public int rxVolume;
        [ProtoMember(18)]
        public bool dmmLockSetting = true;
    }

    [ProtoContract]
    public class NetChatMessage
    {
        [ProtoMember(1)]
        public string Message = string.Empty;

        [ProtoMember(2)]
        public bool ValBool = false;

        [ProtoMember(3)]
        public int ValInt = 0;

        [ProtoMember(4)]
        public double ValDouble = 0d;

        [ProtoMember(5)]
        public string ValString = string.Empty;

        [ProtoMember(6)]
        public NetSettingsBundle ValSettingsBundle = new NetSettingsBundle();

        [ProtoMember(7)]
        public NetConnectionHostDetails ValConnectionHostDetails = new NetConnectionHostDetails();

        /// <summary>
        /// Each convenience constructor sets Message and one value field. The other value fields
        /// keep their defaults, and the two bundle fields hold fresh, empty instances.
        /// </summary>
        public NetChatMessage()
        {
            // This constructor is used by serialization
        }

        public NetChatMessage(string Message)                   // Simply send a message.
        {
            this.Message = Message;
        }

        public NetChatMessage(string Message, bool ValBool)
        {
            this.Message = Message;
            this.ValBool = ValBool;
        }

        public NetChatMessage(string Message, int ValInt)
        {
            this.Message = Message;
            this.ValInt = ValInt;
        }
                
        public NetChatMessage(string Message, double ValDouble)
        {
            this.Message = Message;
            this.ValDouble = ValDouble;
        }

        public NetChatMessage(string Message, string ValString)
        {
            this.Message = Message;
            this.ValString = ValString;
        }

        public NetChatMessage(string Message, NetSettingsBundle ValSettingsBundle)
        {
            this.Message = Message;
            this.ValSettingsBundle = ValSettingsBundle;
        }

        public NetChatMessage(string Message, NetConnectionHostDetails ValConnectionHostDetails)
        {
            this.Message = Message;
            this.ValConnectionHostDetails = ValConnectionHostDetails;
        }

    }

    #endregion
}
