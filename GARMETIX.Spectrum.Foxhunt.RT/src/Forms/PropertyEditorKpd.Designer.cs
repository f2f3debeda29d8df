namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class PropertyEditorKpd
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The pad; public so the editors set its value and read the result.
        /// </summary>
        public GARMETIX.Spectrum.UI.NumPad np;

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
            // PropertyEditorKpd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.np);
            this.Name = "PropertyEditorKpd";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
