using System.Windows.Forms;

namespace GARMETIX.Spectrum.Logging
{
    /// <summary>
    /// A window holding a LogViewer, shown from the program's View menu. Closing it only hides it,
    /// so the viewer keeps its events.
    /// </summary>
    public class EventLogMonitor : Form
    {
        public LogViewer LogViewer { get; private set; }

        public EventLogMonitor()
        {
            this.LogViewer = new LogViewer();
            this.LogViewer.Dock = DockStyle.Fill;
            this.Controls.Add(this.LogViewer);
            this.Text = "Event Log Monitor";
            this.Size = new System.Drawing.Size(700, 400);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
