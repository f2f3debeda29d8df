/*
 * Base type for a node: it holds the node's connection details, data row, map interface, settings
 * helper and view panel, and declares virtual operations that do nothing here, so node types
 * override only what they support. HeatmapEnabled and Selected push their values to MapInterface,
 * and selecting also raises and refreshes ViewPanel, so both must be assigned before these
 * properties are set.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.Foxhunt.RT.Controls;
using GARMETIX.Spectrum.Media;
using System;
using System.Data;
using System.Drawing;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	public class NodeObjectMaster : IDisposable
	{
		private bool _heatmapEnabled;
		private bool _selected;

		public virtual string Address { get; set; }

		public virtual int AudioPort { get; set; }

		public virtual int AudioResetCounter { get; set; }

		public virtual int DataPort { get; set; }

		public virtual DataRow DataSetRow { get; set; }

		public virtual string Description { get; set; }

		public virtual Action<NodeObjectMaster, bool> DisconnectAction { get; set; }

		public virtual int FtpPort { get; set; }

		public virtual bool HeatmapEnabled
		{
			get => _heatmapEnabled;
			set
			{
				_heatmapEnabled = value;
				MapInterface.HeatmapEnabled = _heatmapEnabled;
			}
		}

		public virtual bool IsConnected { get; set; }

		public bool IsStreamingAudio { get; set; }

		public virtual Action<NodeObjectMaster, bool> ListenAction { get; set; }

		public virtual Color LOBColor { get; set; }

		public virtual NodeMapInterface MapInterface { get; set; }

		public virtual int NodeID { get; set; }

		public virtual Action<NodeObjectMaster, bool> ReconnectAction { get; set; }

		/// <summary>
		/// Deselecting only updates the map; the panel is raised and its property grid refreshed
		/// only on selection.
		/// </summary>
		public virtual bool Selected
		{
			get => _selected;
			set
			{
				_selected = value;
				MapInterface.Selected = _selected;
				if (_selected)
				{
					ViewPanel.BringToFront();
					ViewPanel.RefreshPropertyGrid(true);
					ViewPanel.Refresh();
				}
			}
		}

		public bool SetSAVertPos { get; set; }

		public virtual NodeSettings SettingsHelper { get; set; }

		public AudioSquelchHelper SquelchHelper { get; set; }

		public virtual NodeViewer ViewPanel { get; set; }

		/// <summary>
		/// These base bodies are empty, so calling them on a node type that doesn't override them
		/// does nothing.
		/// </summary>
		public virtual void DisconnectFromNode(bool UpdateGUI, bool AlertNode)
		{ }

		public virtual void Dispose()
		{ }

		public virtual void GetSettingsForAllNodes()
		{ }

		internal virtual void BeginAudioStreaming()
		{ }

		internal virtual void EndAudioStreaming(bool disableAudioTimer)
		{ }

		internal virtual void RequestRestart()
		{ }

		internal virtual void RequestUpdate()
		{ }

		internal virtual void SendChatMessage(string Message)
		{ }

		internal virtual void SendChatMessage(string Message, bool ValBool)
		{ }

		internal virtual void SendChatMessage(string Message, int ValInt)
		{ }

		internal virtual void SendChatMessage(string Message, double ValDouble)
		{ }

		internal virtual void SendChatMessage(string Message, string ValString)
		{ }
	}
}
