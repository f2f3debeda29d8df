using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Foxhunt.RT.Controls;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
	/// <summary>
	/// Form that lists the recordings other users have set on connected nodes, one
	/// RecordingOverrideControl per user and recording, so they can be overridden.
	/// </summary>
	public partial class RecordingOverrideForm : Form
	{
		/// <summary>
		/// Holds a list of all nodes.
		/// </summary>
		public List<int> Nodes = new List<int>();
		/// <summary>
		/// List of recording override controls.
		/// </summary>
		private List<RecordingOverrideControl> OverrideControls = new List<RecordingOverrideControl>();

		/// <summary>
		/// Construct a new RecordingOverrideForm
		/// </summary>
		public RecordingOverrideForm()
		{
			InitializeComponent();
		}

		#region Events

		/// <summary>
		/// Requests that this form be closed by MainForm.
		/// </summary>
		public event EventHandler CloseRequest;
		/// <summary>
		/// Requests that MainForm send the override, with the recording's user, to the nodes.
		/// </summary>
		public event OverrideFormEventHandler OverrideRequest;

		/// <summary>
		/// Adds a node to the control of the same user and recording, or creates that control.
		/// </summary>
		/// <param name="nodeID">Unique ID for a node.</param>
		/// <param name="description">Description of connection.</param>
		/// <param name="userInfo">UserInformation of the user who set the recording.</param>
		/// <param name="recordingInfo">The recording set on the node.</param>
		public void AddAffectedNode(int nodeID, string description, UserInformation userInfo, RecordingInformation recordingInfo)
		{
			RecordingOverrideControl roc = OverrideControls.Find(c => c.User.Equals(userInfo) && c.Recording.Equals(recordingInfo));

			//No existing control, create a new one.
			if (roc == null)
			{
				roc = new RecordingOverrideControl();
				roc.User = userInfo;
				roc.Recording = recordingInfo;
				roc.OverrideClicked += new EventHandler(roc_OverrideClicked);

				OverrideControls.Add(roc);
				panelInformation.AutoScrollMinSize = new Size(0, OverrideControls.Count * 250);

				panelInformation.Controls.Add(roc);
				// Brought to the front before docking to Top, so controls stack downward in arrival order.
				roc.BringToFront();
				roc.Dock = DockStyle.Top;
			}

			roc.AddAffectedNode(nodeID, description);
			Nodes.Add(nodeID);
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			if (CloseRequest != null)
			{
				CloseRequest(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Passes the nodes picked in a control on with that control's user; a control left without
		/// nodes is removed, and the form asks to close once none is left.
		/// </summary>
		private void roc_OverrideClicked(object sender, EventArgs e)
		{
			RecordingOverrideControl roc = sender as RecordingOverrideControl;
			if (roc != null)
			{
				List<int> affectedNodes = new List<int>();
				affectedNodes.AddRange(roc.AffectedNodes);
				foreach (int nodeID in affectedNodes)
				{
					Nodes.Remove(nodeID);
				}

				if (roc.AllNodes.Count == 0)
				{
					OverrideControls.Remove(roc);
					panelInformation.AutoScrollMinSize = new Size(0, OverrideControls.Count * 250);
					panelInformation.Controls.Remove(roc);
					this.Refresh();
				}

				if (OverrideRequest != null)
				{
					OverrideRequest(new OverrideFormEventArgs(affectedNodes, roc.User));
				}

				if (OverrideControls.Count == 0 && CloseRequest != null)
				{
					CloseRequest(this, EventArgs.Empty);
				}
			}
		}

		#endregion
	}
}
