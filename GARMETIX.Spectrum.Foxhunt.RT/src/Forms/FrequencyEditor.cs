using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Drop-down frequency entry for the settings grid: a frequency pad that starts at FrequencyValue
    /// (a number, optionally followed by a unit) and leaves the entered number there on Enter.
    /// Cancel keeps FrequencyValue as it was.
    /// </summary>
    public partial class FrequencyEditor : UserControl
    {
        /// <summary>
        /// Set by the editor so the pad can close the drop-down.
        /// </summary>
        public IWindowsFormsEditorService _wfes;

        private string frequencyValue = "";

        public FrequencyEditor()
        {
            InitializeComponent();
            np.Type = NumPad.NumPadType.Frequency;
        }

        public string FrequencyValue
        {
            get { return frequencyValue; }
            set
            {
                frequencyValue = value ?? "";
                np.Default = frequencyValue;
            }
        }

        private void np_Input(object sender, DisplayEventArgs e)
        {
            if (e.Button == DisplayEventArgs.ButtonType.OK)
                frequencyValue = np.OutputDouble.ToString(CultureInfo.CurrentCulture);
            if (_wfes != null)
                _wfes.CloseDropDown();
        }
    }
}
