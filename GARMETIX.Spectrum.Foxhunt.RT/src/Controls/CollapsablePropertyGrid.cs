using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	/// <summary>
	/// Collapsable CustomPropertyGrid, including collapsable controls.
	/// </summary>
	public class CollapsablePropertyGrid : CollapsablePanel
	{

		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reference to the CustomPropertyGrid to display all child properties in.
		/// </summary>
		internal CustomPropertyGrid PropertyGrid;
		/// <summary>
		/// Toggle button that lets the user listen to the Node's audio.
		/// </summary>
		internal CheckBox streamAudio;
		/// <summary>
		/// Button that applies all properties to all nodes.
		/// </summary>
		internal Button applyAllButton;
		/// <summary>
		/// Keeps the buttons aligned in table form.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Holder to stabilize layout.
		/// </summary>
		private Panel panel1;
		/// <summary>
		/// Button that "autolevels" Spectrum Analyzers so the user can see
		/// frequency response faster.
		/// </summary>
		internal Button autoLevelButton;
    
		/// <summary>
		/// Construct a new CollapsablePropertyGrid
		/// </summary>
		public CollapsablePropertyGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// SetChildIndex leaves the button table frontmost, then the grid, then the 4-pixel
			// spacer. The table is undocked and anchored top-right, so at y 19 to 49 it overlaps
			// the grid, which starts at y 23.
			Mode = ExpandCollapseMode.Expanded;
			// Expanded is set before expand and collapse are disabled, so the grid stays open. No
			// OldHeight is given here, unlike the sibling panels.
			this.DisableExpandCollapse = true;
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
			this.PropertyGrid = new GARMETIX.Spectrum.UI.ModifiedPropertyGrid.CustomPropertyGrid();
			this.streamAudio = new System.Windows.Forms.CheckBox();
			this.applyAllButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.autoLevelButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.ExpandOnTab = false;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 23);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(429, 258);
			this.PropertyGrid.TabIndex = 5;
			// 
			// streamAudio
			// 
			this.streamAudio.Appearance = System.Windows.Forms.Appearance.Button;
			this.streamAudio.Dock = System.Windows.Forms.DockStyle.Fill;
			this.streamAudio.Enabled = false;
			this.streamAudio.Location = new System.Drawing.Point(3, 3);
			this.streamAudio.Name = "streamAudio";
			this.streamAudio.Size = new System.Drawing.Size(99, 24);
			this.streamAudio.TabIndex = 7;
			this.streamAudio.Text = "Listen";
			this.streamAudio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.streamAudio.UseVisualStyleBackColor = true;
			// 
			// applyAllButton
			// 
			this.applyAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.applyAllButton.Enabled = false;
			this.applyAllButton.Location = new System.Drawing.Point(108, 3);
			this.applyAllButton.Name = "applyAllButton";
			this.applyAllButton.Size = new System.Drawing.Size(99, 24);
			this.applyAllButton.TabIndex = 7;
			this.applyAllButton.Text = "Apply To All";
			this.applyAllButton.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Controls.Add(this.applyAllButton, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.streamAudio, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.autoLevelButton, 2, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(111, 19);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(316, 30);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// autoLevelButton
			// 
			this.autoLevelButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoLevelButton.Enabled = false;
			this.autoLevelButton.Location = new System.Drawing.Point(213, 3);
			this.autoLevelButton.Name = "autoLevelButton";
			this.autoLevelButton.Size = new System.Drawing.Size(100, 24);
			this.autoLevelButton.TabIndex = 8;
			this.autoLevelButton.Text = "Auto-Level SA";
			this.autoLevelButton.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(429, 4);
			this.panel1.TabIndex = 8;
			// 
			// CollapsablePropertyGrid
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.PropertyGrid);
			this.Controls.Add(this.panel1);
			this.Name = "CollapsablePropertyGrid";
			this.Size = new System.Drawing.Size(429, 281);
			this.Title = "Node Properties";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.PropertyGrid, 0);
			this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
