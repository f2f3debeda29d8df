using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    /// <summary>
    /// Asked before a recording is played back: which part of it to play (OK, Start..End), or
    /// to download the whole recording (Yes, StartTotal..EndTotal).
    /// </summary>
    public partial class M_FileRetrieverDataRangeSelector : Form
    {
        public M_FileRetrieverDataRangeSelector(UserInformation user, RecordingInformation recording)
        {
            InitializeComponent();

            // A DVR recording holds only its newest part, up to now.
            if (recording.Duration == DVRStorage.InDVRMode)
            {
                StartTotal = DVRStorage.StartTime(recording.StartTime);
                EndTotal = DateTime.Now;
            }
            else
            {
                StartTotal = recording.StartTime;
                EndTotal = recording.StartTime + recording.Duration;
            }

            labelRecording.Text = "Recorded by " + user.FullName() + ": " + StartTotal.ToString("MM/dd/yyyy HH:mm") + " to " + EndTotal.ToString("MM/dd/yyyy HH:mm");
            dateTimePickerStart.MinDate = dateTimePickerEnd.MinDate = StartTotal;
            dateTimePickerStart.MaxDate = dateTimePickerEnd.MaxDate = EndTotal;
            dateTimePickerStart.Value = StartTotal;
            dateTimePickerEnd.Value = EndTotal;
        }

        public DateTime End
        {
            get { return dateTimePickerEnd.Value; }
        }

        public DateTime EndTotal { get; private set; }

        public DateTime Start
        {
            get { return dateTimePickerStart.Value; }
        }

        public DateTime StartTotal { get; private set; }

        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Only a range that runs forward can be played.
            buttonPlay.Enabled = Start < End;
        }
    }
}
