using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// The page of one marker slot: button0 puts it on trace 1, button1 on trace 2. Commands are
    /// "M{n} ...", with the marker digit at character 1 and the trace digit at character 4.
    /// </summary>
    internal class MarkerPage : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;

        protected MarkerPage(string marker)
        {
            button0 = AddCheckBox(0, "Trace 1", Toggle(marker + " T1 On", marker + " T1 Off"));
            button1 = AddCheckBox(1, "Trace 2", Toggle(marker + " T2 On", marker + " T2 Off"));
            AddButton(2, "Edit", Send(marker + " Edit"));
            AddButton(3, "To Peak", Send(marker + " To Peak"));
            AddButton(4, "Position", (sender, e) =>
            {
                OnInputButtonPressed("NONE");
                GoToPage("MarkerPosition", marker);
            });
            AddButton(5, "Back", To("MarkersMain"));
        }
    }

    internal class M1 : MarkerPage
    {
        public M1() : base("M1") { }
    }

    internal class M2 : MarkerPage
    {
        public M2() : base("M2") { }
    }

    internal class M3 : MarkerPage
    {
        public M3() : base("M3") { }
    }

    internal class M4 : MarkerPage
    {
        public M4() : base("M4") { }
    }
}
