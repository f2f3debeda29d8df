using System;
using System.ComponentModel;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    /// <summary>
    /// The DF filter page: once the file's FilterEngine has kept the records taken on the move,
    /// offers the frequencies, modes and orientations found, runs the user's query and hands the
    /// records that pass on for processing onto the map.
    /// </summary>
    public partial class FilteringView : UserControl
    {
        private readonly FilterEngine Engine;
        private FilterEngineEventArgs LastResult;

        /// <summary>
        /// Subscribes to the engine shared through dfe. Release must be called when the view is
        /// dropped, or the engine's events keep it alive and updating.
        /// </summary>
        public FilteringView(DataFileEngine dfe)
        {
            InitializeComponent();
            Engine = dfe.FilterEngine;
            Engine.FilterLoading += Engine_FilterLoading;
            Engine.FilterLoadingProgressChanged += Engine_FilterLoadingProgressChanged;
            Engine.FilterDefaultsDetermined += Engine_FilterDefaultsDetermined;
            Engine.FilteredResultsUpdated += Engine_FilteredResultsUpdated;
        }

        public event EventHandler FilterLoading;
        public event ProgressChangedEventHandler FilterLoadingProgressChanged;
        public event DataFileFilterEngineEventHandler RequestToProcess;

        public void Release()
        {
            Engine.FilterLoading -= Engine_FilterLoading;
            Engine.FilterLoadingProgressChanged -= Engine_FilterLoadingProgressChanged;
            Engine.FilterDefaultsDetermined -= Engine_FilterDefaultsDetermined;
            Engine.FilteredResultsUpdated -= Engine_FilteredResultsUpdated;
            LastResult = null;
        }

        private void ButtonFilter_Click(object sender, EventArgs e)
        {
            // Reachable only after the defaults arrive, because buttonFilter starts disabled. By
            // then index 0 is selected, so SelectedItem holds a string.
            Engine.FilterRecords(new FilterEngineQuery((string)comboFrequency.SelectedItem, checkCW.Checked, checkAM.Checked, checkFMN.Checked, checkFMW.Checked,
                checkNormal.Checked, checkInverted.Checked, (int)numSignalMin.Value, (int)numSignalMax.Value, (int)numQualityMin.Value, (int)numQualityMax.Value,
                checkDisabled.Checked));
        }

        private void ButtonProcess_Click(object sender, EventArgs e)
        {
            // LastResult is null before the first result arrives and after Release.
            if (LastResult != null)
                RequestToProcess?.Invoke(LastResult);
        }

        private void Engine_FilterDefaultsDetermined(DataFileFilterEngineDefaultEventArgs e)
        {
            comboFrequency.Items.Clear();
            comboFrequency.Items.Add("All Frequencies");
            // With no records only the "All Frequencies" entry exists, which keeps SelectedIndex 0
            // valid.
            if (e.RecordsAvailable)
                comboFrequency.Items.AddRange(e.Frequencies);
            comboFrequency.SelectedIndex = 0;

            // Only what the records hold can be chosen; all of it is chosen to start with.
            checkCW.Enabled = checkCW.Checked = e.CW;
            checkAM.Enabled = checkAM.Checked = e.AM;
            checkFMN.Enabled = checkFMN.Checked = e.FMN;
            checkFMW.Enabled = checkFMW.Checked = e.FMW;
            checkNormal.Enabled = checkNormal.Checked = e.Normal;
            checkInverted.Enabled = checkInverted.Checked = e.Inverted;
            buttonFilter.Enabled = e.RecordsAvailable;
            labelResult.Text = e.RecordsAvailable ? "Choose the records to process." : "No bearings were taken while moving.";

            // The starting query runs at once, so the count label and the Process button reflect
            // it without a click.
            if (e.RecordsAvailable)
                ButtonFilter_Click(this, EventArgs.Empty);
        }

        private void Engine_FilteredResultsUpdated(FilterEngineEventArgs e)
        {
            // Process hands on this result, not the controls' current state, even if they have
            // changed since.
            LastResult = e;
            labelResult.Text = string.Format("{0} of {1} bearings pass ({2} taken while moving).", e.FilteredRecordsCount, e.UnfilteredCount, e.FilteredSpeedRecordsCount);
            buttonProcess.Enabled = e.FilteredRecordsCount > 0;
        }

        private void Engine_FilterLoading(object sender, EventArgs e)
        {
            // Raised again with this view as the sender.
            FilterLoading?.Invoke(this, e);
        }

        private void Engine_FilterLoadingProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FilterLoadingProgressChanged?.Invoke(this, e);
        }
    }
}
