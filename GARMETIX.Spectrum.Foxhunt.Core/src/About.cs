/*
 * Shows a fixed-size dialog whose subtitle, version and build-date labels come from the
 * constructor's arguments; OK, also bound to Enter, closes it.
 */
using System;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core
{
    /// <summary>
    /// Help > About window: product, subtitle, version and build date.
    /// </summary>
    public partial class About : Form
    {
        public About(string date, string version, string subTitle)
        {
            InitializeComponent();
            labelSubTitle.Text = subTitle;
            labelVersion.Text = "Version " + version;
            labelDate.Text = "Built " + date;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
