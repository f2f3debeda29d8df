/*
 * Keeps seven gyro compass values in fields and rewrites one monospaced label from all of them
 * whenever any property is set, so the read-out always shows the whole set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls
{
    /// <summary>
    /// Read-out of the gyro compass: raw and corrected heading, declination, correction, pitch,
    /// roll and the data status.
    /// </summary>
    public class GPSPitchRollYawControl : UserControl
    {
        private readonly Label text = new Label { Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10f) };
        private double rawHeading, heading, declination, correction, pitch, roll;
        private string dataStatus = "";

        public GPSPitchRollYawControl()
        {
            Controls.Add(text);
            // Fills the label with zeros and an empty status before any value arrives.
            Show();
        }

        public double RawHeading { get { return rawHeading; } set { rawHeading = value; Show(); } }
        public double Heading { get { return heading; } set { heading = value; Show(); } }
        public double Declination { get { return declination; } set { declination = value; Show(); } }
        public double Correction { get { return correction; } set { correction = value; Show(); } }
        public double Pitch { get { return pitch; } set { pitch = value; Show(); } }
        public double Roll { get { return roll; } set { roll = value; Show(); } }
        public string DataStatus { get { return dataStatus; } set { dataStatus = value; Show(); } }

        /// <summary>
        /// Hides Control.Show with new. Every Show call in this class reaches this method and only
        /// updates the text, never the control's visibility.
        /// </summary>
        private new void Show()
        {
            // Each angle is right-aligned in eight characters with one decimal, e.g. 12.34 shows
            // as "    12.3°". The status is appended unpadded.
            text.Text = string.Format("Raw Heading: {0,8:0.0}°\nHeading:     {1,8:0.0}°\nDeclination: {2,8:0.0}°\nCorrection:  {3,8:0.0}°\nPitch:       {4,8:0.0}°\nRoll:        {5,8:0.0}°\nStatus:      {6}",
                rawHeading, heading, declination, correction, pitch, roll, dataStatus);
        }
    }
}
