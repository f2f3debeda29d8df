using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Receiver
{
    /// <summary>
    /// RX page of standalone playback: the receiver's S-meter over the record indices, one series
    /// per tuning (ReceiverSection), with a line at the playback position.
    /// </summary>
    public partial class ReceiverDataWindow : UserControl
    {
        public ReceiverDataWindow()
        {
            InitializeComponent();
        }

        public void CurrentTime(int index)
        {
            StripLine stripLine = view.ChartAreas[0].AxisX.StripLines[0];
            // As in the other pages: one strip at the index instead of a repeating one.
            stripLine.Interval = double.MaxValue;
            stripLine.IntervalOffset = index;
        }

        public void Release()
        {
            for (int i = 0; i < view.Series.Count; i++)
                view.Series[i].Points.Clear();
            view.Series.Clear();
        }

        public void Setup(DataSourceRX dataSource)
        {
            if (dataSource == null || !dataSource.HasData)
                return;

            view.Series.Clear();
            foreach (ReceiverSection section in dataSource.ReceiverSections)
            {
                Series s = view.Series.Add(string.Format("{0} MHz {1} {2} ({3})", section.Frequency, section.DemodulationMode, section.Bandwidth, view.Series.Count));
                s.ChartType = SeriesChartType.FastLine;
                s.Points.DataBindXY(section.X_IndexNumber, section.Y_SMeter);
            }
            view.ChartAreas[0].AxisX.Minimum = 0;
            view.ChartAreas[0].AxisX.Maximum = dataSource.NumberRecords - 1;
        }
    }
}
