/*
 * Drives one node while a recorded data file plays back. DataReadyEvent passes each spectrum, DF,
 * receiver, DMM and GPS record to the settings helper, the matching viewer control and the map
 * interface. ClearAllData and DataClearEvent reset the display when data stops. The constructor
 * adds the node as a row in the shared node table and builds its map interface, settings helper
 * and viewer with live-connection controls off. A static color pool gives nodes on the same centre
 * frequency the same bearing color, and audio streaming is exclusive across
 * FoxhuntRTMain.NodeObjects.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.RT.Controls;
using GARMETIX.Spectrum.Media;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	public class NodeObjectPlayback : NodeObjectMaster
	{
		/// <summary>
		/// Called with the node ID and audio flags when streaming starts or stops, and when data
		/// resumes while the stream button is checked.
		/// </summary>
		public Action<int, bool, bool, double> AudioInfoUpdate;
		public Action<NodeObjectMaster> ColorChangeAction;
		private static readonly object _locker = new object();
		private static readonly ILog Logger = LogManager.GetLogger("NodeObjectPlayback");
		/// <summary>
		/// Each First flag enables its viewer section on the first record of that type and is never
		/// reset afterwards.
		/// </summary>
		private bool FirstDF = true;
		private bool FirstDMM = true;
		/// <summary>
		/// Last DF centre frequency; -1 makes the first DF record count as a change and so claim a
		/// color.
		/// </summary>
		private double Frequency = -1;
		private bool FirstRX = true;
		private bool FirstSA = true;
		/// <summary>
		/// Set while playback data is arriving for this node; ClearAllData acts only while it is
		/// set.
		/// </summary>
		private bool IsWithinBounds;
		private NodeDataSet NodeDataSet;

		public NodeObjectPlayback(int NodeID, string Address, int DataPort, int AudioPort, int FtpPort,
					  string Description, NodeDataSet NodeDS, DirectionFinderMap MainMap)
		{
			AudioResetCounter = 0;
			this.NodeID = NodeID;
			this.Address = Address;
			this.DataPort = DataPort;
			this.AudioPort = AudioPort;
			this.FtpPort = FtpPort;
			this.Description = Description;

			// The row must carry the property-grid columns used below, such as "Connection
			// Status"; a missing column is logged by UpdatePropertyGridViewableField, not thrown.
			DataSetRow = NodeDS.Node.NewRow();
			DataSetRow["Node ID"] = NodeID;
			DataSetRow["Address"] = Address;
			DataSetRow["DataPort"] = DataPort;
			DataSetRow["AudioPort"] = AudioPort;
			DataSetRow["FtpPort"] = FtpPort;
			DataSetRow["Description"] = Description;

			NodeDataSet = NodeDS;
			NodeDataSet.Node.Rows.Add(DataSetRow);

			// Must exist before HeatmapEnabled is set below, since that setter writes to
			// MapInterface.
			MapInterface = new NodeMapInterface(MainMap);
			MapInterface.Marker.NodeID = NodeID;
			MapInterface.Marker.Address = Address + " : " + DataPort;
			MapInterface.Marker.Description = Description;

			SettingsHelper = new NodeSettingsPlayback(this);
			ViewPanel = new NodeViewer(this)
			{
				Dock = DockStyle.Fill,
				NodeDescription = "NodeID: " + NodeID + "   Description: " + Description
			};
			ViewPanel.SettingsSource(SettingsHelper);

			// Connection and node-control buttons start disabled, and each data section stays off
			// until its first record arrives.
			ViewPanel.DisconnectButton.Enabled = false;
			ViewPanel.ReconnectButton.Enabled = false;
			ViewPanel.ApplyAllButton.Enabled = false;
			ViewPanel.PMUButton.Enabled = false;
			ViewPanel.RestartNodeButton.Enabled = false;

			ViewPanel.SpectrumAnalyzerEnabled = false;
			ViewPanel.DFDialEnabled = false;
			ViewPanel.RadioReceiverEnabled = false;
			ViewPanel.PlaybackMode();

			HeatmapEnabled = false;
			SetSAVertPos = true;

			// Selected is still false here, so these writes update the row without refreshing the
			// property grid.
			UpdatePropertyGridViewableField("Connection Status", "Good");
			UpdatePropertyGridViewableField("Duration", "N/A");
			UpdatePropertyGridViewableField("Endpoint Status", "N/A");
			UpdatePropertyGridViewableField("SpecAn Status", "Good");
			UpdatePropertyGridViewableField("SpecAn Type", "Playback");
			UpdatePropertyGridViewableField("DF Status", "Good");
			UpdatePropertyGridViewableField("DF Type", "Playback");
			UpdatePropertyGridViewableField("RX Status", "Good");
			UpdatePropertyGridViewableField("RX Type", "Playback");
			UpdatePropertyGridViewableField("GPS Status", "Good");
			UpdatePropertyGridViewableField("GPS Type", "Playback");
			UpdatePropertyGridViewableField("Software Version", "N/A");

			Logger.Warn("Node #" + NodeID + " Initiated @ " + Address);
		}

		public void AudioAvailable(bool value)
		{
			ViewPanel.AudioAvailable = value;
		}

		/// <summary>
		/// Blanks the node when playback leaves its data: empty records go through the settings
		/// helper, the viewer controls are reset on the UI thread through Invoke, and the marker
		/// and bearing are removed. Clearing IsWithinBounds makes repeat calls do nothing until
		/// DataReadyEvent runs again.
		/// </summary>
		public void ClearAllData()
		{
			if (IsWithinBounds)
			{
				var cleardata = new SAData();
				var clearDF = new DFData();
				var clearRX = new RXData();
				var clearGPS = new GPSData();

				SettingsHelper.ProcessSAMessage(cleardata);
				SettingsHelper.ProcessDFMessage(clearDF);
				SettingsHelper.ProcessRXMessage(clearRX);
				SettingsHelper.ProcessGPSMessage(clearGPS);

				ViewPanel.Invoke(new MethodInvoker(() =>
				{
					ViewPanel.SpecAn.InitialPropertyReset();
					ViewPanel.DFDial.InitialPropertyReset();
					ViewPanel.RadioReceiver.InitialPropertyReset();
					ViewPanel.Refresh();
				}));
				MapInterface.ClearMarkerAndBearing();
				IsWithinBounds = false;
			}
		}

		/// <summary>
		/// Only spectrum clears are handled; the vertical position string is saved before
		/// InitialPropertyReset and written back after it, so the reset does not change it.
		/// </summary>
		public void DataClearEvent(DataFileEngineEventArgs e)
		{
			if (e.DataType == Core.Playback.DataType.SA)
			{
				string s = SettingsHelper.saVerticalPosition_s;
				ViewPanel.SpecAn.InitialPropertyReset();
				SettingsHelper.saVerticalPosition_s = s;
				ViewPanel.SpecAn.Refresh();
			}
		}

		public void DataReadyEvent(DataFileEngineEventArgs e)
		{
			// On the first record after leaving bounds, listeners are told again that audio is on
			// if this node's stream button is checked.
			if (!IsWithinBounds)
			{
				if (AudioInfoUpdate != null && ViewPanel.StreamAudioButton.Checked)
				{
					AudioInfoUpdate(NodeID, true, false, 0);
				}
			}
			IsWithinBounds = true;

			// Each case has its own try/catch, so a failing record is logged and later records are
			// still processed.
			try
			{
				switch (e.DataType)
				{
					case Core.Playback.DataType.SA:
						var saData = e.DataSA;
						try
						{
							SettingsHelper.ProcessSAMessage(saData);

							ViewPanel.SpecAn.HardwareInterface.ForceFeedData(saData);

							// The vertical position is taken from the reference level only once,
							// after the analyzer's handle exists.
							if (SetSAVertPos && ViewPanel.SpecAn.IsHandleCreated)
							{
								SettingsHelper.saVerticalPosition_s = saData.RefLevel.ToString();
								SetSAVertPos = false;
							}
							if (FirstSA)
							{
								ViewPanel.SpectrumAnalyzerEnabled = true;
								FirstSA = false;
							}
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID + " SA Message Exception", ex);
						}
						break;

					case Core.Playback.DataType.DF:
						var dfData = e.DataDF;
						try
						{
							SettingsHelper.ProcessDFMessage(dfData);

							ViewPanel.DFDial.ForceFeedData(dfData);
							// SquelchHelper exists only while this node streams audio, so signal
							// levels reach the squelch only then.
							if (SquelchHelper != null)
							{
								SquelchHelper.LineLevel = dfData.SignalLevel;
							}
							// A new centre frequency releases the old one's color and claims one
							// for the new. Example: Frequency is -1 and the first record is at
							// 146.52, so checking in -1 finds nothing and 146.52 gets a color.
							if (dfData.CenterFreq != Frequency)
							{
								DetermineProperLOBColor(Frequency, dfData.CenterFreq);
							}
							Frequency = dfData.CenterFreq;

							MapInterface.DFDataAdded(dfData);

							if (FirstDF)
							{
								ViewPanel.DFDialEnabled = true;
								FirstDF = false;
							}
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID + " DF Message Exception", ex);
						}
						break;

					case Core.Playback.DataType.RX:
						var rxData = e.DataRX;
						try
						{
							SettingsHelper.ProcessRXMessage(rxData);

							ViewPanel.RadioReceiver.HardwareInterface.ForceFeedData(rxData);

							if (SquelchHelper != null)
							{
								SquelchHelper.LineLevel = rxData.SignalMeter;
							}

							MapInterface.RXDataAdded(rxData);

							if (FirstRX)
							{
								ViewPanel.RadioReceiverEnabled = true;
								FirstRX = false;
							}
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID + " DF Message Exception", ex);
						}
						break;

					case Core.Playback.DataType.DMM:
						var dmmData = e.DataDMM;
						var dmmEventArgs = e.DMMVoltageHistory;
						try
						{
							SettingsHelper.ProcessDMMMessage(dmmData);

							ViewPanel.DMM.HardwareInterface.ForceFeedData(dmmEventArgs);

							MapInterface.DMMDataAdded(dmmData);

							if (FirstDMM)
							{
								ViewPanel.DMMEnabled = true;
								FirstDMM = false;
							}
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID + " DF Message Exception", ex);
						}
						break;

					case Core.Playback.DataType.GPS:
						GPSData gpsData = e.DataGPS;
						try
						{
							// Points with latitude or longitude exactly 0 are skipped; the break
							// leaves the switch before the settings helper or map sees them.
							if ((gpsData.Latitude == 0) || (gpsData.Longitude == 0)) break;
							SettingsHelper.ProcessGPSMessage(gpsData);
							MapInterface.GPSPointAdded(gpsData);
						}
						catch (Exception ex)
						{
							Logger.Warn("Node #" + NodeID + " GPS Message Exception", ex);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Warn("Node #" + NodeID + "ConnectionStatusChangedEvent Handler Exception", ex);
			}
		}

		/// <summary>
		/// Does nothing if the status already mentions Disconnected or Failure. Otherwise it stops
		/// audio and releases this node's color; with UpdateGUI it also disables the panel and sets
		/// Connection Status to Disconnected, which turns later calls into no-ops.
		/// </summary>
		public override void DisconnectFromNode(bool UpdateGUI, bool AlertNode)
		{
			if (!DataSetRow["Connection Status"].ToString().Contains("Disconnected") &&
				!DataSetRow["Connection Status"].ToString().Contains("Failure"))
			{
				EndAudioStreaming(true);
				CheckInColor(Frequency);

				if (UpdateGUI)
				{
					ViewPanelDisconnect();
					UpdatePropertyGridViewableField("Connection Status", "Disconnected");
					UpdatePropertyGridViewableField("Duration", "N/A");
					UpdatePropertyGridViewableField("Endpoint Status", "N/A");
					UpdatePropertyGridViewableField("SpecAn Status", "N/A");
					UpdatePropertyGridViewableField("DF Status", "N/A");
					UpdatePropertyGridViewableField("RX Status", "N/A");
					UpdatePropertyGridViewableField("DMM Status", "N/A");
					UpdatePropertyGridViewableField("GPS Status", "N/A");
					UpdatePropertyGridViewableField("SpecAn Type", "None");
					UpdatePropertyGridViewableField("DF Type", "None");
					UpdatePropertyGridViewableField("RX Type", "None");
					UpdatePropertyGridViewableField("DMM Type", "None");
					UpdatePropertyGridViewableField("GPS Type", "None");
					UpdatePropertyGridViewableField("Software Version", "N/A");
				}
				Logger.Warn("Node #" + NodeID + " Disconnected from " + Address);
			}
		}

		/// <summary>
		/// The viewer is removed from its parent and disposed on the UI thread first, then the map
		/// interface is disposed and the row taken out of the shared table.
		/// </summary>
		public override void Dispose()
		{
			ViewPanel.Invoke(new MethodInvoker(() =>
			{
				ViewPanel.PopSAIn();
				ViewPanel.Parent.Controls.Remove(ViewPanel);
				ViewPanel.Dispose();
				ViewPanel = null;
			}));
			SettingsHelper = null;

			MapInterface.Dispose();
			MapInterface = null;

			NodeDataSet.Node.Rows.Remove(DataSetRow);
			DataSetRow.Delete();
			DataSetRow = null;

			Logger.Warn("Node #" + NodeID + " Removed");
		}

		/// <summary>
		/// Ends streaming on every other node whose stream button is checked, then checks this
		/// node's button and starts a new squelch helper on the viewer's squelch control.
		/// </summary>
		internal override void BeginAudioStreaming()
		{
			foreach (NodeObjectPlayback o in FoxhuntRTMain.NodeObjects)
			{
				if (o.ViewPanel.StreamAudioButton.Checked && o != this)
				{
					o.EndAudioStreaming(true);
				}
			}
			ViewPanel.Invoke(new MethodInvoker(() =>
			{
				ViewPanel.StreamAudioButton.Checked = true;
			}));
			ViewPanel.AudioSquelchEnabled = true;
			MapInterface.PlayingAudio = true;
			SquelchHelper = new AudioSquelchHelper(ViewPanel.AudioSquelchControl);
			SquelchHelper.Start();

			if (AudioInfoUpdate != null)
			{
				AudioInfoUpdate(NodeID, true, false, 0);
			}
		}

		/// <summary>
		/// The squelch line level is zeroed before the helper is dropped, and listeners are told
		/// audio is off.
		/// </summary>
		internal override void EndAudioStreaming(bool disableAudioTimer)
		{
			ViewPanel.Invoke(new MethodInvoker(() =>
			{
				ViewPanel.StreamAudioButton.Checked = false;
			}));
			ViewPanel.AudioSquelchEnabled = false;
			MapInterface.PlayingAudio = false;

			if (AudioInfoUpdate != null)
			{
				AudioInfoUpdate.Invoke(NodeID, false, false, 0);
			}
			if (SquelchHelper != null)
			{
				SquelchHelper.LineLevel = 0;
			}
			SquelchHelper = null;
		}

		/// <summary>
		/// Performs N-- on the dictionary entry for the specified frequency.
		/// When the count reaches zero, the color is returned to the available colors.
		/// </summary>
		/// <param name="frequency">The frequency whose color is released</param>
		private void CheckInColor(double frequency)
		{
			// DetermineProperLOBColor holds this same lock when it calls here; Monitor locks are
			// reentrant, so this does not block. Example: two nodes on 146.52 give a count of 2;
			// the first check-in leaves 1, the second reaches 0 and returns the color under its
			// original ID.
			lock (_locker)
			{
				if (frequency != 0 && UsedColors.ContainsKey(frequency))
				{
					UsedColors[frequency].Count--;
					if (UsedColors[frequency].Count == 0)
					{
						AvailableColors.Add(UsedColors[frequency].ColorID, UsedColors[frequency].Color);
						UsedColors.Remove(frequency);
					}
				}
			}
		}

		/// <summary>
		/// Static pool of free bearing colors; the SortedList keeps the lowest ID first, and that
		/// entry is handed out next.
		/// </summary>
		private static SortedList<int, Color> AvailableColors = new SortedList<int, Color>
		{
			{ 1,	Color.DodgerBlue		},
			{ 2,	Color.FromArgb(243, 126, 121)   },
			{ 3,	Color.FromArgb(187, 243, 121)   },
			{ 4,	Color.FromArgb(243, 121, 223)   },
			{ 5,	Color.FromArgb(121, 243, 227)   },
			{ 6,	Color.FromArgb(243, 191, 121)   },
			{ 7,	Color.FromArgb(156, 121, 243)   },
			{ 8,	Color.FromArgb(122, 243, 121)   },
			{ 9,	Color.FromArgb(243, 121, 157)   },
			{ 10,	Color.FromArgb(121, 193, 243)   }
		};

		/// <summary>
		/// Continues IDs past the ten coded colors, so each generated White entry gets a new key:
		/// 11, then 12.
		/// </summary>
		private static int NumberOfGeneratedColors = 10;
		/// <summary>
		/// Maps a centre frequency, matched by exact double equality, to its color, ID and the
		/// number of nodes using it.
		/// </summary>
		private static Dictionary<double, ColorUseCounter> UsedColors = new Dictionary<double, ColorUseCounter>();

		/// <summary>
		/// Releases the old frequency's color, then either shares the color already held for the
		/// new frequency and raises its count, or takes the lowest-ID free color. Example: node A
		/// on 146.52 gets ID 1, DodgerBlue; node B on 146.52 shares it; node C on 147.0 gets ID 2.
		/// With all ten in use, the next frequency gets White with ID 11.
		/// </summary>
		private void DetermineProperLOBColor(double oldFrequency, double newFrequency)
		{
			lock (_locker)
			{
				try
				{
					CheckInColor(oldFrequency);

					if (UsedColors.ContainsKey(newFrequency))
					{
						LOBColor = MapInterface.BearingColor = UsedColors[newFrequency].Color;
						UsedColors[newFrequency].Count++;
					}
					else
					{
						if (AvailableColors.Count == 0)
						{
							// Out of coded colors, generate a bright white one
							NumberOfGeneratedColors++;
							AvailableColors.Add(NumberOfGeneratedColors, Color.White);
						}
						UsedColors.Add(newFrequency, new ColorUseCounter(AvailableColors.ElementAt(0).Key,
														 AvailableColors.ElementAt(0).Value));
						AvailableColors.RemoveAt(0);

						LOBColor = MapInterface.BearingColor = UsedColors[newFrequency].Color;
					}

					if (ColorChangeAction != null)
					{
						ColorChangeAction(this);
					}
				}
				catch (Exception ex)
				{
					Logger.Debug("Node #" + NodeID + " couldn't get color", ex);
				}
			}
		}

		/// <summary>
		/// Writes only when the value differs and refreshes the property grid only if this node is
		/// selected; errors such as a missing column are logged at debug level.
		/// </summary>
		private void UpdatePropertyGridViewableField(string cell, string newField)
		{
			try
			{
				if (DataSetRow[cell].ToString() != newField)
				{
					DataSetRow[cell] = newField;
					if (Selected)
					{
						ViewPanel.RefreshPropertyGrid(false);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Debug("Node #" + NodeID + " Update Property Grid Exception | " +
							 "Cell=" + cell + " | Field=" + newField, ex);
			}
		}

		/// <summary>
		/// On the UI thread, pops the spectrum analyzer in, unchecks and disables streaming,
		/// disables node controls and relabels the disconnect button "Remove".
		/// </summary>
		private void ViewPanelDisconnect()
		{
			if (ViewPanel != null)
			{
				ViewPanel.Invoke(new MethodInvoker(() =>
				{
					ViewPanel.PopSAIn();
					ViewPanel.StreamAudioButton.Checked = false;
					ViewPanel.StreamAudioButton.Enabled = false;
					ViewPanel.ApplyAllButton.Enabled = false;
					ViewPanel.RestartNodeButton.Enabled = false;
					ViewPanel.PMUButton.Enabled = false;
					ViewPanel.DisconnectButton.Text = "Remove";
				}));
			}
		}
	}
}
