using System;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.SplashScreen
{
    /// <summary>
    /// Splash window SplashLoader shows while the application loads. It runs on its own thread,
    /// so Progress and Status hand their values to that thread.
    /// </summary>
    public partial class SplashScreen : Form
    {
        public SplashScreen(string version)
        {
            InitializeComponent();
            labelVersion.Text = "Version " + version;
        }

        public string SubTitle
        {
            get { return labelSubTitle.Text; }
            set { labelSubTitle.Text = value; }
        }

        public int Progress
        {
            set { OnSplashThread(() => progressBar.Value = value); }
        }

        public string Status
        {
            set { OnSplashThread(() => labelStatus.Text = value); }
        }

        private void OnSplashThread(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}
