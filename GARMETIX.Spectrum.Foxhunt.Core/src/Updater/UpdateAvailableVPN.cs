using System;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    /// <summary>
    /// Tells the user a newer version is out, shows what changed since theirs, and records the
    /// choice in UpdateStatus: download now, remind later, or do not download. Closing the window
    /// counts as remind later.
    /// </summary>
    public partial class UpdateAvailableVPN : Form
    {
        public UpdateAvailableVPN(string subTitle)
        {
            InitializeComponent();
            Text = "Foxhunt " + subTitle + " Update Available";
            UpdateStatus = UpdateStatusType.RemindMeLater;
        }

        public string ChangLog
        {
            get { return textBoxChangeLog.Text; }
            set { textBoxChangeLog.Text = value; }
        }

        public UpdateStatusType UpdateStatus { get; private set; }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            Choose(UpdateStatusType.VPNDownload);
        }

        private void buttonRemindMeLater_Click(object sender, EventArgs e)
        {
            Choose(UpdateStatusType.RemindMeLater);
        }

        private void buttonDoNotDownload_Click(object sender, EventArgs e)
        {
            Choose(UpdateStatusType.DoNotDownload);
        }

        private void Choose(UpdateStatusType status)
        {
            UpdateStatus = status;
            Close();
        }
    }
}
