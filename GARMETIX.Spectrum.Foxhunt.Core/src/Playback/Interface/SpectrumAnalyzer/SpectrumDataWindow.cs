/*
 * Connects a frequency box to a FrequencyVsTimeView. Setup gives the view the SA data source and
 * sets the box's range and starting value from it. Later edits to the box rebuild the view at the
 * new frequency, and CurrentTime and Release pass straight through to the view.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer
{
    /// <summary>
    /// SA page of standalone playback: power over time at one frequency (FrequencyVsTimeView),
    /// starting at the frequency of the file's strongest signal.
    /// </summary>
    public partial class SpectrumDataWindow : UserControl
    {
        public SpectrumDataWindow()
        {
            InitializeComponent();
        }

        public void CurrentTime(int index)
        {
            frequencyVsTimeView.UpdateCurrent(index);
        }

        public void Release()
        {
            frequencyVsTimeView.Release();
        }

        public void Setup(DataSourceSA dataSource)
        {
            frequencyVsTimeView.DataSource = dataSource;
            // A null or empty source is still given to the view, but the box keeps its old range
            // and no data is generated.
            if (dataSource != null && dataSource.HasData)
            {
                numFrequency.Minimum = (decimal)dataSource.MinimumFrequency;
                numFrequency.Maximum = (decimal)dataSource.MaximumFrequency;
                // Assigning Value raises ValueChanged only when the value differs, so the explicit
                // call below builds the view even when it does not.
                numFrequency.Value = (decimal)dataSource.MaximumPowerFrequency;
                frequencyVsTimeView.GenerateOverallData(dataSource.MaximumPowerFrequency);
            }
        }

        private void NumFrequency_ValueChanged(object sender, EventArgs e)
        {
            // Edits made before Setup, or after a null source, are ignored.
            if (frequencyVsTimeView.DataSource != null)
                frequencyVsTimeView.GenerateOverallData((double)numFrequency.Value);
        }
    }
}
