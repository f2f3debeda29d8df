/*
 * Collects recording settings for a set of nodes and hands them to the owner through
 * RecordingRequest. The owner lists nodes with AddNode and sets User, which also fills in a
 * default save folder. Change asks the owner, through RefreshUserInfo, to set User again. Start
 * Recording checks the ticked nodes, the duration and the folder, then builds a
 * RecordingInformation, raises RecordingRequest and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Sets up a recording on the chosen nodes: start and duration (or DVR mode), file length, the
    /// data to keep and the folder for the mission file.
    /// </summary>
    public partial class RecordingSetupForm : Form
    {
        /// <summary>
        /// Holds node IDs in the order AddNode listed them, so index i matches item i of cbNodes.
        /// </summary>
        private readonly List<int> nodeIDs = new List<int>();
        private UserInformation user = new UserInformation();

        public RecordingSetupForm()
        {
            InitializeComponent();
            dtpStart.Value = DateTime.Now;
        }

        /// <summary>
        /// Asks the owner for fresh user information; the owner sets User in reply.
        /// </summary>
        public event EventHandler RefreshUserInfo;

        /// <summary>
        /// Raised when Start Recording is pressed with valid settings.
        /// </summary>
        public event RecordingSetupFormEventHandler RecordingRequest;

        public UserInformation User
        {
            get { return user; }
            set
            {
                user = value;
                labelNameEntry.Text = user.FullName();
                labelEmailAddressEntry.Text = user.EmailAddress;
                labelPhoneNumberEntry.Text = user.PhoneNumber;
                // Each set overwrites any folder chosen earlier. For LastName "Lee" the last part
                // reads "Lee " plus the current time as yyyy-MM-dd_HH.mm. Trim drops the leading
                // space when LastName is empty.
                tbDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar
                    + "Saved Foxhunt RT Data" + Path.DirectorySeparatorChar
                    + string.Format("{0} {1:yyyy-MM-dd_HH.mm}", user.LastName, DateTime.Now).Trim();
            }
        }

        /// <summary>
        /// Lists a node that can record, ticked.
        /// </summary>
        public void AddNode(int id, string description)
        {
            nodeIDs.Add(id);
            int index = cbNodes.Items.Add(string.Format("Node {0}: {1}", id, description));
            cbNodes.SetItemChecked(index, true);
        }

        private void buttonChangeUser_Click(object sender, EventArgs e)
        {
            if (RefreshUserInfo != null)
                RefreshUserInfo(this, EventArgs.Empty);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browse = new FolderBrowserDialog { SelectedPath = tbDirectory.Text })
            {
                if (browse.ShowDialog(this) == DialogResult.OK)
                    tbDirectory.Text = browse.SelectedPath;
            }
        }

        private void cbDVR_CheckedChanged(object sender, EventArgs e)
        {
            // DVR mode ignores the start and duration pickers, so they are disabled while it is
            // ticked.
            dtpStart.Enabled = nudDays.Enabled = nudHours.Enabled = !cbDVR.Checked;
        }

        /// <summary>
        /// A DVR recording starts now and runs until overridden; a scheduled one needs a duration.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            List<int> nodes = new List<int>();
            // Checked positions map back through nodeIDs by index, so ticking only the second item
            // yields nodeIDs[1].
            foreach (int index in cbNodes.CheckedIndices)
                nodes.Add(nodeIDs[index]);

            // With 0 days and 0 hours this gives TimeSpan.Zero, which fails the duration check
            // below.
            TimeSpan duration = cbDVR.Checked ? DVRStorage.InDVRMode : new TimeSpan((int)nudDays.Value, (int)nudHours.Value, 0, 0);

            // Only the first failing check is shown, and an empty message means every check
            // passed.
            if (nodes.Count == 0)
                labelError.Text = "Choose at least one node.";
            else if (!cbDVR.Checked && duration <= TimeSpan.Zero)
                labelError.Text = "Enter a duration.";
            else if (tbDirectory.Text.Trim() == string.Empty)
                labelError.Text = "Choose a folder.";
            else
                labelError.Text = string.Empty;

            if (labelError.Text != string.Empty)
                return;

            string directory = tbDirectory.Text.Trim();
            // Ensures DirectoryName ends in a separator, so "C:\Data" becomes "C:\Data\".
            if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                directory += Path.DirectorySeparatorChar;

            // A DVR recording starts now. nudChunk gives the file length in half-hour steps from
            // 0.5 to 24 hours.
            RecordingInformation info = new RecordingInformation {
                StartTime = cbDVR.Checked ? DateTime.Now : dtpStart.Value,
                Duration = duration,
                ChunkTimeInHours = (double)nudChunk.Value,
                SA = cbSA.Checked,
                DF = cbDF.Checked,
                Audio = cbAudio.Checked,
                RX = cbRX.Checked,
                DMM = cbDMM.Checked,
                DirectoryName = directory
            };

            if (RecordingRequest != null)
                RecordingRequest(new RecordingSetupFormEventArgs(nodes, info));
            // Close follows the event, so handlers run while the form is still open.
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
