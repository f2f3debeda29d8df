using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.Core.DocViewers
{
    /// <summary>
    /// Help > User Manual: writes the PDF it is given to a temporary file and opens that file in
    /// the system's PDF reader.
    /// </summary>
    public partial class PdfViewer : Form
    {
        private readonly string path;

        public PdfViewer(byte[] pdf)
        {
            InitializeComponent();
            path = PathCreator.GetTempFileName("pdf");
            File.WriteAllBytes(path, pdf);
            labelPath.Text = path;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The manual could not be opened:\n\n" + ex.Message, "User Manual", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
