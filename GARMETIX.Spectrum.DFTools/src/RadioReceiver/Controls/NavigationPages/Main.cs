/*
 * Gives the six buttons of the radio home page two kinds of action. Frequency and Volume only
 * raise their command names. Mode, Squelch, Bandwidth and Search raise "NONE" and then switch
 * page. The strings given to GoToPage are the Name values the target pages set in their designers,
 * such as DemodulationMain.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    /// <summary>
    /// The first page: frequency and volume pads, and the way to the mode, squelch, bandwidth and search pages.
    /// </summary>
    internal partial class Main : ButtonPage
    {
        public Main() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("Frequency"));

        private void button1_Click(object sender, EventArgs e)
        {
            // The four navigating handlers share this send-then-switch pattern, so a change to it
            // belongs in all four.
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("DemodulationMain");
        }

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("Volume"));

        private void button3_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("SquelchMain");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("BandwidthMain");
        }

        private void button5_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("SearchMain");
        }
    }
}
