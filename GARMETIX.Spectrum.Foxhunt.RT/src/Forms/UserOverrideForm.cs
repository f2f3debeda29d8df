using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.RT.Controls;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
	/// <summary>
	/// Form that will be displayed when an incoming connection is received from a
	/// user other than the current active user.
	/// </summary>
	public class UserOverrideForm : Form
	{
		#region Variables

		#region Private Variables

		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Button to close the form.
		/// </summary>
		private GARMETIX.Spectrum.UI.NFCButton buttonClose;
		/// <summary>
		/// Label that displays information on connection.
		/// </summary>
		private Label labelGeneral;
		/// <summary>
		/// Holds user override controls.
		/// </summary>
		private Panel panelInformation;

		#endregion

		/// <summary>
		/// Holds a list of all nodes.
		/// </summary>
		public List<int> Nodes = new List<int>();
		/// <summary>
		/// List of user override controls.
		/// </summary>
		private List<UserOverrideControl> OverrideControls = new List<UserOverrideControl>();

		#endregion
		/// <summary>
		/// Construct a new UserOverrideForm
		/// </summary>
		public UserOverrideForm()
		{
			InitializeComponent();
		}

		#region Events

		/// <summary>
		/// OverrideFormEventHandler that request that this form be closed by MainForm.
		/// </summary>
		public event OverrideFormEventHandler CloseRequest;
		/// <summary>
		/// OverrideFormEventHandler that requests a Connection to a new node by MainForm.
		/// </summary>
		public event OverrideFormEventHandler ConnectRequest;
		/// <summary>
		/// OverrideFormEventHandler that requets a new message be displayed because a 
		/// UserOverrideControl has timed out.
		/// </summary>
		public event OverrideFormEventHandler TimeOutRequest;
		
		/// <summary>
		/// Method used to add a new node to the existing "affected nodes", or to create
		/// a new UserOverrideControl if the node is not from an existing user.
		/// </summary>
		/// <param name="nodeID">Unique ID for a node.</param>
		/// <param name="description">Description of connection.</param>
		/// <param name="userInfo">UserInformation provided by the other user.</param>
		/// <param name="timeOut">Double, the "timeout" value.  If no response is received, this value
		/// is used to signal that timing out should occur.</param>
		public void AddAffectedNode(int nodeID, string description, UserInformation userInfo, double timeOut)
		{
			// A node joins an existing control only when that control is for the same user and has
			// not timed out. Every matching control receives the node, since the loop does not
			// stop at the first match.
			bool found = false;

			foreach(UserOverrideControl uoc in OverrideControls)
			{
				if(uoc.User.Equals(userInfo) && !uoc.TimedOut)
				{
					uoc.AddAffectedNode(nodeID, description);
					//Reset the number of times to try the control.
					//Keeps busy recievers from overriding too easily.
					uoc.ResetRemainingTries(3);
					found = true;
				}
			}

			//No existing control, create a new one.
			if(!found)
			{
				// The new control runs its own countdown from timeOut and reports back through
				// ConnectClicked or TimeOutOccurred.
				UserOverrideControl uoc = new UserOverrideControl(timeOut);
				uoc.AddAffectedNode(nodeID, description);
				uoc.User = userInfo;

				uoc.ConnectClicked += new EventHandler(uoc_ConnectClicked);
				uoc.TimeOutOccurred +=new EventHandler(uoc_TimeOutOccurred);

				OverrideControls.Add(uoc);
				// Each pending control gets 222 pixels of scroll height, so three pending users
				// give a minimum of 666.
				panelInformation.AutoScrollMinSize = new Size(0, OverrideControls.Count * 
					222);

				panelInformation.Controls.Add(uoc);
				// Bringing the control to the front before docking it to Top makes it dock after
				// the existing ones, so requests stack downward in arrival order.
				uoc.BringToFront();
				uoc.Dock = DockStyle.Top;
			}

			// The ID is recorded on every call, even when an existing control took the node, so
			// Nodes may hold the same ID twice. Each Remove below drops only one occurrence.
			Nodes.Add(nodeID);
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		/// <param name="sender">Object that triggers this event.</param>
		/// <param name="e">EventArgs defining the event.</param>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Closing hands back every node of every control, not just the affected ones, and
			// strips them from Nodes before the handler runs.
			List<int> affectedNodes = new List<int>();

			foreach(UserOverrideControl uoc in OverrideControls)
			{
				affectedNodes.AddRange(uoc.AllNodes);
			}
			foreach(int node in affectedNodes)
			{
				Nodes.Remove(node);
			}

			//Pass the affected nodes on with the close request.
			if(CloseRequest != null)
			{
				CloseRequest(new 
					GARMETIX.Spectrum.Foxhunt.RT.Classes.
					OverrideFormEventArgs(affectedNodes));
			}
		}

		/// <summary>
		/// Connect to "active" nodes as per the instructions of the user override control.
		/// </summary>
		/// <param name="sender">Object that triggers this event.</param>
		/// <param name="e">EventArgs defining the event.</param>
		private void uoc_ConnectClicked(object sender, EventArgs e)
		{
			//Cast the sender as the control, otherwise break.
			UserOverrideControl uoc = sender as UserOverrideControl;
			if(uoc != null)
			{
				List<int> affectedNodes = new List<int>();
				// The copy keeps the list sent with ConnectRequest independent of the control.
				// Only AffectedNodes are released here, and the control stays listed while
				// AllNodes still has entries.
				affectedNodes.AddRange(uoc.AffectedNodes);
				foreach(int nodeID in affectedNodes)
				{
					Nodes.Remove(nodeID);
				}

				//If there are no more nodes, the control has been
				//definitely been used up.
				if(uoc.AllNodes.Count == 0)
				{
					OverrideControls.Remove(uoc);
					panelInformation.AutoScrollMinSize = new Size(0, OverrideControls.Count * 
						222);

					panelInformation.Controls.Remove(uoc);
					this.Refresh();
				}

				//Pass the affected nodes on with the connect request.
				if(ConnectRequest != null)
				{
					// This is raised after the removals, so the handler already sees the reduced
					// Nodes and control lists.
					ConnectRequest(new 
						GARMETIX.Spectrum.Foxhunt.RT.Classes.
						OverrideFormEventArgs(affectedNodes, uoc.User));
				}

				uoc = null;

				// Once the last control is gone, the form asks to close with an empty list,
				// because its nodes already went out with the connect request.
				if(OverrideControls.Count == 0 && CloseRequest != null)
				{
					CloseRequest(new GARMETIX.Spectrum.Foxhunt.RT.Classes.
						OverrideFormEventArgs(new List<int>()));
				}
			}
		}
		/// <summary>
		/// Handles what happens when timeouts occur.
		/// Removes the timed out control and its nodes, and reports the timeout.
		/// </summary>
		/// <param name="sender">Object that triggers this event.</param>
		/// <param name="e">EventArgs defining the event.</param>
		private void uoc_TimeOutOccurred(object sender, System.EventArgs e)
		{
			//Cast the sender as the control, otherwise break.
			UserOverrideControl uoc = sender as UserOverrideControl;
			if(uoc != null)
			{
				List<int> affectedNodes = new List<int>();
				// A timeout releases all of the control's nodes, unlike a connect, which releases
				// only the affected ones.
				affectedNodes.AddRange(uoc.AllNodes);
				foreach(int nodeID in affectedNodes)
				{
					Nodes.Remove(nodeID);
				}

				OverrideControls.Remove(uoc);
				panelInformation.AutoScrollMinSize = new Size(0, OverrideControls.Count * 
					222);

				panelInformation.Controls.Remove(uoc);
				this.Refresh();

				if(TimeOutRequest != null)
				{
					TimeOutRequest(new 
						GARMETIX.Spectrum.Foxhunt.RT.Classes.
						OverrideFormEventArgs(affectedNodes, uoc.User));
				}

				uoc = null;

				// Once the last control is gone, the form asks to close with an empty list,
				// because its nodes already went out with the timeout request.
				if(OverrideControls.Count == 0 && CloseRequest != null)
				{
					CloseRequest(new GARMETIX.Spectrum.Foxhunt.RT.Classes.
						OverrideFormEventArgs(new List<int>()));
				}
			}
		}

		#endregion
		#region Boilerplate

		/// <summary>
		/// Clean up any resources being used. 
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never creates components, so this null check is what lets
			// Dispose run.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonClose = new GARMETIX.Spectrum.UI.NFCButton();
			this.labelGeneral = new System.Windows.Forms.Label();
			this.panelInformation = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.buttonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(180)), ((System.Byte)(209)));
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClose.ForeColor = System.Drawing.Color.Black;
			this.buttonClose.Location = new System.Drawing.Point(417, 340);
			this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 28;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelGeneral
			// 
			this.labelGeneral.Location = new System.Drawing.Point(12, 9);
			this.labelGeneral.Name = "labelGeneral";
			this.labelGeneral.Size = new System.Drawing.Size(480, 59);
			this.labelGeneral.TabIndex = 32;
			this.labelGeneral.Text = "A connection request has been made from someone other than the currently connecte" +
				"d user.  This is allowed only if the node is not currently in use.";
			// 
			// panelInformation
			// 
			this.panelInformation.AutoScroll = true;
			this.panelInformation.AutoScrollMinSize = new System.Drawing.Size(0, 256);
			this.panelInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelInformation.Location = new System.Drawing.Point(12, 71);
			this.panelInformation.Name = "panelInformation";
			this.panelInformation.Padding = new System.Windows.Forms.Padding(3);
			this.panelInformation.Size = new System.Drawing.Size(480, 260);
			this.panelInformation.TabIndex = 33;
			// 
			// UserOverrideForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(506, 376);
			this.ControlBox = false;
			this.Controls.Add(this.panelInformation);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelGeneral);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserOverrideForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Connection Override Required";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
