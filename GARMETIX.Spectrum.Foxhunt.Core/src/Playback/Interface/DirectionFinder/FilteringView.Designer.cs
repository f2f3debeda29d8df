namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    partial class FilteringView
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
            this.labelFrequency = new System.Windows.Forms.Label();
            this.comboFrequency = new System.Windows.Forms.ComboBox();
            this.checkCW = new System.Windows.Forms.CheckBox();
            this.checkAM = new System.Windows.Forms.CheckBox();
            this.checkFMN = new System.Windows.Forms.CheckBox();
            this.checkFMW = new System.Windows.Forms.CheckBox();
            this.checkNormal = new System.Windows.Forms.CheckBox();
            this.checkInverted = new System.Windows.Forms.CheckBox();
            this.labelSignal = new System.Windows.Forms.Label();
            this.numSignalMin = new System.Windows.Forms.NumericUpDown();
            this.numSignalMax = new System.Windows.Forms.NumericUpDown();
            this.labelQuality = new System.Windows.Forms.Label();
            this.numQualityMin = new System.Windows.Forms.NumericUpDown();
            this.numQualityMax = new System.Windows.Forms.NumericUpDown();
            this.checkDisabled = new System.Windows.Forms.CheckBox();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonProcess = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelFrequency
            // 
            this.labelFrequency.Location = new System.Drawing.Point(6, 8);
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.Size = new System.Drawing.Size(70, 18);
            this.labelFrequency.Text = "Frequency:";
            // 
            // comboFrequency
            // 
            this.comboFrequency.Location = new System.Drawing.Point(80, 5);
            this.comboFrequency.Name = "comboFrequency";
            this.comboFrequency.Size = new System.Drawing.Size(140, 21);
            this.comboFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // checkCW
            // 
            this.checkCW.Location = new System.Drawing.Point(6, 32);
            this.checkCW.Name = "checkCW";
            this.checkCW.Size = new System.Drawing.Size(52, 20);
            this.checkCW.Text = "CW";
            // 
            // checkAM
            // 
            this.checkAM.Location = new System.Drawing.Point(60, 32);
            this.checkAM.Name = "checkAM";
            this.checkAM.Size = new System.Drawing.Size(52, 20);
            this.checkAM.Text = "AM";
            // 
            // checkFMN
            // 
            this.checkFMN.Location = new System.Drawing.Point(114, 32);
            this.checkFMN.Name = "checkFMN";
            this.checkFMN.Size = new System.Drawing.Size(52, 20);
            this.checkFMN.Text = "FMN";
            // 
            // checkFMW
            // 
            this.checkFMW.Location = new System.Drawing.Point(168, 32);
            this.checkFMW.Name = "checkFMW";
            this.checkFMW.Size = new System.Drawing.Size(52, 20);
            this.checkFMW.Text = "FMW";
            // 
            // checkNormal
            // 
            this.checkNormal.Location = new System.Drawing.Point(6, 54);
            this.checkNormal.Name = "checkNormal";
            this.checkNormal.Size = new System.Drawing.Size(80, 20);
            this.checkNormal.Text = "Normal";
            // 
            // checkInverted
            // 
            this.checkInverted.Location = new System.Drawing.Point(90, 54);
            this.checkInverted.Name = "checkInverted";
            this.checkInverted.Size = new System.Drawing.Size(80, 20);
            this.checkInverted.Text = "Inverted";
            // 
            // labelSignal
            // 
            this.labelSignal.Location = new System.Drawing.Point(6, 80);
            this.labelSignal.Name = "labelSignal";
            this.labelSignal.Size = new System.Drawing.Size(70, 18);
            this.labelSignal.Text = "Signal:";
            // 
            // numSignalMin
            // 
            this.numSignalMin.Location = new System.Drawing.Point(80, 78);
            this.numSignalMin.Name = "numSignalMin";
            this.numSignalMin.Size = new System.Drawing.Size(50, 20);
            // 
            // numSignalMax
            // 
            this.numSignalMax.Location = new System.Drawing.Point(136, 78);
            this.numSignalMax.Name = "numSignalMax";
            this.numSignalMax.Size = new System.Drawing.Size(50, 20);
            this.numSignalMax.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // labelQuality
            // 
            this.labelQuality.Location = new System.Drawing.Point(6, 104);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(70, 18);
            this.labelQuality.Text = "Quality:";
            // 
            // numQualityMin
            // 
            this.numQualityMin.Location = new System.Drawing.Point(80, 102);
            this.numQualityMin.Name = "numQualityMin";
            this.numQualityMin.Size = new System.Drawing.Size(50, 20);
            // 
            // numQualityMax
            // 
            this.numQualityMax.Location = new System.Drawing.Point(136, 102);
            this.numQualityMax.Name = "numQualityMax";
            this.numQualityMax.Size = new System.Drawing.Size(50, 20);
            this.numQualityMax.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // checkDisabled
            // 
            this.checkDisabled.Location = new System.Drawing.Point(6, 126);
            this.checkDisabled.Name = "checkDisabled";
            this.checkDisabled.Size = new System.Drawing.Size(214, 20);
            this.checkDisabled.Text = "Leave out disabled records";
            this.checkDisabled.Checked = true;
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(6, 150);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(100, 25);
            this.buttonFilter.Text = "Filter";
            this.buttonFilter.Enabled = false;
            this.buttonFilter.Click += new System.EventHandler(this.ButtonFilter_Click);
            // 
            // buttonProcess
            // 
            this.buttonProcess.Location = new System.Drawing.Point(120, 150);
            this.buttonProcess.Name = "buttonProcess";
            this.buttonProcess.Size = new System.Drawing.Size(100, 25);
            this.buttonProcess.Text = "Process";
            this.buttonProcess.Enabled = false;
            this.buttonProcess.Click += new System.EventHandler(this.ButtonProcess_Click);
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(6, 180);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(214, 32);
            this.labelResult.Text = "Finding the bearings taken while moving...";
            // 
            // FilteringView
            // 
            this.Controls.Add(this.labelFrequency);
            this.Controls.Add(this.comboFrequency);
            this.Controls.Add(this.checkCW);
            this.Controls.Add(this.checkAM);
            this.Controls.Add(this.checkFMN);
            this.Controls.Add(this.checkFMW);
            this.Controls.Add(this.checkNormal);
            this.Controls.Add(this.checkInverted);
            this.Controls.Add(this.labelSignal);
            this.Controls.Add(this.numSignalMin);
            this.Controls.Add(this.numSignalMax);
            this.Controls.Add(this.labelQuality);
            this.Controls.Add(this.numQualityMin);
            this.Controls.Add(this.numQualityMax);
            this.Controls.Add(this.checkDisabled);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.buttonProcess);
            this.Controls.Add(this.labelResult);
            this.Name = "FilteringView";
            this.Size = new System.Drawing.Size(226, 216);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelFrequency;
        private System.Windows.Forms.ComboBox comboFrequency;
        private System.Windows.Forms.CheckBox checkCW;
        private System.Windows.Forms.CheckBox checkAM;
        private System.Windows.Forms.CheckBox checkFMN;
        private System.Windows.Forms.CheckBox checkFMW;
        private System.Windows.Forms.CheckBox checkNormal;
        private System.Windows.Forms.CheckBox checkInverted;
        private System.Windows.Forms.Label labelSignal;
        private System.Windows.Forms.NumericUpDown numSignalMin;
        private System.Windows.Forms.NumericUpDown numSignalMax;
        private System.Windows.Forms.Label labelQuality;
        private System.Windows.Forms.NumericUpDown numQualityMin;
        private System.Windows.Forms.NumericUpDown numQualityMax;
        private System.Windows.Forms.CheckBox checkDisabled;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Button buttonProcess;
        private System.Windows.Forms.Label labelResult;
    }
}
