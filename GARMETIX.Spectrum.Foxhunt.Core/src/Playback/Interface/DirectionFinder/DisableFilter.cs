using System;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    /// <summary>
    /// Pop-up of ZoomedDFView: disables or enables the DF records whose signal level and quality
    /// lie in the chosen ranges, over the visible window or the whole file, replacing or adding to
    /// the current selection.
    /// </summary>
    public partial class DisableFilter : UserControl
    {
        public delegate void DisableFilterEventHandler(object sender, DisableFilterEventArgs e);

        public DisableFilter()
        {
            InitializeComponent();
        }

        public event DisableFilterEventHandler Input;

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            OnInput(false);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            OnInput(true);
        }

        private void OnInput(bool ignore)
        {
            Input?.Invoke(this, new DisableFilterEventArgs
            {
                Ignore = ignore,
                Disable = radioDisable.Checked,
                ApplyToAll = checkApplyToAll.Checked,
                Append = checkAppend.Checked,
                SignalMin = (int)numSignalMin.Value,
                SignalMax = (int)numSignalMax.Value,
                QualityMin = (int)numQualityMin.Value,
                QualityMax = (int)numQualityMax.Value
            });
        }
    }

    public class DisableFilterEventArgs : EventArgs
    {
        /// <summary>The pop-up was dismissed: nothing changes.</summary>
        public bool Ignore;
        /// <summary>Whole file rather than the visible window.</summary>
        public bool ApplyToAll;
        /// <summary>Keep the current selection and add to it.</summary>
        public bool Append;
        /// <summary>Disable the matching records (false: enable them).</summary>
        public bool Disable;
        public int SignalMin;
        public int SignalMax;
        public int QualityMin;
        public int QualityMax;
    }
}
