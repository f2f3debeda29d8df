/*
 * Sends one of four squelch commands, SquelchSet, SquelchUp, SquelchDown or SquelchStep, as the
 * PropertyName of the event. Back sends "NONE" and returns to Main.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages
{
    /// <summary>
    /// Squelch level: a pad for the level, steps up and down, and a pad for the step.
    /// </summary>
    internal partial class SquelchMain : ButtonPage
    {
        public SquelchMain() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("SquelchSet"));

        /// <summary>
        /// Up and Down carry no amount in the event, so the step size is decided wherever the
        /// command is handled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("SquelchUp"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("SquelchDown"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("SquelchStep"));

        private void button5_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("Main");
        }
    }
}
