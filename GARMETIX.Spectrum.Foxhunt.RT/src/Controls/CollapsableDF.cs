using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	/// <summary>
	/// Collapsable version of the DirectionFinderCompass, used to track signals
	/// from other computers on the foxhunt network.
	/// </summary>
	public class CollapsableDF : CollapsablePanel
	{
		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reference to the DirectionFinderCompass control.
		/// </summary>
		internal DirectionFinderCompass dfDial;
    
		/// <summary>
		/// Construct a new CollapsableDF
		/// </summary>
		public CollapsableDF()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// OldHeight is 289, while the designer sized the panel 307 high and gave the dial a
			// minimum height of 270.
			OldHeight = 289;
			Mode = ExpandCollapseMode.Expanded;

			// A Fill-docked control must be frontmost in z-order so it is laid out after any other
			// docked children and takes only the space they leave.
			dfDial.BringToFront();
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
			this.dfDial = new GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.DirectionFinderCompass();
			this.SuspendLayout();
			// 
			// dfDial
			// 
			this.dfDial.AntennaOrientation  
				= DFHardware.AntennaOrientationType.Normal;
			this.dfDial.BackColor           = System.Drawing.Color.White;
			this.dfDial.Bandwidth           = 0.009;
			this.dfDial.ButtonsEnabled      = false;
			this.dfDial.CompassTrueNorth    = false;
			this.dfDial.DialHistogramEnabled= false;
			this.dfDial.Dock                = System.Windows.Forms.DockStyle.Fill;
			this.dfDial.Frequency           = 0;
			this.dfDial.Gain                = 0;
			this.dfDial.Hardware            = DFHardware.HardwareType.None;
			this.dfDial.IntegrationTime     = DFHardware.IntegrationTimeType.MS200;
			this.dfDial.Location            = new System.Drawing.Point(0, 0);
			this.dfDial.Margin              = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.dfDial.MinimumSize         = new System.Drawing.Size(370, 270);
			this.dfDial.Name                = "dfDial";
			this.dfDial.ReceiverMode        
				= DFHardware.ReceiverModeType.AM;
			this.dfDial.RxAttenuation       = false;
			this.dfDial.SignalSquelch       = 0;
			this.dfDial.Size                = new System.Drawing.Size(375, 305);
			this.dfDial.TabIndex            = 5;
			this.dfDial.VATN                = 0;
			// 
			// CollapsableDF
			// 
			this.Controls.Add(this.dfDial);
			this.Name = "CollapsableDF";
			this.Size = new System.Drawing.Size(377, 307);
			this.Title = "DF Compass";
			
			this.ResumeLayout(false);
		}
		#endregion
    }
}
