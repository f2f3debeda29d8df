using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Up to five attenuation steps, "Atten0" to "Atten4" in the order of the analyzer's list.
    /// </summary>
    internal class AttenuationMain : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;
        internal NFCCheckedBox button4;

        public AttenuationMain()
        {
            button0 = AddCheckBox(0, "Atten0", Send("Atten0"), false);
            button1 = AddCheckBox(1, "Atten1", Send("Atten1"), false);
            button2 = AddCheckBox(2, "Atten2", Send("Atten2"), false);
            button3 = AddCheckBox(3, "Atten3", Send("Atten3"), false);
            button4 = AddCheckBox(4, "Atten4", Send("Atten4"), false);
            MakeGroup(button0, button1, button2, button3, button4);
            AddButton(5, "Back", To("SH_Attenuation"));
        }

        /// <summary>
        /// One label a step; steps the list does not have are hidden.
        /// </summary>
        public void UpdateLabels(string[] labels)
        {
            NFCCheckedBox[] buttons = { button0, button1, button2, button3, button4 };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Visible = i < labels.Length;
                if (i < labels.Length)
                    buttons[i].Text = labels[i];
            }
        }
    }
}
