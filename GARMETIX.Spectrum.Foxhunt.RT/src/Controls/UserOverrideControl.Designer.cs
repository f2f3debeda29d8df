namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
    partial class UserOverrideControl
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
            this.box = new System.Windows.Forms.GroupBox();
            this.cbAffectedNodes = new System.Windows.Forms.CheckedListBox();
            this.buttonCheckPin = new GARMETIX.Spectrum.UI.NFCButton();
            this.labelPinError = new System.Windows.Forms.Label();
            this.labelPinOn = new System.Windows.Forms.Label();
            this.labelPinOff = new System.Windows.Forms.Label();
            this.labelPinTitle = new System.Windows.Forms.Label();
            this.labelPhoneNumberEntry = new System.Windows.Forms.Label();
            this.tbPin = new System.Windows.Forms.TextBox();
            this.labelPin = new System.Windows.Forms.Label();
            this.buttonConnect = new GARMETIX.Spectrum.UI.NFCButton();
            this.labelEmailAddressEntry = new System.Windows.Forms.Label();
            this.labelNameEntry = new System.Windows.Forms.Label();
            this.labelPhoneNumber = new System.Windows.Forms.Label();
            this.labelEmailAddress = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.tbNodes = new System.Windows.Forms.TextBox();
            this.labelNodes = new System.Windows.Forms.Label();
            this.box.SuspendLayout();
            this.SuspendLayout();
            // 
            // box
            // 
            this.box.Controls.Add(this.cbAffectedNodes);
            this.box.Controls.Add(this.buttonCheckPin);
            this.box.Controls.Add(this.labelPinError);
            this.box.Controls.Add(this.labelPinOn);
            this.box.Controls.Add(this.labelPinOff);
            this.box.Controls.Add(this.labelPinTitle);
            this.box.Controls.Add(this.labelPhoneNumberEntry);
            this.box.Controls.Add(this.tbPin);
            this.box.Controls.Add(this.labelPin);
            this.box.Controls.Add(this.buttonConnect);
            this.box.Controls.Add(this.labelEmailAddressEntry);
            this.box.Controls.Add(this.labelNameEntry);
            this.box.Controls.Add(this.labelPhoneNumber);
            this.box.Controls.Add(this.labelEmailAddress);
            this.box.Controls.Add(this.labelName);
            this.box.Controls.Add(this.labelUserInfo);
            this.box.Controls.Add(this.tbNodes);
            this.box.Controls.Add(this.labelNodes);
            this.box.Dock = System.Windows.Forms.DockStyle.Fill;
            this.box.Location = new System.Drawing.Point(0, 0);
            this.box.Name = "box";
            this.box.Size = new System.Drawing.Size(455, 220);
            this.box.TabIndex = 34;
            this.box.TabStop = false;
            this.box.Text = "User #1:";
            // 
            // cbAffectedNodes
            // 
            this.cbAffectedNodes.CheckOnClick = true;
            this.cbAffectedNodes.FormattingEnabled = true;
            this.cbAffectedNodes.Location = new System.Drawing.Point(15, 37);
            this.cbAffectedNodes.Name = "cbAffectedNodes";
            this.cbAffectedNodes.ScrollAlwaysVisible = true;
            this.cbAffectedNodes.Size = new System.Drawing.Size(168, 79);
            this.cbAffectedNodes.TabIndex = 46;
            // 
            // buttonCheckPin
            // 
            this.buttonCheckPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckPin.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonCheckPin.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonCheckPin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonCheckPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCheckPin.ForeColor = System.Drawing.Color.Black;
            this.buttonCheckPin.Location = new System.Drawing.Point(129, 183);
            this.buttonCheckPin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCheckPin.Name = "buttonCheckPin";
            this.buttonCheckPin.Size = new System.Drawing.Size(75, 23);
            this.buttonCheckPin.TabIndex = 37;
            this.buttonCheckPin.Text = "Check Pin";
            this.buttonCheckPin.UseVisualStyleBackColor = false;
            this.buttonCheckPin.Visible = false;
            this.buttonCheckPin.Click += new System.EventHandler(this.buttonCheckPin_Click);
            // 
            // labelPinError
            // 
            this.labelPinError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPinError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPinError.ForeColor = System.Drawing.Color.Red;
            this.labelPinError.Location = new System.Drawing.Point(208, 185);
            this.labelPinError.Name = "labelPinError";
            this.labelPinError.Size = new System.Drawing.Size(156, 20);
            this.labelPinError.TabIndex = 36;
            this.labelPinError.Text = "No - Tries Remaining: 3";
            this.labelPinError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPinError.Visible = false;
            // 
            // labelPinOn
            // 
            this.labelPinOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPinOn.Location = new System.Drawing.Point(12, 147);
            this.labelPinOn.Name = "labelPinOn";
            this.labelPinOn.Size = new System.Drawing.Size(430, 26);
            this.labelPinOn.TabIndex = 35;
            this.labelPinOn.Text = "This user has setup an override pin for the affected Foxhunt nodes. You must successfully enter the pin before the current user will be disconnected from the Foxhunt node.";
            // 
            // labelPinOff
            // 
            this.labelPinOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPinOff.Location = new System.Drawing.Point(12, 147);
            this.labelPinOff.Name = "labelPinOff";
            this.labelPinOff.Size = new System.Drawing.Size(430, 26);
            this.labelPinOff.TabIndex = 34;
            this.labelPinOff.Text = "This user has choosen not to setup an override pin for the affected Foxhunt nodes. Clicking Connect will disconnect the current user first.";
            // 
            // labelPinTitle
            // 
            this.labelPinTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPinTitle.AutoSize = true;
            this.labelPinTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelPinTitle.Location = new System.Drawing.Point(12, 129);
            this.labelPinTitle.Name = "labelPinTitle";
            this.labelPinTitle.Size = new System.Drawing.Size(81, 13);
            this.labelPinTitle.TabIndex = 33;
            this.labelPinTitle.Text = "Override Pin:";
            this.labelPinTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPhoneNumberEntry
            // 
            this.labelPhoneNumberEntry.Location = new System.Drawing.Point(274, 68);
            this.labelPhoneNumberEntry.Name = "labelPhoneNumberEntry";
            this.labelPhoneNumberEntry.Size = new System.Drawing.Size(175, 13);
            this.labelPhoneNumberEntry.TabIndex = 32;
            this.labelPhoneNumberEntry.Text = "(555) 555-0100 x1000";
            this.labelPhoneNumberEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPin
            // 
            this.tbPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbPin.Location = new System.Drawing.Point(84, 185);
            this.tbPin.MaxLength = 4;
            this.tbPin.Name = "tbPin";
            this.tbPin.Size = new System.Drawing.Size(35, 20);
            this.tbPin.TabIndex = 26;
            // 
            // labelPin
            // 
            this.labelPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPin.Location = new System.Drawing.Point(3, 185);
            this.labelPin.Name = "labelPin";
            this.labelPin.Size = new System.Drawing.Size(79, 20);
            this.labelPin.TabIndex = 30;
            this.labelPin.Text = "Override Pin:";
            this.labelPin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.buttonConnect.Enabled = false;
            this.buttonConnect.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonConnect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            this.buttonConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConnect.ForeColor = System.Drawing.Color.Black;
            this.buttonConnect.Location = new System.Drawing.Point(367, 183);
            this.buttonConnect.Margin = new System.Windows.Forms.Padding(0);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 29;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = false;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelEmailAddressEntry
            // 
            this.labelEmailAddressEntry.Location = new System.Drawing.Point(274, 52);
            this.labelEmailAddressEntry.Name = "labelEmailAddressEntry";
            this.labelEmailAddressEntry.Size = new System.Drawing.Size(175, 13);
            this.labelEmailAddressEntry.TabIndex = 31;
            this.labelEmailAddressEntry.Text = "jane.sample@mail.example";
            this.labelEmailAddressEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNameEntry
            // 
            this.labelNameEntry.Location = new System.Drawing.Point(274, 36);
            this.labelNameEntry.Name = "labelNameEntry";
            this.labelNameEntry.Size = new System.Drawing.Size(175, 13);
            this.labelNameEntry.TabIndex = 30;
            this.labelNameEntry.Text = "Jane Quinn Sample";
            this.labelNameEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPhoneNumber
            // 
            this.labelPhoneNumber.Location = new System.Drawing.Point(189, 68);
            this.labelPhoneNumber.Name = "labelPhoneNumber";
            this.labelPhoneNumber.Size = new System.Drawing.Size(86, 13);
            this.labelPhoneNumber.TabIndex = 29;
            this.labelPhoneNumber.Text = "Phone Number:";
            this.labelPhoneNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelEmailAddress
            // 
            this.labelEmailAddress.Location = new System.Drawing.Point(189, 52);
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Size = new System.Drawing.Size(86, 13);
            this.labelEmailAddress.TabIndex = 28;
            this.labelEmailAddress.Text = "Email Address:";
            this.labelEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(189, 36);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(86, 13);
            this.labelName.TabIndex = 27;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUserInfo
            // 
            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelUserInfo.Location = new System.Drawing.Point(190, 20);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new System.Drawing.Size(104, 13);
            this.labelUserInfo.TabIndex = 26;
            this.labelUserInfo.Text = "User Information:";
            this.labelUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbNodes
            // 
            this.tbNodes.BackColor = System.Drawing.Color.White;
            this.tbNodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNodes.Location = new System.Drawing.Point(15, 37);
            this.tbNodes.Multiline = true;
            this.tbNodes.Name = "tbNodes";
            this.tbNodes.ReadOnly = true;
            this.tbNodes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNodes.Size = new System.Drawing.Size(156, 44);
            this.tbNodes.TabIndex = 25;
            this.tbNodes.WordWrap = false;
            // 
            // labelNodes
            // 
            this.labelNodes.AutoSize = true;
            this.labelNodes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelNodes.Location = new System.Drawing.Point(12, 20);
            this.labelNodes.Name = "labelNodes";
            this.labelNodes.Size = new System.Drawing.Size(99, 13);
            this.labelNodes.TabIndex = 23;
            this.labelNodes.Text = "Affected Nodes:";
            this.labelNodes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UserOverrideControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.box);
            this.Name = "UserOverrideControl";
            this.Size = new System.Drawing.Size(455, 220);
            this.box.ResumeLayout(false);
            this.box.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox box;
        private System.Windows.Forms.Label labelPinError;
        private System.Windows.Forms.Label labelPinOn;
        private System.Windows.Forms.Label labelPinOff;
        private System.Windows.Forms.Label labelPinTitle;
        private System.Windows.Forms.Label labelPhoneNumberEntry;
        private System.Windows.Forms.TextBox tbPin;
        private System.Windows.Forms.Label labelPin;
        private GARMETIX.Spectrum.UI.NFCButton buttonConnect;
        private System.Windows.Forms.Label labelEmailAddressEntry;
        private System.Windows.Forms.Label labelNameEntry;
        private System.Windows.Forms.Label labelPhoneNumber;
        private System.Windows.Forms.Label labelEmailAddress;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelUserInfo;
        private System.Windows.Forms.TextBox tbNodes;
        private System.Windows.Forms.Label labelNodes;
        private GARMETIX.Spectrum.UI.NFCButton buttonCheckPin;
        private System.Windows.Forms.CheckedListBox cbAffectedNodes;
    }
}
