/*
 * A Windows Forms control for choosing a storage cap for saved RT data. It shows that cap, the
 * amount already stored and what remains, both as sizes and as time estimates from
 * SaveDurationCalculator. Callers pass the maximum, current cap and stored amount in gigabytes,
 * through the constructor or InitializeValues. After that the track bar drives Storage, and each
 * slider change recomputes the remaining space, the estimates and the deletion warning in
 * UpdateLabels. The progress bar and track bar share one integer scale in tenths of a gigabyte.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.DiskSpace
{
  public class SaveBuffer : UserControl
  {
    private System.ComponentModel.IContainer components;
    private GARMETIX.Spectrum.UI.NFCTrackBar tbStorage;
    private System.Windows.Forms.Label lblCapacityRemainingValue;
    private System.Windows.Forms.Label lblCapacityRemaining;
    private System.Windows.Forms.Label lblMaxSize;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label lblCapacityUsedValue;
    private System.Windows.Forms.Label lblCapacityUsed;
    private System.Windows.Forms.Label lblEstimatedCapacityValue;
    private System.Windows.Forms.Label lblEstimatedCapacity;
    private System.Windows.Forms.Label lblRTRemainingValue;
    private System.Windows.Forms.Label lblRTRemaining;
    private System.Windows.Forms.Label lblRTUsedValue;
    private System.Windows.Forms.Label lblRTUsed;
    private System.Windows.Forms.Label lblRTStorageSpaceValue;
    private System.Windows.Forms.Label lblRTStorageSpace;
    private GARMETIX.Spectrum.UI.ProgressBar pbUsed;
    private Label lblWarn;

    /// <summary>
    /// Cap in gigabytes. UpdateLabels overwrites it from the slider, so setting it directly does
    /// not move the slider.
    /// </summary>
    public double Storage { get; set; }

    public double StorageUsed { get; set; }
    public double StorageRemaining { get; set; }

    /// <summary>
    /// Uses a 100 GB maximum, a 50 GB cap and 10 GB stored.
    /// </summary>
    public SaveBuffer() : this(100, 50, 10)
    {

    }

    public SaveBuffer(double maximumSpaceinGB, double currentStorageCapInGB, double currentlyStoredInGB)
    {
      // Must run first, because InitializeValues writes to the labels and bars that
      // InitializeComponent creates.
      InitializeComponent();
      InitializeValues(maximumSpaceinGB, currentStorageCapInGB, currentlyStoredInGB);

    }

    public void InitializeValues(double maximumSpaceinGB, double currentStorageCapInGB, double currentlyStoredInGB)
    {
      Storage = currentStorageCapInGB;
      StorageUsed = currentlyStoredInGB;
      StorageRemaining = Storage - StorageUsed;
      // The used-amount estimate is set only here; UpdateLabels never refreshes it.
      Tuple<double, double> usageDays = SaveDurationCalculator.GetAvailableDays(StorageUsed);
      lblRTUsedValue.Text = DiskTools.PrintBytes(StorageUsed);
      lblCapacityUsedValue.Text = SaveDurationCalculator.PrintTime(usageDays.Item1, usageDays.Item2);
      lblMaxSize.Text = DiskTools.PrintBytes(maximumSpaceinGB);

      // Gigabytes are scaled to integer tenths and truncated, so 100 GB becomes 1000 and 12.34 GB
      // becomes 123.
      this.pbUsed.Maximum = (int)(maximumSpaceinGB * 10.0);
      this.tbStorage.Maximum = (int)(maximumSpaceinGB * 10.0);
      this.pbUsed.Value = (int)(currentlyStoredInGB * 10.0);
      this.tbStorage.Value = (int)(currentStorageCapInGB * 10.0);

      // Storage is read back from the slider, so a 50.37 GB cap becomes 50.3.
      UpdateLabels();
    }

    private void TbStorage_ValueChanged(object sender, EventArgs e)
    {
      // Floor of 50 ticks, which is 5 GB. If the maximum is lower, for example 3 GB (30 ticks),
      // the cap goes to that maximum.
      if (tbStorage.Value < 50)
      {
        if (tbStorage.Maximum >= 50)
          tbStorage.Value = 50;
        else
          tbStorage.Value = tbStorage.Maximum;
      }
      UpdateLabels();
    }

    private void UpdateLabels()
    {
      // Converts ticks back to gigabytes, so 237 becomes 23.7.
      Storage = this.tbStorage.Value / 10.0;
      StorageRemaining = Storage - StorageUsed;
      // When the cap is below the stored amount, StorageRemaining is negative and is still passed
      // on to the size and estimate calls.
      lblWarn.Visible = Storage < StorageUsed;
      lblRTStorageSpaceValue.Text = DiskTools.PrintBytes(Storage);
      lblRTRemainingValue.Text = DiskTools.PrintBytes(StorageRemaining);
      Tuple<double, double> totalDays = SaveDurationCalculator.GetAvailableDays(Storage);
      Tuple<double, double> remainingDays = SaveDurationCalculator.GetAvailableDays(StorageRemaining);
      lblEstimatedCapacityValue.Text = SaveDurationCalculator.PrintTime(totalDays.Item1, totalDays.Item2);
      lblCapacityRemainingValue.Text = SaveDurationCalculator.PrintTime(remainingDays.Item1, remainingDays.Item2);
    }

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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblCapacityRemainingValue = new System.Windows.Forms.Label();
      this.lblCapacityRemaining = new System.Windows.Forms.Label();
      this.lblMaxSize = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.lblCapacityUsedValue = new System.Windows.Forms.Label();
      this.lblCapacityUsed = new System.Windows.Forms.Label();
      this.lblEstimatedCapacityValue = new System.Windows.Forms.Label();
      this.lblEstimatedCapacity = new System.Windows.Forms.Label();
      this.lblRTRemainingValue = new System.Windows.Forms.Label();
      this.lblRTRemaining = new System.Windows.Forms.Label();
      this.lblRTUsedValue = new System.Windows.Forms.Label();
      this.lblRTUsed = new System.Windows.Forms.Label();
      this.lblRTStorageSpaceValue = new System.Windows.Forms.Label();
      this.lblRTStorageSpace = new System.Windows.Forms.Label();
      this.tbStorage = new GARMETIX.Spectrum.UI.NFCTrackBar();
      this.pbUsed = new GARMETIX.Spectrum.UI.ProgressBar();
      this.lblWarn = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.tbStorage)).BeginInit();
      this.SuspendLayout();
      // 
      // lblCapacityRemainingValue
      // 
      this.lblCapacityRemainingValue.AutoSize = true;
      this.lblCapacityRemainingValue.Location = new System.Drawing.Point(266, 57);
      this.lblCapacityRemainingValue.Name = "lblCapacityRemainingValue";
      this.lblCapacityRemainingValue.Size = new System.Drawing.Size(79, 13);
      this.lblCapacityRemainingValue.TabIndex = 62;
      this.lblCapacityRemainingValue.Text = "1.4 to 4.2 Days";
      // 
      // lblCapacityRemaining
      // 
      this.lblCapacityRemaining.AutoSize = true;
      this.lblCapacityRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCapacityRemaining.Location = new System.Drawing.Point(150, 57);
      this.lblCapacityRemaining.Name = "lblCapacityRemaining";
      this.lblCapacityRemaining.Size = new System.Drawing.Size(70, 13);
      this.lblCapacityRemaining.TabIndex = 61;
      this.lblCapacityRemaining.Text = "Remaining:";
      // 
      // lblMaxSize
      // 
      this.lblMaxSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblMaxSize.Location = new System.Drawing.Point(377, 8);
      this.lblMaxSize.Name = "lblMaxSize";
      this.lblMaxSize.Size = new System.Drawing.Size(56, 13);
      this.lblMaxSize.TabIndex = 60;
      this.lblMaxSize.Text = "100 GB";
      this.lblMaxSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(0, 8);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(31, 13);
      this.label13.TabIndex = 59;
      this.label13.Text = "0 GB";
      // 
      // lblCapacityUsedValue
      // 
      this.lblCapacityUsedValue.AutoSize = true;
      this.lblCapacityUsedValue.Location = new System.Drawing.Point(266, 44);
      this.lblCapacityUsedValue.Name = "lblCapacityUsedValue";
      this.lblCapacityUsedValue.Size = new System.Drawing.Size(79, 13);
      this.lblCapacityUsedValue.TabIndex = 58;
      this.lblCapacityUsedValue.Text = "1.4 to 4.2 Days";
      // 
      // lblCapacityUsed
      // 
      this.lblCapacityUsed.AutoSize = true;
      this.lblCapacityUsed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCapacityUsed.Location = new System.Drawing.Point(150, 44);
      this.lblCapacityUsed.Name = "lblCapacityUsed";
      this.lblCapacityUsed.Size = new System.Drawing.Size(40, 13);
      this.lblCapacityUsed.TabIndex = 57;
      this.lblCapacityUsed.Text = "Used:";
      // 
      // lblEstimatedCapacityValue
      // 
      this.lblEstimatedCapacityValue.AutoSize = true;
      this.lblEstimatedCapacityValue.Location = new System.Drawing.Point(266, 31);
      this.lblEstimatedCapacityValue.Name = "lblEstimatedCapacityValue";
      this.lblEstimatedCapacityValue.Size = new System.Drawing.Size(79, 13);
      this.lblEstimatedCapacityValue.TabIndex = 56;
      this.lblEstimatedCapacityValue.Text = "3.4 to 6.2 Days";
      // 
      // lblEstimatedCapacity
      // 
      this.lblEstimatedCapacity.AutoSize = true;
      this.lblEstimatedCapacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblEstimatedCapacity.Location = new System.Drawing.Point(150, 31);
      this.lblEstimatedCapacity.Name = "lblEstimatedCapacity";
      this.lblEstimatedCapacity.Size = new System.Drawing.Size(119, 13);
      this.lblEstimatedCapacity.TabIndex = 55;
      this.lblEstimatedCapacity.Text = "Estimated Capacity:";
      // 
      // lblRTRemainingValue
      // 
      this.lblRTRemainingValue.AutoSize = true;
      this.lblRTRemainingValue.Location = new System.Drawing.Point(73, 57);
      this.lblRTRemainingValue.Name = "lblRTRemainingValue";
      this.lblRTRemainingValue.Size = new System.Drawing.Size(31, 13);
      this.lblRTRemainingValue.TabIndex = 54;
      this.lblRTRemainingValue.Text = "5 GB";
      // 
      // lblRTRemaining
      // 
      this.lblRTRemaining.AutoSize = true;
      this.lblRTRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRTRemaining.Location = new System.Drawing.Point(0, 57);
      this.lblRTRemaining.Name = "lblRTRemaining";
      this.lblRTRemaining.Size = new System.Drawing.Size(70, 13);
      this.lblRTRemaining.TabIndex = 53;
      this.lblRTRemaining.Text = "Remaining:";
      // 
      // lblRTUsedValue
      // 
      this.lblRTUsedValue.AutoSize = true;
      this.lblRTUsedValue.Location = new System.Drawing.Point(73, 44);
      this.lblRTUsedValue.Name = "lblRTUsedValue";
      this.lblRTUsedValue.Size = new System.Drawing.Size(31, 13);
      this.lblRTUsedValue.TabIndex = 52;
      this.lblRTUsedValue.Text = "5 GB";
      // 
      // lblRTUsed
      // 
      this.lblRTUsed.AutoSize = true;
      this.lblRTUsed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRTUsed.Location = new System.Drawing.Point(0, 44);
      this.lblRTUsed.Name = "lblRTUsed";
      this.lblRTUsed.Size = new System.Drawing.Size(40, 13);
      this.lblRTUsed.TabIndex = 51;
      this.lblRTUsed.Text = "Used:";
      // 
      // lblRTStorageSpaceValue
      // 
      this.lblRTStorageSpaceValue.AutoSize = true;
      this.lblRTStorageSpaceValue.Location = new System.Drawing.Point(73, 31);
      this.lblRTStorageSpaceValue.Name = "lblRTStorageSpaceValue";
      this.lblRTStorageSpaceValue.Size = new System.Drawing.Size(31, 13);
      this.lblRTStorageSpaceValue.TabIndex = 50;
      this.lblRTStorageSpaceValue.Text = "5 GB";
      // 
      // lblRTStorageSpace
      // 
      this.lblRTStorageSpace.AutoSize = true;
      this.lblRTStorageSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRTStorageSpace.Location = new System.Drawing.Point(0, 31);
      this.lblRTStorageSpace.Name = "lblRTStorageSpace";
      this.lblRTStorageSpace.Size = new System.Drawing.Size(76, 13);
      this.lblRTStorageSpace.TabIndex = 49;
      this.lblRTStorageSpace.Text = "RT Storage:";
      // 
      // tbStorage
      // 
      this.tbStorage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tbStorage.BackColor = System.Drawing.SystemColors.Control;
      this.tbStorage.Location = new System.Drawing.Point(23, -2);
      this.tbStorage.Margin = new System.Windows.Forms.Padding(0);
      this.tbStorage.Maximum = 100000;
      this.tbStorage.Name = "tbStorage";
      this.tbStorage.Size = new System.Drawing.Size(362, 45);
      this.tbStorage.TabIndex = 63;
      this.tbStorage.TickStyle = System.Windows.Forms.TickStyle.None;
      this.tbStorage.Value = 50;
      this.tbStorage.ValueChanged += new System.EventHandler(this.TbStorage_ValueChanged);
      // 
      // pbUsed
      // 
      this.pbUsed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pbUsed.BarOffset = 1;
      this.pbUsed.Caption = "Progress";
      this.pbUsed.CaptionColor = System.Drawing.Color.Black;
      this.pbUsed.CaptionMode = GARMETIX.Spectrum.UI.ProgressCaptionMode.Off;
      this.pbUsed.CaptionShadowColor = System.Drawing.Color.White;
      this.pbUsed.ChangeByMouse = false;
      this.pbUsed.DashSpace = 2;
      this.pbUsed.DashWidth = 5;
      this.pbUsed.Edge = GARMETIX.Spectrum.UI.ProgressBarEdge.Flat;
      this.pbUsed.EdgeColor = System.Drawing.Color.Silver;
      this.pbUsed.EdgeLightColor = System.Drawing.SystemColors.Control;
      this.pbUsed.EdgeWidth = 1;
      this.pbUsed.FloodPercentage = 0.2F;
      this.pbUsed.FloodStyle = GARMETIX.Spectrum.UI.ProgressFloodStyle.Max;
      this.pbUsed.Invert = false;
      this.pbUsed.LevelMarker = 0;
      this.pbUsed.Location = new System.Drawing.Point(31, 20);
      this.pbUsed.MainColor = System.Drawing.Color.LightGreen;
      this.pbUsed.Maximum = 100000;
      this.pbUsed.Minimum = 1;
      this.pbUsed.Name = "pbUsed";
      this.pbUsed.Orientation = GARMETIX.Spectrum.UI.ProgressBarDirection.Right;
      this.pbUsed.ProgressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.pbUsed.ProgressBarStyle = GARMETIX.Spectrum.UI.ProgressStyle.Normal;
      this.pbUsed.SecondColor = System.Drawing.Color.LightGreen;
      this.pbUsed.Shadow = true;
      this.pbUsed.ShadowOffset = 1;
      this.pbUsed.Size = new System.Drawing.Size(346, 7);
      this.pbUsed.Step = 1;
      this.pbUsed.TabIndex = 64;
      this.pbUsed.TextAntialias = true;
      this.pbUsed.Value = 33;
      // 
      // lblWarn
      // 
      this.lblWarn.AutoSize = true;
      this.lblWarn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWarn.ForeColor = System.Drawing.Color.Red;
      this.lblWarn.Location = new System.Drawing.Point(0, 71);
      this.lblWarn.Name = "lblWarn";
      this.lblWarn.Size = new System.Drawing.Size(424, 13);
      this.lblWarn.TabIndex = 65;
      this.lblWarn.Text = "Old RT saved data will be deleted to meet the maximum storage threshold";
      this.lblWarn.Visible = false;
      // 
      // SaveBuffer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblWarn);
      this.Controls.Add(this.pbUsed);
      this.Controls.Add(this.lblCapacityRemainingValue);
      this.Controls.Add(this.lblCapacityRemaining);
      this.Controls.Add(this.lblMaxSize);
      this.Controls.Add(this.label13);
      this.Controls.Add(this.lblCapacityUsedValue);
      this.Controls.Add(this.lblCapacityUsed);
      this.Controls.Add(this.lblEstimatedCapacityValue);
      this.Controls.Add(this.lblEstimatedCapacity);
      this.Controls.Add(this.lblRTRemainingValue);
      this.Controls.Add(this.lblRTRemaining);
      this.Controls.Add(this.lblRTUsedValue);
      this.Controls.Add(this.lblRTUsed);
      this.Controls.Add(this.lblRTStorageSpaceValue);
      this.Controls.Add(this.lblRTStorageSpace);
      this.Controls.Add(this.tbStorage);
      this.Name = "SaveBuffer";
      this.Size = new System.Drawing.Size(433, 86);
      ((System.ComponentModel.ISupportInitialize)(this.tbStorage)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
