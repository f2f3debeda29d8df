/*
 * Pauses and restarts a WinForms control's painting by sending it the Win32 WM_SETREDRAW message.
 * Painting stays off until ResumeDrawing runs, which also calls Refresh to repaint what was
 * skipped.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Utilities
{
    public class DrawingControl
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);
        
        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

    }
}
