using System.Windows.Forms;
using System.Windows.Forms.Design;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Drop-down number pad for the settings grid. The editor sets np's starting value and type,
    /// shows this control, and reads np.OutputDouble or np.OutputInt once the pad's Enter or Cancel
    /// has closed the drop-down (Cancel leaves the outputs at the starting value).
    /// </summary>
    public partial class PropertyEditorKpd : UserControl
    {
        /// <summary>
        /// Set by the editor so the pad can close the drop-down.
        /// </summary>
        public IWindowsFormsEditorService _wfes;

        public PropertyEditorKpd(string title)
        {
            InitializeComponent();
            np.Title = title;
        }

        public PropertyEditorKpd(string title, int value) : this(title)
        {
            np.DefaultIntValue = value;
        }

        public NumPad.NumPadType NumpadType
        {
            get { return np.Type; }
            set { np.Type = value; }
        }

        private void np_Input(object sender, DisplayEventArgs e)
        {
            if (_wfes != null)
                _wfes.CloseDropDown();
        }
    }
}
