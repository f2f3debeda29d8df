using System.Windows.Forms;

namespace GARMETIX.Spectrum.Logging
{
    /// <summary>
    /// The live log view that LogViewerAppender fills: the event grid on top, the selected event's
    /// exception below (collapsed while the event has none), and Clear / Auto Scroll buttons.
    /// </summary>
    public partial class LogViewer : UserControl
    {
        public LogViewer()
        {
            InitializeComponent();
        }
    }
}
