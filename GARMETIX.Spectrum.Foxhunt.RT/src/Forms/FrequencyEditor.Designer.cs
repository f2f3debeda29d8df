namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class FrequencyEditor
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The frequency pad.
        /// </summary>
        private GARMETIX.Spectrum.UI.NumPad np;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.np = new GARMETIX.Spectrum.UI.NumPad();
            this.SuspendLayout();
            // 
            // np
            // 
            this.np.Dock = System.Windows.Forms.DockStyle.Fill;
            this.np.Location = new System.Drawing.Point(0, 0);
            this.np.Name = "np";
            this.np.Size = new System.Drawing.Size(300, 300);
            this.np.TabIndex = 0;
            this.np.Input += new GARMETIX.Spectrum.UI.NumPad.NumPadEventHandler(this.np_Input);
            // 
            // FrequencyEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.np);
            this.Name = "FrequencyEditor";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
