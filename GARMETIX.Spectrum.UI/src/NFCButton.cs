using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// No focus button: it never takes the focus, so using it leaves the keyboard where it was.
    /// </summary>
    public class NFCButton : Button
    {
        private System.ComponentModel.IContainer components;

        public NFCButton()
        {
            InitializeComponent();
            // Not Selectable: neither a click nor Tab gives it the focus;
            // a click still raises Click.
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
