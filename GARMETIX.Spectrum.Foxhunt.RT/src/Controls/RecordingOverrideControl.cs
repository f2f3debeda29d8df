/*
 * Displays one user's recording in a group box and lets the operator cancel it for chosen nodes,
 * gating the Override button behind a PIN check when the user has one. The User setter feeds
 * OverridePin, whose setter drives OverridePinRequired, which shows the PIN controls or enables
 * Override directly. AddAffectedNode keeps AllNodes and the checklist items in the same order,
 * which buttonOverride_Click relies on to map checked rows back to node IDs. Subscribers to
 * OverrideClicked read AffectedNodes for the nodes just overridden.
 */
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
    public partial class RecordingOverrideControl : UserControl
    {
        public event EventHandler OverrideClicked;
        public List<int> AffectedNodes { get; set; }
        public List<int> AllNodes { get; set; }
        private static int GlobalID = 0;
        private int id;
        private string overridePin = string.Empty;
        private bool overridePinRequired;

        private RecordingInformation recording = new RecordingInformation();
        private UserInformation user = new UserInformation();

        public RecordingOverrideControl ()
        {
            InitializeComponent();

            AllNodes = new List<int>();
            AffectedNodes = new List<int>();
            // Each new instance takes the next value of the shared static counter, so the first
            // control is titled "User #1:", the second "User #2:".
            ID = RecordingOverrideControl.GlobalID = RecordingOverrideControl.GlobalID + 1;
            User = new UserInformation();
            // Runs after the User assignment, so a new control starts with no PIN required and
            // Override enabled until a real user is set.
            OverridePin = string.Empty;
            PinTriesRemaining = 3;
        }

        public RecordingInformation Recording
        {
            get
            {
                return recording;
            }
            set
            {
                recording = value;

                DateTime start = recording.StartTime;

                // A duration equal to the DVR marker is not shown as a length; the displayed start
                // is taken from DVRStorage.StartTime instead of the raw start time.
                if (recording.Duration == DVRStorage.InDVRMode)
                {
                    start = DVRStorage.StartTime(recording.StartTime);
                    labelDurationEntry.Text = "DVR Mode";
                }
                else
                {
                    // Minutes are dropped: a duration of 2 days, 5 hours, 30 minutes shows "2
                    // Days, 5 Hours".
                    labelDurationEntry.Text = string.Format("{0} Days, {1} Hours", recording.Duration.Days, recording.Duration.Hours);
                }

                labelStartDateEntry.Text = start.ToLongDateString();
                labelStartTimeEntry.Text = start.ToShortTimeString();
            }
        }

        public UserInformation User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;

                labelNameEntry.Text = user.FullName();
                labelEmailAddressEntry.Text = user.EmailAddress;
                labelPhoneNumberEntry.Text = user.PhoneNumber;

                OverridePin = user.SecurityPin;
            }
        }

        private int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                box.Text = string.Format("User #{0}:", id);
            }
        }

        private string OverridePin
        {
            get
            {
                return overridePin;
            }
            set
            {
                overridePin = value;
                // Null and empty both mean no PIN, so Override becomes clickable at once.
                OverridePinRequired = !string.IsNullOrEmpty(overridePin);
            }
        }

        private bool OverridePinRequired
        {
            get
            {
                return overridePinRequired;
            }
            set
            {
                overridePinRequired = value;

                labelPin.Visible =
                tbPin.Visible =
                labelPinOn.Visible = overridePinRequired;

                labelPinOff.Visible = !overridePinRequired;
                buttonCheckPin.Visible = overridePinRequired;
                buttonOverride.Enabled = !overridePinRequired;
            }
        }

        private int PinTriesRemaining
        {
            get;
            set;
        }

        public void AddAffectedNode(int nodeID, string description)
        {
            AllNodes.Add(nodeID);
            int index = cbAffectedNodes.Items.Add(string.Format("Node {0}: {1}", nodeID, description));
            cbAffectedNodes.SetItemChecked(index, true);
        }

        public void ResetRemainingTries(int tries)
        {
            // Zero or negative counts are ignored, leaving the current count and the enabled state
            // of the PIN controls unchanged.
            if (tries > 0)
            {
                PinTriesRemaining = tries;
                labelPinError.Visible = false;
                tbPin.Enabled = true;
                buttonCheckPin.Enabled = true;
            }
        }

        private void buttonCheckPin_Click(object sender, EventArgs e)
        {
            // The count drops before comparing, so with 3 tries the first wrong entry shows "Tries
            // Remaining: 2" and the third disables entry.
            PinTriesRemaining--;

            // Either the user's own PIN or the master passcode unlocks Override.
            if (tbPin.Text == user.SecurityPin || tbPin.Text == MasterPasscode.PassCode)
            {
                labelPinError.Text = "Correct! Press Override";
                labelPinError.Visible = true;
                tbPin.Enabled = false;
                buttonCheckPin.Enabled = false;
                buttonOverride.Enabled = true;
            }
            else
            {
                labelPinError.Text = string.Format("No - Tries Remaining: {0}", PinTriesRemaining);
                labelPinError.Visible = true;

                if (PinTriesRemaining == 0)
                {
                    tbPin.Enabled = buttonCheckPin.Enabled = false;
                }
                else
                {
                    buttonCheckPin.Visible = true;
                }
            }
        }

        private void buttonOverride_Click(object sender, EventArgs e)
        {
            AffectedNodes.Clear();

            // Walks backwards so RemoveAt does not shift the indexes of rows still to be visited;
            // row i matches AllNodes[i] because AddAffectedNode appends to both together.
            for (int actionFlagsIndex = cbAffectedNodes.Items.Count - 1; actionFlagsIndex >= 0; actionFlagsIndex--)
            {
                if (cbAffectedNodes.GetItemChecked(actionFlagsIndex))
                {
                    AffectedNodes.Add(AllNodes[actionFlagsIndex]);

                    cbAffectedNodes.Items.RemoveAt(actionFlagsIndex);
                }
            }

            // Drops the overridden IDs so AllNodes stays aligned with the remaining rows; this
            // relies on node IDs being unique, since every copy of a matching ID is removed.
            AllNodes = AllNodes.Where(p => !AffectedNodes.Any(p2 => p2 == p)).ToList();

            if (OverrideClicked != null)
            {
                OverrideClicked(this, e);
            }
        }
    }
}
