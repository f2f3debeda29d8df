using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    /// <summary>
    /// Meter control: locking the meter's front panel, which also starts polling it.
    /// </summary>
    internal partial class DMMHWMain : ButtonPage
    {
        public DMMHWMain() => InitializeComponent();

        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("LOCK"));

        private void button5_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("DMMMain");
        }
    }
}
