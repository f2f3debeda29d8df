/*
 * Shows a user's contact details and a recording's schedule in a collapsible panel that starts
 * collapsed. Setting Recording or User rewrites the labels at once. RecordingNow reapplies the
 * current Recording so the title switches between Recording and Scheduled.
 */
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	public partial class CollapsableRecording : UI.CollapsablePanel
	{
		public CollapsableRecording()
		{
			InitializeComponent();

			OldHeight = 155;
			Mode = UI.ExpandCollapseMode.Collapsed;
		}

		private RecordingInformation recording = new RecordingInformation();
		public RecordingInformation Recording
		{
			get { return recording; }
			set
			{
				recording = value;

				// Null sets the three recording labels to N/A and restores the None Scheduled
				// title with the blue title colour.
				if (recording == null)
				{
					labelStartDateEntry.Text = "N/A";
					labelStartTimeEntry.Text = "N/A";
					labelDurationEntry.Text = "N/A";

					Title = "Recording Information: None Scheduled";
					TitleColor = Color.FromArgb(175, 206, 241);
				}
				else
				{
					DateTime startTime = recording.StartTime;

					// A duration equal to the DVR marker has no fixed length, so the label shows
					// DVR Mode and the start date comes from DVRStorage.StartTime.
					if (recording.Duration == DVRStorage.InDVRMode)
					{
						startTime = DVRStorage.StartTime(recording.StartTime);
						labelDurationEntry.Text = "DVR Mode";
					}
					else
					{
						// Shows only whole days and hours; for example, 2 days 5 hours 40 minutes
						// displays as 2 Days, 5 Hours.
						labelDurationEntry.Text = string.Format("{0} Days, {1} Hours", recording.Duration.Days, recording.Duration.Hours);
					}

					labelStartDateEntry.Text = startTime.ToLongDateString();
					labelStartTimeEntry.Text = startTime.ToShortTimeString();

					if (RecordingNow)
						Title = "Recording Information: Recording";
					else
						Title = "Recording Information: Scheduled";

					TitleColor = Color.FromArgb(255, 192, 192);
				}
			}
		}

		private bool recordingNow = false;
		public bool RecordingNow
		{
			get { return recordingNow; }
			set
			{
				recordingNow = value;
				// Reassigns the same value to rerun the Recording setter and refresh the title;
				// with a null recording the title stays None Scheduled.
				Recording = Recording;
			}
		}

		private UserInformation user = new UserInformation();
		public UserInformation User
		{
			get { return user; }
			set
			{
				user = value;

				if (user == null)
				{
					labelNameEntry.Text = "N/A";
					labelEmailAddressEntry.Text = "N/A";
					labelPhoneNumberEntry.Text = "N/A";
				}
				else
				{
					labelNameEntry.Text = user.FullName();
					labelEmailAddressEntry.Text = user.EmailAddress;
					labelPhoneNumberEntry.Text = user.PhoneNumber;
				}
			}
		}
	}
}
