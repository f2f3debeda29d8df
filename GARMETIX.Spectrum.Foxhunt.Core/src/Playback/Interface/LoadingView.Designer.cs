namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface
{
    partial class LoadingView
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
            this.labelText = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelText.Location = new System.Drawing.Point(25, 110);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(250, 20);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Loading...";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBar.Location = new System.Drawing.Point(25, 135);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(250, 16);
            this.progressBar.TabIndex = 1;
            // 
            // LoadingView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.progressBar);
            this.Name = "LoadingView";
            this.Size = new System.Drawing.Size(300, 260);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
