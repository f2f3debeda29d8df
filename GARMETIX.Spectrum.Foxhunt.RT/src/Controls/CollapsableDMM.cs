using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	/// <summary>
	/// Collapsable version of the DigitalMultimeter.
	/// </summary>
	public class CollapsableDMM : CollapsablePanel
	{
		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reference to the DMMControlFull.
		/// </summary>
		public GARMETIX.Spectrum.DFTools.DMM.Controls.DMMControlFull
			dmmControl;
		/// <summary>
		/// Construct a new CollapsableDMM.
		/// </summary>
		public CollapsableDMM()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The values mirror CollapsableDF: OldHeight is 289, the designer size is 307 high,
			// and the minimum control height is 270.
			OldHeight = 289;
			Mode = ExpandCollapseMode.Expanded;

			// The multimeter is docked Fill, so it is brought to the front to be laid out last,
			// inside whatever room the other docked children leave.
			dmmControl.BringToFront();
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
			this.dmmControl = 
				new GARMETIX.Spectrum.DFTools.DMM.Controls.DMMControlFull();
			this.SuspendLayout();
			// 
			// dmmControl
			// 
            this.dmmControl.Dock            = DockStyle.Fill;
            this.dmmControl.Hardware        = DMMHardware.HardwareType.None;
			this.dmmControl.Location        = new Point(0, 0);
            this.dmmControl.MinimumSize     = new Size(370, 270);
            this.dmmControl.Name            = "dmmControl";
            this.dmmControl.Size            = new Size(375, 305);
            this.dmmControl.TabIndex        = 5;
            // 
            // CollapsableDMM
            // 
            this.Controls.Add(this.dmmControl);
            this.Name = "CollapsableDMM";
            this.Size = new System.Drawing.Size(377, 307);
            this.Title = "Digital Multimeter";
            
            this.ResumeLayout(false);
        }
        #endregion
    }
}
