namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    partial class SearchUIForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.CALVEFENSearchStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusStripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.CALVEFENSearchStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // CALVEFENSearchStatusStrip
            // 
            this.CALVEFENSearchStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStripStatus});
            this.CALVEFENSearchStatusStrip.Location = new System.Drawing.Point(0, 418);
            this.CALVEFENSearchStatusStrip.Name = "CALVEFENSearchStatusStrip";
            this.CALVEFENSearchStatusStrip.Size = new System.Drawing.Size(952, 22);
            this.CALVEFENSearchStatusStrip.TabIndex = 0;
            this.CALVEFENSearchStatusStrip.Text = "statusStrip1";
            // 
            // statusStripStatus
            // 
            this.statusStripStatus.Name = "statusStripStatus";
            this.statusStripStatus.Size = new System.Drawing.Size(63, 17);
            this.statusStripStatus.Text = "Records = ";
            // 
            // SearchUIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 440);
            this.Controls.Add(this.CALVEFENSearchStatusStrip);
            this.Name = "SearchUIForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CALVEFEN Search";
            this.TopMost = true;
            this.CALVEFENSearchStatusStrip.ResumeLayout(false);
            this.CALVEFENSearchStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip CALVEFENSearchStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusStripStatus;
    }
}
