using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    /// <summary>
    /// One file row under an M_FileProgress header: the file's name, its start and stop, and its
    /// span on the shared time bar, shaded grey while the slider is outside it.
    /// </summary>
    public partial class M_FileProgressSub : UserControl
    {
        public M_FileProgressSub(string file, DateTime start, DateTime stop, int startInt, int stopInt)
        {
            InitializeComponent();
            // Same scale as the header bar, so the rows line up under it.
            this.trackBar.TotalMinimum = -1;
            this.trackBar.TotalMaximum = int.MaxValue;
            this.trackBar.RangeMinimum = startInt;
            this.trackBar.RangeMaximum = stopInt;

            labelFile.Text = file;
            labelStart.Text = start.ToString("MM/dd/yyyy @ HH:mm:ss.fff");
            labelStop.Text = stop.ToString("MM/dd/yyyy @ HH:mm:ss.fff");
            SliderTime = 0;
        }

        public int SliderTime
        {
            set
            {
                trackBar.IndicatorValue = value;
                bool inside = trackBar.IndicatorValue >= trackBar.RangeMinimum && trackBar.IndicatorValue <= trackBar.RangeMaximum;
                this.BackColor = inside ? Color.FromKnownColor(KnownColor.White) : Color.FromArgb(224, 224, 224);
            }
        }
    }
}
