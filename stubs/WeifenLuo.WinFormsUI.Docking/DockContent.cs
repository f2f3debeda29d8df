// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): a borderless child form shown inside a DockPanel.
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockContent : Form
    {
        private DockState dockState = DockState.Unknown;

        public DockContent()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
        }

        public event EventHandler DockStateChanged;

        public bool CloseButtonVisible { get; set; } = true;

        public DockAreas DockAreas { get; set; } = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;

        public DockPanel DockPanel { get; private set; }

        public DockState DockState
        {
            get { return dockState; }
            private set
            {
                if (dockState == value)
                    return;
                dockState = value;
                if (DockStateChanged != null)
                    DockStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Puts the content into the panel's window for that state and shows it.
        /// </summary>
        public void Show(DockPanel dockPanel, DockState dockState)
        {
            DockPanel = dockPanel;
            dockPanel.DockWindows[dockState].Add(this);
            Show();
            DockState = dockState;
        }
    }
}
