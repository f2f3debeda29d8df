/*
 * Shows a squelch threshold on a slider whose Value is the threshold and whose BackValue shows the
 * incoming line level, both on a 0 to 100 scale. Setting LineLevel or Squelch, clicking the
 * slider, or a slider ValueChanged all end in DetermineIfSquelched, which compares the two and
 * recolours the track.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Media
{
    public partial class AudioSquelch : UserControl
    {
        public enum ViewModes
        {
            Mobile,
            RT
        };
        private ViewModes _viewMode;
        /// <summary>
        /// Starts false, so the first check that finds the level below the threshold raises
        /// SquelchStateChanged.
        /// </summary>
        private bool _squelched = false;

        #region Public Evens
        public event System.EventHandler SquelchStateChanged;
        #endregion
        #region Public Properties
        public int LineLevel
        {
            get { return slider.BackValue; }
            set
            {
                // Clamped to 0..100 before storing, so 130 becomes 100, then checked against the
                // current threshold.
                if (value < 0)
                    value = 0;
                else if (value > 100)
                    value = 100;
                slider.BackValue = value;
                DetermineIfSquelched(value, Squelch);
            }
        }
        public int Squelch
        {
            get { return slider.Value; }
            set
            {
                if (value < 0)
                    value = 0;
                else if (value > 100)
                    value = 100;
                slider.Value = value;
                DetermineIfSquelched(LineLevel, value);
            }
        }
        public bool Squelched
        {
            get { return _squelched; }
            set
            {
                // The event fires only on a real change, so repeated checks with the same outcome
                // stay silent.
                if (_squelched != value)
                {
                    _squelched = value;
                    if (SquelchStateChanged != null)
                        SquelchStateChanged(this, new EventArgs());
                }
            }
        }

        public ViewModes ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;
                if (_viewMode == ViewModes.Mobile)
                    slider.BackColor = Color.Black;
                else
                    slider.BackColor = Color.FromKnownColor(KnownColor.Control);
            }
        }
        #endregion
        #region Constructors
        public AudioSquelch()
        {
            InitializeComponent();
            // Runs after InitializeComponent so this larger button size replaces the designer's 10
            // by 16.
            slider.ButtonSize = new Size(14, 26);
        }
        #endregion
        #region Private Methods
        private void DetermineIfSquelched(int linelevel, int squelch)
        {
            // Strictly below, so a level equal to the threshold counts as open: level 40 with
            // squelch 50 is squelched and drawn red, while level 50 is not and is drawn sky blue.
            if (linelevel < squelch)
            {
                Squelched = true;
                slider.TrackProgressColor = Color.Red;
            }
            else
            {
                Squelched = false;
                slider.TrackProgressColor = Color.DeepSkyBlue;
            }
        }
        double Interpolate(double value, double min, double max, int minScale, int maxScale)
        {
            double result = minScale + (((value - min) / (max - min)) * (maxScale - minScale));
            if (result < minScale)
                result = minScale;
            else if (result > maxScale)
                result = maxScale;
            return result;
        }

        private void SetSquelchFromMouse(int x)
        {
            slider.Value = x;
        }
        #endregion
        #region Handlers
        private void slider_MouseDown(object sender, MouseEventArgs e)
        {
            // The click position is mapped linearly from the slider width to 0..100, clamped, then
            // truncated by the cast: x 187 on a 374-wide slider gives 50, and x 400 gives 106.9,
            // which is clamped to 100.
            int squelch = (int)Interpolate(e.X, 0, slider.Width, 0, 100);
            SetSquelchFromMouse(squelch);
            base.OnMouseDown(e);
        }

        private void slider_ValueChanged(object sender, EventArgs e)
        {
            DetermineIfSquelched(LineLevel, Squelch);
        }
        #endregion
    }
}
