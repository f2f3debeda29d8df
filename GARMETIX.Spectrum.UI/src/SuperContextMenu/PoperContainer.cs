using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI.SuperContextMenu
{
    /// <summary>
    /// Pop-up that hosts one control (a number pad, a filter panel, a tooltip...). It closes like a
    /// context menu when the user clicks elsewhere. A hosted PopedContainer is told its host.
    /// </summary>
    public class PoperContainer : ToolStripDropDown
    {
        private System.ComponentModel.IContainer components;
        private readonly Control content;
        private readonly ToolStripControlHost host;

        public PoperContainer(Control content)
        {
            InitializeComponent();
            this.content = content;
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Margin = Padding.Empty;
            Padding = Padding.Empty;

            // Set first: hosting the control can already raise its VisibleChanged, whose handler
            // may read HostContainer.
            PopedContainer poped = content as PopedContainer;
            if (poped != null)
                poped.HostContainer = this;

            content.Location = Point.Empty;
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            // Mono's host disposes its control from its finalizer too, which fails once the
            // display is closed at exit; the host is disposed with this drop-down anyway.
            System.GC.SuppressFinalize(host);
            Items.Add(host);
            FitContent();
        }

        /// <summary>
        /// Shows the pop-up just below the given control, left edges aligned.
        /// </summary>
        public void Show(Control control)
        {
            Show(control, 0, control.Height);
        }

        /// <summary>
        /// The content may have changed size since the last showing.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            FitContent();
            base.OnOpening(e);
        }

        protected override void OnOpened(System.EventArgs e)
        {
            base.OnOpened(e);
            content.Focus();
        }

        private void FitContent()
        {
            host.Size = content.Size;
            Size = content.Size;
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
