/*
 * Fills a top-down panel with eight clickable pictures, a given legend bitmap and a mirrored copy
 * for each of four colour scales. Clicking a picture reports its tag through ColorSelected.
 * Nothing shows until Setup runs, and each call replaces the pictures from the one before.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorSelection = GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ColorSelectionEventArgs.ColorSelection;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls
{
    /// <summary>
    /// Popup that lists the waterfall colour scales, each as drawn and reversed, in the order of
    /// ColorSelection. Clicking a legend raises ColorSelected with its value.
    /// </summary>
    public partial class SpectrogramColorSelector : UserControl
    {
        public delegate void ColorSelectedEventHandler(object sender, ColorSelectionEventArgs e);
        public event ColorSelectedEventHandler ColorSelected;

        public SpectrogramColorSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the four legends; the reversed ones are their mirror images.
        /// </summary>
        public void Setup(Bitmap normal, Bitmap orange, Bitmap pink, Bitmap grey)
        {
            legendsPanel.Controls.Clear();
            AddLegend(normal, ColorSelection.Normal);
            AddLegend(orange, ColorSelection.Orange);
            // Grey is added before Pink, against the parameter order; each picture's tag, not its
            // position, decides what a click reports.
            AddLegend(grey, ColorSelection.Grey);
            AddLegend(pink, ColorSelection.Pink);
        }

        private void AddLegend(Bitmap legend, ColorSelection selection)
        {
            // Cloning gives the mirrored picture its own bitmap, so flipping it leaves the
            // unreversed picture untouched.
            var reversed = (Bitmap)legend.Clone();
            reversed.RotateFlip(RotateFlipType.RotateNoneFlipX);
            AddPicture(legend, selection);
            // selection + 1 tags the mirror with the next ColorSelection value, so each reversed
            // entry must sit right after its base entry in that enum.
            AddPicture(reversed, selection + 1);
        }

        private void AddPicture(Bitmap image, ColorSelection selection)
        {
            // A width of 292 plus the 4 + 4 margin fills the 300-pixel panel, and eight pictures
            // of 20 + 2 + 2 plus the panel's 2 + 2 padding give its height of 196.
            var picture = new PictureBox
            {
                Image = image,
                Size = new Size(292, 20),
                Margin = new Padding(4, 2, 4, 2),
                SizeMode = PictureBoxSizeMode.StretchImage,
                Cursor = Cursors.Hand,
                Tag = selection
            };
            picture.Click += Legend_Click;
            legendsPanel.Controls.Add(picture);
        }

        private void Legend_Click(object sender, EventArgs e)
        {
            ColorSelected?.Invoke(this, new ColorSelectionEventArgs((ColorSelection)((Control)sender).Tag));
        }
    }
}
