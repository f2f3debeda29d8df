namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    partial class M_FileRetrieverDataRangeSelector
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
            this.labelRecording = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.buttonDownloadAll = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelRecording
            // 
            this.labelRecording.Location = new System.Drawing.Point(12, 9);
            this.labelRecording.Name = "labelRecording";
            this.labelRecording.Size = new System.Drawing.Size(360, 32);
            this.labelRecording.TabIndex = 0;
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(12, 50);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(60, 20);
            this.labelStart.TabIndex = 1;
            this.labelStart.Text = "Start:";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(78, 47);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerStart.TabIndex = 2;
            this.dateTimePickerStart.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // labelEnd
            // 
            this.labelEnd.Location = new System.Drawing.Point(12, 80);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Size = new System.Drawing.Size(60, 20);
            this.labelEnd.TabIndex = 3;
            this.labelEnd.Text = "End:";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(78, 77);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerEnd.TabIndex = 4;
            this.dateTimePickerEnd.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // buttonPlay
            // 
            this.buttonPlay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonPlay.Location = new System.Drawing.Point(12, 115);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new System.Drawing.Size(110, 27);
            this.buttonPlay.TabIndex = 5;
            this.buttonPlay.Text = "Play Range";
            // 
            // buttonDownloadAll
            // 
            this.buttonDownloadAll.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonDownloadAll.Location = new System.Drawing.Point(137, 115);
            this.buttonDownloadAll.Name = "buttonDownloadAll";
            this.buttonDownloadAll.Size = new System.Drawing.Size(110, 27);
            this.buttonDownloadAll.TabIndex = 6;
            this.buttonDownloadAll.Text = "Download All";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(262, 115);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(110, 27);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // M_FileRetrieverDataRangeSelector
            // 
            this.AcceptButton = this.buttonPlay;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 154);
            this.Controls.Add(this.labelRecording);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.dateTimePickerStart);
            this.Controls.Add(this.labelEnd);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.buttonPlay);
            this.Controls.Add(this.buttonDownloadAll);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "M_FileRetrieverDataRangeSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Playback Range";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelRecording;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Button buttonPlay;
        private System.Windows.Forms.Button buttonDownloadAll;
        private System.Windows.Forms.Button buttonCancel;
    }
}
