using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    /// <summary>
    /// Places dialogs over the window that opens them.
    /// </summary>
    public static class FormPosition
    {
        /// <summary>
        /// Centres child over owner, kept on the owner's screen. Works before and after child is shown.
        /// </summary>
        public static void Center(Form owner, Form child)
        {
            child.StartPosition = FormStartPosition.Manual;
            Rectangle area = owner.Bounds;
            Rectangle screen = Screen.FromControl(owner).WorkingArea;
            int x = area.Left + (area.Width - child.Width) / 2;
            int y = area.Top + (area.Height - child.Height) / 2;
            x = System.Math.Max(screen.Left, System.Math.Min(x, screen.Right - child.Width));
            y = System.Math.Max(screen.Top, System.Math.Min(y, screen.Bottom - child.Height));
            child.Location = new Point(x, y);
        }
    }
}
