using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Round push button, drawn like NFCRoundCheckedBox (playback transport buttons).
    /// </summary>
    public class NFCRoundButton : NFCButton
    {
        public NFCRoundButton()
        {
            OutterRingColor = Color.FromArgb(59, 71, 83);
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public Color OutterRingColor
        {
            get; set;
        }

        /// <summary>
        /// Clips the control to an ellipse inset one pixel from the client edge, then draws a
        /// 2-pixel ring in OutterRingColor along that ellipse.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            GraphicsPath objGraphicsPath = new GraphicsPath();
            objGraphicsPath.AddEllipse(1, 1, this.ClientSize.Width - 2, this.ClientSize.Height - 2);
            // Region is set before the base paint so the base drawing is cut to the circle. It is
            // rebuilt on every paint, so it follows size changes.
            this.Region = new Region(objGraphicsPath);

            base.OnPaint(e);

            using (Pen objPen = new Pen(OutterRingColor, 2))
            {
                // Outset alignment puts the stroke outside the path.
                objPen.Alignment = PenAlignment.Outset;
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawPath(objPen, objGraphicsPath);
            }
        }
    }
}
