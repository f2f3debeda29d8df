using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    partial class SearchMain
    {
        private System.ComponentModel.IContainer components = null;
        internal NFCButton button0;
        internal NFCButton button1;
        internal NFCButton button2;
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
            button0 = new NFCButton { Name = "button0", TabIndex = 0, Text = "Start Freq" };
            button0.Click += button0_Click;
            button1 = new NFCButton { Name = "button1", TabIndex = 1, Text = "Stop Freq" };
            button1.Click += button1_Click;
            button2 = new NFCButton { Name = "button2", TabIndex = 2, Text = "Freq Step" };
            button2.Click += button2_Click;
            button5 = new NFCButton { Name = "button5", TabIndex = 5, Text = "Back" };
            button5.Click += button5_Click;
            SuspendLayout();
            ButtonPageLayout.LayoutButtons(this, button0, button1, button2, null, null, button5);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "SearchMain";
            Size = new System.Drawing.Size(75, 270);
            ResumeLayout(false);
        }
    }
}
