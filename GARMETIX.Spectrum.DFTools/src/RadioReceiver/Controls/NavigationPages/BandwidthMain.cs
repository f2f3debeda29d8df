/*
 * Raises a title through InputButtonPressed for each of five bandwidth buttons, which
 * RXInterface.UpdateHardware turns into a hardware bandwidth. The sixth button goes back to the
 * main page.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    /// <summary>
    /// IF bandwidths; the panel checks the reported one and enables those the mode permits.
    /// </summary>
    internal partial class BandwidthMain : ButtonPage
    {
        public BandwidthMain() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("BW3"));

        /// <summary>
        /// BW15 has no case of its own in BandwidthFromTitle and gets 15 kHz through its default.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("BW15"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("BW30"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("BW110"));

        private void button4_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("BW220"));

        private void button5_Click(object sender, EventArgs e)
        {
            // NONE matches no case in UpdateHardware, so it changes no setting. It is raised
            // before the page switches to Main.
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("Main");
        }
    }
}
