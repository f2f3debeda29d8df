// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): a panel that lays out its contents by dock state,
// one window per state (document area in the middle, tool windows at the edges).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Gives each dock state its own DockWindow; the document window is added first, so WinForms
    /// docking fills the middle with it last. An edge window is sized from its portion when that
    /// portion is set or when it shows its first content. Unlike DockPanelSuite, there are no tabs,
    /// auto-hide or floating windows, and DocumentStyle and SupportDeeplyNestedContent are only
    /// stored.
    /// </summary>
    public class DockPanel : Panel
    {
        private readonly Dictionary<DockState, DockWindow> windows = new Dictionary<DockState, DockWindow>();
        private readonly Dictionary<DockState, double> portions = new Dictionary<DockState, double>
        {
            { DockState.DockTop, 0.25 }, { DockState.DockLeft, 0.25 }, { DockState.DockBottom, 0.25 }, { DockState.DockRight, 0.25 }
        };

        public DockPanel()
        {
            // The document window goes in first, so it is laid out last and fills what the edges leave.
            foreach (DockState state in new[] { DockState.Document, DockState.DockTop, DockState.DockLeft, DockState.DockBottom, DockState.DockRight })
            {
                DockWindow window = new DockWindow(this, state);
                windows.Add(state, window);
                Controls.Add(window);
            }
        }

        public Color DockBackColor
        {
            get { return windows[DockState.Document].BackColor; }
            set { windows[DockState.Document].BackColor = value; }
        }

        /// <summary>
        /// Above 1 a size in pixels, else a share of the panel.
        /// </summary>
        public double DockBottomPortion { get { return portions[DockState.DockBottom]; } set { SetPortion(DockState.DockBottom, value); } }
        public double DockLeftPortion { get { return portions[DockState.DockLeft]; } set { SetPortion(DockState.DockLeft, value); } }
        public double DockRightPortion { get { return portions[DockState.DockRight]; } set { SetPortion(DockState.DockRight, value); } }
        public double DockTopPortion { get { return portions[DockState.DockTop]; } set { SetPortion(DockState.DockTop, value); } }

        public Dictionary<DockState, DockWindow> DockWindows { get { return windows; } }

        public DocumentStyle DocumentStyle { get; set; }

        public DockPanelSkin Skin { get; set; } = new DockPanelSkin();

        public bool SupportDeeplyNestedContent { get; set; }

        private void SetPortion(DockState state, double value)
        {
            portions[state] = value;
            SizeWindow(state);
        }

        /// <summary>
        /// Sizes an edge window only when its portion is set or its first content appears, so a
        /// share below 1 becomes fixed pixels. DockPanelSuite instead keeps the share in step as
        /// the panel resizes.
        /// </summary>
        internal void SizeWindow(DockState state)
        {
            if (state == DockState.Document)
                return;

            bool vertical = state == DockState.DockLeft || state == DockState.DockRight;
            double portion = portions[state];
            int whole = vertical ? Width : Height;
            int size = (int)(portion > 1 ? portion : portion * whole);
            if (vertical)
                windows[state].Width = size;
            else
                windows[state].Height = size;
        }
    }

    /// <summary>
    /// The window of one dock state: a caption with the shown content's text (none for the document
    /// area) above the content. Contents shown later cover earlier ones.
    /// </summary>
    public class DockWindow : Panel
    {
        private readonly Label caption;
        private readonly DockPanel panel;

        internal DockWindow(DockPanel panel, DockState state)
        {
            this.panel = panel;
            DockState = state;
            switch (state)
            {
                case DockState.DockTop: Dock = DockStyle.Top; break;
                case DockState.DockLeft: Dock = DockStyle.Left; break;
                case DockState.DockBottom: Dock = DockStyle.Bottom; break;
                case DockState.DockRight: Dock = DockStyle.Right; break;
                default: Dock = DockStyle.Fill; break;
            }

            if (state != DockState.Document)
            {
                Visible = false;
                Padding = new Padding(2);
                caption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
                Controls.Add(caption);
            }
        }

        public DockState DockState { get; private set; }

        internal void Add(DockContent content)
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            content.BringToFront();
            content.TextChanged += (s, e) => ShowCaption(content);
            ShowCaption(content);

            if (!Visible && DockState != DockState.Document)
            {
                panel.SizeWindow(DockState);
                Visible = true;
            }
        }

        private void ShowCaption(DockContent content)
        {
            if (caption == null)
                return;
            TabGradient colours = panel.Skin.DockPaneStripSkin.ToolWindowGradient.ActiveCaptionGradient;
            caption.BackColor = colours.EndColor;
            caption.ForeColor = colours.TextColor;
            caption.Font = panel.Skin.DockPaneStripSkin.TextFont;
            caption.Text = content.Text;
        }
    }
}
