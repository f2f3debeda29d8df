/*
 * Holds one search frequency and lets the user change it through a number pad that opens over the
 * frequency button. While the pad is open, IsInputing is true and the host's Closing handler
 * cancels every close, so the search pad stays up. When the pad's container closes, IsInputing is
 * cleared and the host is shown again at the position recorded on its last visibility change. The
 * value entered in the pad comes back through SetOutputDoubleAction into SearchFrequency, which
 * also rewrites the button text.
 */
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    /// <summary>
    /// Pop-up pad for a single-frequency records search around the map centre: the databases to
    /// search and one frequency. Search raises "GMF Freq Search Ready". Built like CircleSearch.
    /// </summary>
    internal partial class FrequencySearch : PopedContainer
    {
        private PoperContainer _host;
        private FrequencyClass _frequency = new FrequencyClass(100.0);
        /// <summary>
        /// Screen position of the host, taken on each visibility change and used to show the host
        /// again after the pad closes.
        /// </summary>
        private Point location;
        private PoperContainer numPadContainer;
        private NumPad numPad1 = new NumPad();

        public FrequencySearch()
        {
            InitializeComponent();
            // Setting the property rather than the field also writes the button's text.
            SearchFrequency = 100.0;
            // Reads HostContainer, so the host must be assigned before this control first changes
            // visibility.
            this.VisibleChanged += (s, e) => location = new Point(this.HostContainer.Left, this.HostContainer.Top);

            numPadContainer = new PoperContainer(numPad1);
            numPadContainer.Closing += NumPadContainer_Closing;
            numPad1.BackColor = Color.White;
            // Any input hides the pad's container, which raises its Closing and so runs
            // NumPadContainer_Closing.
            numPad1.Input += (s, e) => numPadContainer.Hide();
        }

        public event PopedContainer.EventHandler SearchButtonPressed;

        public override PoperContainer HostContainer
        {
            get => _host;
            set
            {
                _host = value;
                // Each assignment adds a handler to the new host; a close is refused for as long
                // as IsInputing is true.
                _host.Closing += (s, e) => e.Cancel = IsInputing;
            }
        }

        internal double SearchFrequency
        {
            get => _frequency.Value;
            set
            {
                _frequency.Value = value;
                this.buttonFrequency.Text = _frequency.ToString();
            }
        }

        private bool IsInputing { get; set; }

        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            // Listeners are notified before the host closes.
            SearchButtonPressed?.Invoke(this, new PropertyChangedEventArgs("GMF Freq Search Ready"));
            this.HostContainer.Close();
        }

        private void ButtonFrequency_Click(object sender, EventArgs e)
        {
            numPad1.Default = _frequency.ToString();
            numPad1.Type = NumPad.NumPadType.DoubleType;
            numPad1.Title = "Search Frequency";
            numPad1.Units = "MHz";
            // The pad writes back through SearchFrequency, so the button text follows the entered
            // value.
            numPad1.SetOutputDoubleAction = new System.Action<double>((value) => SearchFrequency = value);
            // Set before Show, so any host close that opening the pad causes is cancelled.
            IsInputing = true;
            numPadContainer.Show(buttonFrequency);
        }

        private void NumPadContainer_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            IsInputing = false;
            // Shows the host again at the spot recorded on its last visibility change.
            HostContainer.Show(location);
        }
    }
}
