using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Panel with a 19-pixel title bar docked on top. Setting Mode applies it at once: Collapsed
    /// shrinks the panel to the title bar, Expanded sets the height to OldHeight. OldHeight is the
    /// expanded height: derived panels give it, and any resize while expanded updates it. Derived
    /// panels dock their content Fill at child index 0, so it lies below the title bar.
    /// </summary>
    public class CollapsablePanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel titleBar;
        private Label titleLabel;
        private ExpandCollapse expandCollapse;

        /// <summary>
        /// The height Expanded returns to.
        /// </summary>
        protected int OldHeight;

        public CollapsablePanel()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public Color TitleColor
        {
            get { return titleBar.BackColor; }
            set { titleBar.BackColor = value; }
        }

        /// <summary>
        /// When true the title bar no longer toggles the panel; Mode can still be set by code.
        /// </summary>
        [Browsable(true)]
        [Category("Custom Appearance")]
        public bool DisableExpandCollapse
        {
            get { return expandCollapse.DisableExpandCollapse; }
            set
            {
                expandCollapse.DisableExpandCollapse = value;
                expandCollapse.Visible = !value;
            }
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public ExpandCollapseMode Mode
        {
            get { return expandCollapse.Mode; }
            set
            {
                expandCollapse.Mode = value;
                ApplyMode();
            }
        }

        /// <summary>
        /// Height of the panel when collapsed: the title bar plus the border.
        /// </summary>
        private int CollapsedHeight
        {
            get { return titleBar.Height + (Height - ClientSize.Height); }
        }

        private void ApplyMode()
        {
            Height = (Mode == ExpandCollapseMode.Collapsed) ? CollapsedHeight : OldHeight;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (expandCollapse != null && Mode == ExpandCollapseMode.Expanded)
                OldHeight = Height;
        }

        private void ExpandCollapse_ModeChanged(object sender, ExpandCollapseEventArgs e)
        {
            ApplyMode();
        }

        private void TitleBar_Click(object sender, EventArgs e)
        {
            if (!DisableExpandCollapse)
                Mode = (Mode == ExpandCollapseMode.Expanded) ? ExpandCollapseMode.Collapsed : ExpandCollapseMode.Expanded;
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
            this.titleBar = new Panel();
            this.titleLabel = new Label();
            this.expandCollapse = new ExpandCollapse();
            this.titleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // expandCollapse
            // 
            this.expandCollapse.Location = new Point(4, 4);
            this.expandCollapse.Size = new Size(10, 10);
            this.expandCollapse.ModeChanged += new ExpandCollapseEventHandler(this.ExpandCollapse_ModeChanged);
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.titleLabel.Click += new EventHandler(this.TitleBar_Click);
            // 
            // titleBar
            // 
            this.titleBar.Controls.Add(this.expandCollapse);
            this.titleBar.Controls.Add(this.titleLabel);
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Height = 19;
            // The left padding keeps the docked title clear of the +/- box.
            this.titleBar.Padding = new Padding(18, 0, 0, 0);
            this.titleBar.BackColor = SystemColors.ActiveCaption;
            this.titleBar.Click += new EventHandler(this.TitleBar_Click);
            // 
            // CollapsablePanel
            // 
            this.Controls.Add(this.titleBar);
            this.Size = new Size(300, 150);
            this.titleBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
