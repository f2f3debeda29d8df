using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	partial class CollapsableSA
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
			this.specAn = new SpectrumAnalyzerControl();
			this.labelPoppedOut = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// specAn
			// 
			this.specAn.Attenuation = 0;
			this.specAn.AutoRBWRatio = 0;
			this.specAn.AxesColor = System.Drawing.Color.DimGray;
			this.specAn.BackColor = System.Drawing.Color.Black;
			this.specAn.ButtonsEnabled = false;
			this.specAn.CenterFrequency = 0D;
			this.specAn.DetectionMode = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.DetectionModeType.PositivePeak;
			this.specAn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.specAn.Hardware = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.SpectrumAnalyzerHardwareType.None;
			this.specAn.Location = new System.Drawing.Point(0, 19);
			this.specAn.MinimumSize = new System.Drawing.Size(380, 270);
			this.specAn.Name = "specAn";
			this.specAn.PowerUnits = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.PowerUnitType.dBm;
			this.specAn.PreAmpState = true;
			this.specAn.RBW = 0D;
			this.specAn.ReferenceLevel = 0;
			this.specAn.RunContinuousState = true;
			this.specAn.Size = new System.Drawing.Size(382, 270);
			this.specAn.SpanFrequency = 0D;
			this.specAn.TabIndex = 5;
			this.specAn.Trace1Color = System.Drawing.Color.Yellow;
			this.specAn.Trace1Type = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.TraceType.Normal;
			this.specAn.Trace2ButtonEnabled = false;
			this.specAn.Trace2Color = System.Drawing.Color.Cyan;
			this.specAn.Trace2Type = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAHardware.TraceType.Off;
			this.specAn.TraceAveragingCount = 1;
			this.specAn.VerticalPosition = 0;
			// 
			// labelPoppedOut
			// 
			this.labelPoppedOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPoppedOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
			this.labelPoppedOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelPoppedOut.Location = new System.Drawing.Point(318, 3);
			this.labelPoppedOut.Name = "labelPoppedOut";
			this.labelPoppedOut.Size = new System.Drawing.Size(58, 13);
			this.labelPoppedOut.TabIndex = 6;
			this.labelPoppedOut.Text = "Pop Out";
			this.labelPoppedOut.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelPoppedOut.Click += new System.EventHandler(this.labelPoppedOut_Click);
			// 
			// CollapsableSA
			// 
			this.Controls.Add(this.labelPoppedOut);
			this.Controls.Add(this.specAn);
			this.Name = "CollapsableSA";
			this.Size = new System.Drawing.Size(382, 289);
			this.Title = "Spectrum Analyzer";
			this.Controls.SetChildIndex(this.specAn, 0);
			this.Controls.SetChildIndex(this.labelPoppedOut, 0);
			this.ResumeLayout(false);
		}

		#endregion

		internal SpectrumAnalyzerControl specAn;
		private System.Windows.Forms.Label labelPoppedOut;
	}
}
