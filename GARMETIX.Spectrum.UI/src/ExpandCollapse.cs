using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    public enum ExpandCollapseMode
    {
        Expanded,
        Collapsed
    }

    public class ExpandCollapseEventArgs : EventArgs
    {
        public ExpandCollapseEventArgs(ExpandCollapseMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// The mode the control has just changed to.
        /// </summary>
        public ExpandCollapseMode Mode { get; private set; }
    }

    public delegate void ExpandCollapseEventHandler(object sender, ExpandCollapseEventArgs e);

    /// <summary>
    /// Small +/- box. A click flips Mode (unless DisableExpandCollapse) and raises ModeChanged;
    /// Collapsed shows "+", Expanded shows "-".
    /// </summary>
    public class ExpandCollapse : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ExpandCollapseMode mode = ExpandCollapseMode.Expanded;

        public ExpandCollapse()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        public event ExpandCollapseEventHandler ModeChanged;

        [Browsable(true)]
        [Category("Custom Appearance")]
        public bool DisableExpandCollapse { get; set; }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public ExpandCollapseMode Mode
        {
            get { return mode; }
            set
            {
                // Raised only on a real change, whether set by code or by a click.
                if (mode != value)
                {
                    mode = value;
                    Invalidate();
                    ModeChanged?.Invoke(this, new ExpandCollapseEventArgs(mode));
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!DisableExpandCollapse)
                Mode = (mode == ExpandCollapseMode.Expanded) ? ExpandCollapseMode.Collapsed : ExpandCollapseMode.Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle box = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            Color line = DisableExpandCollapse ? SystemColors.GrayText : ForeColor;
            using (Pen pen = new Pen(line))
            {
                e.Graphics.DrawRectangle(pen, box);
                int midY = box.Height / 2;
                int midX = box.Width / 2;
                e.Graphics.DrawLine(pen, 2, midY, box.Width - 2, midY);
                if (mode == ExpandCollapseMode.Collapsed)
                    e.Graphics.DrawLine(pen, midX, 2, midX, box.Height - 2);
            }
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
            this.Size = new Size(10, 10);
        }
    }
}
