using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// No focus check box: a toggle (drawn as a button by its users) that never takes the focus, so
    /// clicking it leaves the keyboard where it was.
    /// </summary>
    public class NFCCheckedBox : CheckBox
    {
        private System.ComponentModel.IContainer components;

        public NFCCheckedBox()
        {
            InitializeComponent();
            // Not Selectable: neither a click nor Tab gives it the focus. StandardClick stays on,
            // so a click still toggles Checked and raises Click.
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
