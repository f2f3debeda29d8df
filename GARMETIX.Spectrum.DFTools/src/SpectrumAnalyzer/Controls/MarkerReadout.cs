/*
 * Draws a compact marker readout: a small marker icon with its label on the top row and a
 * caller-supplied reading beneath it, all inside a frame painted in the background colour. Setting
 * MarkerGraphic picks both the icon from the project resources and the label text, while
 * UpdatePowerLevel only swaps the reading. Both mark the control for repaint, and OnPaint draws
 * the current state each time. The constructor selects the first marker so an image exists before
 * the first paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls
{
    public class MarkerReadout : Control
    {
        #region Private Variables

        /// <summary>
        /// Holds the last value assigned through MarkerGraphic, even a value that matches none of
        /// the four switch cases.
        /// </summary>
        private MarkerType markerGraphic;
        private Bitmap markerImage;
        private string markerName;
        /// <summary>
        /// Reading drawn on the second row; it stays null until UpdatePowerLevel is first called.
        /// </summary>
        private string markerText;
        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Public propeties
        
        public enum MarkerType : int
        {
            One,
            Two,
            Three,
            Four,
        };

        public MarkerType MarkerGraphic
        {
            get
            {
                return markerGraphic;                
            }

            set
            {
                markerGraphic = value;
                // An enum value outside the four named members matches no case, so the previous
                // image and label stay while markerGraphic still records the new value.
                switch (markerGraphic)
                {
                    case MarkerType.One:
                        markerImage = GARMETIX.Spectrum.DFTools.Properties.Resources.M1;
                        markerName = "M1:";                      
                        break;
                    case MarkerType.Two:
                        markerImage = GARMETIX.Spectrum.DFTools.Properties.Resources.M2;
                        markerName = "M2:";
                        break;
                    case MarkerType.Three:
                        markerImage = GARMETIX.Spectrum.DFTools.Properties.Resources.M3;
                        markerName = "M3:";
                        break;
                    case MarkerType.Four:
                        markerImage = GARMETIX.Spectrum.DFTools.Properties.Resources.M4;
                        markerName = "M4:";
                        break;
                }
                // Requests a repaint so the new icon and label appear without the caller
                // refreshing the control.
                Invalidate();
            }
        }
        #endregion
        #region Constructors
        public MarkerReadout()
            : base()
        {
            InitializeComponent();
            // Goes through the property setter rather than the field, so markerImage and
            // markerName are set before OnPaint can run.
            MarkerGraphic = MarkerType.One;

            // Double buffering avoids flicker on each repaint triggered by the setter and
            // UpdatePowerLevel.
            this.DoubleBuffered = true;
        }
        #endregion

        public void UpdatePowerLevel(string markerString)
        {
            markerText = markerString;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SolidBrush drawbrush = new SolidBrush(this.ForeColor);
            Pen framepen = new Pen(this.BackColor, 2);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;      
            // Layout is in fixed pixels: a 12 by 11 icon at (1,1), the label starting at x = 14
            // beside it, and the reading at y = 14 on the next row, so the Font must fit these
            // offsets.
            e.Graphics.DrawImage(markerImage, 1, 1, 12, 11);
            e.Graphics.DrawString(markerName, this.Font, drawbrush, 14, 0, StringFormat.GenericTypographic);
            e.Graphics.DrawString(markerText, this.Font, drawbrush, 2, 14, StringFormat.GenericTypographic);
            // The 2-pixel frame uses BackColor, and its rectangle ends at Width-2 and Height-2 to
            // keep the right and bottom edges of the line within the control.
            e.Graphics.DrawRectangle(framepen, 0, 0, this.Width-2, this.Height-2);
        }

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

      
        #endregion
        #region Private Methods

        //put the designer code in a designated region
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion Private Methods

    }
}
