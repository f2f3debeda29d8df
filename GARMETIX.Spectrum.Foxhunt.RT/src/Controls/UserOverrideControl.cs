/*
 * A per-user panel for taking over nodes held by another user. It lists the affected nodes as
 * checked entries, shows the user's contact details, and gates the Connect button behind an
 * optional override pin with limited tries. An optional countdown runs on a one-second WinForms
 * timer and disables the panel when it expires. Connect reports the checked node IDs through
 * AffectedNodes and ConnectClicked. The timer stops once every listed node has been taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
    public partial class UserOverrideControl : UserControl
    {
        /// <summary>
        /// Shared by all instances and never reset, so panels are numbered 1, 2, 3… in creation
        /// order.
        /// </summary>
        static int GlobalID = 0;
        int id;
        private string overridePin = string.Empty;
        private bool overridePinRequired = false;

        Timer TimeOut = new Timer();
        /// <summary>
        /// Set once when the control is created, so the countdown runs from construction, not from
        /// when the panel is shown.
        /// </summary>
        DateTime TimeOutStartTime = DateTime.Now;
        TimeSpan timeOutTimeRemaining = TimeSpan.Zero;

        UserInformation user = new UserInformation();

        #region Constructor

        public UserOverrideControl(double timeOut)
        {
            InitializeComponent();

            AllNodes = new List<int>();
            AffectedNodes = new List<int>();

            // ID must be set before TimeOutTimeRemaining, which rewrites the group box caption
            // using ID.
            ID = GlobalID = GlobalID + 1;
            User = new UserInformation();
            OverridePin = string.Empty;
            PinTriesRemaining = 3;
            // TimeOutinMS must be set before TimeOutTimeRemaining, whose setter does nothing while
            // TimeOutinMS is 0. A timeOut of 0 leaves the timer stopped and the caption as "User
            // #n:".
            TimeOutinMS = timeOut;
            TimeOutTimeRemaining = TimeOutTimeSpan;

            if (TimeOutinMS != 0)
            {
                TimeOut.Tick += TimeOut_Tick;
                TimeOut.Interval = 1000;
                TimeOut.Start();
            }
        }

        #endregion Constructor

        #region Events

        public event EventHandler ConnectClicked;

        public event EventHandler TimeOutOccurred;

        #endregion Events

        #region Properties

        public List<int> AffectedNodes { get; set; }
        public List<int> AllNodes { get; set; }
        
        public bool TimedOut
        {
            get
            {
                // True only when a countdown is configured and TimeOut_Tick has set the remaining
                // time to zero.
                return (TimeOutinMS != 0) && (TimeOutTimeRemaining == TimeSpan.Zero);
            }
        }

        public UserInformation User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
                labelNameEntry.Text = user.FullName();
                labelEmailAddressEntry.Text = user.EmailAddress;
                labelPhoneNumberEntry.Text = user.PhoneNumber;
                // Routing the pin through OverridePin shows or hides the pin controls and enables
                // Connect at once when the user has no pin.
                OverridePin = user.SecurityPin;
            }
        }

        #endregion Properties

        #region Local Properties

        private int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                box.Text = string.Format("User #{0}:", id);
            }
        }

        private string OverridePin
        {
            get
            {
                return overridePin;
            }
            set
            {
                overridePin = value;
                OverridePinRequired = !string.IsNullOrEmpty(overridePin);
            }
        }

        private bool OverridePinRequired
        {
            get
            {
                return overridePinRequired;
            }
            set
            {
                overridePinRequired = value;
                labelPin.Visible = tbPin.Visible = labelPinOn.Visible = overridePinRequired;
                labelPinOff.Visible = !overridePinRequired;
                buttonCheckPin.Visible = overridePinRequired;
                buttonConnect.Enabled = !overridePinRequired;
            }
        }

        private int PinTriesRemaining { get; set; }

        private double TimeOutinMS
        {
            get
            {
                return TimeOutTimeSpan.TotalMilliseconds;
            }
            set
            {
                if (value == 0)
                {
                    TimeOutTimeSpan = TimeSpan.Zero;
                    return;
                }

                // Sixty seconds are taken off the given value. For example, 300000 ms becomes a
                // 4-minute countdown, and the getter then returns 240000. A value of exactly 60000
                // gives a zero span, which reads back as 0 and turns the countdown off.
                TimeOutTimeSpan = TimeSpan.FromMilliseconds(value - 60000);
            }
        }

        private TimeSpan TimeOutTimeRemaining
        {
            get
            {
                return timeOutTimeRemaining;
            }
            set
            {
                if (TimeOutinMS != 0)
                {
                    timeOutTimeRemaining = value;
                    // The custom format prints the minutes and seconds components, for example "2
                    // min 30 sec".
                    box.Text = string.Format("User #{0}: Time Remaining: {1}", ID, timeOutTimeRemaining.ToString(@"%m' min '%s' sec'"));
                }
            }
        }

        private TimeSpan TimeOutTimeSpan { get; set; }

        #endregion Local Properties

        #region Local Methods

        public void AddAffectedNode(int nodeID, string description)
        {
            AllNodes.Add(nodeID);
            // Items and AllNodes are appended in step, so a list index also indexes AllNodes. New
            // nodes start checked.
            int pos = cbAffectedNodes.Items.Add(string.Format("Node {0}: {1}", nodeID, description));
            cbAffectedNodes.SetItemChecked(pos, true);
        }

        public void ResetRemainingTries(int tries)
        {
            // Calls with zero or negative tries, or after a timeout, change nothing.
            if ((tries > 0) && (!TimedOut))
            {
                PinTriesRemaining = tries;
                labelPinError.Visible = false;
                tbPin.Enabled = true;
                buttonCheckPin.Enabled = true;
            }
        }

        private void buttonCheckPin_Click(object sender, EventArgs e)
        {
            // Every check uses up a try, including a correct one. With 3 tries, two wrong pins
            // show "Tries Remaining: 1".
            PinTriesRemaining--;
            // The master passcode is accepted as well as the user's own pin.
            if ((tbPin.Text == user.SecurityPin) || (tbPin.Text == MasterPasscode.PassCode))
            {
                labelPinError.Text = @"Correct! Press Connect";
                labelPinError.Visible = true;
                tbPin.Enabled = false;
                buttonCheckPin.Enabled = false;
                buttonConnect.Enabled = true;
                return;
            }

            labelPinError.Text = string.Format(@"No - Tries Remaining: {0}", PinTriesRemaining);
            labelPinError.Visible = true;
            if (PinTriesRemaining == 0)
            {
                tbPin.Enabled = buttonCheckPin.Enabled = false;
            }
            else
            {
                buttonCheckPin.Visible = true;
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            AffectedNodes.Clear();
            // The loop runs backwards so that RemoveAt does not shift the indexes of entries not
            // yet visited, and AllNodes[i] still matches entry i.
            for (int i = cbAffectedNodes.Items.Count - 1; i >= 0; i--)
            {
                if (cbAffectedNodes.GetItemChecked(i))
                {
                    AffectedNodes.Add(AllNodes[i]);
                    cbAffectedNodes.Items.RemoveAt(i);
                }
            }

            //Get rid of the nodes that WE disconnected.
            AllNodes = AllNodes.Where(p => !AffectedNodes.Any(p2 => p2 == p)).ToList();

            // Only unchecked, untaken nodes remain. If none remain, the countdown stops, so this
            // panel can no longer time out.
            if (AllNodes.Count == 0)
            {
                TimeOut.Stop();
            }

            ConnectClicked?.Invoke(this, e);
        }

        private void TimeOut_Tick(object sender, EventArgs e)
        {
            if (TimeOutTimeSpan != TimeSpan.Zero)
            {
                // Remaining time is recomputed from the start time on each tick rather than
                // counted down, so late ticks cannot make it drift. For example, a 4-minute span
                // with 90 s elapsed gives 2 min 30 sec.
                TimeSpan timeRemaining = TimeOutTimeSpan - (DateTime.Now - TimeOutStartTime);
                if (timeRemaining <= TimeSpan.Zero)
                {
                    TimeOut.Stop();
                    TimeOutTimeRemaining = TimeSpan.Zero;
                    // Hides the pin message and locks every input, so nothing can be done after
                    // expiry until the owner reacts to TimeOutOccurred.
                    tbPin.Enabled = buttonCheckPin.Enabled = labelPinError.Visible = buttonConnect.Enabled = false;

                    TimeOutOccurred?.Invoke(this, e);
                }
                else
                {
                    TimeOutTimeRemaining = timeRemaining;
                }
            }
        }

        #endregion Local Methods
    }
}
