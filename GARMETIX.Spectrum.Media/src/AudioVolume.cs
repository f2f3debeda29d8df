/*
 * Exposes a volume slider as a 0 to 1 float while the slider itself holds 0 to 100. Volume writes
 * both Value and BackValue; a click or a left-button drag copies the slider's Value into BackValue
 * and raises VolumeChanged, which the Volume setter does not raise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
namespace GARMETIX.Spectrum.Media
{
    public partial class AudioVolume : UserControl
    {
        public enum ViewModes
        {
            Mobile,
            RT
        };
        private ViewModes _viewMode;
        private float volume = 1f;

        public AudioVolume()
        {
            InitializeComponent();
            // Starts at full volume, matching the field default, so both slider values become 100.
            Volume = 1f;
            slider.ButtonSize = new Size(14, 26);
        }
        #region Properties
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

        [DefaultValue(1f)]
        public float Volume
        {
            get
            {
                // Read back from the slider each time, so precision below 1/100 is lost: setting
                // 0.555 stores 55 and reads back as 0.55.
                volume = slider.Value/(float)100;
                return volume;
            }
            set
            {
                // Clamped to 0..1 before scaling, so the slider never gets values outside its
                // 0..100 range.
                if (value < 0f)
                {
                    value = 0f;
                }
                if (value > 1f)
                {
                    value = 1f;
                }
                volume = value;
                slider.Value = (int) (volume*100);
                slider.BackValue = (int) (volume*100);
            }
        }
        #endregion
        #region Events
        public event System.EventHandler VolumeChanged;
        #endregion
        #region Private Methods
        double Interpolate(double value, double min, double max, int minScale, int maxScale)
        {
            double result = minScale + (((value - min) / (max - min)) * (maxScale - minScale));
            if (result < minScale)
                result = minScale;
            else if (result > maxScale)
                result = maxScale;
            return result;
        }

        private void SetVolumeFromMouse(int x)
        {
            slider.BackValue = slider.Value;
            if (VolumeChanged != null)
            {
                VolumeChanged(this, EventArgs.Empty);
            }
        }
        #endregion
        #region Handlers
        private void slider_MouseDown(object sender, MouseEventArgs e)
        {
            // The click x is mapped linearly over the slider width to 0..100, clamped: x 108 on a
            // 217-wide slider gives 49.77, which the cast truncates to 49.
            slider.Value = (int)Interpolate(e.X, 0, slider.Width, 0, 100);
            SetVolumeFromMouse(e.X);
            base.OnMouseDown(e);
        }

        private void slider_MouseMove(object sender, MouseEventArgs e)
        {
            // Only moves with the left button held update BackValue and raise the event.
            if (e.Button == MouseButtons.Left)
            {
                SetVolumeFromMouse(e.X);
            }
            base.OnMouseMove(e);
        }
        #endregion
    }
}
