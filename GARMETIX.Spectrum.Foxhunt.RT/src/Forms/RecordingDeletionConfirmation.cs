/*
 * Fills the deletion dialog's labels from a recording and its user. The labels stay as designed
 * until Recording and User are set, and each set rewrites them.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Shows whose recording is about to be deleted and when it ran; Delete answers Yes, Cancel No.
    /// </summary>
    public partial class RecordingDeletionConfirmation : Form
    {
        private RecordingInformation recording = new RecordingInformation();
        private UserInformation user = new UserInformation();

        public RecordingDeletionConfirmation()
        {
            InitializeComponent();
        }

        public RecordingInformation Recording
        {
            get { return recording; }
            set
            {
                // The value must not be null, since its fields are read at once.
                recording = value;

                DateTime start = recording.StartTime;
                // A Duration equal to DVRStorage.InDVRMode marks a DVR recording, and its shown
                // start comes from DVRStorage.StartTime instead of the stored StartTime.
                if (recording.Duration == DVRStorage.InDVRMode)
                {
                    start = DVRStorage.StartTime(recording.StartTime);
                    labelDurationEntry.Text = "DVR Mode";
                }
                else
                {
                    // Only whole days and hours appear, so a duration of 1 day, 2 hours and 45
                    // minutes reads "1 Days, 2 Hours".
                    labelDurationEntry.Text = string.Format("{0} Days, {1} Hours", recording.Duration.Days, recording.Duration.Hours);
                }

                labelStartEntry.Text = start.ToLongDateString() + " " + start.ToShortTimeString();
            }
        }

        public UserInformation User
        {
            get { return user; }
            set
            {
                user = value;
                labelNameEntry.Text = user.FullName();
                labelEmailAddressEntry.Text = user.EmailAddress;
            }
        }
    }
}
