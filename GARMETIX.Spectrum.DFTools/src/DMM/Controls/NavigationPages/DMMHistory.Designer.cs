using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    partial class DMMHistory
    {
        private System.ComponentModel.IContainer components = null;
        internal NFCButton button0;
        internal NFCButton button1;
        internal NFCButton button2;
        internal NFCButton button3;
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
            button0 = new NFCButton { Name = "button0", TabIndex = 0, Text = "30 min" };
            button0.Click += button0_Click;
            button1 = new NFCButton { Name = "button1", TabIndex = 1, Text = "60 min" };
            button1.Click += button1_Click;
            button2 = new NFCButton { Name = "button2", TabIndex = 2, Text = "90 min" };
            button2.Click += button2_Click;
            button3 = new NFCButton { Name = "button3", TabIndex = 3, Text = "120 min" };
            button3.Click += button3_Click;
            button5 = new NFCButton { Name = "button5", TabIndex = 5, Text = "Back" };
            button5.Click += button5_Click;
            SuspendLayout();
            ButtonPageLayout.LayoutButtons(this, button0, button1, button2, button3, null, button5);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "DMMHistory";
            Size = new System.Drawing.Size(75, 270);
            ResumeLayout(false);
        }
    }
}
