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
    /// Control for the Ciracle Search Sub Menu.
    /// </summary>
    internal partial class CircleSearch : PopedContainer
    {
        private PoperContainer _host;

        private FrequencyClass _startFreq = new FrequencyClass(0.01);
        private FrequencyClass _stopFreq = new FrequencyClass(1000.0);

        private Point location;

        private PoperContainer numPadContainer;
        private NumPad numPad1 = new NumPad();

        /// <summary>
        /// Constructor to create new instance of the <see cref="CircleSearch"/> control.
        /// </summary>
        public CircleSearch()
        {
            InitializeComponent();
            // Set through the properties after InitializeComponent because the setters write the
            // button text. Start is set first, so 0.01 is never pushed up by the old stop value.
            StartFrequency = 0.01;
            StopFrequency = 1000.0;
            IsInputing = false;

            // Tracks where the host sits so it can be reopened in the same place after the pad
            // closes.
            this.VisibleChanged += CircleSearch_VisibleChanged;

            // One pad and container are shared by both frequency buttons. Each click rewires the
            // title, default and output action.
            numPadContainer = new PoperContainer(numPad1);
            numPadContainer.Closing += NumPadContainer_Closing;
            numPad1.BackColor = Color.White;
            numPad1.Input += Event_NumPadChanged;
        }

        /// <summary>
        /// Raised when the circle search button is pressed.
        /// </summary>
        public event PopedContainer.EventHandler SearchButtonPressed;

        public override PoperContainer HostContainer
        {
            get => _host;
            set
            {
                _host = value;
                // Lets this panel veto closing of its host while the pad is open.
                _host.Closing += _host_Closing;
            }
        }

        /// <summary>
        /// Gets or sets the start frequency.
        /// </summary>
        internal double StartFrequency
        {
            get => _startFreq.Value;
            set
            {
                _startFreq.Value = value;
                // Keeps start <= stop. With stop at 500, entering a start of 800 moves stop to 800
                // too.
                if (value > _stopFreq.Value)
                {
                    _stopFreq.Value = _startFreq.Value;
                }

                this.buttonStart.Text = _startFreq.ToString(); ;
                this.buttonStop.Text = _stopFreq.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the stop frequency.
        /// </summary>
        internal double StopFrequency
        {
            get => _stopFreq.Value;
            set
            {
                _stopFreq.Value = value;
                // Keeps start <= stop. With start at 300, entering a stop of 200 moves start to
                // 200 too.
                if (value < _startFreq.Value)
                {
                    _startFreq.Value = _stopFreq.Value;
                }

                this.buttonStart.Text = _startFreq.ToString(); ;
                this.buttonStop.Text = _stopFreq.ToString();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether gets or sets a value showing whether the numPad is shown.
        /// </summary>
        private bool IsInputing { get; set; }

        /// <summary>
        /// Client has requested to close the menu.
        /// </summary>
        /// <param name="sender">control of originator.</param>
        /// <param name="e">extra event arguments.</param>
        private void _host_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // user is trying to exit, we design it cannot be closed when numPad is shown.
            if (IsInputing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The Circle Search Button is pressed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event arguments.</param>
        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            // notify
            SearchButtonPressed?.Invoke(this, new PropertyChangedEventArgs("GMF Circle Search Ready"));

            // request to close the container
            this.HostContainer.Close();
        }

        /// <summary>
        /// The Start frequency button is pressed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event arguments.</param>
        private void ButtonStart_Click(object sender, EventArgs e)
        {
            numPad1.Default = _startFreq.ToString();
            numPad1.Type = NumPad.NumPadType.DoubleType;
            numPad1.Title = "Circle Search Start Frequency";
            numPad1.Units = "dB";
            numPad1.SetOutputDoubleAction = new System.Action<double>((value) =>
            {
                // Goes through the property so the clamp and both button captions apply.
                StartFrequency = value; ;
            });
            // Set before Show so that a close request on the host while the pad opens is
            // cancelled.
            IsInputing = true;
            numPadContainer.Show(buttonStart);
        }

        /// <summary>
        /// The Stop frequency button is pressed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">event arguments.</param>
        private void ButtonStop_Click(object sender, EventArgs e)
        {
            numPad1.Default = _stopFreq.ToString();
            numPad1.Type = NumPad.NumPadType.DoubleType;
            numPad1.Title = "Circle Search Stop Frequency";
            numPad1.Units = "dB";
            numPad1.SetOutputDoubleAction = new System.Action<double>((value) =>
            {
                // Goes through the property so the clamp and both button captions apply.
                StopFrequency = value; ;
            });
            // Set before Show so that a close request on the host while the pad opens is
            // cancelled.
            IsInputing = true;
            numPadContainer.Show(buttonStop);
        }

        /// <summary>
        /// the visibility of the control has been changed.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">the event arguments.</param>
        private void CircleSearch_VisibleChanged(object sender, EventArgs e)
        {
            location = new Point(this.HostContainer.Left, this.HostContainer.Top);
        }

        /// <summary>
        /// Any pad input hides the pad, which ends input through NumPadContainer_Closing.
        /// </summary>
        private void Event_NumPadChanged(object sender, DisplayEventArgs e) => numPadContainer.Hide();

        private void NumPadContainer_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Cleared first so the host can close normally again, then the host is reshown at the
            // recorded position.
            IsInputing = false;
            HostContainer.Show(location);
        }
    }
}
