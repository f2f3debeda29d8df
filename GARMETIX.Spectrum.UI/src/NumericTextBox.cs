using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Text box that takes digits only (and spaces when AllowSpace). When it loses the focus a
    /// non-empty text shorter than PadLeft is padded on the left with zeros: PadLeft 4 turns "7"
    /// into "0007". PadLeft 0 pads nothing.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private System.ComponentModel.IContainer components;

        public NumericTextBox()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [Category("Behavior")]
        public bool AllowSpace { get; set; }

        [Browsable(true)]
        [Category("Behavior")]
        public int PadLeft { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Control characters (Backspace, Ctrl+C/V/X) pass; every other key must be a digit,
            // or a space when spaces are allowed.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(AllowSpace && e.KeyChar == ' '))
                e.Handled = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Pasted text is cut back to the allowed characters.
            string allowed = "";
            foreach (char c in Text)
                if (char.IsDigit(c) || (AllowSpace && c == ' '))
                    allowed += c;
            if (allowed != Text)
            {
                Text = allowed;
                return;
            }
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (PadLeft > 0 && TextLength > 0)
                Text = Text.PadLeft(PadLeft, '0');
            base.OnLeave(e);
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
