using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// button4 shows the CALVEFEN records; CALVEFENIndicators enables it once a search has
    /// completed. Back returns to HomePage.
    /// </summary>
    internal class MarkersMain : ButtonPage
    {
        internal NFCCheckedBox button4;

        public MarkersMain()
        {
            HomePage = "Main";
            AddButton(0, "Marker 1", To("M1"));
            AddButton(1, "Marker 2", To("M2"));
            AddButton(2, "Marker 3", To("M3"));
            AddButton(3, "Marker 4", To("M4"));
            button4 = AddCheckBox(4, "CALVEFEN", null);
            button4.Enabled = false;
            AddButton(5, "Back", (sender, e) => To(HomePage)(sender, e));
        }
    }
}
