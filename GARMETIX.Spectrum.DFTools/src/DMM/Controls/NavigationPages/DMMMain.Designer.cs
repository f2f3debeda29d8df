using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    partial class DMMMain
    {
        private System.ComponentModel.IContainer components = null;
        internal NFCButton button0;
        internal NFCButton button1;
        internal NFCButton button2;
        internal NFCCheckedBox button3;
        internal NFCCheckedBox button4;
        internal NFCCheckedBox button5;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            button0 = new NFCButton { Enabled = false, Name = "button0", TabIndex = 0, Text = "Meter" };
            button0.Click += button0_Click;
            button1 = new NFCButton { Name = "button1", TabIndex = 1, Text = "History Length" };
            button1.Click += button1_Click;
            button2 = new NFCButton { Name = "button2", TabIndex = 2, Text = "Clear History" };
            button2.Click += button2_Click;
            button3 = new NFCCheckedBox { Name = "button3", TabIndex = 3, Text = "Pause" };
            button3.Click += button3_Click;
            button4 = new NFCCheckedBox { Name = "button4", TabIndex = 4, Text = "Hide Markers" };
            button4.Click += button4_Click;
            button5 = new NFCCheckedBox { Name = "button5", TabIndex = 5, Text = "Unlock Meter" };
            button5.Click += button5_Click;
            SuspendLayout();
            ButtonPageLayout.LayoutButtons(this, button0, button1, button2, button3, button4, button5);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "DMMMain";
            Size = new System.Drawing.Size(75, 270);
            ResumeLayout(false);
        }
    }
}
