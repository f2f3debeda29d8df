using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	partial class CollapsableRX
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rxControl = new CommReceiverControl();
			this.SuspendLayout();
			// 
			// rxControl
			// 
			this.rxControl.BackColor = System.Drawing.Color.White;
			this.rxControl.Bandwidth = GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.BandwidthType.kHz15;
			this.rxControl.ButtonsEnabled = false;
			this.rxControl.DemodMode = GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.DemodModeType.AM;
			this.rxControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rxControl.Frequency = 0D;
			this.rxControl.Hardware = GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.HardwareType.None;
			this.rxControl.Location = new System.Drawing.Point(0, 0);
			this.rxControl.MinimumSize = new System.Drawing.Size(370, 270);
			this.rxControl.Name = "rxControl";
			this.rxControl.RFSquelchSetting = 0;
			this.rxControl.Size = new System.Drawing.Size(375, 305);
			this.rxControl.TabIndex = 5;
			this.rxControl.Volume = 0;
			// 
			// CollapsableRX
			// 
			this.Controls.Add(this.rxControl);
			this.Name = "CollapsableRX";
			this.Size = new System.Drawing.Size(377, 307);
			this.Title = "Communications Receiver";
			this.ResumeLayout(false);
		}

		#endregion

		public CommReceiverControl rxControl;
	}
}
