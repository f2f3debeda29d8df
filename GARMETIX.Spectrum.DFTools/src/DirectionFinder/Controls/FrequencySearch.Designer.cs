namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    partial class FrequencySearch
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

        #region Windows Form Designer generated code

        /// <summary>
        /// The four database toggles on the left (as in CircleSearch), the frequency button and
        /// Search on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonGMF = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonAM = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonFM = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonTV = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonFrequency = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonSearch = new GARMETIX.Spectrum.UI.NFCButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            int y = 19;
            foreach (var box in new[] { this.buttonGMF, this.buttonAM, this.buttonFM, this.buttonTV })
            {
                box.Appearance = System.Windows.Forms.Appearance.Button;
                box.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
                box.Checked = true;
                box.FlatAppearance.BorderColor = System.Drawing.Color.Black;
                box.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
                box.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                box.Location = new System.Drawing.Point(12, y);
                box.Size = new System.Drawing.Size(78, 40);
                box.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.groupBox1.Controls.Add(box);
                y += 44;
            }
            this.buttonGMF.Name = this.buttonGMF.Text = "GMF";
            this.buttonAM.Name = this.buttonAM.Text = "AM";
            this.buttonFM.Name = this.buttonFM.Text = "FM";
            this.buttonTV.Name = this.buttonTV.Text = "TV";
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Size = new System.Drawing.Size(102, 202);
            this.groupBox1.Text = "CALVEFEN Database";
            // 
            // buttonFrequency
            // 
            this.buttonFrequency.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonFrequency.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFrequency.Location = new System.Drawing.Point(10, 20);
            this.buttonFrequency.Name = "buttonFrequency";
            this.buttonFrequency.Size = new System.Drawing.Size(160, 40);
            this.buttonFrequency.Click += new System.EventHandler(this.ButtonFrequency_Click);
            this.groupBox2.Controls.Add(this.buttonFrequency);
            this.groupBox2.Location = new System.Drawing.Point(116, 2);
            this.groupBox2.Size = new System.Drawing.Size(183, 70);
            this.groupBox2.Text = "Frequency";
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Location = new System.Drawing.Point(126, 160);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(160, 40);
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // FrequencySearch
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonSearch);
            this.Name = "FrequencySearch";
            this.Size = new System.Drawing.Size(304, 208);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        internal GARMETIX.Spectrum.UI.NFCCheckedBox buttonGMF;
        internal GARMETIX.Spectrum.UI.NFCCheckedBox buttonAM;
        internal GARMETIX.Spectrum.UI.NFCCheckedBox buttonFM;
        internal GARMETIX.Spectrum.UI.NFCCheckedBox buttonTV;
        private GARMETIX.Spectrum.UI.NFCButton buttonFrequency;
        private GARMETIX.Spectrum.UI.NFCButton buttonSearch;
    }
}
