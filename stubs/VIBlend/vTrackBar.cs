// Stand-in for VIBlend.WinForms.Controls.vTrackBar: a WinForms TrackBar (Minimum, Maximum, Value,
// Scroll as ScrollEventHandler) that takes VIBlend's look settings and keeps them without drawing them.
using System.Drawing;
using System.Windows.Forms;

namespace VIBlend.Utilities
{
    public enum VIBLEND_THEME
    {
        EXTENDED_BLUE
    }
}

namespace VIBlend.WinForms.Controls
{
    public class vTrackBar : TrackBar
    {
        public vTrackBar()
        {
            // The form sets a transparent back colour, as VIBlend's control allows.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            TickStyle = TickStyle.None;
            AutoSize = false;
            base.Scroll += (sender, e) => Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbTrack, Value));
        }

        /// <summary>
        /// VIBlend's Scroll carries ScrollEventArgs; the TrackBar's plain one is handed on as that.
        /// </summary>
        public new event ScrollEventHandler Scroll;

        public Color ProgressBackgroundBorder { get; set; }
        public byte RoundedCornersMask { get; set; }
        public byte RoundedCornersMaskThumb { get; set; }
        public int RoundedCornersRadius { get; set; }
        public int RoundedCornersRadiusThumb { get; set; }
        public Size ThumbSize { get; set; }
        public bool UseThemeBackground { get; set; }
        public VIBlend.Utilities.VIBLEND_THEME VIBlendTheme { get; set; }
    }
}
