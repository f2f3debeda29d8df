using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.DocViewers
{
    /// <summary>
    /// Help > Version History: shows the change log, given as RTF, read-only.
    /// </summary>
    public partial class ChangeLogViewer : Form
    {
        public ChangeLogViewer(string rtf, bool spyMax)
        {
            InitializeComponent();
            Text = (spyMax ? "SpyMax" : "Foxhunt") + " Version History";
            richTextBox.Rtf = rtf;
        }
    }
}
