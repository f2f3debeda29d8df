using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Direction of the text in a VerticalLabel: TopBottom reads downwards (turned 90° clockwise),
    /// BottomUp reads upwards (turned 90° anticlockwise).
    /// </summary>
    public enum DrawMode
    {
        TopBottom,
        BottomUp
    }

    /// <summary>
    /// Label whose text is drawn turned on its side, centred in the control.
    /// </summary>
    public class VerticalLabel : Label
    {
        private System.ComponentModel.IContainer components;
        private TextRenderingHint renderingMode = TextRenderingHint.SystemDefault;
        private DrawMode textDrawMode = DrawMode.BottomUp;
        private bool transparentBackground;

        public VerticalLabel()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public TextRenderingHint RenderingMode
        {
            get { return renderingMode; }
            set { renderingMode = value; Invalidate(); }
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public DrawMode TextDrawMode
        {
            get { return textDrawMode; }
            set { textDrawMode = value; Invalidate(); }
        }

        /// <summary>
        /// When true the background is left unpainted, so the parent shows through.
        /// </summary>
        [Browsable(true)]
        [Category("Custom Appearance")]
        public bool TransparentBackground
        {
            get { return transparentBackground; }
            set { transparentBackground = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (!transparentBackground)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = renderingMode;
            SizeF size = g.MeasureString(Text, Font);
            // Turn about the centre of the control, then draw the text centred on that point.
            g.TranslateTransform(ClientSize.Width / 2f, ClientSize.Height / 2f);
            g.RotateTransform(textDrawMode == DrawMode.TopBottom ? 90 : 270);
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.DrawString(Text, Font, brush, -size.Width / 2f, -size.Height / 2f);
            }
            g.ResetTransform();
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
