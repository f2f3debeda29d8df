using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Drop-down slider (0 to 100) for the settings grid. Releasing the slider or pressing Enter
    /// closes the drop-down with the new SliderValue; Escape closes it with the value it started at.
    /// </summary>
    public partial class IntSliderEditor : UserControl
    {
        /// <summary>
        /// Set by the editor so the slider can close the drop-down.
        /// </summary>
        public IWindowsFormsEditorService _wfes;

        private int startValue;

        public IntSliderEditor()
        {
            InitializeComponent();
        }

        public int SliderValue
        {
            get { return trackBar.Value; }
            set
            {
                startValue = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, value));
                trackBar.Value = startValue;
                labelValue.Text = startValue.ToString();
            }
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            labelValue.Text = trackBar.Value.ToString();
        }

        private void trackBar_MouseUp(object sender, MouseEventArgs e)
        {
            Done();
        }

        private void trackBar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                trackBar.Value = startValue;
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                Done();
        }

        private void Done()
        {
            if (_wfes != null)
                _wfes.CloseDropDown();
        }
    }
}
