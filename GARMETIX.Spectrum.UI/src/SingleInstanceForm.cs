using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Base form of the main window. That only one copy of the program runs is kept by its start-up
    /// (the single-instance splash loader); the form itself adds nothing to Form.
    /// </summary>
    public class SingleInstanceForm : Form
    {
    }
}
