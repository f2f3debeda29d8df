/*
 * The meter's top page. Meter and History Length raise NONE and then move the panel to DMMHWMain
 * or DMMHistory. Clear History raises CLEARHISTORY, and each toggle box raises one of two titles
 * chosen by its Checked state.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    /// <summary>
    /// The first page: meter and history pages, clear, pause, measurement lines, and unlocking the meter.
    /// </summary>
    internal partial class DMMMain : ButtonPage
    {
        public DMMMain() => InitializeComponent();

        /// <summary>
        /// The designer starts this button disabled, so the meter page can only be reached once
        /// something enables it.
        /// </summary>
        private void button0_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("DMMHWMain");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("DMMHistory");
        }

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("CLEARHISTORY"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs(button3.Checked ? "PAUSE" : "UNPAUSE"));

        private void button4_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs(button4.Checked ? "HIDEMARKERS" : "SHOWMARKERS"));

        /// <summary>
        /// Unchecking sends LOCK, the same title that DMMHWMain's Lock Meter sends.
        /// </summary>
        private void button5_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs(button5.Checked ? "UNLOCK" : "LOCK"));
    }
}
