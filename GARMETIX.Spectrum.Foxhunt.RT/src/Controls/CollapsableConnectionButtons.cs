using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	/// <summary>
	/// Collects the connection buttons provided on the GUI.
	/// </summary>
	public class CollapsableConnectionButtons : CollapsablePanel
	{
		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Buttons arragned so they all fit evenly.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Power-Measurement Information.
		/// </summary>
		internal Button pmuButton;
		/// <summary>
		/// Disconnects from the currently connected Node.
		/// </summary>
		internal Button disconnectButton;
		/// <summary>
		/// Reconnects to the currently connected node if the
		/// computer has lost communication with it.
		/// </summary>
		internal Button reconnectButton;
		/// <summary>
		/// Restarts the node.
		/// </summary>
		internal Button restartNodeButton;
    
		/// <summary>
		/// Construct a new CollapsableConnectionButtons
		/// </summary>
		public CollapsableConnectionButtons()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// 49 is the 19-pixel offset of the button table plus its 30-pixel row. Four 25%
			// columns of a 408-pixel width give 102 each, which less 3-pixel margins on both sides
			// leaves 96 per button.
			OldHeight = 49;
			// The panel starts expanded, but all four buttons are created disabled, so none
			// respond until something enables them.
			Mode = ExpandCollapseMode.Expanded;
		}

		/// <summary>
		/// Clean up any resources being used. 
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the
		/// contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.pmuButton = new System.Windows.Forms.Button();
			this.disconnectButton = new System.Windows.Forms.Button();
			this.reconnectButton = new System.Windows.Forms.Button();
			this.restartNodeButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.Controls.Add(this.pmuButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.disconnectButton, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.reconnectButton, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.restartNodeButton, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 19);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(408, 30);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// pmuButton
			// 
			this.pmuButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pmuButton.Enabled = false;
			this.pmuButton.Location = new System.Drawing.Point(3, 3);
			this.pmuButton.Name = "pmuButton";
			this.pmuButton.Size = new System.Drawing.Size(96, 24);
			this.pmuButton.TabIndex = 8;
			this.pmuButton.Text = "PMU";
			this.pmuButton.UseVisualStyleBackColor = true;
			// 
			// disconnectButton
			// 
			this.disconnectButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.disconnectButton.Enabled = false;
			this.disconnectButton.Location = new System.Drawing.Point(309, 3);
			this.disconnectButton.Name = "disconnectButton";
			this.disconnectButton.Size = new System.Drawing.Size(96, 24);
			this.disconnectButton.TabIndex = 7;
			this.disconnectButton.Text = "Disconnect";
			this.disconnectButton.UseVisualStyleBackColor = true;
			// 
			// reconnectButton
			// 
			this.reconnectButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reconnectButton.Enabled = false;
			this.reconnectButton.Location = new System.Drawing.Point(207, 3);
			this.reconnectButton.Name = "reconnectButton";
			this.reconnectButton.Size = new System.Drawing.Size(96, 24);
			this.reconnectButton.TabIndex = 9;
			this.reconnectButton.Text = "Reconnect";
			this.reconnectButton.UseVisualStyleBackColor = true;
			// 
			// restartNodeButton
			// 
			this.restartNodeButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.restartNodeButton.Enabled = false;
			this.restartNodeButton.Location = new System.Drawing.Point(105, 3);
			this.restartNodeButton.Name = "restartNodeButton";
			this.restartNodeButton.Size = new System.Drawing.Size(96, 24);
			this.restartNodeButton.TabIndex = 10;
			this.restartNodeButton.Text = "Restart Node";
			this.restartNodeButton.UseVisualStyleBackColor = true;
			// 
			// CollapsableConnectionButtons
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CollapsableConnectionButtons";
			this.Size = new System.Drawing.Size(408, 49);
			this.Title = "Connection and Power Functions";
			this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
