/*
 * Turns each button click into a command whose PropertyName names the choice, raised through
 * OnInputButtonPressed. The five mode handlers only send the mode name. Back sends "NONE" and then
 * moves to the page named Main.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    /// <summary>
    /// Demodulation modes; the panel checks the button of the mode the receiver reports.
    /// </summary>
    internal partial class DemodulationMain : ButtonPage
    {
        public DemodulationMain() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("FM"));

        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("AM"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("LSB"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("USB"));

        private void button4_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("CW"));

        private void button5_Click(object sender, EventArgs e)
        {
            // "NONE" goes out before the page change, the same order that the spectrum pages' To
            // helper keeps.
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("Main");
        }
    }
}
