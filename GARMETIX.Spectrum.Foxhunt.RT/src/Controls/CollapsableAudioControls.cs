using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.Media;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	/// <summary>
	/// Container for AudioSquelch control, which houses the Squelch
	/// control bars and determines hte ratio scale from 
	/// PCM Audio 16-bit to Display amplitude.
	/// </summary>
	public class CollapsableAudioControls : CollapsablePanel
	{		
		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds logic to manipulate the Squelch bar itself.
		/// </summary>
		public GARMETIX.Spectrum.Media.AudioSquelch audioSquelch1;
		/// <summary>
		/// Construct a newCollapsableAudioControls, initialize everything, and
		/// call base functions.
		/// </summary>
		public CollapsableAudioControls()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// This is set after InitializeComponent has sized the panel 55 pixels high, and
			// OldHeight repeats that value. Unlike the other collapsable panels here, this one
			// starts collapsed.
			OldHeight = 55;
			Mode = ExpandCollapseMode.Collapsed;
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
			this.audioSquelch1 = new GARMETIX.Spectrum.Media.AudioSquelch();
			this.SuspendLayout();
			// 
			// audioSquelch1
			// 
			this.audioSquelch1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.audioSquelch1.BackColor = SystemColors.Control;
			this.audioSquelch1.ForeColor = Color.Black;
			this.audioSquelch1.LineLevel = 0;
			this.audioSquelch1.Location = new System.Drawing.Point(3, 22);
			this.audioSquelch1.Name = "audioSquelch1";
			this.audioSquelch1.Size = new System.Drawing.Size(353, 30);
			this.audioSquelch1.Squelch = 0;
			this.audioSquelch1.Squelched = false;
			this.audioSquelch1.TabIndex = 5;
			this.audioSquelch1.ViewMode = GARMETIX.Spectrum.Media.AudioSquelch.ViewModes.RT;
			// 
			// CollapsableAudioControls
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.audioSquelch1);
			this.Name = "CollapsableAudioControls";
			this.Size = new System.Drawing.Size(359, 55);
			this.Title = "Audio Squelch (Disabled)";
			this.Controls.SetChildIndex(this.audioSquelch1, 0);
			this.ResumeLayout(false);
		}
		#endregion
    }
}
