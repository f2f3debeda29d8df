namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    partial class DisableFilter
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
            this.radioDisable = new System.Windows.Forms.RadioButton();
            this.radioEnable = new System.Windows.Forms.RadioButton();
            this.checkApplyToAll = new System.Windows.Forms.CheckBox();
            this.checkAppend = new System.Windows.Forms.CheckBox();
            this.labelSignal = new System.Windows.Forms.Label();
            this.numSignalMin = new System.Windows.Forms.NumericUpDown();
            this.numSignalMax = new System.Windows.Forms.NumericUpDown();
            this.labelQuality = new System.Windows.Forms.Label();
            this.numQualityMin = new System.Windows.Forms.NumericUpDown();
            this.numQualityMax = new System.Windows.Forms.NumericUpDown();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioDisable
            // 
            this.radioDisable.Location = new System.Drawing.Point(8, 6);
            this.radioDisable.Name = "radioDisable";
            this.radioDisable.Size = new System.Drawing.Size(180, 20);
            this.radioDisable.Text = "Disable matching records";
            this.radioDisable.Checked = true;
            // 
            // radioEnable
            // 
            this.radioEnable.Location = new System.Drawing.Point(8, 26);
            this.radioEnable.Name = "radioEnable";
            this.radioEnable.Size = new System.Drawing.Size(180, 20);
            this.radioEnable.Text = "Enable matching records";
            this.radioEnable.Checked = false;
            // 
            // checkApplyToAll
            // 
            this.checkApplyToAll.Location = new System.Drawing.Point(8, 50);
            this.checkApplyToAll.Name = "checkApplyToAll";
            this.checkApplyToAll.Size = new System.Drawing.Size(180, 20);
            this.checkApplyToAll.Text = "Whole file (not just the view)";
            this.checkApplyToAll.Checked = false;
            // 
            // checkAppend
            // 
            this.checkAppend.Location = new System.Drawing.Point(8, 70);
            this.checkAppend.Name = "checkAppend";
            this.checkAppend.Size = new System.Drawing.Size(180, 20);
            this.checkAppend.Text = "Add to the current selection";
            this.checkAppend.Checked = true;
            // 
            // labelSignal
            // 
            this.labelSignal.Location = new System.Drawing.Point(8, 98);
            this.labelSignal.Name = "labelSignal";
            this.labelSignal.Size = new System.Drawing.Size(70, 18);
            this.labelSignal.Text = "Signal:";
            // 
            // numSignalMin
            // 
            this.numSignalMin.Location = new System.Drawing.Point(80, 96);
            this.numSignalMin.Name = "numSignalMin";
            this.numSignalMin.Size = new System.Drawing.Size(50, 20);
            this.numSignalMin.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // numSignalMax
            // 
            this.numSignalMax.Location = new System.Drawing.Point(136, 96);
            this.numSignalMax.Name = "numSignalMax";
            this.numSignalMax.Size = new System.Drawing.Size(50, 20);
            this.numSignalMax.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // labelQuality
            // 
            this.labelQuality.Location = new System.Drawing.Point(8, 124);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(70, 18);
            this.labelQuality.Text = "Quality:";
            // 
            // numQualityMin
            // 
            this.numQualityMin.Location = new System.Drawing.Point(80, 122);
            this.numQualityMin.Name = "numQualityMin";
            this.numQualityMin.Size = new System.Drawing.Size(50, 20);
            this.numQualityMin.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // numQualityMax
            // 
            this.numQualityMax.Location = new System.Drawing.Point(136, 122);
            this.numQualityMax.Name = "numQualityMax";
            this.numQualityMax.Size = new System.Drawing.Size(50, 20);
            this.numQualityMax.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(8, 152);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(85, 25);
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(101, 152);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // DisableFilter
            // 
            this.Controls.Add(this.radioDisable);
            this.Controls.Add(this.radioEnable);
            this.Controls.Add(this.checkApplyToAll);
            this.Controls.Add(this.checkAppend);
            this.Controls.Add(this.labelSignal);
            this.Controls.Add(this.numSignalMin);
            this.Controls.Add(this.numSignalMax);
            this.Controls.Add(this.labelQuality);
            this.Controls.Add(this.numQualityMin);
            this.Controls.Add(this.numQualityMax);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Name = "DisableFilter";
            this.Size = new System.Drawing.Size(200, 186);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioDisable;
        private System.Windows.Forms.RadioButton radioEnable;
        private System.Windows.Forms.CheckBox checkApplyToAll;
        private System.Windows.Forms.CheckBox checkAppend;
        private System.Windows.Forms.Label labelSignal;
        private System.Windows.Forms.NumericUpDown numSignalMin;
        private System.Windows.Forms.NumericUpDown numSignalMax;
        private System.Windows.Forms.Label labelQuality;
        private System.Windows.Forms.NumericUpDown numQualityMin;
        private System.Windows.Forms.NumericUpDown numQualityMax;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
    }
}
