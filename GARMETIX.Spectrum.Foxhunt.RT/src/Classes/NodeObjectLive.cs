using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using GARMETIX.Spectrum.Media;
using GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer;
using ProtoBuf;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	/// <summary>
	/// A live connection to one remote node. It owns the TCP client, the watchdog, the optional
	/// audio player and this node's row in the shared node data set. It also takes part in a
	/// bearing-colour scheme that is shared by every node instance.
	/// </summary>
	public class NodeObjectLive : NodeObjectMaster
	{
        #region Events

        public Action<int, bool, bool, double> AudioInfoUpdate;
		public Action<NodeObjectMaster> ColorChangeAction;
		public Action<NodeObjectLive, NetConnectionHostDetails> ConnectionRejectedAction;
		public Action<double, double> FirstGPSPointReceived;
		public Action<SettingsContainer> ForceAllSettingsAction;
        #endregion Events

        #region Members

        /// <summary>
        /// This lock is static because the colour tables it guards are static and shared by all
        /// node instances, not kept per node.
        /// </summary>
        private static readonly object _locker = new object();
		private static readonly ILog Logger = LogManager.GetLogger("NodeObjectLive");
		private System.Timers.Timer AudioDelayTimer;
		private int AudioSamplesPerSecond;
		private NetClient Connection = new NetClient ();
		private System.ComponentModel.BackgroundWorker ConnectionBGW = new BackgroundWorker ();
		/// <summary>
		/// Colour IDs 1 to 10, kept in ascending order. DetermineProperLOBColor always takes the
		/// entry at index 0, so the lowest free ID is handed out first. A colour that is checked
		/// back in is reused before any higher one.
		/// </summary>
		private static SortedList<int, Color> AvailableColors = new SortedList<int, Color> { { 1, Color.DodgerBlue }, { 2, Color.FromArgb(243, 126, 121) }, { 3, Color.FromArgb(187, 243, 121) }, { 4, Color.FromArgb(243, 121, 223) }, { 5, Color.FromArgb(121, 243, 227) }, { 6, Color.FromArgb(243, 191, 121) }, { 7, Color.FromArgb(156, 121, 243) }, { 8, Color.FromArgb(122, 243, 121) }, { 9, Color.FromArgb(243, 121, 157) }, { 10, Color.FromArgb(121, 193, 243) } };
		private MessageBoxCustom mbcRequest;
		private NodeDataSet NodeDataSet;
		/// <summary>
		/// This starts at the count of predefined colours, so generated IDs carry on at 11, 12 and
		/// so on without colliding with the ones above.
		/// </summary>
		private static int NumberOfGeneratedColors = 10;
		private RTSPPlayer rtspPlayer;
		private bool SAConnected = false;
		/// <summary>
		/// Keyed by exact DF centre frequency. Nodes reporting the same frequency share one colour,
		/// and Count records how many nodes hold it. A frequency that differs only by rounding gets
		/// its own entry.
		/// </summary>
		private static System.Collections.Generic.Dictionary<double, ColorUseCounter> UsedColors = new System.Collections.Generic.Dictionary<double, ColorUseCounter> ();
		/// <summary>
		/// Stays "0.0" until a non-simulated handshake supplies a version that parses.
		/// </summary>
		public Version Version = new Version ("0.0");
		/// <summary>
		/// A node's code conformance must compare equal to this exactly. "3.4.0" is rejected,
		/// because Version treats a missing build (-1) as lower than 0.
		/// </summary>
		private Version CodeConformance = new Version("3.4");
		private bool VersionVerified = false;
		/// <summary>
		/// -1 means no DF packet has been seen on the current connection. The first DF packet therefore always differs
		/// from it and triggers a colour assignment. Checking in -1 finds no entry and changes
		/// nothing.
		/// </summary>
		private double Frequency = -1d;
		/// <summary>
		/// Cleared after the first position is reported, and never set again, so
		/// FirstGPSPointReceived fires at most once per object.
		/// </summary>
		private bool ThrowEventOnGPS = true;
		private System.Windows.Forms.Timer WatchDogTimer;
		private DateTime WDT_Handshake;
		/// <summary>
		/// MinValue means "never connected". The watchdog shows no Duration until
		/// ConnectionStatusChangedEvent sets this.
		/// </summary>
		private DateTime WDT_Connected = DateTime.MinValue;
		private DateTime WDT_DF;
		private DateTime WDT_SA;
		private DateTime WDT_RX;
		private DateTime WDT_DMM;
		private DateTime WDT_GPS;
        #endregion Members

        #region Constructors

        /// <summary>
        /// The row is added to the shared data set and the connection events are wired before any
        /// connect is attempted. Status messages can therefore always find DataSetRow.
        /// </summary>
        public NodeObjectLive(int NodeID, string Address, int DataPort, int AudioPort, int FtpPort, string Description, NodeDataSet NodeDS, GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.DirectionFinderMap MainMap, bool isSimulated)
        {
            // Setup Data
            this.NodeID = NodeID;
            this.Address = Address;
            this.DataPort = DataPort;
            this.AudioPort = AudioPort;
            this.FtpPort = FtpPort;
            this.Description = Description;

            // Setup DataSetRow
            this.DataSetRow = NodeDS.Node.NewRow();
            this.DataSetRow["Node ID"] = NodeID;
            this.DataSetRow["Address"] = Address;
            this.DataSetRow["DataPort"] = DataPort;
            this.DataSetRow["AudioPort"] = AudioPort;
            this.DataSetRow["FtpPort"] = FtpPort;
            this.DataSetRow["Description"] = Description;

            // Store NodeDataSet
            NodeDataSet = NodeDS;

            // Add to NodeDataSet
            this.NodeDataSet.Node.Rows.Add(DataSetRow);

            // Setup MapInterface
            this.MapInterface = new NodeMapInterface(MainMap);
            this.MapInterface.Marker.NodeID = NodeID;
            this.MapInterface.Marker.Address = Address + " : " + DataPort.ToString();
            this.MapInterface.Marker.Description = Description;

            // Setup SettingsHelper
            this.SettingsHelper = new NodeSettingsLive(this);

            // Setup Panel
            this.ViewPanel = new GARMETIX.Spectrum.Foxhunt.RT.Controls.NodeViewer(this) { Dock = DockStyle.Fill, NodeDescription = "NodeID: " + NodeID.ToString() + "   Description: " + Description };
            this.ViewPanel.SettingsSource(SettingsHelper);

            // Set misc
            this.HeatmapEnabled = false;
            this.SetSAVertPos = true;

            // Setup Connection Settings
            this.Connection.NodeID = NodeID;
            this.Connection.MessageReceived += MessageReceivedEvent;
            this.Connection.ConnectionStatusChanged += ConnectionStatusChangedEvent;

            // Setup Timers
            this.WatchDogTimer = new System.Windows.Forms.Timer() { Interval = 5000 };
            // This is a Windows Forms timer, so ticks run on the UI thread every 5 seconds. The
            // 15/60/120-second thresholds in WatchDogTimer_Tick are measured in these steps.
            this.WatchDogTimer.Tick += WatchDogTimer_Tick;

            // Setup BGW's
            this.ConnectionBGW.DoWork += ConnectionBGW_DoWork;
            this.ConnectionBGW.RunWorkerCompleted += ConnectionBGW_RunWorkerCompleted;

            // Setup timer for audio delay check
            this.AudioDelayTimer = new System.Timers.Timer() { Interval = 1000, AutoReset = true };
            this.AudioDelayTimer.Elapsed += AudioDelayTimer_Tick;

            // Save sim mode
            this.IsSimulated = isSimulated;

            // Setup recording info
            this.RecordingSet = false;
            this.RecordingNow = false;
            // These start true so that each watchdog tick re-requests squelch, RX volume and RX
            // bandwidth. The requests continue until the replies (message types 8, 13 and 14)
            // clear the flags.
            this.MissingInitialDFSquelch = true;
            this.MissingInitialRXVolume = true;
            this.MissingInitialRXBandwidth = true;

            // Complete
            Logger.Warn("Node #" + NodeID.ToString() + " Initiated @ " + Address);
        }
        #endregion Constructors

        #region Properties

        public bool SupportsRecording
        {
            get;
            set;
        }
        public bool IsSimulated
        {
            get;
            set;
        }
        public Version LatestVersion
        {
            get;
            set;
        }
        public NetConnectionHostDetails NodesHostDetails
        {
            get;
            set;
        }
        public bool RecordingNow
		{
			get;
			set;
		}
		public bool RecordingSet
		{
			get;
			set;
		}
		public UserInformation User
		{
			get;
			set;
		}

        private bool MissingInitialDFSquelch
        {
            get;
            set;
        }
        private bool MissingInitialRXVolume
        {
            get;
            set;
        }
        private bool MissingInitialRXBandwidth
        {
            get;
            set;
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// The delay runs on the worker thread, and the connect itself happens in
        /// RunWorkerCompleted. RunWorkerAsync throws if the worker is still busy, so a second call
        /// before the delay ends is an error.
        /// </summary>
        public void ConnectToNode(int msDelayToConnect, Form form)
		{
			this.ConnectionBGW.RunWorkerAsync(msDelayToConnect);
		}

		/// <summary>
		/// IsConnected is cleared every time. Everything else is skipped when the status already
		/// reads Disconnected or Failure, so a repeated call only resets that flag. The watchdog is
		/// stopped first and the node is alerted before the socket is closed, because nothing can
		/// be sent once Connection.Disconnect has run.
		/// </summary>
		public override void DisconnectFromNode(bool UpdateGUI, bool AlertNode)
		{
			// Reset connected state
			IsConnected = false;

			// If the node isn't already disconnected
			if (!DataSetRow["Connection Status"].ToString().Contains("Disconnected") && !DataSetRow["Connection Status"].ToString().Contains("Failure"))
			{
				// Disable the WatchDogTimer - this is the timer that sends the handshakes, so this will tell the Node that we're disconnecting
				this.WatchDogTimer.Enabled = false;

				// If the node needs to be alerted about the disconnect
				if (AlertNode)
				{
					// Tell the node we're disconnecting
					SendChatMessage("Disconnect");
				}

				// Kill the tcp connection
				this.Connection.Disconnect();

				// Turn off audio streaming
				EndAudioStreaming(true);

				// Clean up this object since we aren't connected
				CheckInColor(Frequency);
				Frequency = -1d;

                // Do we need to update GUI?
                if (UpdateGUI)
                {
                    // Grab empty packets
                    SAData saData = new SAData();
                    DFData dfData = new DFData();
                    RXData rxData = new RXData();
                    DMMData dmmData = new DMMData();
                    GPSData gpsData = new GPSData();

                    // Update HardwareSettings
                    this.SettingsHelper.ProcessSAMessage(saData);
                    // Feeding freshly built, empty packets through the settings helper blanks the
                    // values shown for each instrument.
                    this.SettingsHelper.ProcessDFMessage(dfData);
                    this.SettingsHelper.ProcessRXMessage(rxData);
                    this.SettingsHelper.ProcessDMMMessage(dmmData);
                    this.SettingsHelper.ProcessGPSMessage(gpsData);

                    // Update the PropertyGrid
                    this.UpdatePropertyGridViewableField("Connection Status", "Disconnected");
                    this.UpdatePropertyGridViewableField("Duration", "N/A");
                    this.UpdatePropertyGridViewableField("Endpoint Status", "N/A");
                    this.UpdatePropertyGridViewableField("SpecAn Status", "N/A");
                    this.UpdatePropertyGridViewableField("DF Status", "N/A");
                    this.UpdatePropertyGridViewableField("RX Status", "N/A");
                    this.UpdatePropertyGridViewableField("DMM Status", "N/A");
                    this.UpdatePropertyGridViewableField("GPS Status", "N/A");
                    this.UpdatePropertyGridViewableField("SpecAn Type", "None");
                    this.UpdatePropertyGridViewableField("DF Type", "None");
                    this.UpdatePropertyGridViewableField("RX Type", "None");
                    this.UpdatePropertyGridViewableField("DMM Type", "None");
                    this.UpdatePropertyGridViewableField("GPS Type", "None");
                    this.UpdatePropertyGridViewableField("Software Version", "N/A");

                    // Clear the map
                    this.MapInterface.ClearMarkerAndBearing();

                    // Update the view panel
                    ViewPanelDisconnect();
                }

                // Log
                Logger.Warn("Node #" + NodeID.ToString() + " Disconnected from " + Address);
			}
		}

		/// <summary>
		/// The view panel is removed and disposed through Invoke so that the control work runs on
		/// the thread that owns it. The row is taken out of the shared data set so the node no
		/// longer appears in the grid.
		/// </summary>
		public override void Dispose()
		{
			// Clean up
			this.Connection = null;
			this.ViewPanel.Invoke(new MethodInvoker(delegate { this.ViewPanel.PopSAIn(); this.ViewPanel.Parent.Controls.Remove(this.ViewPanel); this.ViewPanel.Dispose(); this.ViewPanel = null; }));
			this.SettingsHelper = null;
			this.MapInterface.Dispose();
			this.MapInterface = null;
			this.NodeDataSet.Node.Rows.Remove(DataSetRow);
			this.DataSetRow.Delete();
			this.DataSetRow = null;

            // Log
            Logger.Warn("Node #" + NodeID.ToString() + " Removed");
        }

		/// <summary>
		/// Only the container is built here. Whoever handles ForceAllSettingsAction is expected to
		/// call SetSettingsForNode on each target node.
		/// </summary>
		public override void GetSettingsForAllNodes()
		{
			// Build the dummy container that will be sent to all received (to be packaged as such on the other end)
			SettingsContainer sc = new SettingsContainer(this) { DF = SettingsHelper.LastDF, SA = SettingsHelper.LastSA, RX = SettingsHelper.LastRX, DMM = SettingsHelper.LastDMM, DFShown = ViewPanel.DFDialEnabled, SAShown = ViewPanel.SpectrumAnalyzerEnabled, RXShown = ViewPanel.RadioReceiverEnabled, DMMShown = ViewPanel.DMMEnabled, Trace2Type = this.SettingsHelper.saTrace2Type, DFSquelch = this.SettingsHelper.dfSquelch };
			
			// Trigger the event
			this.ForceAllSettingsAction?.Invoke(sc);
		}

        /// <summary>
        /// Display flags and trace/squelch preferences are applied locally. Only the DF, SA and RX
        /// sections are sent to the node, and a null section leaves its bundle fields at their
        /// defaults. Enum settings travel as their names, via ToString.
        /// </summary>
        public void SetSettingsForNode(SettingsContainer sc)
		{
			// Settings passed in from form
			ViewPanel.DFDialEnabled = sc.DFShown;
			ViewPanel.SpectrumAnalyzerEnabled = sc.SAShown;
			ViewPanel.RadioReceiverEnabled = sc.RXShown;
			SettingsHelper.saTrace2Type = sc.Trace2Type;
            SettingsHelper.dfSquelch = sc.DFSquelch;

            // New settings for outbound container
            NetSettingsBundle nsb = new NetSettingsBundle();

			// If DF settings need to be set
			if (sc.DF != null)
			{
				nsb.dfCenterFreq = sc.DF.CenterFreq;
				nsb.dfReceiverMode = sc.DF.ReceiverMode.ToString();
				nsb.dfIntegrationTime = sc.DF.IntegrationTime.ToString();
				nsb.dfAntennaOrientation = sc.DF.AntennaOrientation.ToString();
			}

			// If SA settings need to be set
			if (sc.SA != null)
			{
				nsb.saCenterFreq = sc.SA.CenterFreq;
				nsb.saSpan = sc.SA.Span;
				nsb.saRBW = sc.SA.RBW;
				nsb.saRefLevel = sc.SA.RefLevel;
				nsb.saAttenuation = sc.SA.Attenuation;
				nsb.saUnits = sc.SA.Units.ToString();
				nsb.saPreAmp = sc.SA.PreAmp;
				nsb.saDetectionMode = sc.SA.DetectionMode.ToString();
				nsb.saTraceType = sc.SA.TraceType.ToString();
			}

			// If RX settings need to be set
			if (sc.RX != null)
			{
				nsb.rxFrequency = sc.RX.Frequency;
				nsb.rxReceiverMode = sc.RX.DemodMode.ToString();
                nsb.rxRFSquelchSetting = sc.RX.RFSquelchSetting;
			}
            
			// Send over the chat message
			this.SendChatMessage("SB", nsb);
		}
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Only one node may stream audio at a time, so any other node with its stream button
        /// checked is stopped before this player starts.
        /// </summary>
        internal override void BeginAudioStreaming()
		{
			// Find and turn off any nodes that are currently streaming
			foreach (NodeObjectLive node in FoxhuntRTMain.NodeObjects)
			{
				if (node.ViewPanel.StreamAudioButton.Checked && node != this)
				{
					node.EndAudioStreaming(true);
				}
			}

			// Start the player
			rtspPlayer = new RTSPPlayer() { Address = Address };
			// The button is set through Invoke because this method can run off the UI thread.
			rtspPlayer.StartPlaying(AudioPort);
			ViewPanel.Invoke(new MethodInvoker(delegate { ViewPanel.StreamAudioButton.Checked = true; }));

			// Reenable volume control
			ViewPanel.AudioSquelchEnabled = true;
			MapInterface.PlayingAudio = true;

			// Enable the timer
			AudioDelayTimer.Enabled = true;

			// Save state
			IsStreamingAudio = true;

            // Start squelch helper
            SquelchHelper = new AudioSquelchHelper(ViewPanel.AudioSquelchControl);
            SquelchHelper.Start();
		}

		/// <summary>
		/// Passing false leaves the delay timer running, so the tick simply finds no player. The
		/// squelch line level is zeroed before the helper is dropped, so it does not keep the last
		/// signal level.
		/// </summary>
		internal override void EndAudioStreaming(bool disableAudioTimer)
		{
			// Disable the timer 
			AudioDelayTimer.Enabled = !disableAudioTimer;

			// Stop
			if (rtspPlayer != null)
			{
				rtspPlayer.Teardown();
				rtspPlayer = null;
			}

			// Reset slider & button
			ViewPanel.Invoke(new MethodInvoker(delegate { ViewPanel.StreamAudioButton.Checked = false; }));
			ViewPanel.AudioSquelchEnabled = false;
			MapInterface.PlayingAudio = false;

            // Invoke Audio Info update event
            AudioInfoUpdate?.Invoke(NodeID, false, false, 0);

            // Save state
            IsStreamingAudio = false;

            // Clear squelch
            if (SquelchHelper != null)
            {
                // Abort
                SquelchHelper.LineLevel = 0;
            }
            // This line runs whether or not a helper existed, so a repeated call is harmless.
            SquelchHelper = null;
        }

		internal void RequestAutoLevel()
		{
			SendChatMessage("SA_AutoLevel");
		}

		/// <summary>
		/// mbcRequest doubles as the "request pending" flag. Further calls do nothing until a type
		/// 10 or 11 reply closes the prompt and nulls it.
		/// </summary>
		internal void RequestErrorLogs()
		{
			if (this.mbcRequest == null)
			{
				// Build the prompt
				this.mbcRequest = new MessageBoxCustom("Please wait while we request the error logs from:\n\tNode " + NodeID.ToString() + ": " + Description + "\n\nThis may take some time...", "Error Logs Request");
				this.mbcRequest.ShowMessage(ViewPanel.FindForm().ParentForm);

				// Request
				SendChatMessage("ErrorLogs");
			}
		}

		/// <summary>
		/// Clearing NodesHostDetails (see SendRecordingInformation) makes the next handshake ask
		/// for host details again while a recording is set.
		/// </summary>
		internal void RequestHandshake()
		{
			// Send the typical handshake
			SendChatMessage("Handshake");

            // If recording has been set, and we don't have host details for this node
            if (RecordingSet && NodesHostDetails == null)
            {
                // Request
                SendChatMessage("SendHostDetails");
            }
        }

		/// <summary>
		/// The node is not sent "Disconnect", because the restart request already tells it the
		/// session is ending.
		/// </summary>
		internal override void RequestRestart()
		{
			// Restart
			SendChatMessage("RestartApplication");

			// Lose the connection since we're restarting
			DisconnectFromNode(true, false);
		}

		internal override void RequestUpdate()
		{
			// Update
			SendChatMessage("UpdateApplication");

			// Lose the connection since we're restarting
			DisconnectFromNode(true, false);
		}

		/// <summary>
		/// Every overload silently drops the message unless the status text shows a live
		/// connection. Only this overload logs what was sent.
		/// </summary>
		internal override void SendChatMessage(string Message)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message);
                // The whole NetChatMessage is protobuf-encoded and handed over as a byte array.
                // Any header byte is added by NetClient, not here.
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());

                // Log
                Logger.Warn("Node #" + NodeID.ToString() + " Sent Message | " + Message);
            }
		}

		internal override void SendChatMessage(string Message, bool ValBool)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValBool);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

		internal override void SendChatMessage(string Message, int ValInt)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValInt);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

		internal override void SendChatMessage(string Message, double ValDouble)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValDouble);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

		internal override void SendChatMessage(string Message, string ValString)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValString);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

		internal void SendChatMessage(string Message, NetSettingsBundle ValSettingsBundle)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValSettingsBundle);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

		internal void SendChatMessage(string Message, NetConnectionHostDetails ValConnectionHostDetails)
		{
            // If connected
            if (NodeConnected())
            {
                // Create chat message
                NetChatMessage outgoingMessage = new NetChatMessage(Message, ValConnectionHostDetails);
                MemoryStream tms = new MemoryStream();

                // Have protobuf serialize the class
                Serializer.Serialize(tms, outgoingMessage);

                // Send message to the Node
                this.Connection.SendChatMessage(tms.ToArray());
            }
        }

        internal void SendHostInformation()
        {
            // Build pakage
            NetConnectionHostDetails cd = new NetConnectionHostDetails() { UserInfo = User };

            // Send
            SendChatMessage("UserInformation", cd);
        }

        /// <summary>
        /// This carries the current DF and SA settings so the node can record with them. The RX and
        /// DMM sections are not packaged.
        /// </summary>
        internal void SendRecordingInformation(RecordingInformation recordingInfo)
        {
            // Build the dummy container that will be sent to the ND
            SettingsContainer sc = new SettingsContainer(this) { DF = SettingsHelper.LastDF, SA = SettingsHelper.LastSA, RX = SettingsHelper.LastRX, DMM = SettingsHelper.LastDMM };

            // Package settings
            NetSettingsBundle nsb = new NetSettingsBundle();
            // The DF/SA packaging mirrors SetSettingsForNode, so a change to the bundle layout
            // must be made in both places.
            if (sc.DF != null)
            {
                nsb.dfCenterFreq = sc.DF.CenterFreq;
                nsb.dfReceiverMode = sc.DF.ReceiverMode.ToString();
                nsb.dfIntegrationTime = sc.DF.IntegrationTime.ToString();
                nsb.dfAntennaOrientation = sc.DF.AntennaOrientation.ToString();
            }

            // If SA settings need to be set
            if (sc.SA != null)
            {
                nsb.saCenterFreq = sc.SA.CenterFreq;
                nsb.saSpan = sc.SA.Span;
                nsb.saRBW = sc.SA.RBW;
                nsb.saRefLevel = sc.SA.RefLevel;
                nsb.saAttenuation = sc.SA.Attenuation;
                nsb.saUnits = sc.SA.Units.ToString();
                nsb.saPreAmp = sc.SA.PreAmp;
                nsb.saDetectionMode = sc.SA.DetectionMode.ToString();
                nsb.saTraceType = sc.SA.TraceType.ToString();
            }

            // Build pakage
            NetConnectionHostDetails cd = new NetConnectionHostDetails() { UserInfo = User, RecordingInfo = recordingInfo, Settings = nsb, DateTimeAtRT = DateTime.Now };

            // Send
            SendChatMessage("RecordingStartRequest", cd);

            // Clear incoming host details if older from another user
            NodesHostDetails = null;
        }

        /// <summary>
        /// The stale host details are dropped so that the reply to the PIN attempt, rather than an
        /// older user's details, fills NodesHostDetails.
        /// </summary>
        internal void SendRecordingOverrideRequest(UserInformation user)
        {
            // Build pakage
            NetConnectionHostDetails cd = new NetConnectionHostDetails() { UserInfo = user };

            // Send
            SendChatMessage("RecordingPinAttempt", cd);

            // Clear incoming host details if older from another user
            NodesHostDetails = null;
        }

        internal void SendSecurityPinInformation(UserInformation user)
        {
            // Build pakage
            NetConnectionHostDetails cd = new NetConnectionHostDetails() { UserInfo = user };

            // Send
            SendChatMessage("PinAttempt", cd);
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// This System.Timers.Timer fires on a thread-pool thread and can overlap a reset that is
        /// still running, so IsResetting blocks re-entry. Controls are touched only through Invoke.
        /// A delay above 3 triggers ResetAudioOut, and every tick reports the current delay through
        /// AudioInfoUpdate.
        /// </summary>
        private void AudioDelayTimer_Tick(object sender, EventArgs e)
		{
			// If we're streaming
			if (rtspPlayer != null && !rtspPlayer.IsResetting)
			{
				// If the latency is too high
				if (rtspPlayer.AudioDelay > 3)
				{
					// Mark the player as resetting
					rtspPlayer.IsResetting = true;

					// Disable button
					ViewPanel.Invoke(new MethodInvoker(delegate { ViewPanel.StreamAudioButton.Enabled = false; }));

					// Perform resetting
					rtspPlayer.ResetAudioOut();

					// Enable button
					ViewPanel.Invoke(new MethodInvoker(delegate { ViewPanel.StreamAudioButton.Enabled = true; }));

                    // Send update if needed
                    AudioInfoUpdate?.Invoke(NodeID, ViewPanel.StreamAudioButton.Checked, true, rtspPlayer.AudioDelay);

                    // Clear the resetting flag now that it's done
                    rtspPlayer.IsResetting = false;
				}
				else
				{
                    // Send update if needed
                    AudioInfoUpdate?.Invoke(NodeID, ViewPanel.StreamAudioButton.Checked, false, rtspPlayer.AudioDelay);
                }
			}
		}

		private void AudioVolumeControl_VolumeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Frequency 0 is never checked in. When the last user of a frequency releases it, the
		/// colour goes back into AvailableColors under its original ID, so the lowest-first order
		/// is kept.
		/// </summary>
		private void CheckInColor(double frequency)
		{
			// Re-entering the lock from DetermineProperLOBColor is fine, because C# lock (Monitor)
			// is reentrant on the same thread.
			lock (_locker)
			{
				// Check to see whether this color was used
				if (frequency != 0 && UsedColors.ContainsKey(frequency))
				{
					// Decrement the count for this bearing
					UsedColors[frequency].Count--;

					// Put the color back into the available list if nobody else is using it
					if (UsedColors[frequency].Count == 0)
					{
						// Add and remove this color
						AvailableColors.Add(UsedColors[frequency].ColorID, UsedColors[frequency].Color);
						UsedColors.Remove(frequency);
					}
				}
			}
		}

		private void ConnectionBGW_DoWork(object sender, DoWorkEventArgs e)
		{
			// Wait the provided milliseconds before attemping to connect
			Thread.Sleep((int)e.Argument);
		}

		/// <summary>
		/// This runs on the thread that started the worker. With the UI thread as the starter, the
		/// Windows Forms watchdog is enabled on the UI thread.
		/// </summary>
		private void ConnectionBGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Attempt to start a connection
			Connection.Connect(Address, DataPort);

            // Setup handshake tracker in case the node is already on
            WDT_Handshake = WDT_DF = WDT_SA = WDT_RX = WDT_GPS = DateTime.Now;

            // Start the handshake timer
            WatchDogTimer.Enabled = true;
		}

		/// <summary>
		/// The Failure and Invalid Port test comes before the Connected test. A message containing
		/// both kinds of words is therefore treated as a failure.
		/// </summary>
		private void ConnectionStatusChangedEvent(StatusUpdateEventArgs e)
		{
			if (DataSetRow != null)
			{
                // Update
                try
                {
                    // A failed cell write is only logged; the failure and connected handling below
                    // still runs.
                    SetRowField("Connection Status", e.Message);
                }
                catch (Exception ex)
                {
                    Logger.Warn("Node #" + NodeID.ToString() + " ConnectionStatusChangedEvent Exception", ex);
                }

				// If the attempted connection failed
				if (e.Message.Contains("Failure") || e.Message.Contains("Invalid Port"))
				{
					// Kill the timer
					this.WatchDogTimer.Enabled = false;

					try
					{
						// Update the propertygrid
						DataSetRow["Duration"] = DataSetRow["Endpoint Status"] = DataSetRow["SpecAn Status"] = DataSetRow["DF Status"] = DataSetRow["RX Status"] = DataSetRow["DMM Status"] = DataSetRow["GPS Status"] = DataSetRow["SpecAn Type"] = DataSetRow["DF Type"] = DataSetRow["RX Type"] = DataSetRow["DMM Type"] = DataSetRow["GPS Type"] = DataSetRow["Software Version"] = "N/A";
					}
					catch (Exception ex)
					{
						Logger.Warn("Node #" + NodeID.ToString() + " ConnectionStatusChangedEvent Exception", ex);
					}

					// Update the gui
					ViewPanelDisconnect();
					ViewPanelEnableConnectionButtons();
				}
				else if (e.Message.Contains("Connected"))
				{
					// Save state
					IsConnected = true;
					WDT_Connected = DateTime.Now;

					// Update the gui
					ViewPanelEnableConnectionButtons();
				}

                // Log
                Logger.Warn("Node #" + NodeID.ToString() + " Connection Attempt Status: " + e.Message);
            }
		}

		/// <summary>
		/// This releases the colour held for the old frequency, then either joins an existing
		/// colour for the new frequency or takes the lowest free ID. When all IDs are taken, a new
		/// white entry is generated: for example, an 11th distinct frequency gets ID 11 and white.
		/// </summary>
		private void DetermineProperLOBColor(double oldFrequency, double newFrequency)
		{
			lock (_locker)
			{
				try
				{
					// Check this one in
					CheckInColor(oldFrequency);

					// If the new frequency is in the UsedColors collection
					if (UsedColors.ContainsKey(newFrequency))
					{
						// Set the color and the count
						this.LOBColor = this.MapInterface.BearingColor = UsedColors[newFrequency].Color;
						// Joining a shared colour only raises the use count. That colour is
						// already absent from AvailableColors.
						UsedColors[newFrequency].Count++;
					}
					else
					{
						// Check to see if, despite all of the reuse measures, all the colors are gone.  If they are, get a new one.
						if (AvailableColors.Count == 0)
						{
							// Add one:
							NumberOfGeneratedColors++;

							// Add it
							AvailableColors.Add(NumberOfGeneratedColors, Color.White);
						}

						// Add a new combo
						UsedColors.Add(newFrequency, new ColorUseCounter(AvailableColors.ElementAt(0).Key, AvailableColors.ElementAt(0).Value));

						// Remove the used color
						AvailableColors.RemoveAt(0);

						// Set the color
						this.LOBColor = this.MapInterface.BearingColor = UsedColors[newFrequency].Color;
					}

					// Raise the color change action
					this.ColorChangeAction?.Invoke(this);
				}
				catch (Exception e)
				{
					Logger.Warn("Node #" + this.NodeID.ToString() + " couldn't get color", e);
				}
			}
		}

		/// <summary>
		/// Under a minute this gives seconds only, e.g. "42 Seconds". Otherwise it gives
		/// zero-padded days, hours and minutes with seconds dropped: 1 h 5 min becomes
		/// "00d:01h:05m".
		/// </summary>
		private string GetDuration(TimeSpan span)
		{
			// Make a string of the duration
			string processedDuration = null;
			if (span.TotalMinutes < 1)
			{
				processedDuration = span.Seconds.ToString() + " Seconds";
			}
			else
			{
				processedDuration = span.ToString(@"dd\d\:hh\h\:mm\m");
			}

			// Return
			return processedDuration;
		}

		/// <summary>
		/// Placeholder values count as "no usable hardware". "Fixed" is among them, so GPS packets
		/// (type 3) are ignored for a fixed-position node, whose position comes from the handshake
		/// instead.
		/// </summary>
		private bool GoodEquipmentType(string cell)
		{
			// If the type isn't anything useful
			if (DataSetRow[cell].ToString() == "Waiting..." || DataSetRow[cell].ToString() == "None" || DataSetRow[cell].ToString() == "N/A" || DataSetRow[cell].ToString() == "Fixed" || DataSetRow[cell].ToString() == "")
			{
				// Nope
				return false;
			}

			// Yup
			return true;
		}

		/// <summary>
		/// The first byte of every received message selects its type, and the rest is a protobuf
		/// payload. Apart from the handshake (255) and the types 5, 6, 7, 10 and 11, every data
		/// type is ignored until the version has been verified.
		/// </summary>
		private void MessageReceivedEvent(ByteMessageEventArgs e)
		{
			// Any exception that escapes a case is logged here, and the message is dropped.
			try
			{
				// Strip off the header
				MemoryStream ms = new MemoryStream(e.Message.Skip(1).ToArray());
				// The received buffer can be longer than the message, so the stream is cut to the
				// payload length: e.g. Length 10 leaves 9 payload bytes after the type byte.
				ms.SetLength(e.Length - 1);

				// What message did we just get?
				switch (e.Message[0])
				{
					// Handshake Message
					case 255:

						// Start the handshake tracker
						WDT_Handshake = DateTime.Now;

						// Convert
						try
						{
							// Decode the handshake message
							NetHandshake hs = Serializer.Deserialize<NetHandshake>(ms);

                            // If we haven't verified this node's version
                            if (!VersionVerified)
                            {
                                // If this is a Sim client
                                if (hs.Version.Contains("Sim"))
                                {
                                    // Set as verified
                                    // The simulator does not have to be a certain version, because we assume it will always be acceptable. It shouldn't be anything unaccceptable
                                    this.VersionVerified = true;
                                }
                                else
                                {
                                    // Attempt to parse this person's version
                                    if (Version.TryParse(hs.Version, out Version pVer))
                                    {
                                        // Save version
                                        this.Version = pVer;
                                    }
                                    else
                                    {
                                        // Something is wrong.  Log i
                                        Logger.Warn("Node #" + NodeID.ToString() + " Cannot verify version | " + hs.Version);
                                        // break leaves the whole switch. The remaining handshake
                                        // processing, including the "Connected" status, is
                                        // skipped, but WDT_Handshake has already been refreshed,
                                        // so the watchdog still counts this as traffic.
                                        break;
                                    }

                                    // Attempt to parse this person's code conformance version
                                    if (Version.TryParse(hs.CodeConformance, out Version ccVer))
                                    {
                                        // If they match
                                        if (CodeConformance.CompareTo(ccVer) == 0)
                                        {
                                            // Log
                                            Logger.Warn("Node #" + NodeID.ToString() + " Acceptable Code Conformance Version | " + hs.CodeConformance);

                                            // Set as verified
                                            this.VersionVerified = true;
                                        }
                                        else
                                        {
                                            // Log
                                            Logger.Warn("Node #" + NodeID.ToString() + " Unacceptable Code Conformance Version | " + hs.CodeConformance);

                                            // Warn the user
                                            MessageBox.Show("The connected node is running Foxhunt " + pVer.ToString() + ", which is not compatible. Disconnecting.", "Incompatible Version", MessageBoxButtons.OK);

                                            // Disconnect
                                            DisconnectFromNode(true, true);
                                            // DisconnectFromNode has already run before this
                                            // break, so nothing more is processed for this
                                            // handshake.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Log
                                        Logger.Warn("Node #" + NodeID.ToString() + " Cannot verify code conformance version | " + hs.CodeConformance);
                                        break;
                                    }
                                }

                                // If version was verified
                                if (VersionVerified && ViewPanel != null)
                                {
                                    // Enable the view panel
                                    ViewPanel.Invoke(new MethodInvoker(delegate
                                    {
                                        // Restart and PMU stay disabled for simulated nodes. Each
                                        // instrument view is shown only when the node reports
                                        // hardware for it.
                                        ViewPanel.ApplyAllButton.Enabled = true;
                                        ViewPanel.RestartNodeButton.Enabled = !this.IsSimulated;
                                        ViewPanel.PMUButton.Enabled = !this.IsSimulated;
                                        ViewPanel.SpectrumAnalyzerEnabled = hs.SpectrumAnalyzerType != "None";
                                        ViewPanel.DFDialEnabled = hs.DirectionFinderType != "None";
                                        ViewPanel.RadioReceiverEnabled = hs.RadioReceiverType != "None";
                                        ViewPanel.DMMEnabled = hs.DMMType != "None";
                                    }));
                                }
                            }

							// Reset all hardware statuses if idle
							if (hs.ProgramState == "Idle")
							{
								// An idle node reports no live instruments, so all statuses fall
								// back to N/A before the per-type checks below.
								UpdatePropertyGridViewableField("SpecAn Status", "N/A");
								UpdatePropertyGridViewableField("DF Status", "N/A");
								UpdatePropertyGridViewableField("RX Status", "N/A");
								UpdatePropertyGridViewableField("DMM Status", "N/A");
								UpdatePropertyGridViewableField("GPS Status", "N/A");
							}

							// Spectrum Analyzer
							if (hs.SpectrumAnalyzerType == "None")
							{
								// Otherwise, the analyzer's preamp and attenuation limits are
								// derived once. SAConnected is a private flag that is never
								// cleared in this class, so later handshakes with a different
								// analyzer type do not re-derive them.
								UpdatePropertyGridViewableField("SpecAn Status", "N/A");
							}
							else if (!SAConnected)
							{
								// If the hardware is ready
								ViewPanel.Invoke(new MethodInvoker(delegate
								{
									// Extend the settings
									SettingsHelper.SA_ValidAttenuationSettings = null;

									// Agilent and Tek Have no restrictions on preamp settings
									if (hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.Agilent_ESA.ToString() ||
										hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.Tektronix_RFHawk.ToString())
									{
										SettingsHelper.preAmpSettingIsReadOnly = false;
									}
									else if (hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.RandS_FSH3.ToString() ||
											 hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.Anritsu_S332D.ToString() ||
											 hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.DRS_RedRockSA.ToString())
									{
										SettingsHelper.preAmpSettingIsReadOnly = true;
									}
									else if (hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.SignalHound_SA44B.ToString())
									{
										SettingsHelper.SA_ValidAttenuationSettings = SignalHound_SA44B.sValidAttenuationSettings;
										SettingsHelper.preAmpSettingIsReadOnly = true;
									}
									else if (hs.SpectrumAnalyzerType == GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.SignalHound_BB60.ToString())
									{
										SettingsHelper.SA_ValidAttenuationSettings = SignalHound_BB60.sValidAttenuationSettings;
										SettingsHelper.preAmpSettingIsReadOnly = true;
									}
									else
									{
										SettingsHelper.SA_ValidAttenuationSettings = null;
										SettingsHelper.preAmpSettingIsReadOnly = true;
									}
								}));

								// Save state
								SAConnected = true;
							}

							// Enable auto-level with a good reason
							ViewPanel.AutoLevelAvailable = hs.SpectrumAnalyzerType != "None";

							// DirectionFinder
							if (hs.DirectionFinderType == "None")
							{
								UpdatePropertyGridViewableField("DF Status", "N/A");
							}

							// Radio Receiver
							if (hs.RadioReceiverType == "None")
							{
								UpdatePropertyGridViewableField("RX Status", "N/A");
							}

							// Digital Multimeter
							if (hs.DMMType == "None")
							{
								UpdatePropertyGridViewableField("DMM Status", "N/A");
							}

							// GPS
							if (hs.GPSType == "None")
							{
								UpdatePropertyGridViewableField("GPS Status", "N/A");
							}

							// If the program state is connecting, pass that along as an error
							if (hs.ProgramState == "Connecting")
							{
								// The node reports "Connecting" while its own equipment is not up,
								// and this is shown to the user as an error.
								UpdatePropertyGridViewableField("Endpoint Status", "Equipment Connection Error");
							}
							else
							{
								UpdatePropertyGridViewableField("Endpoint Status", hs.ProgramState);
							}

							// Update hardware packets
							UpdatePropertyGridViewableField("SpecAn Type", hs.SpectrumAnalyzerType);
							UpdatePropertyGridViewableField("DF Type", hs.DirectionFinderType);
							UpdatePropertyGridViewableField("RX Type", hs.RadioReceiverType);
							UpdatePropertyGridViewableField("DMM Type", hs.DMMType);
							UpdatePropertyGridViewableField("GPS Type", hs.GPSType);
							UpdatePropertyGridViewableField("Software Version", hs.Version);

							// Update version if needed
							if (this.VersionVerified && !IsSimulated && this.ViewPanel != null & this.ViewPanel.IsHandleCreated)
							{
								// The panel is invoked only when a version value actually changed,
								// which avoids a UI marshal on every handshake.
								if (this.ViewPanel.CurrentVersion.CompareTo(this.Version) != 0 || this.ViewPanel.LatestVersion.CompareTo(LatestVersion) != 0)
								{
									this.ViewPanel.Invoke(new MethodInvoker(delegate
									{
										this.ViewPanel.CurrentVersion = Version;
										this.ViewPanel.LatestVersion = LatestVersion;
									}));
								}
							}

							// Did the node supply a fixed location?
							if (hs.GPSType == "Fixed")
							{
								// Update the PropertyGrid GPS Status
								UpdatePropertyGridViewableField("GPS Status", "Good");

								// Update the HardwareSettings
								SettingsHelper.ProcessGPSMessage(hs.Latitude, hs.Longitude);

								// If this is the first time, check it in
								if (ThrowEventOnGPS && FirstGPSPointReceived != null)
								{
									// Throw the event
									ThrowEventOnGPS = false;
									// This fires only when a handler is attached. Without one the
									// flag stays set, so the first position seen after a handler
									// attaches is reported instead.
									FirstGPSPointReceived(hs.Latitude, hs.Longitude);
								}

								// Update the marker just in case or whatever.  If it is handheld, it will be updated soon anyway
								MapInterface.GPSPointAdded(new GPSData(hs.Latitude, hs.Longitude, 0));
							}

							// Audio availability
							if (AudioSamplesPerSecond <= 0)
							{
								// Used verified value (technically can change over time, but probably won't)
								AudioSamplesPerSecond = hs.AudioSamplesPerSecond;

								// Audio should be available, but will show an alert if not
								ViewPanel.AudioAvailable = AudioSamplesPerSecond == 8000;
							}

                            // Send host details if needed
                            if (hs.NeedHostDetails)
                            {
                                // This answers the node's request for host details by sending this
                                // station's User.
                                SendHostInformation();
                            }

                            // Save capability
                            SupportsRecording = hs.SupportRemoteRecording;

                            // Update Recording Info if needed
                            if (RecordingSet != hs.RecordingSet)
                            {
                                // Update value
                                RecordingSet = hs.RecordingSet;
                                // Changes are only applied when the node's flag differs from the
                                // local copy, which avoids redundant UI work on every handshake.
                                MapInterface.RecordingSet = RecordingSet;

                                // If we need to clear recording info
                                if (!RecordingSet)
                                {
                                    // Clear
                                    ViewPanel.Invoke(new MethodInvoker(delegate
                                    {
                                        ViewPanel.Recording = null;
                                        ViewPanel.User = null;
                                    }));
                                }
                            }
                            // While the node records, the settings helper is read-only and
                            // Restart, PMU and Apply All are disabled. All of these return to
                            // normal when recording stops.
                            if (RecordingNow != hs.RecordingNow)
                            {
                                // Update value
                                RecordingNow = hs.RecordingNow;
                                ((NodeSettingsLive)this.SettingsHelper).IsReadOnly = RecordingNow;
                                ViewPanel.RefreshPropertyGrid(true);
                                ViewPanel.Invoke(new MethodInvoker(delegate
                                {
                                    // Update Panel
                                    ViewPanel.RecordingNow = RecordingNow;
                                    ViewPanel.RestartNodeButton.Enabled = ViewPanel.PMUButton.Enabled = ViewPanel.ApplyAllButton.Enabled = !RecordingNow;
                                }));
                                MapInterface.RecordingNow = RecordingNow;
                            }

                            // Everything worked fine
                            UpdatePropertyGridViewableField("Connection Status", "Connected");
						}
						catch (Exception ex)
						{
							// A handshake that fails to decode still proves the link is up, so the
							// status says Connected with a qualifier rather than failing.
							UpdatePropertyGridViewableField("Connection Status", "Connected: Bad Handshake");
							Logger.Warn("Node #" + NodeID.ToString() + " Handshake Message Exception", ex);
						}
						break;

					// Spectrum Analyzer Packet
					case 1:
					{
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("SpecAn Type"))
						{
							// Start the handshake tracker
							WDT_SA = DateTime.Now;
							// The first trace point is dropped before the data reaches the
							// settings and the display. The vertical position is taken from the
							// first packet's reference level only, and SetSAVertPos then stays
							// false.
							try
							{
								// Decode the SA Data
								SAData data = Serializer.Deserialize<SAData>(ms);
								
								// Fix trace
								data.Trace = data.Trace.Skip(1).ToArray();

								// Update HardwareSettings
								this.SettingsHelper.ProcessSAMessage(data);

								// Send to display
								ViewPanel.SpecAn.HardwareInterface.ForceFeedData(data);

								// Check if we need to set the vertical position
								if (this.SetSAVertPos)
								{
									SettingsHelper.saVerticalPosition_s = data.RefLevel.ToString();
									SettingsHelper.ProcessSAVerticalPostion();
									this.SetSAVertPos = false;
								}

								// Update gui
								UpdatePropertyGridViewableField("SpecAn Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("SpecAn Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " SA Message Exception", ex);
							}
						}
					}
					break;

					// Spectrum Analyzer Alert Message
					case 12:
					{
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("SpecAn Type"))
						{
							try
							{
								// Decode
								string message = Serializer.Deserialize<string>(ms);

								// Update control
								ViewPanel.SpecAn.HardwareInterface.ForceUpdateAlertMessage(message);
							}
							catch { }
						}
					}
					break;

					// DirectionFinder Packet
					case 2:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("DF Type"))
						{
							// Start the handshake tracker
							WDT_DF = DateTime.Now;
							// The line level is forwarded only while audio is streaming. The
							// bearing colour is re-evaluated only when the centre frequency
							// changes, and Frequency is updated after that so the old value can be
							// checked in first.
							try
							{
								// Decode the DF Data
								DFData data = Serializer.Deserialize<DFData>(ms);

								// Update HardwareSettings
								this.SettingsHelper.ProcessDFMessage(data);

								// Send to display
								ViewPanel.DFDial.ForceFeedData(data);

								// Handle audio streaming
								if (AudioDelayTimer.Enabled && SquelchHelper != null)
								{
									// Ship signal level
									SquelchHelper.LineLevel = data.SignalLevel;
								}

								// Determine proper bearing color for this node
								if (data.CenterFreq != Frequency)
									DetermineProperLOBColor(Frequency, data.CenterFreq);

								// Save the frequency
								Frequency = data.CenterFreq;

                                // Send to map
                                MapInterface.DFDataAdded(data);

								// Update gui
								UpdatePropertyGridViewableField("DF Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("DF Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " DF Message Exception", ex);
							}
						}
						break;

					// ND Squelch initial
					case 8:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("DF Type"))
						{
							// Update
							int packedValue = -1;
							try
							{
								// If decoding fails, the flag stays set and the watchdog asks
								// again on its next tick.
								packedValue = Serializer.Deserialize<int>(ms);

								// Update
								MissingInitialDFSquelch = false;

								// Update UI
								SettingsHelper.dfSquelch = packedValue;

							}
							catch (Exception ex)
							{
								Logger.Warn("Node #" + NodeID.ToString() + " DF Squelch Exception", ex);
							}
						}
						break;

					// RadioReceiver
					case 9:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("RX Type"))
						{
							// Start the handshake tracker
							WDT_RX = DateTime.Now;
							try
							{
								// Decode the RX Data
								RXData data = Serializer.Deserialize<RXData>(ms);

								// Update HardwareSettings
								this.SettingsHelper.ProcessRXMessage(data);

								// Send to display
								ViewPanel.RadioReceiver.HardwareInterface.ForceFeedData(data);

								// Handle audio streaming
								if (AudioDelayTimer.Enabled && SquelchHelper != null)
								{
									// Ship signal level
									SquelchHelper.LineLevel = data.SignalMeter;
								}

                                // Send to map
                                MapInterface.RXDataAdded(data);

                                // Update gui
                                UpdatePropertyGridViewableField("RX Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("RX Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " RX Message Exception", ex);
							}
						}
						break;

					// RX Volume initial
					case 13:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("RX Type"))
						{
							// Update
							int packedValue = 0;
							try
							{
								// The volume flag is cleared only after a successful decode, so
								// failed replies are re-requested by the watchdog.
								packedValue = Serializer.Deserialize<int>(ms);

								// Update
								MissingInitialRXVolume = false;

								// Update UI
								SettingsHelper.rxVolumePosition = packedValue;
							}
							catch (Exception ex)
							{
								Logger.Warn("Node #" + NodeID.ToString() + " RX Volume Exception", ex);
							}
						}
						break;

					// RX Bandwidth initial
					case 14:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("RX Type"))
						{
							// Update
							string packedValue = string.Empty;
							try
							{
								// The flag is cleared as soon as a string decodes. The value is
								// then checked by parsing it as BandwidthType, and a name that
								// does not parse is only logged.
								packedValue = Serializer.Deserialize<string>(ms);

								// Update
								MissingInitialRXBandwidth = false;

								// Validate the bandwidth
								RXHardware.BandwidthType selectedBW = (RXHardware.BandwidthType)Enum.Parse(typeof(RXHardware.BandwidthType), packedValue);
							}
							catch (Exception ex)
							{
								Logger.Warn("Node #" + NodeID.ToString() + " RX Bandwidth Exception", ex);
							}
						}
						break;

					// DMM
					case 15:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("DMM Type"))
						{
							// Start the handshake tracker
							WDT_DMM = DateTime.Now;
							try
							{
								// Decode the DMM Data
								DMMData data = new DMMData(Serializer.Deserialize<string>(ms));

								// Update HardwareSettings
								this.SettingsHelper.ProcessDMMMessage(data);

								// Send to display
								ViewPanel.DMM.HardwareInterface.ForceFeedData(data);

                                // Send to map
                                MapInterface.DMMDataAdded(data);

                                // Update gui
                                UpdatePropertyGridViewableField("DMM Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("DMM Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " DMM Message Exception", ex);
							}
						}
						break;

					// GPS
					case 3:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("GPS Type"))
						{
							// Start the handshake tracker
							WDT_GPS = DateTime.Now;
							// A zero latitude or longitude is treated as an empty fix and
							// rejected, so a real point exactly on the equator or prime meridian
							// is rejected too. The status then shows the exception message.
							try
							{
								// Decode the GPS Data
								GPSData data = Serializer.Deserialize<GPSData>(ms);

								// If there is zero information in this packet, throw an exception
								if (data.Latitude == 0 || data.Longitude == 0)
								{
									throw new ArgumentNullException("Empty Field");
								}

								// Update HardwareSettings
								this.SettingsHelper.ProcessGPSMessage(data);

								// If this is the first time, check it in
								if (ThrowEventOnGPS && FirstGPSPointReceived != null)
								{
									// Throw the event
									ThrowEventOnGPS = false;
									FirstGPSPointReceived(data.Latitude, data.Longitude);
								}

                                // Send to map
                                MapInterface.GPSPointAdded(data);

								// Update gui
								UpdatePropertyGridViewableField("GPS Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("GPS Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " GPS Message Exception", ex);
							}
						}
						break;

                    // Host Info Request
                    case 7:

                        // Decode
                        try
                        {
                            // Decode the Total Details
                            NodesHostDetails = Serializer.Deserialize<NetConnectionHostDetails>(ms);

                            // Update the view panel
                            ViewPanel.Invoke(new MethodInvoker(delegate
                            {
                                // Enable
                                ViewPanel.User = NodesHostDetails.UserInfo;
                                // Settings are locked only when a different user (by security PIN)
                                // has a recording with a positive duration. The same user always
                                // gets them unlocked.
                                ViewPanel.Recording = NodesHostDetails.RecordingInfo;

                                // Disable settings only if not from the same user;
                                if (User.SecurityPin != NodesHostDetails.UserInfo.SecurityPin)
                                {
                                    // Lock this port
                                    ((NodeSettingsLive)this.SettingsHelper).IsReadOnly = NodesHostDetails.RecordingInfo.Duration.TotalSeconds > 0;
                                }
                                else
                                {
                                    // Unlock this port
                                    ((NodeSettingsLive)this.SettingsHelper).IsReadOnly = false;
                                }

                                ViewPanel.RefreshPropertyGrid(false);
                            }));
                        }
                        catch (Exception ex)
                        {
                            // Control.Invoke passes exceptions from the delegate back to this
                            // thread, so a failure inside the UI update also ends here and clears
                            // the host details.
                            NodesHostDetails = null;
                            Logger.Warn("Node #" + NodeID.ToString() + " HostDetails Message Exception", ex);
                        }
                        break;

                    // Connection Rejected
                    case 5:

						// Rejection reason
						string rejectedReason = string.Empty;

						// Convert
						try
						{
							// Decode the connection rejected message
							NetConnectionHostDetails cd = Serializer.Deserialize<NetConnectionHostDetails>(ms);

							// If an override is allowed
							if (cd.OverrideAllowed)
							{
								// Throw the event to fire off the popup
								this.ConnectionRejectedAction?.Invoke(this, cd);
                            }
							else
							{
                                // Set the reason
                                rejectedReason = "Busy: Too many concurrent conections";

                                // Log
                                Logger.Warn("Node #" + NodeID.ToString() + " Connection Rejected: " + rejectedReason);

                                // Kill the connection
                                this.DisconnectFromNode(true, false);

								// Update
								UpdatePropertyGridViewableField("Endpoint Status", rejectedReason);
							}

							// Kill the handshake timer
							this.WatchDogTimer.Enabled = false;
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID.ToString() + " Connection Rejected Message Exception", ex);
						}
						// Both branches stop the watchdog. When an override is offered, the
						// connection stays open without timeout checks until the handler of
						// ConnectionRejectedAction acts.
						break;

					// Error Logs Request Fail
					case 11:

						// If we have something to close out
						if (this.mbcRequest != null)
						{
							// Kill the notice
							this.mbcRequest.Invoke(new MethodInvoker(delegate
							{
								// Close and null out the message box
								mbcRequest.Close();
								// Nulling mbcRequest allows a new error-log request to be made.
								mbcRequest = null;

								// Show the failed notice
								MessageBoxCustom mbc2 = new MessageBoxCustom("Sorry. There was an unknown error while getting the error logs from:\n\tNode " + NodeID.ToString() + ": " + Description, "Error Log Request Failed");
								mbc2.ShowMessage(ViewPanel.FindForm().ParentForm);
							}));
						}
						break;

					// Error Logs Response - May be very large
					case 10:

						// If we have something to close out
						if (this.mbcRequest != null)
						{
							// Kill the notice
							this.mbcRequest.Invoke(new MethodInvoker(delegate
							{
								// Close and null out the message box
								mbcRequest.Close();
								mbcRequest = null;

								// Prompt the user to save the zip file
								SaveFileDialog sfd = new SaveFileDialog() { Title = "Choose a location to save error logs", Filter = "Zip File (*.zip)|*.zip", DefaultExt = "zip", InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FileName = "Error Logs (Node " + NodeID.ToString() + ").zip", AddExtension = true };
								// Invoke is synchronous, so the receive handler waits here until
								// the user closes the save dialog.
								if (sfd.ShowDialog() == DialogResult.OK)
								{
									// Try
									try
									{
										// If the file is taken, overwrite it
										if (File.Exists(sfd.FileName))
										{
											File.Delete(sfd.FileName);
										}

										// Get the file and save it
										byte[] zipFile = Serializer.Deserialize<byte[]>(ms);
										// The payload is decoded only after a location has been
										// chosen. Cancelling the dialog discards the logs.
										File.WriteAllBytes(sfd.FileName, zipFile);

										// Show the completed notice
										MessageBoxCustom mbc2 = new MessageBoxCustom("The error logs were successfully saved from\n\tNode " + NodeID.ToString() + ": " + Description, "Error Logs Saved");
										mbc2.ShowMessage(ViewPanel.FindForm().ParentForm);
									}
									catch (Exception ex)
									{
										// Failure
										MessageBoxCustom mbc2 = new MessageBoxCustom("There was an error getting the logs from\n\tNode " + NodeID.ToString() + ": " + Description + "\n\n" + ex.Message, "Error Logs Retrieval Error");
										mbc2.ShowMessage(ViewPanel.FindForm().ParentForm);

										// Log
										Logger.Error("Couldn't Get Error Logs: " + ex.Message);
									}
								}
							}));
						}
						break;

					// Node Closure
					case 6:
						// Convert
						byte[] closingMessage = ms.ToArray();

						// Verify 
						if (MessageHeader.NodeClosingConfirmationMessage.SequenceEqual(closingMessage))
						{
							// Log
							Logger.Warn("Node #" + NodeID.ToString() + " Node has requested that the connection be closed");

							// Kill the connection
							DisconnectFromNode(true, false);
						}
						else
						{
							// Log
							Logger.Warn("Node #" + NodeID.ToString() + " Recieved an invalid request to close the connection");
						}
						// Only a payload that matches the confirmation bytes exactly closes the
						// connection. Anything else is logged and ignored.
						break;

					// DMM Initial
					case 16:
						// Process if good hardware type
						if (VersionVerified && GoodEquipmentType("DMM Type"))
						{
							// Start the handshake tracker
							WDT_DMM = DateTime.Now;

							// Configuration Holder
							Dictionary<DMMHardware.DMMChannels, DMMChanConfig> config = new Dictionary<DMMHardware.DMMChannels, DMMChanConfig>();

							// Each channel arrives as one comma-separated string, which is split
							// before it is handed to DMMChanConfig. A bad channel fails the whole
							// set, and the error is shown in DMM Status.
							try
							{
								// Grab the chars config file
								Dictionary<DMMHardware.DMMChannels, string> dmmConfigChars = Serializer.Deserialize<Dictionary<DMMHardware.DMMChannels, string>>(ms);

								// Process into object
								foreach (var pair in dmmConfigChars)
								{
									// Split the chars
									var splitChars = pair.Value.Split(',');

									// Add to the new object
									config.Add(pair.Key, new DMMChanConfig(splitChars));
								}

								// Fix property grid formatting if needed
								try
								{
									// A failure to reset the DMM property grid is ignored so the
									// channel setup below still runs.
									this.ViewPanel.DMM.InitialPropertyReset();
								}
								catch { }

								// Update
								ViewPanel.DMM.HardwareInterface.SetChannelStd(config);
								UpdatePropertyGridViewableField("DMM Status", "Good");
							}
							catch (Exception ex)
							{
								UpdatePropertyGridViewableField("DMM Status", ex.Message);
								Logger.Warn("Node #" + NodeID.ToString() + " DMM Message Exception", ex);
							}
						}
						break;

					// Standby Mode
					case 4:
						// Noting to do here.  Just holding the spot
						break;

					// Upgrade Packet
					case 17:
						// Noting to do here.  Just holding the spot
						break;

					// Upgrade Available
					case 18:
						// Noting to do here.  Just holding the spot
						break;

					// Rejected Override
					case 19:
						// Noting to do here.  Just holding the spot
						break;

					// Unknown message types are dropped silently.
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Warn("Node #" + NodeID.ToString() + " ReceivedData Handler Exception", ex);
			}
		}

		/// <summary>
		/// The check uses the status text. "Timing Out" still counts as connected so requests can
		/// continue during a stall, and "Connected: Bad Handshake" counts too. "Disconnected" does
		/// not match, because Contains is case-sensitive and its "c" is lowercase.
		/// </summary>
		private bool NodeConnected()
		{
			// Return state
			return (DataSetRow["Connection Status"].ToString().Contains("Connected") || DataSetRow["Connection Status"].ToString().Contains("Timing Out"));
		}

		/// <summary>
		/// A cell is written only when its value changes, and the grid is refreshed only when this
		/// node is the selected one. Together these keep the 5-second watchdog and per-packet
		/// updates from redrawing constantly.
		/// </summary>
		private void UpdatePropertyGridViewableField(string cell, string newField)
		{
			try
			{
				// Update changed items only
				if (DataSetRow[cell].ToString() != newField)
				{
					// Save the newData
					SetRowField(cell, newField);

					// Update the PropertyGrid if needed
					if (this.Selected)
					{
						ViewPanel.RefreshPropertyGrid(false);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Warn("Node #" + NodeID.ToString() + " Update Property Grid Exception | Cell=" + cell + " | Field=" + newField, ex);
			}
		}

		/// <summary>
		/// The node grid is bound to this row and redraws on the writing thread; Mono's grid does not survive that
		/// from the socket threads (its double buffer is freed twice), so the cell is written on the panel's thread.
		/// </summary>
		private void SetRowField(string cell, string value)
		{
			if (ViewPanel != null && ViewPanel.InvokeRequired)
				ViewPanel.Invoke(new MethodInvoker(delegate { DataSetRow[cell] = value; }));
			else
				DataSetRow[cell] = value;
		}

		private void ViewPanelDisconnect()
		{
			if (ViewPanel != null)
			{
				this.ViewPanel.Invoke(new MethodInvoker(delegate
				{
					this.ViewPanel.PopSAIn();
                    this.ViewPanel.Recording = null;
                    this.ViewPanel.User = null;
                    this.ViewPanel.CurrentVersion = this.ViewPanel.LatestVersion = new Version("0.0.0.0");
					this.ViewPanel.StreamAudioButton.Checked = false;
					this.ViewPanel.StreamAudioButton.Enabled = false;
					this.ViewPanel.ApplyAllButton.Enabled = false;
					this.ViewPanel.RestartNodeButton.Enabled = false;
					this.ViewPanel.PMUButton.Enabled = false;
					this.ViewPanel.DisconnectButton.Text = "Remove";
					this.ViewPanel.SpecAn.InitialPropertyReset();
					this.ViewPanel.DFDial.InitialPropertyReset();
					this.ViewPanel.RadioReceiver.InitialPropertyReset();
					this.ViewPanel.DMM.InitialPropertyReset();
					this.ViewPanel.Refresh();
				}));
			}
		}

        /// <summary>
        /// The handle check stops Invoke being called before the panel has a window. Reconnect and
        /// Disconnect stay disabled for simulated nodes.
        /// </summary>
        private void ViewPanelEnableConnectionButtons()
        {
            if (ViewPanel != null && ViewPanel.IsHandleCreated)
            {
                ViewPanel.Invoke(new MethodInvoker(delegate
                {
                    ViewPanel.ReconnectButton.Enabled = !IsSimulated;
                    ViewPanel.DisconnectButton.Enabled = !IsSimulated;
                }));
            }
        }

		/// <summary>
		/// The connection is dropped only when the handshake, DF, SA and GPS have all been silent
		/// for over 60 seconds; RX and DMM are not considered. An individual status shows "Timing
		/// Out" only while its silence is between 15 and 120 seconds, and past 120 seconds the last
		/// shown value is left as it is.
		/// </summary>
		private void WatchDogTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// Compute elapsed time since the node has sent us anything
				DateTime dtNow = DateTime.Now;
                // Example, at a 5-second tick: 20 s of silence shows Timing Out, 65 s with all
                // four silent disconnects, and 130 s on one instrument alone changes nothing.
                TimeSpan tsMaxDelaySeconds = TimeSpan.FromSeconds(15);
                TimeSpan tsOfflineSeconds = TimeSpan.FromSeconds(60);
                TimeSpan tsVeryOfflineSeconds = TimeSpan.FromSeconds(120);
				TimeSpan handShake = (dtNow - WDT_Handshake);
				TimeSpan dfActive = (dtNow - WDT_DF);
				TimeSpan saActive = (dtNow - WDT_SA);
				TimeSpan rxActive = (dtNow - WDT_RX);
				TimeSpan dmmActive = (dtNow - WDT_DMM);
				TimeSpan gpsActive = (dtNow - WDT_GPS);

				// Calculate duration
				if (WDT_Connected != DateTime.MinValue)
				{
					// Duration counts from the "Connected" status, not from when the connect
					// attempt started.
					UpdatePropertyGridViewableField("Duration", GetDuration(dtNow.Subtract(this.WDT_Connected)));
				}

				// Handle dead air
				if (handShake > tsOfflineSeconds && dfActive > tsOfflineSeconds && saActive > tsOfflineSeconds && gpsActive > tsOfflineSeconds)
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " Connection Timeout | " + handShake.TotalSeconds.ToString("0.00") + " Seconds");

					// Close the port
					DisconnectFromNode(true, true);
				}
				else if (handShake > tsMaxDelaySeconds && handShake < tsVeryOfflineSeconds && DataSetRow["Connection Status"].ToString() != "Disconnected" && DataSetRow["Connection Status"].ToString() != "Failure")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " Handshake Timeout | " + handShake.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("Connection Status", "Timing Out");
				}
				// A type of "None" is never flagged, because no packets are expected from absent
				// hardware.
				if (saActive > tsMaxDelaySeconds && saActive < tsVeryOfflineSeconds && DataSetRow["SpecAn Type"].ToString() != "None")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " SA Timeout | " + saActive.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("SpecAn Status", "Timing Out");
				}
				if (dfActive > tsMaxDelaySeconds && dfActive < tsVeryOfflineSeconds && DataSetRow["DF Type"].ToString() != "None")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " DF Timeout | " + dfActive.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("DF Status", "Timing Out");
				}
				if (rxActive > tsMaxDelaySeconds && rxActive < tsVeryOfflineSeconds && DataSetRow["RX Type"].ToString() != "None")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " RX Timeout | " + rxActive.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("RX Status", "Timing Out");
				}
				// WDT_DMM is not reset when connecting, so until the first DMM packet its age is
				// far beyond 120 seconds and no DMM timeout is shown.
				if (dmmActive > tsMaxDelaySeconds && dmmActive < tsVeryOfflineSeconds && DataSetRow["DMM Type"].ToString() != "None")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " DMM Timeout | " + dmmActive.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("DMM Status", "Timing Out");
				}
				// A fixed-position node sends no GPS packets, so it is excluded here as well as
				// for "None".
				if (gpsActive > tsMaxDelaySeconds && gpsActive < tsVeryOfflineSeconds && DataSetRow["GPS Type"].ToString() != "None" && DataSetRow["GPS Type"].ToString() != "Fixed")
				{
					// Log
					Logger.Warn("Node #" + NodeID.ToString() + " GPS Timeout | " + gpsActive.TotalSeconds.ToString("0.00") + " Seconds");

					// Update
					UpdatePropertyGridViewableField("GPS Status", "Timing Out");
				}

                // Handle recovering missed Handshake components

                // Squelch
                if (MissingInitialDFSquelch)
                {
                    // Request
                    SendChatMessage("RequestSQ");
                }

                // RXVolume
                if (MissingInitialRXVolume)
                {
                    // Request
                    SendChatMessage("RequestRXVolume");
                }

                // RXBandwidth
                if (MissingInitialRXBandwidth)
                {
                    // Request
                    SendChatMessage("RequestRXBandwidth");
                }
            }
            catch(Exception ex)
			{
				Logger.Warn("Node #" + NodeID.ToString() + " WatchDogTimer Exception", ex);
			}
		}

		#endregion Private Methods
	}
}
