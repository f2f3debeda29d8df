namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	partial class CollapsableRecording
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelDurationEntry = new System.Windows.Forms.Label();
			this.labelDuration = new System.Windows.Forms.Label();
			this.labelStartTimeEntry = new System.Windows.Forms.Label();
			this.labelStartDateEntry = new System.Windows.Forms.Label();
			this.labelStartTime = new System.Windows.Forms.Label();
			this.labelStartDate = new System.Windows.Forms.Label();
			this.labelRecordingInfo = new System.Windows.Forms.Label();
			this.labelPhoneNumberEntry = new System.Windows.Forms.Label();
			this.labelEmailAddressEntry = new System.Windows.Forms.Label();
			this.labelNameEntry = new System.Windows.Forms.Label();
			this.labelPhoneNumber = new System.Windows.Forms.Label();
			this.labelEmailAddress = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelUserInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelDurationEntry
			// 
			this.labelDurationEntry.Location = new System.Drawing.Point(88, 138);
			this.labelDurationEntry.Name = "labelDurationEntry";
			this.labelDurationEntry.Size = new System.Drawing.Size(175, 13);
			this.labelDurationEntry.TabIndex = 58;
			this.labelDurationEntry.Text = "10 Days, 23 Hours";
			this.labelDurationEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDuration
			// 
			this.labelDuration.Location = new System.Drawing.Point(3, 138);
			this.labelDuration.Name = "labelDuration";
			this.labelDuration.Size = new System.Drawing.Size(86, 13);
			this.labelDuration.TabIndex = 57;
			this.labelDuration.Text = "Duration:";
			this.labelDuration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelStartTimeEntry
			// 
			this.labelStartTimeEntry.Location = new System.Drawing.Point(88, 122);
			this.labelStartTimeEntry.Name = "labelStartTimeEntry";
			this.labelStartTimeEntry.Size = new System.Drawing.Size(175, 13);
			this.labelStartTimeEntry.TabIndex = 56;
			this.labelStartTimeEntry.Text = "2:42 PM";
			this.labelStartTimeEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelStartDateEntry
			// 
			this.labelStartDateEntry.Location = new System.Drawing.Point(88, 106);
			this.labelStartDateEntry.Name = "labelStartDateEntry";
			this.labelStartDateEntry.Size = new System.Drawing.Size(175, 13);
			this.labelStartDateEntry.TabIndex = 55;
			this.labelStartDateEntry.Text = "Thursday, October 24, 2013";
			this.labelStartDateEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelStartTime
			// 
			this.labelStartTime.Location = new System.Drawing.Point(3, 122);
			this.labelStartTime.Name = "labelStartTime";
			this.labelStartTime.Size = new System.Drawing.Size(86, 13);
			this.labelStartTime.TabIndex = 54;
			this.labelStartTime.Text = "Start Time:";
			this.labelStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelStartDate
			// 
			this.labelStartDate.Location = new System.Drawing.Point(3, 106);
			this.labelStartDate.Name = "labelStartDate";
			this.labelStartDate.Size = new System.Drawing.Size(86, 13);
			this.labelStartDate.TabIndex = 53;
			this.labelStartDate.Text = "Start Date:";
			this.labelStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelRecordingInfo
			// 
			this.labelRecordingInfo.AutoSize = true;
			this.labelRecordingInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelRecordingInfo.Location = new System.Drawing.Point(4, 90);
			this.labelRecordingInfo.Name = "labelRecordingInfo";
			this.labelRecordingInfo.Size = new System.Drawing.Size(136, 13);
			this.labelRecordingInfo.TabIndex = 52;
			this.labelRecordingInfo.Text = "Recording Information:";
			this.labelRecordingInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPhoneNumberEntry
			// 
			this.labelPhoneNumberEntry.Location = new System.Drawing.Point(88, 70);
			this.labelPhoneNumberEntry.Name = "labelPhoneNumberEntry";
			this.labelPhoneNumberEntry.Size = new System.Drawing.Size(175, 13);
			this.labelPhoneNumberEntry.TabIndex = 51;
			this.labelPhoneNumberEntry.Text = "(555) 010-0100 x1000";
			this.labelPhoneNumberEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelEmailAddressEntry
			// 
			this.labelEmailAddressEntry.Location = new System.Drawing.Point(88, 54);
			this.labelEmailAddressEntry.Name = "labelEmailAddressEntry";
			this.labelEmailAddressEntry.Size = new System.Drawing.Size(175, 13);
			this.labelEmailAddressEntry.TabIndex = 50;
			this.labelEmailAddressEntry.Text = "jane.sample@mail.example";
			this.labelEmailAddressEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelNameEntry
			// 
			this.labelNameEntry.Location = new System.Drawing.Point(88, 38);
			this.labelNameEntry.Name = "labelNameEntry";
			this.labelNameEntry.Size = new System.Drawing.Size(175, 13);
			this.labelNameEntry.TabIndex = 49;
			this.labelNameEntry.Text = "Jane Quinn Sample";
			this.labelNameEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelPhoneNumber
			// 
			this.labelPhoneNumber.Location = new System.Drawing.Point(3, 70);
			this.labelPhoneNumber.Name = "labelPhoneNumber";
			this.labelPhoneNumber.Size = new System.Drawing.Size(86, 13);
			this.labelPhoneNumber.TabIndex = 48;
			this.labelPhoneNumber.Text = "Phone Number:";
			this.labelPhoneNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelEmailAddress
			// 
			this.labelEmailAddress.Location = new System.Drawing.Point(3, 54);
			this.labelEmailAddress.Name = "labelEmailAddress";
			this.labelEmailAddress.Size = new System.Drawing.Size(86, 13);
			this.labelEmailAddress.TabIndex = 47;
			this.labelEmailAddress.Text = "Email Address:";
			this.labelEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(3, 38);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(86, 13);
			this.labelName.TabIndex = 46;
			this.labelName.Text = "Name:";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelUserInfo
			// 
			this.labelUserInfo.AutoSize = true;
			this.labelUserInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelUserInfo.Location = new System.Drawing.Point(4, 22);
			this.labelUserInfo.Name = "labelUserInfo";
			this.labelUserInfo.Size = new System.Drawing.Size(104, 13);
			this.labelUserInfo.TabIndex = 45;
			this.labelUserInfo.Text = "User Information:";
			this.labelUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CollapsableRecording
			// 
			this.Controls.Add(this.labelDurationEntry);
			this.Controls.Add(this.labelDuration);
			this.Controls.Add(this.labelStartTimeEntry);
			this.Controls.Add(this.labelStartDateEntry);
			this.Controls.Add(this.labelStartTime);
			this.Controls.Add(this.labelStartDate);
			this.Controls.Add(this.labelRecordingInfo);
			this.Controls.Add(this.labelPhoneNumberEntry);
			this.Controls.Add(this.labelEmailAddressEntry);
			this.Controls.Add(this.labelNameEntry);
			this.Controls.Add(this.labelPhoneNumber);
			this.Controls.Add(this.labelEmailAddress);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelUserInfo);
			this.Name = "CollapsableRecording";
			this.Size = new System.Drawing.Size(383, 155);
			this.Title = "Recording Information: None Scheduled";
			this.Controls.SetChildIndex(this.labelUserInfo, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.labelEmailAddress, 0);
			this.Controls.SetChildIndex(this.labelPhoneNumber, 0);
			this.Controls.SetChildIndex(this.labelNameEntry, 0);
			this.Controls.SetChildIndex(this.labelEmailAddressEntry, 0);
			this.Controls.SetChildIndex(this.labelPhoneNumberEntry, 0);
			this.Controls.SetChildIndex(this.labelRecordingInfo, 0);
			this.Controls.SetChildIndex(this.labelStartDate, 0);
			this.Controls.SetChildIndex(this.labelStartTime, 0);
			this.Controls.SetChildIndex(this.labelStartDateEntry, 0);
			this.Controls.SetChildIndex(this.labelStartTimeEntry, 0);
			this.Controls.SetChildIndex(this.labelDuration, 0);
			this.Controls.SetChildIndex(this.labelDurationEntry, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelDurationEntry;
		private System.Windows.Forms.Label labelDuration;
		private System.Windows.Forms.Label labelStartTimeEntry;
		private System.Windows.Forms.Label labelStartDateEntry;
		private System.Windows.Forms.Label labelStartTime;
		private System.Windows.Forms.Label labelStartDate;
		private System.Windows.Forms.Label labelRecordingInfo;
		private System.Windows.Forms.Label labelPhoneNumberEntry;
		private System.Windows.Forms.Label labelEmailAddressEntry;
		private System.Windows.Forms.Label labelNameEntry;
		private System.Windows.Forms.Label labelPhoneNumber;
		private System.Windows.Forms.Label labelEmailAddress;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelUserInfo;
	}
}
