/*
 * Chooses free-run or single sweeps with a grouped pair of check boxes and offers a Take Trace
 * command beside them; Back returns to Main.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Free run or single sweeps; Take Trace (button2) shows once Single is selected.
    /// </summary>
    internal class TriggerMain : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCButton button2;

        public TriggerMain()
        {
            button0 = AddCheckBox(0, "Free Run", Send("Free Run"), false);
            button1 = AddCheckBox(1, "Single", Send("Single"), false);
            MakeGroup(button0, button1);
            button2 = AddButton(2, "Take Trace", Send("Take Trace"));
            button2.Visible = false;
            // Only a change of button0 drives this, so Take Trace stays hidden until button0
            // changes state, then shows exactly while button0 is unchecked.
            button0.CheckedChanged += (sender, e) => button2.Visible = !button0.Checked;
            AddButton(5, "Back", To("Main"));
        }
    }
}
