namespace GARMETIX.Spectrum.CALVEFENDataSearch.Controls
{
    partial class CALVEFENSearchControl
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
            this.searchPanel = new System.Windows.Forms.Panel();
            this.circleRadio = new System.Windows.Forms.RadioButton();
            this.cityStateRadio = new System.Windows.Forms.RadioButton();
            this.circleCenter = new GARMETIX.Spectrum.CALVEFENDataSearch.Controls.GeoLocationLabel();
            this.radiusLabel = new System.Windows.Forms.Label();
            this.radiusUpDown = new System.Windows.Forms.NumericUpDown();
            this.stateLabel = new System.Windows.Forms.Label();
            this.stateCombo = new System.Windows.Forms.ComboBox();
            this.cityLabel = new System.Windows.Forms.Label();
            this.cityCombo = new System.Windows.Forms.ComboBox();
            this.gmfCheck = new System.Windows.Forms.CheckBox();
            this.amCheck = new System.Windows.Forms.CheckBox();
            this.fmCheck = new System.Windows.Forms.CheckBox();
            this.tvCheck = new System.Windows.Forms.CheckBox();
            this.lowLabel = new System.Windows.Forms.Label();
            this.lowUpDown = new System.Windows.Forms.NumericUpDown();
            this.highLabel = new System.Windows.Forms.Label();
            this.highUpDown = new System.Windows.Forms.NumericUpDown();
            this.stcLabel = new System.Windows.Forms.Label();
            this.stcText = new System.Windows.Forms.TextBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.resultsGrid = new System.Windows.Forms.DataGridView();
            this.searchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // searchPanel
            // 
            this.searchPanel.Controls.Add(this.circleRadio);
            this.searchPanel.Controls.Add(this.cityStateRadio);
            this.searchPanel.Controls.Add(this.circleCenter);
            this.searchPanel.Controls.Add(this.radiusLabel);
            this.searchPanel.Controls.Add(this.radiusUpDown);
            this.searchPanel.Controls.Add(this.stateLabel);
            this.searchPanel.Controls.Add(this.stateCombo);
            this.searchPanel.Controls.Add(this.cityLabel);
            this.searchPanel.Controls.Add(this.cityCombo);
            this.searchPanel.Controls.Add(this.gmfCheck);
            this.searchPanel.Controls.Add(this.amCheck);
            this.searchPanel.Controls.Add(this.fmCheck);
            this.searchPanel.Controls.Add(this.tvCheck);
            this.searchPanel.Controls.Add(this.lowLabel);
            this.searchPanel.Controls.Add(this.lowUpDown);
            this.searchPanel.Controls.Add(this.highLabel);
            this.searchPanel.Controls.Add(this.highUpDown);
            this.searchPanel.Controls.Add(this.stcLabel);
            this.searchPanel.Controls.Add(this.stcText);
            this.searchPanel.Controls.Add(this.searchButton);
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(216, 400);
            this.searchPanel.TabIndex = 0;
            // 
            // circleRadio
            // 
            this.circleRadio.Location = new System.Drawing.Point(8, 8);
            this.circleRadio.Name = "circleRadio";
            this.circleRadio.Size = new System.Drawing.Size(80, 20);
            this.circleRadio.TabIndex = 0;
            this.circleRadio.Text = "Circle";
            this.circleRadio.Checked = true;
            // 
            // cityStateRadio
            // 
            this.cityStateRadio.Location = new System.Drawing.Point(96, 8);
            this.cityStateRadio.Name = "cityStateRadio";
            this.cityStateRadio.Size = new System.Drawing.Size(100, 20);
            this.cityStateRadio.TabIndex = 1;
            this.cityStateRadio.Text = "City / State";
            // 
            // circleCenter
            // 
            this.circleCenter.Location = new System.Drawing.Point(8, 32);
            this.circleCenter.Name = "circleCenter";
            this.circleCenter.Size = new System.Drawing.Size(200, 18);
            this.circleCenter.TabIndex = 2;
            // 
            // radiusLabel
            // 
            this.radiusLabel.Location = new System.Drawing.Point(8, 58);
            this.radiusLabel.Name = "radiusLabel";
            this.radiusLabel.Size = new System.Drawing.Size(96, 18);
            this.radiusLabel.TabIndex = 3;
            this.radiusLabel.Text = "Radius (NM)";
            // 
            // radiusUpDown
            // 
            this.radiusUpDown.Location = new System.Drawing.Point(108, 56);
            this.radiusUpDown.Name = "radiusUpDown";
            this.radiusUpDown.Size = new System.Drawing.Size(100, 20);
            this.radiusUpDown.TabIndex = 4;
            this.radiusUpDown.DecimalPlaces = 1;
            this.radiusUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // stateLabel
            // 
            this.stateLabel.Location = new System.Drawing.Point(8, 84);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(96, 18);
            this.stateLabel.TabIndex = 5;
            this.stateLabel.Text = "State";
            // 
            // stateCombo
            // 
            this.stateCombo.Location = new System.Drawing.Point(108, 82);
            this.stateCombo.Name = "stateCombo";
            this.stateCombo.Size = new System.Drawing.Size(100, 21);
            this.stateCombo.TabIndex = 6;
            this.stateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stateCombo.SelectedIndexChanged += new System.EventHandler(this.stateCombo_SelectedIndexChanged);
            // 
            // cityLabel
            // 
            this.cityLabel.Location = new System.Drawing.Point(8, 110);
            this.cityLabel.Name = "cityLabel";
            this.cityLabel.Size = new System.Drawing.Size(96, 18);
            this.cityLabel.TabIndex = 7;
            this.cityLabel.Text = "City";
            // 
            // cityCombo
            // 
            this.cityCombo.Location = new System.Drawing.Point(108, 108);
            this.cityCombo.Name = "cityCombo";
            this.cityCombo.Size = new System.Drawing.Size(100, 21);
            this.cityCombo.TabIndex = 8;
            this.cityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // gmfCheck
            // 
            this.gmfCheck.Location = new System.Drawing.Point(8, 138);
            this.gmfCheck.Name = "gmfCheck";
            this.gmfCheck.Size = new System.Drawing.Size(50, 20);
            this.gmfCheck.TabIndex = 9;
            this.gmfCheck.Text = "GMF";
            // 
            // amCheck
            // 
            this.amCheck.Location = new System.Drawing.Point(58, 138);
            this.amCheck.Name = "amCheck";
            this.amCheck.Size = new System.Drawing.Size(50, 20);
            this.amCheck.TabIndex = 10;
            this.amCheck.Text = "AM";
            // 
            // fmCheck
            // 
            this.fmCheck.Location = new System.Drawing.Point(108, 138);
            this.fmCheck.Name = "fmCheck";
            this.fmCheck.Size = new System.Drawing.Size(50, 20);
            this.fmCheck.TabIndex = 11;
            this.fmCheck.Text = "FM";
            // 
            // tvCheck
            // 
            this.tvCheck.Location = new System.Drawing.Point(158, 138);
            this.tvCheck.Name = "tvCheck";
            this.tvCheck.Size = new System.Drawing.Size(50, 20);
            this.tvCheck.TabIndex = 12;
            this.tvCheck.Text = "TV";
            // 
            // lowLabel
            // 
            this.lowLabel.Location = new System.Drawing.Point(8, 166);
            this.lowLabel.Name = "lowLabel";
            this.lowLabel.Size = new System.Drawing.Size(96, 18);
            this.lowLabel.TabIndex = 13;
            this.lowLabel.Text = "From (MHz)";
            // 
            // lowUpDown
            // 
            this.lowUpDown.Location = new System.Drawing.Point(108, 164);
            this.lowUpDown.Name = "lowUpDown";
            this.lowUpDown.Size = new System.Drawing.Size(100, 20);
            this.lowUpDown.TabIndex = 14;
            this.lowUpDown.DecimalPlaces = 3;
            this.lowUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // highLabel
            // 
            this.highLabel.Location = new System.Drawing.Point(8, 192);
            this.highLabel.Name = "highLabel";
            this.highLabel.Size = new System.Drawing.Size(96, 18);
            this.highLabel.TabIndex = 15;
            this.highLabel.Text = "To (MHz)";
            // 
            // highUpDown
            // 
            this.highUpDown.Location = new System.Drawing.Point(108, 190);
            this.highUpDown.Name = "highUpDown";
            this.highUpDown.Size = new System.Drawing.Size(100, 20);
            this.highUpDown.TabIndex = 16;
            this.highUpDown.DecimalPlaces = 3;
            this.highUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // stcLabel
            // 
            this.stcLabel.Location = new System.Drawing.Point(8, 218);
            this.stcLabel.Name = "stcLabel";
            this.stcLabel.Size = new System.Drawing.Size(96, 18);
            this.stcLabel.TabIndex = 17;
            this.stcLabel.Text = "STC";
            // 
            // stcText
            // 
            this.stcText.Location = new System.Drawing.Point(108, 216);
            this.stcText.Name = "stcText";
            this.stcText.Size = new System.Drawing.Size(100, 20);
            this.stcText.TabIndex = 18;
            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(108, 246);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(100, 26);
            this.searchButton.TabIndex = 19;
            this.searchButton.Text = "Search";
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // resultsGrid
            // 
            this.resultsGrid.AllowUserToAddRows = false;
            this.resultsGrid.AllowUserToDeleteRows = false;
            this.resultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsGrid.Name = "resultsGrid";
            this.resultsGrid.ReadOnly = true;
            this.resultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.resultsGrid.TabIndex = 1;
            this.resultsGrid.SelectionChanged += new System.EventHandler(this.resultsGrid_SelectionChanged);
            // 
            // CALVEFENSearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultsGrid);
            this.Controls.Add(this.searchPanel);
            this.Name = "CALVEFENSearchControl";
            this.Size = new System.Drawing.Size(952, 400);
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel searchPanel;
        private System.Windows.Forms.RadioButton circleRadio;
        private System.Windows.Forms.RadioButton cityStateRadio;
        public GARMETIX.Spectrum.CALVEFENDataSearch.Controls.GeoLocationLabel circleCenter;
        private System.Windows.Forms.Label radiusLabel;
        private System.Windows.Forms.NumericUpDown radiusUpDown;
        private System.Windows.Forms.Label stateLabel;
        private System.Windows.Forms.ComboBox stateCombo;
        private System.Windows.Forms.Label cityLabel;
        private System.Windows.Forms.ComboBox cityCombo;
        private System.Windows.Forms.CheckBox gmfCheck;
        private System.Windows.Forms.CheckBox amCheck;
        private System.Windows.Forms.CheckBox fmCheck;
        private System.Windows.Forms.CheckBox tvCheck;
        private System.Windows.Forms.Label lowLabel;
        private System.Windows.Forms.NumericUpDown lowUpDown;
        private System.Windows.Forms.Label highLabel;
        private System.Windows.Forms.NumericUpDown highUpDown;
        private System.Windows.Forms.Label stcLabel;
        private System.Windows.Forms.TextBox stcText;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.DataGridView resultsGrid;
    }
}
