namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    partial class M_PlaybackView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(M_PlaybackView));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.endLabel = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.backAllButton = new GARMETIX.Spectrum.UI.ImageButton();
            this.forwardAllButton = new GARMETIX.Spectrum.UI.ImageButton();
            this.pauseButton = new GARMETIX.Spectrum.UI.ImageCheckedBox();
            this.playButton = new GARMETIX.Spectrum.UI.ImageCheckedBox();
            this.ffButton = new GARMETIX.Spectrum.UI.ImageCheckedBox();
            this.currentLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.trackBar = new GARMETIX.Spectrum.UI.NFCTrackBar();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPlaybackDetails = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.panelPlaybackDetails = new System.Windows.Forms.Panel();
            this.tabFileRetriever = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.forwardAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pauseButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.playButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ffButton)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPlaybackDetails.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.endLabel, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.startLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.backAllButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.forwardAllButton, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.pauseButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.playButton, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.ffButton, 5, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(749, 56);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // endLabel
            // 
            this.endLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.endLabel.Location = new System.Drawing.Point(525, 0);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(74, 56);
            this.endLabel.TabIndex = 4;
            this.endLabel.Text = "End:\r\nyyyy-MM-dd\r\nHH:mm:ss.fff";
            this.endLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // startLabel
            // 
            this.startLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startLabel.Location = new System.Drawing.Point(150, 0);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(74, 56);
            this.startLabel.TabIndex = 3;
            this.startLabel.Text = "Start:\r\nyyyy-MM-dd\r\nHH:mm:ss.fff";
            this.startLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // backAllButton
            // 
            this.backAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backAllButton.DownImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonBackDown;
            this.backAllButton.Enabled = false;
            this.backAllButton.Image = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonBackUp;
            this.backAllButton.Location = new System.Drawing.Point(230, 3);
            this.backAllButton.Name = "backAllButton";
            this.backAllButton.Size = new System.Drawing.Size(53, 50);
            this.backAllButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.backAllButton.TabIndex = 7;
            this.backAllButton.TabStop = false;
            this.backAllButton.UpImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonBackUp;
            this.backAllButton.Click += new System.EventHandler(this.BackAllButton_Click);
            // 
            // forwardAllButton
            // 
            this.forwardAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.forwardAllButton.DownImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonForwardDown;
            this.forwardAllButton.Enabled = false;
            this.forwardAllButton.Image = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonForwardUp;
            this.forwardAllButton.Location = new System.Drawing.Point(466, 3);
            this.forwardAllButton.Name = "forwardAllButton";
            this.forwardAllButton.Size = new System.Drawing.Size(53, 50);
            this.forwardAllButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.forwardAllButton.TabIndex = 8;
            this.forwardAllButton.TabStop = false;
            this.forwardAllButton.UpImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonForwardUp;
            this.forwardAllButton.Click += new System.EventHandler(this.ForwardAllButton_Click);
            // 
            // pauseButton
            // 
            this.pauseButton.Checked = false;
            this.pauseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pauseButton.DownImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPauseDown;
            this.pauseButton.Enabled = false;
            this.pauseButton.Image = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPauseUp;
            this.pauseButton.Location = new System.Drawing.Point(289, 3);
            this.pauseButton.Name = "pauseButton";
            this.pauseButton.Size = new System.Drawing.Size(53, 50);
            this.pauseButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pauseButton.TabIndex = 9;
            this.pauseButton.TabStop = false;
            this.pauseButton.UpImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPauseUp;
            this.pauseButton.Click += new System.EventHandler(this.PauseButton_Click);
            // 
            // playButton
            // 
            this.playButton.Checked = false;
            this.playButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playButton.DownImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPlayDown;
            this.playButton.Enabled = false;
            this.playButton.Image = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPlayUp;
            this.playButton.Location = new System.Drawing.Point(348, 3);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(53, 50);
            this.playButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.playButton.TabIndex = 10;
            this.playButton.TabStop = false;
            this.playButton.UpImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonPlayUp;
            this.playButton.Click += new System.EventHandler(this.PlayButton_Click);
            // 
            // ffButton
            // 
            this.ffButton.Checked = false;
            this.ffButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ffButton.DownImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonFFDown;
            this.ffButton.Enabled = false;
            this.ffButton.Image = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonFFUp;
            this.ffButton.Location = new System.Drawing.Point(407, 3);
            this.ffButton.Name = "ffButton";
            this.ffButton.Size = new System.Drawing.Size(53, 50);
            this.ffButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ffButton.TabIndex = 11;
            this.ffButton.TabStop = false;
            this.ffButton.UpImage = global::GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources.ButtonFFUp;
            this.ffButton.Click += new System.EventHandler(this.FfButton_Click);
            // 
            // currentLabel
            // 
            this.currentLabel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.currentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.currentLabel.ForeColor = System.Drawing.Color.Black;
            this.currentLabel.Location = new System.Drawing.Point(252, 8);
            this.currentLabel.Margin = new System.Windows.Forms.Padding(3);
            this.currentLabel.Name = "currentLabel";
            this.currentLabel.Size = new System.Drawing.Size(244, 17);
            this.currentLabel.TabIndex = 5;
            this.currentLabel.Text = "Current Time";
            this.currentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.trackBar, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 56);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(749, 28);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.SystemColors.Control;
            this.trackBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBar.Enabled = false;
            this.trackBar.Location = new System.Drawing.Point(20, 5);
            this.trackBar.Margin = new System.Windows.Forms.Padding(0);
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(709, 23);
            this.trackBar.TabIndex = 1;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar.Value = 1;
            this.trackBar.Scroll += new System.EventHandler(this.TrackBar_Scroll);
            this.trackBar.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.currentLabel, 1, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 84);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(749, 28);
            this.tableLayoutPanel3.TabIndex = 9;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPlaybackDetails);
            this.tabControl1.Controls.Add(this.tabFileRetriever);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 112);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(749, 255);
            this.tabControl1.TabIndex = 10;
            // 
            // tabPlaybackDetails
            // 
            this.tabPlaybackDetails.Controls.Add(this.tableLayoutPanel4);
            this.tabPlaybackDetails.Location = new System.Drawing.Point(4, 22);
            this.tabPlaybackDetails.Name = "tabPlaybackDetails";
            this.tabPlaybackDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabPlaybackDetails.Size = new System.Drawing.Size(741, 229);
            this.tabPlaybackDetails.TabIndex = 0;
            this.tabPlaybackDetails.Text = "Node Playback Details";
            this.tabPlaybackDetails.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.panelPlaybackDetails, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(735, 223);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // panelPlaybackDetails
            // 
            this.panelPlaybackDetails.AutoScroll = true;
            this.panelPlaybackDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPlaybackDetails.Location = new System.Drawing.Point(23, 3);
            this.panelPlaybackDetails.Name = "panelPlaybackDetails";
            this.panelPlaybackDetails.Size = new System.Drawing.Size(689, 217);
            this.panelPlaybackDetails.TabIndex = 1;
            // 
            // tabFileRetriever
            // 
            this.tabFileRetriever.AutoScroll = true;
            this.tabFileRetriever.AutoScrollMinSize = new System.Drawing.Size(0, 200);
            this.tabFileRetriever.Location = new System.Drawing.Point(4, 22);
            this.tabFileRetriever.Name = "tabFileRetriever";
            this.tabFileRetriever.Padding = new System.Windows.Forms.Padding(3);
            this.tabFileRetriever.Size = new System.Drawing.Size(605, 229);
            this.tabFileRetriever.TabIndex = 1;
            this.tabFileRetriever.Text = "File Retrieval Details";
            this.tabFileRetriever.UseVisualStyleBackColor = true;
            // 
            // M_PlaybackView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(749, 367);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(510, 150);
            this.Name = "M_PlaybackView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Playback Controls";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.M_PlaybackView_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.backAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.forwardAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pauseButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.playButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ffButton)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPlaybackDetails.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label startLabel;
        public System.Windows.Forms.Label endLabel;
        public GARMETIX.Spectrum.UI.NFCTrackBar trackBar;
        public System.Windows.Forms.Label currentLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        public GARMETIX.Spectrum.UI.ImageButton backAllButton;
        public GARMETIX.Spectrum.UI.ImageButton forwardAllButton;
        public GARMETIX.Spectrum.UI.ImageCheckedBox pauseButton;
        public GARMETIX.Spectrum.UI.ImageCheckedBox playButton;
        private GARMETIX.Spectrum.UI.ImageCheckedBox ffButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPlaybackDetails;
        private System.Windows.Forms.Panel panelPlaybackDetails;
        private System.Windows.Forms.TabPage tabFileRetriever;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    }
}
