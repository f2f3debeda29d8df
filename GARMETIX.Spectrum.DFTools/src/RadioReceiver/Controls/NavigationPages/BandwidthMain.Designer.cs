using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    partial class BandwidthMain
    {
        private System.ComponentModel.IContainer components = null;
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;
        internal NFCCheckedBox button4;
        internal NFCButton button5;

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
            button0 = new NFCCheckedBox { Name = "button0", TabIndex = 0, Text = "3 kHz" };
            button0.Click += button0_Click;
            button1 = new NFCCheckedBox { Name = "button1", TabIndex = 1, Text = "15 kHz" };
            button1.Click += button1_Click;
            button2 = new NFCCheckedBox { Name = "button2", TabIndex = 2, Text = "30 kHz" };
            button2.Click += button2_Click;
            button3 = new NFCCheckedBox { Name = "button3", TabIndex = 3, Text = "110 kHz" };
            button3.Click += button3_Click;
            button4 = new NFCCheckedBox { Name = "button4", TabIndex = 4, Text = "220 kHz" };
            button4.Click += button4_Click;
            button5 = new NFCButton { Name = "button5", TabIndex = 5, Text = "Back" };
            button5.Click += button5_Click;
            SuspendLayout();
            ButtonPageLayout.LayoutButtons(this, button0, button1, button2, button3, button4, button5);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "BandwidthMain";
            Size = new System.Drawing.Size(75, 270);
            ResumeLayout(false);
        }
    }
}
