using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface
{
    /// <summary>
    /// Overlay the playback views lay over their pages while a file loads: a progress bar (0-100)
    /// and a line telling the current step.
    /// </summary>
    public partial class LoadingView : UserControl
    {
        public LoadingView()
        {
            InitializeComponent();
        }

        public int Progress
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        public string ProgressText
        {
            set { labelText.Text = value; }
        }
    }
}
