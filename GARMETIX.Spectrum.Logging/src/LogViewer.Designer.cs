namespace GARMETIX.Spectrum.Logging
{
    partial class LogViewer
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SplitContainer = new System.Windows.Forms.SplitContainer();
            this.LogDGV = new System.Windows.Forms.DataGridView();
            this.DetailRTB = new System.Windows.Forms.RichTextBox();
            this.ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.AutoScrollBtn = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogDGV)).BeginInit();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitContainer
            // 
            this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer.Name = "SplitContainer";
            this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.SplitContainer.Panel1.Controls.Add(this.LogDGV);
            this.SplitContainer.Panel2.Controls.Add(this.DetailRTB);
            this.SplitContainer.Panel2Collapsed = true;
            this.SplitContainer.Size = new System.Drawing.Size(600, 320);
            this.SplitContainer.SplitterDistance = 220;
            // 
            // LogDGV
            // 
            this.LogDGV.AllowUserToAddRows = false;
            this.LogDGV.AllowUserToDeleteRows = false;
            this.LogDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogDGV.Name = "LogDGV";
            this.LogDGV.ReadOnly = true;
            this.LogDGV.RowHeadersVisible = false;
            this.LogDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // DetailRTB
            // 
            this.DetailRTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailRTB.Name = "DetailRTB";
            this.DetailRTB.ReadOnly = true;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.AutoSize = true;
            this.ButtonPanel.Controls.Add(this.ClearBtn);
            this.ButtonPanel.Controls.Add(this.AutoScrollBtn);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            // 
            // ClearBtn
            // 
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(75, 23);
            this.ClearBtn.Text = "Clear";
            // 
            // AutoScrollBtn
            // 
            this.AutoScrollBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.AutoScrollBtn.Checked = true;
            this.AutoScrollBtn.Name = "AutoScrollBtn";
            this.AutoScrollBtn.Size = new System.Drawing.Size(85, 23);
            this.AutoScrollBtn.Text = "Auto Scroll";
            this.AutoScrollBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LogViewer
            // 
            this.Controls.Add(this.SplitContainer);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "LogViewer";
            this.Size = new System.Drawing.Size(600, 350);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
            this.SplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogDGV)).EndInit();
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.SplitContainer SplitContainer;
        public System.Windows.Forms.DataGridView LogDGV;
        public System.Windows.Forms.RichTextBox DetailRTB;
        public System.Windows.Forms.Button ClearBtn;
        public System.Windows.Forms.CheckBox AutoScrollBtn;
        private System.Windows.Forms.FlowLayoutPanel ButtonPanel;
    }
}
