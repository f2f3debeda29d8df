using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// No focus radio button: it never takes the focus, so using it leaves the keyboard where it was.
    /// </summary>
    public class NFCRadioButton : RadioButton
    {
        private System.ComponentModel.IContainer components;

        public NFCRadioButton()
        {
            InitializeComponent();
            // Not Selectable: neither a click nor Tab gives it the focus;
            // a click still checks it and raises Click.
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
