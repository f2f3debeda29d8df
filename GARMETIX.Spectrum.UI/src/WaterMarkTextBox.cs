using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Text box that shows a hint (WaterMarkText in WaterMarkColor) while it is empty and not
    /// focused. The hint is only drawn; Text stays empty.
    /// </summary>
    public class WaterMarkTextBox : TextBox
    {
        /// <summary>
        /// The window message sent when the control has to repaint.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private System.ComponentModel.IContainer components;
        private string waterMarkText = "";
        private Color waterMarkColor = Color.Gray;

        public WaterMarkTextBox()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public string WaterMarkText
        {
            get { return waterMarkText; }
            set
            {
                // Null becomes an empty string, which hides the hint; the paint check reads its
                // Length.
                waterMarkText = value ?? "";
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public Color WaterMarkColor
        {
            get { return waterMarkColor; }
            set
            {
                waterMarkColor = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The text box paints itself; the hint is drawn over it after each paint.
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && waterMarkText.Length > 0)
            {
                // WndProc gets no PaintEventArgs, so a Graphics is created for the window and
                // disposed after the hint is drawn.
                using (Graphics g = CreateGraphics())
                {
                    // TextRenderer draws with GDI, as the native box does. BackColor fills behind
                    // the hint, and Left with NoPadding starts it at the text's edge.
                    TextRenderer.DrawText(g, waterMarkText, Font, ClientRectangle, waterMarkColor, BackColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The paint check reads TextLength and Focused, so text changes and focus changes each
            // force a repaint to show or clear the hint.
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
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
