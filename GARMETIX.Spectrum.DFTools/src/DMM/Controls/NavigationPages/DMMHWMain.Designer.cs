using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    partial class DMMHWMain
    {
        private System.ComponentModel.IContainer components = null;
        internal NFCButton button0;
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
            button0 = new NFCButton { Name = "button0", TabIndex = 0, Text = "Lock Meter" };
            button0.Click += button0_Click;
            button5 = new NFCButton { Name = "button5", TabIndex = 5, Text = "Back" };
            button5.Click += button5_Click;
            SuspendLayout();
            ButtonPageLayout.LayoutButtons(this, button0, null, null, null, null, button5);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "DMMHWMain";
            Size = new System.Drawing.Size(75, 270);
            ResumeLayout(false);
        }
    }
}
