/*
 * Raises StartFreq, StopFreq or FreqStep for the three range buttons, and returns to Main on Back.
 * The designer passes null for rows 3 and 4, so those slots hold no button and no handler exists
 * for them.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    /// <summary>
    /// Search range: pads for the start and stop frequencies and the step.
    /// </summary>
    internal partial class SearchMain : ButtonPage
    {
        public SearchMain() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("StartFreq"));

        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("StopFreq"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("FreqStep"));

        private void button5_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("Main");
        }
    }
}
