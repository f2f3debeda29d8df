namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    partial class CircleSearch
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonGMF = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonAM = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonFM = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.buttonTV = new GARMETIX.Spectrum.UI.NFCCheckedBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonStop = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonStart = new GARMETIX.Spectrum.UI.NFCButton();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonSearch = new GARMETIX.Spectrum.UI.NFCButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonGMF
            //
            this.buttonGMF.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonGMF.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonGMF.Checked = true;
            this.buttonGMF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonGMF.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonGMF.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonGMF.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonGMF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGMF.ForeColor = System.Drawing.Color.Black;
            this.buttonGMF.Location = new System.Drawing.Point(12, 19);
            this.buttonGMF.Margin = new System.Windows.Forms.Padding(0);
            this.buttonGMF.Name = "buttonGMF";
            this.buttonGMF.Size = new System.Drawing.Size(78, 40);
            this.buttonGMF.TabIndex = 0;
            this.buttonGMF.Text = "GMF";
            this.buttonGMF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonGMF.UseVisualStyleBackColor = false;
            //
            // buttonAM
            //
            this.buttonAM.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonAM.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonAM.Checked = true;
            this.buttonAM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonAM.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonAM.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonAM.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonAM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAM.ForeColor = System.Drawing.Color.Black;
            this.buttonAM.Location = new System.Drawing.Point(12, 63);
            this.buttonAM.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAM.Name = "buttonAM";
            this.buttonAM.Size = new System.Drawing.Size(78, 40);
            this.buttonAM.TabIndex = 1;
            this.buttonAM.Text = "AM";
            this.buttonAM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonAM.UseVisualStyleBackColor = false;
            //
            // buttonFM
            //
            this.buttonFM.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonFM.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonFM.Checked = true;
            this.buttonFM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonFM.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonFM.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonFM.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonFM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFM.ForeColor = System.Drawing.Color.Black;
            this.buttonFM.Location = new System.Drawing.Point(12, 107);
            this.buttonFM.Margin = new System.Windows.Forms.Padding(0);
            this.buttonFM.Name = "buttonFM";
            this.buttonFM.Size = new System.Drawing.Size(78, 40);
            this.buttonFM.TabIndex = 2;
            this.buttonFM.Text = "FM";
            this.buttonFM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonFM.UseVisualStyleBackColor = false;
            
            //
            // buttonTV
            //
            this.buttonTV.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonTV.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonTV.Checked = true;
            this.buttonTV.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonTV.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonTV.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonTV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonTV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTV.ForeColor = System.Drawing.Color.Black;
            this.buttonTV.Location = new System.Drawing.Point(12, 151);
            this.buttonTV.Margin = new System.Windows.Forms.Padding(0);
            this.buttonTV.Name = "buttonTV";
            this.buttonTV.Size = new System.Drawing.Size(78, 40);
            this.buttonTV.TabIndex = 3;
            this.buttonTV.Text = "TV";
            this.buttonTV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonTV.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.buttonGMF);
            this.groupBox1.Controls.Add(this.buttonTV);
            this.groupBox1.Controls.Add(this.buttonAM);
            this.groupBox1.Controls.Add(this.buttonFM);
            this.groupBox1.Location = new System.Drawing.Point(4, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(102, 202);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "CALVEFEN Database";
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.buttonStart);
            this.groupBox2.Controls.Add(this.buttonStop);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(116, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(183, 84);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Frequency Range";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(91, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Stop:";
            //
            // buttonStop
            //
            this.buttonStop.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonStop.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStop.ForeColor = System.Drawing.Color.Black;
            this.buttonStop.Location = new System.Drawing.Point(94, 33);
            this.buttonStop.Margin = new System.Windows.Forms.Padding(0);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(78, 40);
            this.buttonStop.TabIndex = 4;
            this.buttonStop.Text = "<stop>";
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            //
            // buttonStart
            //
            this.buttonStart.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonStart.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonStart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStart.ForeColor = System.Drawing.Color.Black;
            this.buttonStart.Location = new System.Drawing.Point(12, 33);
            this.buttonStart.Margin = new System.Windows.Forms.Padding(0);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(78, 40);
            this.buttonStart.TabIndex = 3;
            this.buttonStart.Text = "<start>";
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.ButtonStart_Click);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Start:";
            //
            // buttonSearch
            //
            this.buttonSearch.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonSearch.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.ForeColor = System.Drawing.Color.Black;
            this.buttonSearch.Location = new System.Drawing.Point(12, 19);
            this.buttonSearch.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(160, 82);
            this.buttonSearch.TabIndex = 6;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = false;
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.buttonSearch);
            this.groupBox3.Location = new System.Drawing.Point(116, 92);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(183, 112);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Search";
            //
            // CircleSearch
            //
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "CircleSearch";
            this.Size = new System.Drawing.Size(305, 210);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        internal UI.NFCCheckedBox buttonGMF;
        internal UI.NFCCheckedBox buttonAM;
        internal UI.NFCCheckedBox buttonFM;
        internal UI.NFCCheckedBox buttonTV;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private UI.NFCButton buttonStop;
        private UI.NFCButton buttonStart;
        private System.Windows.Forms.Label label3;
        internal UI.NFCButton buttonSearch;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
