using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// No focus track bar: it never takes the focus, so using it leaves the keyboard where it was.
    /// </summary>
    public class NFCTrackBar : TrackBar
    {
        private System.ComponentModel.IContainer components;

        public NFCTrackBar()
        {
            InitializeComponent();
            // Not Selectable: neither a click nor Tab gives it the focus;
            // the mouse still moves the thumb and raises Scroll and ValueChanged.
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
