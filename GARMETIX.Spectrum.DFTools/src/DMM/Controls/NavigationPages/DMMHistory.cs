/*
 * Lets the user choose a chart history of 30, 60, 90 or 120 minutes. Each button raises
 * InputButtonPressed with a HISTORYLENGTH title that carries its minutes, and Back returns the
 * panel to DMMMain.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    /// <summary>
    /// How many minutes of readings the chart keeps.
    /// </summary>
    internal partial class DMMHistory : ButtonPage
    {
        public DMMHistory() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("HISTORYLENGTH30"));

        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("HISTORYLENGTH60"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("HISTORYLENGTH90"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("HISTORYLENGTH120"));

        private void button5_Click(object sender, EventArgs e)
        {
            // The event is raised synchronously, so listeners receive NONE before the panel
            // changes page.
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("DMMMain");
        }
    }
}
