/*
 * Acts as a receiver front panel that sends requests outward and shows state pushed back in. The
 * public setters (Frequency, DemodMode, Bandwidth, Volume, RFSquelchSetting) change nothing on
 * their own; they only raise SettingsChanged with a text key. The Internal* setters, and the
 * Private* bypasses that call them, do the display work: they store the value and push it to
 * radioReceiverView1 and the button pages. Button presses reach Event_PageChanged, which either
 * raises SettingsChanged at once or opens the shared numpad; the numpad's OK then raises it with
 * the typed value. The Hardware setter swaps the hardware object inside HardwareInterface, and
 * Connect, Disconnect and the fault handler drive the power buttons and reset the display.
 */
using DevExpress.XtraGauges.Win.Gauges.Circular;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.Properties;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Classes;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.Media;
using GARMETIX.Spectrum.UI;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls
{
    public partial class CommReceiverControl : UserControl
    {
        /// <summary>
        /// Used only by Hardware_ErrorOccured, which logs every hardware fault here as a warning.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("RX");

        /// <summary>
        /// Starts true to match the 80-pixel button column that InitializeComponent lays out.
        /// </summary>
        private bool _buttonsEnabled = true;
        /// <summary>
        /// Matches the fallbacks: DisplayBandwidth checks button1 for an unknown value, and the
        /// Bandwidth setter sends "BW15" for one.
        /// </summary>
        private RXHardware.BandwidthType _bandwidth = RXHardware.BandwidthType.kHz15;
        /// <summary>
        /// InitialPropertyReset also returns the mode to AM, and the DemodMode setter sends "AM"
        /// for any unknown value.
        /// </summary>
        private RXHardware.DemodModeType _demodMode = RXHardware.DemodModeType.AM;
        /// <summary>
        /// Created in the constructor, so InternalFrequency can read its Value from the start; the
        /// view always gets a separate FrequencyClass built from this value.
        /// </summary>
        private FrequencyClass _frequency;
        /// <summary>
        /// Holds the value after the Hardware setter has handled it, so any type the setter does
        /// not know is stored as None.
        /// </summary>
        private RXHardware.HardwareType _rxHardware;
        private int _signalMeter;
        /// <summary>
        /// Base value for the SquelchUp and SquelchDown buttons in Event_PageChanged.
        /// </summary>
        private int _squelch;
        /// <summary>
        /// Set to 1 in the constructor and changed only through the numpad's "SquelchStep" prompt,
        /// which Event_NumPadChanged handles locally without raising SettingsChanged.
        /// </summary>
        private int _squelchStep;
        /// <summary>
        /// Milliseconds, so each error indicator timer ticks once after 3 seconds and then disposes
        /// itself.
        /// </summary>
        private int _errorIndicatorTimerInterval = 3000;
        private AutoResetEvent connectionEvent = new AutoResetEvent(false);
        private AutoResetEvent dataEventsOver = new AutoResetEvent(false);
        private AutoResetEvent disconnectEvent = new AutoResetEvent(false);

        /// <summary>
        /// Replaced by a new instance on every non-critical fault (see initErrorIndicatorTimer), so
        /// it only ever refers to the most recent timer.
        /// </summary>
        private System.Windows.Forms.Timer ErrorIndicatorTimer;

        /// <summary>
        /// One numpad instance serves every numeric prompt; Event_PageChanged sets its Default,
        /// Type and Title before each showing.
        /// </summary>
        private NumPad numPad1 = new NumPad();

        /// <summary>
        /// Popup that hosts numPad1; both event handlers hide it first, so at most one prompt is
        /// open.
        /// </summary>
        private UI.SuperContextMenu.PoperContainer numPadContainer;

        /// <summary>
        /// Full-size overlay that Connect shows while the connection attempt runs.
        /// </summary>
        private PictureBox loadingImage;

        /// <summary>
        /// The constructor registers this control with it, and the Hardware setter replaces its
        /// Hardware object.
        /// </summary>
        public RXInterface HardwareInterface = new RXInterface();
        /// <summary>
        /// Optional; SignalMeter passes each new level to it only when it has been set.
        /// </summary>
        public Media.AudioSquelchHelper SquelchHelper;

        public Size NormalSize = new Size(382, 270);
        public Size NormalSizeCar = new Size(342, 270);
        public Size SmallestSize = new Size(298, 270);

        /// <summary>
        /// Reading returns the stored mode. Writing goes through DisplayDemodMode with no check for
        /// an unchanged value, so the buttons and bandwidth gating are redrawn on every write.
        /// </summary>
        internal RXHardware.DemodModeType InternalDemodMode
        {
            get => _demodMode;
            set => DisplayDemodMode(value);
        }

        /// <summary>
        /// Stores the mode, hands it to the view, then checks exactly one of the five mode buttons:
        /// button0 FM, button1 AM, button2 LSB, button3 USB, button4 CW.
        /// </summary>
        private void DisplayDemodMode(RXHardware.DemodModeType demodMode)
        {
            // A direct cast, so a page of some other type registered under this name throws
            // InvalidCastException here.
            var demodulationMain = (DemodulationMain)buttonPanel1.FindPage("DemodulationMain");
            _demodMode = demodMode;

            // Axis Panadapter Reset
           
            radioReceiverView1.ReceiverMode = _demodMode;

            switch (_demodMode)
            {
                case (RXHardware.DemodModeType.FM):
                    demodulationMain.button0.Checked = true;
                    demodulationMain.button1.Checked = false;
                    demodulationMain.button2.Checked = false;
                    demodulationMain.button3.Checked = false;
                    demodulationMain.button4.Checked = false;
                    break;
                case (RXHardware.DemodModeType.AM):
                    demodulationMain.button0.Checked = false;
                    demodulationMain.button1.Checked = true;
                    demodulationMain.button2.Checked = false;
                    demodulationMain.button3.Checked = false;
                    demodulationMain.button4.Checked = false;
                    break;
                case (RXHardware.DemodModeType.LSB):
                    demodulationMain.button0.Checked = false;
                    demodulationMain.button1.Checked = false;
                    demodulationMain.button2.Checked = true;
                    demodulationMain.button3.Checked = false;
                    demodulationMain.button4.Checked = false;
                    break;
                case (RXHardware.DemodModeType.USB):
                    demodulationMain.button0.Checked = false;
                    demodulationMain.button1.Checked = false;
                    demodulationMain.button2.Checked = false;
                    demodulationMain.button3.Checked = true;
                    demodulationMain.button4.Checked = false;
                    break;
                case (RXHardware.DemodModeType.CW):
                    demodulationMain.button0.Checked = false;
                    demodulationMain.button1.Checked = false;
                    demodulationMain.button2.Checked = false;
                    demodulationMain.button3.Checked = false;
                    demodulationMain.button4.Checked = true;
                    break;
                // Any other value checks button0, the FM button, while _demodMode and the view
                // keep the value that was passed in.
                default:
                    demodulationMain.button0.Checked = true;
                    demodulationMain.button1.Checked = false;
                    demodulationMain.button2.Checked = false;
                    demodulationMain.button3.Checked = false;
                    demodulationMain.button4.Checked = false;
                    break;
            }

            // Update Bandwidth Options
            if (this.HardwareInterface.Hardware.PermittedIFBandwidths != null)
            {
                // The enum name, for example "LSB", is the dictionary key, so every mode change
                // re-gates which bandwidth buttons can be pressed; the null check above skips this
                // when the hardware publishes no table.
                UpdateIFBandwidthButtons(_demodMode.ToString());
            }
        }

        /// <summary>
        /// Stores the value and passes it to the view, then sets only the Checked states; which
        /// buttons are enabled is left to UpdateIFBandwidthButtons. Mapping: button1 kHz15, button2
        /// kHz30, button3 kHz110, button4 kHz220, and any unknown value checks button1.
        /// </summary>
        private void DisplayBandwidth(RXHardware.BandwidthType bandWidth)
        {
            var bandwidthMain = (BandwidthMain)buttonPanel1.FindPage("BandwidthMain");
            _bandwidth = bandWidth;
            radioReceiverView1.Bandwidth = _bandwidth;

            // hz500 and Fixed leave every button unchecked, and kHz3 checks button0.
            // UpdateIFBandwidthButtons also ties button0 to kHz3, so the button stands for the
            // same value in both methods.
            switch (_bandwidth)
            {
                case (RXHardware.BandwidthType.hz500):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
                case (RXHardware.BandwidthType.kHz3):
                    bandwidthMain.button0.Checked = true;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
                case (RXHardware.BandwidthType.kHz15):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = true;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
                case (RXHardware.BandwidthType.kHz30):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = true;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
                case (RXHardware.BandwidthType.kHz110):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = true;
                    bandwidthMain.button4.Checked = false;
                    break;
                case (RXHardware.BandwidthType.kHz220):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = true;
                    break;
                case (RXHardware.BandwidthType.Fixed):
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = false;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
                default:
                    bandwidthMain.button0.Checked = false;
                    bandwidthMain.button1.Checked = true;
                    bandwidthMain.button2.Checked = false;
                    bandwidthMain.button3.Checked = false;
                    bandwidthMain.button4.Checked = false;
                    break;
            }
        }
        
        /// <summary>
        /// Shows or hides the button panel by resizing the second table column; the view sits in
        /// the 100 percent column, so it takes up the freed width. Writing the current value again
        /// does nothing.
        /// </summary>
        [Browsable(true), Category("RX Appearance")]
        public bool ButtonsEnabled
        {
            get => _buttonsEnabled;
            set
            {
                if (_buttonsEnabled == value)
                    return;
                _buttonsEnabled = value;
                // 80 restores the width InitializeComponent gives the column; 0 collapses it, and
                // buttonPanel1 stays in the layout at zero width.
                if (_buttonsEnabled == true)
                {
                    tableLayoutMain.ColumnStyles[1].Width = (float)80;
                }
                else
                {
                    tableLayoutMain.ColumnStyles[1].Width = (float)0;
                }
                
            }
        }


        /// <summary>
        /// Compares with exact double equality, so any difference, however small, reaches the view.
        /// A new FrequencyClass is built for the view, so the view does not hold a reference to
        /// _frequency.
        /// </summary>
        internal double InternalFrequency
        {
            get => _frequency.Value;
            set
            {
                if (_frequency.Value == value)
                {
                    return;
                }

                _frequency.Value = value;

                // AXis Panadpter Reaset
                var freq = new FrequencyClass(_frequency.Value);
                radioReceiverView1.Frequency = freq;
            }
        }

        /// <summary>
        /// Setting does not change the mode. It raises SettingsChanged with the mode name and true,
        /// so reading back returns the old mode until InternalDemodMode is written. With no
        /// subscriber the write has no effect.
        /// </summary>
        [Browsable(true), Category("RX Demodulation Mode")]
        public RXHardware.DemodModeType DemodMode
        {
            get => InternalDemodMode;
            set
            {
                switch (value)
                {
                    case RXHardware.DemodModeType.FM:
                        PropertyChangedEventPop("FM", true);
                        break;
                    case RXHardware.DemodModeType.AM:
                        PropertyChangedEventPop("AM", true);
                        break;
                    case RXHardware.DemodModeType.LSB:
                        PropertyChangedEventPop("LSB", true);
                        break;
                    case RXHardware.DemodModeType.USB:
                        PropertyChangedEventPop("USB", true);
                        break;
                    case RXHardware.DemodModeType.CW:
                        PropertyChangedEventPop("CW", true);
                        break;
                    default:
                        PropertyChangedEventPop("AM", true);
                        break;
                }
            }
        }

        /// <summary>
        /// Same request pattern as DemodMode. hz500 is sent as "BW0005" and Fixed as "Fixed";
        /// Event_PageChanged never sends those two keys, so they can only come from this setter. An
        /// unknown value is sent as "BW15".
        /// </summary>
        [Browsable(true), Category("RX Demodulation Mode")]
        public RXHardware.BandwidthType Bandwidth
        {
            get => InternalBandwidth;
            set
            {
                switch (value)
                {
                    case RXHardware.BandwidthType.kHz3:
                        PropertyChangedEventPop("BW3", true);
                        break;
                    case RXHardware.BandwidthType.kHz15:
                        PropertyChangedEventPop("BW15", true);
                        break;
                    case RXHardware.BandwidthType.kHz30:
                        PropertyChangedEventPop("BW30", true);
                        break;
                    case RXHardware.BandwidthType.kHz110:
                        PropertyChangedEventPop("BW110", true);
                        break;
                    case RXHardware.BandwidthType.kHz220:
                        PropertyChangedEventPop("BW220", true);
                        break;
                    case RXHardware.BandwidthType.hz500:
                        PropertyChangedEventPop("BW0005", true);
                        break;
                    case RXHardware.BandwidthType.Fixed:
                        PropertyChangedEventPop("Fixed", true);
                        break;
                    default:
                        PropertyChangedEventPop("BW15", true);
                        break;
                }
            }
        }

        // Added for panel resizing 
        public RXHardware.BandwidthType PrivateBandwidth
        {
            set
            {
                // Write-only bypass: unlike Bandwidth, it updates the display directly and raises
                // no SettingsChanged.
                InternalBandwidth = value;
            }
        }
        
        /// <summary>
        /// Like InternalDemodMode, it has no unchanged-value check, so each write rechecks the
        /// buttons. It does not re-gate the enabled buttons; only a mode change does that.
        /// </summary>
        internal RXHardware.BandwidthType InternalBandwidth
        {
            get => _bandwidth;
            set => DisplayBandwidth(value);
        }


        /// <summary>
        /// The key is the demodulation mode's name, for example "AM". If the key is found, all five
        /// buttons are disabled and only the listed bandwidths are enabled again; hz500 and Fixed
        /// enable no button. If the key is missing, the enabled states are left unchanged.
        /// </summary>
        internal void UpdateIFBandwidthButtons(string propertyname)
        {
            var bandwidthMain = (BandwidthMain)buttonPanel1.FindPage("BandwidthMain");

            var BandwithList = new System.Collections.Generic.List<RXHardware.BandwidthType>();

            if (this.HardwareInterface.Hardware.PermittedIFBandwidths.TryGetValue(propertyname, out BandwithList))
            {
                bandwidthMain.button0.Enabled = false;
                bandwidthMain.button1.Enabled = false;
                bandwidthMain.button2.Enabled = false;
                bandwidthMain.button3.Enabled = false;
                bandwidthMain.button4.Enabled = false;
                // Entries can come in any order, and duplicates only enable the same button again.
                // Example: a list {kHz3, kHz15} leaves button0 and button1 enabled and buttons 2
                // to 4 disabled. Checked states are not touched, so a checked button can end up
                // disabled.
                foreach (RXHardware.BandwidthType bw in BandwithList)
                {
                    if (bw == RXHardware.BandwidthType.kHz3)
                    {
                        bandwidthMain.button0.Enabled = true;
                        continue;
                    }
                    if (bw == RXHardware.BandwidthType.kHz15)
                    {
                        bandwidthMain.button1.Enabled = true;
                        continue;
                    }
                    if (bw == RXHardware.BandwidthType.kHz30)
                    {
                        bandwidthMain.button2.Enabled = true;
                        continue;
                    }
                    if (bw == RXHardware.BandwidthType.kHz110)
                    {
                        bandwidthMain.button3.Enabled = true;
                        continue;
                    }
                    if (bw == RXHardware.BandwidthType.kHz220)
                    {
                        bandwidthMain.button4.Enabled = true;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// The value is a double, so the double overload of PropertyChangedEventPop is chosen and
        /// the request carries it under the key "Frequency".
        /// </summary>
        [Browsable(true), Category("RX Frequency")]
        public double Frequency
        {
            get => InternalFrequency;
            set
            {
                PropertyChangedEventPop("Frequency", value);
            }
        }

        /// <summary>
        /// Resets to the Main page, hides volume, then builds a fresh hardware object for the type
        /// and wires its events to HardwareInterface and the fault handler. AOR8200 and AOR5xxx
        /// share one class, as do AOR5001D and AOR2300; the Type field tells each pair apart. Only
        /// AOR5xxx, AOR5001D and AOR2300 enable Main's button2 and button4 and show volume.
        /// EnableHardwareButtons also writes button4, so a later Connect enables it for every type.
        /// </summary>
        [Browsable(true), Category("RX Hardware")]
        public RXHardware.HardwareType Hardware
        {
            get => _rxHardware;
            set
            {
                var main = (Main)buttonPanel1.FindPage("Main");
                radioReceiverView1.VolumeVisible = false;
                buttonPanel1.SetActivePage("Main");

                switch (value)
                {
                    case RXHardware.HardwareType.None:
                        HardwareInterface.Hardware = new RXHardware();
                        main.button2.Enabled = false;
                        main.button4.Enabled = false;
                        break;
                    case RXHardware.HardwareType.AOR8200:
                        var tempHardware = new AORxxxx()
                        {
                            Type = RXHardware.HardwareType.AOR8200
                        };
                        // On a newly created object the removal finds nothing to remove; together
                        // with the add it keeps exactly one subscription per handler.
                        tempHardware.RxDataReady -= HardwareInterface.UpdateRxInfo;
                        tempHardware.RxDataReady += HardwareInterface.UpdateRxInfo;
                        tempHardware.ErrorOccured -= Hardware_ErrorOccured;
                        tempHardware.ErrorOccured += Hardware_ErrorOccured;

                        HardwareInterface.Hardware = tempHardware;

                        radioReceiverView1.VolumeVisible = false;
                        main.button2.Enabled = false;
                        main.button4.Enabled = false;
                        break;
                    case RXHardware.HardwareType.AOR5xxx:
                        var tempHardware1 = new AORxxxx()
                        {
                            Type = RXHardware.HardwareType.AOR5xxx
                        };
                        tempHardware1.RxDataReady -= HardwareInterface.UpdateRxInfo;
                        tempHardware1.RxDataReady += HardwareInterface.UpdateRxInfo;
                        tempHardware1.ErrorOccured -= Hardware_ErrorOccured;
                        tempHardware1.ErrorOccured += Hardware_ErrorOccured;
                        HardwareInterface.Hardware = tempHardware1;

                        main.button2.Enabled = true;
                        main.button4.Enabled = true;
                        radioReceiverView1.VolumeVisible = true;
                        break;
                    case RXHardware.HardwareType.AOR5001D:
                        var tempHardware2 = new AOR5001D()
                        {
                            Type = RXHardware.HardwareType.AOR5001D
                        };
                        tempHardware2.RxDataReady -= HardwareInterface.UpdateRxInfo;
                        tempHardware2.RxDataReady += HardwareInterface.UpdateRxInfo;
                        tempHardware2.ErrorOccured -= Hardware_ErrorOccured;
                        tempHardware2.ErrorOccured += Hardware_ErrorOccured;
                        
                        HardwareInterface.Hardware = tempHardware2;

                        main.button2.Enabled = true;
                        main.button4.Enabled = true;
                        radioReceiverView1.VolumeVisible = true;

                        break;
                    case RXHardware.HardwareType.AOR2300:
                        var tempHardware3 = new AOR5001D()
                        {
                            Type = RXHardware.HardwareType.AOR2300
                        };
                        tempHardware3.RxDataReady -= HardwareInterface.UpdateRxInfo;
                        tempHardware3.RxDataReady += HardwareInterface.UpdateRxInfo;
                        tempHardware3.ErrorOccured -= Hardware_ErrorOccured;
                        tempHardware3.ErrorOccured += Hardware_ErrorOccured;
                       
                        HardwareInterface.Hardware = tempHardware3;

                        main.button2.Enabled = true;
                        main.button4.Enabled = true;
                        radioReceiverView1.VolumeVisible = true;
                        
                        break;
                    default:
                        // Rewritten so that SetHardwareType and _rxHardware record None, matching
                        // the plain RXHardware object installed below.
                        value = RXHardware.HardwareType.None;
                        HardwareInterface.Hardware = new RXHardware();
                        main.button2.Enabled = false;
                        main.button4.Enabled = false;
                        break;
                }
                // Runs after the switch, so the interface is told the type only once the new
                // hardware object is in place.
                HardwareInterface.SetHardwareType(value);
                _rxHardware = value;
            }
        }

        /// <summary>
        /// Request only: raises "SquelchSet" with the int and leaves _squelch as it is.
        /// </summary>
        [Browsable(true), Category("Squelch Settings")]
        public int RFSquelchSetting 
        {
            get => InternalRFSquelchSetting;
            set
            {
                PropertyChangedEventPop("SquelchSet", value);
            }
        }

        /// <summary>
        /// Any int is stored and shown without a range check; writing the current value does
        /// nothing.
        /// </summary>
        internal int InternalRFSquelchSetting
        {
            get => _squelch;
            set
            {
                if (_squelch == value)
                    return;
                _squelch = value;

                // Axis Panadapter Reset
                radioReceiverView1.SignalSquelch = _squelch;
            }
        }


        /// <summary>
        /// Same pattern as InternalRFSquelchSetting: stores only on a change and then pushes the
        /// value to the view.
        /// </summary>
        internal int InternalVolume
        {
            get => _volume;
            set
            {
                if (_volume == value)
                    return;
                _volume = value;

                // Axis Panadapter Reset
                radioReceiverView1.Volume = _volume;
            }
        }
        
        /// <summary>
        /// Request only: raises "Volume" with the int. The numpad prompt for volume uses the
        /// Ranged20 pad type.
        /// </summary>
        [Browsable(true), Category("RX Volume")]
        public int Volume
        {
            get => InternalVolume;
            set
            {
                PropertyChangedEventPop("Volume", value);
            }
        }

        // Added for panel resizing 
        public int PrivateVolume
        {
            set
            {
                // Write-only bypass that updates the display without raising SettingsChanged.
                InternalVolume = value;
            }
        }

        private int _volume;

        internal virtual RXHardware.HardwareType InternalHardware
        {
            get;
            set;
        }

        internal virtual RXData ReceivedRXData
        {
            get;
            set;
        }

        /// <summary>
        /// Only a changed level is passed on. Writing the same value twice neither redraws the view
        /// nor updates SquelchHelper a second time.
        /// </summary>
        [Browsable(true), Category("RX Meter")]
        internal int SignalMeter
        {
            get => _signalMeter;
            //
            // Update meter data.
            //
            set
            {
                if (_signalMeter != value)
                {
                    _signalMeter = value;

                    // Axis Panadapter Reset
                    radioReceiverView1.SignalLevel = _signalMeter;
                    
                    // Automatic Squelch Break
                    if (SquelchHelper != null)
                    {
                        SquelchHelper.LineLevel = _signalMeter;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the value to the view's IsSquelched only when it changes.
        /// </summary>
        internal bool RFSquelchBreak
        {
            get => _rfSquelchBreak;
            set
            {
                if (_rfSquelchBreak != value)
                {
                    _rfSquelchBreak = value;
                    
                    // Axis Panadapter Reset
                    radioReceiverView1.IsSquelched = value;
                   }
            }
        }

        private bool _rfSquelchBreak;

        /// <summary>
        /// Any int is accepted. With 0, SquelchUp and SquelchDown both request the current value; a
        /// negative step swaps their directions.
        /// </summary>
        [Browsable(true), Category("Squelch Settings")]
        internal int RFSquelchStep
        {
            get => _squelchStep;
            set
            {
                if (_squelchStep == value)
                    return;
                _squelchStep = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the loop below walks buttonPanel1's pages.
        /// The overlay is added after the designer's table, and BringToFront puts it on top so it
        /// covers the panel while visible.
        /// </summary>
        public CommReceiverControl()
        {
            InitializeComponent();
            
            numPadContainer = new UI.SuperContextMenu.PoperContainer(numPad1);
            numPad1.BackColor = Color.White;
            numPad1.Input += new NumPad.NumPadEventHandler(Event_NumPadChanged);

            // *** Start of creating a PictureBox ***
            loadingImage = new PictureBox();
            loadingImage.Image = Resources.loading;
            loadingImage.BackColor = Color.White;
            loadingImage.SizeMode = PictureBoxSizeMode.CenterImage;
            loadingImage.Location = new System.Drawing.Point(0, 0);
            loadingImage.Size = new System.Drawing.Size(10, 10);
            loadingImage.Dock = DockStyle.Fill;
            loadingImage.Visible = false;
            Controls.Add(loadingImage);
            loadingImage.BringToFront();
            // *** End of creating a PictureBox ***

            foreach (NavigationPages.ButtonPage page in buttonPanel1.Pages)
            {
                // Every page routes its button presses to Event_PageChanged, so that method is the
                // single entry point for button input.
                page.InputButtonPressed += new NavigationPages.ButtonPage.EventHandler(Event_PageChanged);
            }
            //Attaches this class to the hardware Interface.  
            //  Any changes made in the hardware interface or child class will have accesss to the child;  
            //--------------------------------
            HardwareInterface.AddControl(this);
            //---------------------------------

            _squelchStep = 1;
            // Replaces any earlier FrequencyClass with a fresh one before the view is used.
            _frequency = new FrequencyClass();
            radioReceiverView1.SignalSquelch = 0;
        }

        /// <summary>
        /// The control's only output channel. Each PropertyChangedEventPop overload raises it with
        /// a ChangeSettingsEventArgs that carries the key and any value.
        /// </summary>
        public event CommReceiverControl.EventHandler SettingsChanged;
        
        /// <summary>
        /// Buttons are enabled before the call and disabled again on failure. Application.DoEvents
        /// processes pending messages, so the overlay is painted before HardwareInterface.Connect
        /// runs on this thread.
        /// </summary>
        public bool Connect(string name)
        {
            loadingImage.Visible = true;
            EnableHardwareButtons(true);
            Application.DoEvents();
            var result = HardwareInterface.Connect(name);
            loadingImage.Visible = false;
            if (!result)
            {
                EnableHardwareButtons(false);
            }
            return result;
        }

        /// <summary>
        /// These lines act on the current hardware object; InitialPropertyReset at the end sets
        /// Hardware to None and installs a plain RXHardware, so it must come last.
        /// </summary>
        public void Disconnect()
        {
            HardwareInterface.Hardware.RxDataReady -= HardwareInterface.UpdateRxInfo;
            HardwareInterface.HardwareHandle.Close();
            EnableHardwareButtons(false);
            InitialPropertyReset();
        }

        /// <summary>
        /// Creates a new timer on each call but does not start it; the caller sets Enabled.
        /// </summary>
        public void initErrorIndicatorTimer()
        {
            ErrorIndicatorTimer = new System.Windows.Forms.Timer
            {
                Interval = _errorIndicatorTimerInterval
            };
            ErrorIndicatorTimer.Tick += ErrorIndicatorTimer_Tick;
        }

        /// <summary>
        /// Hardware is set to None first, outside the try, which also resets the Main page and
        /// buttons. In the try, an exception from one setter skips the rest and is swallowed, and
        /// EnableHardwareButtons still runs. Setters whose value is already 0 return early and do
        /// not redraw.
        /// </summary>
        public void InitialPropertyReset()
        {
            Hardware = RXHardware.HardwareType.None;

            try
            {
                radioReceiverView1.VolumeVisible = false;
                InternalVolume = 0;
                InternalFrequency = 0;
                InternalDemodMode = GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.DemodModeType.AM;                                          
                SignalMeter = 0;
                RFSquelchBreak = false;
                InternalRFSquelchSetting = 0;
            }
            catch
            {
            }

            EnableHardwareButtons(false);
        }

        /// <summary>
        /// Sets the buttons that the code names powerOnButton (button0) and powerOffButton
        /// (button1), plus button3 and button4, to the same state; button2 is left to the Hardware
        /// setter. It always ends on the Main page.
        /// </summary>
        private void EnableHardwareButtons(bool value)
        {
            var main = (Main)buttonPanel1.FindPage("Main");

            var powerOnButton = main.button0;
            var powerOffButton = main.button1;
            main.button3.Enabled = main.button4.Enabled = value;
            powerOffButton.Enabled = powerOnButton.Enabled = value;
            buttonPanel1.SetActivePage("Main");
        }

        /// <summary>
        /// Stops and disposes the timer on its first tick, so each timer fires only once.
        /// </summary>
        private void ErrorIndicatorTimer_Tick(object sender, EventArgs e)
        {
            ErrorIndicatorTimer.Enabled = false;
            ErrorIndicatorTimer.Dispose();
        }

        /// <summary>
        /// On OK, "SquelchStep" updates the step locally; any other key is raised with both the int
        /// and the double output, so the receiver can read whichever suits that key. Cancel and
        /// other buttons only close the popup.
        /// </summary>
        private void Event_NumPadChanged(object sender, DisplayEventArgs e)
        {
            numPadContainer.Hide();
            switch (e.Button)
            {
                case DisplayEventArgs.ButtonType.OK:
                    if (e.Message == "SquelchStep")
                    {
                        this.RFSquelchStep = numPad1.OutputInt;
                        break;
                    }
                    PropertyChangedEventPop(e.Message, numPad1.OutputInt, numPad1.OutputDouble, false);
                    break;
                case DisplayEventArgs.ButtonType.Cancel:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mode and bandwidth keys are raised at once with no value. SquelchUp and SquelchDown
        /// request _squelch plus or minus the step. Other known keys open the numpad with a title
        /// such as "Volume =", a prefilled default and a pad type. "NONE" and unknown keys do
        /// nothing.
        /// </summary>
        private void Event_PageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            numPadContainer.Hide();
            bool needInput = false;
            string value = " ";
            NumPad.NumPadType type = NumPad.NumPadType.Int32;
            string title = e.PropertyName + " =";

            switch (e.PropertyName)
            {
                case "Frequency":
                    needInput = true;
                    value = _frequency.ToString();
                    type = NumPad.NumPadType.Double;
                    break;
                case "Volume":
                    needInput = true;
                    value = _volume.ToString();
                    type = NumPad.NumPadType.Ranged20;
                    break;
                case "FM":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "AM":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "LSB":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "USB":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "CW":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "BW3":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "BW15":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "BW30":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "BW110":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "BW220":
                    PropertyChangedEventPop(e.PropertyName);
                    break;
                case "SquelchSet":
                    needInput = true;
                    value = _squelch.ToString();
                    type = NumPad.NumPadType.Int32;
                    break;
                // Example: with _squelch 10 and step 1, this raises "SquelchSet" with 11, while
                // _squelch stays 10 until InternalRFSquelchSetting is written.
                case "SquelchUp":
                    RFSquelchSetting = _squelch + _squelchStep;
                    break;
                case "SquelchDown":
                    RFSquelchSetting = _squelch - _squelchStep;
                    break;
                case "SquelchStep":
                    needInput = true;
                    value = _squelchStep.ToString();
                    type = NumPad.NumPadType.Int32;
                    break;
                // StartFreq, StopFreq and FreqStep all prefill the current frequency as the
                // numpad's starting text.
                case "StartFreq":
                    needInput = true;
                    value = _frequency.ToString();
                    type = NumPad.NumPadType.Double;
                    break;
                case "StopFreq":
                    needInput = true;
                    value = _frequency.ToString();
                    type = NumPad.NumPadType.Double;
                    break;
                case "FreqStep":
                    needInput = true;
                    value = _frequency.ToString();
                    type = NumPad.NumPadType.Double;
                    break;
                case "NONE":
                    break;
                default:
                    break;
            }

            if (needInput)
            {
                numPad1.Default = value;
                numPad1.Type = type;
                numPad1.Title = title;
                // Offsets of -300 and the negative panel height are passed with buttonPanel1 as
                // the reference control.
                numPadContainer.Show(buttonPanel1, -1 * 300, -1 * buttonPanel1.Height);
            }
        }

        /// <summary>
        /// May be raised off the UI thread. A critical fault disconnects through Invoke. Any other
        /// fault starts a new indicator timer, marshalled onto the UI thread when needed, since a
        /// Windows Forms timer depends on the message loop of the thread that owns it. The warning
        /// is logged in both cases after that.
        /// </summary>
        private void Hardware_ErrorOccured(object sender, FaultEventArgs e)
        {
            if (e.fault == FaultConditions.Critical)
            {
                Invoke((MethodInvoker)(() => Disconnect()));
            }
            else
            {
                if (this.InvokeRequired)
                {
                    Invoke((MethodInvoker)(() =>
                    {
                        initErrorIndicatorTimer();
                        ErrorIndicatorTimer.Enabled = true;
                    }
                    ));
                }
                else
                {
                    initErrorIndicatorTimer();
                    ErrorIndicatorTimer.Enabled = true;
                }
            }

            Logger.Warn("Equipment Error: " + e.fault.ToString() + " | " + e.message);
        }

        /// <summary>
        /// Each overload checks for subscribers first, so without a subscriber the public setters
        /// and button presses have no effect.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle)
        {
            if (!(SettingsChanged == null))
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle));
        }

        private void PropertyChangedEventPop(string propertyTitle, int numInt)
        {
            if (!(SettingsChanged == null))
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numInt));
        }

        private void PropertyChangedEventPop(string propertyTitle, double numDouble)
        {
            if (!(SettingsChanged == null))
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numDouble));
        }

        private void PropertyChangedEventPop(string propertyTitle, bool boolState)
        {
            if (!(SettingsChanged == null))
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, boolState));
        }

        /// <summary>
        /// Used by the numpad's OK path with boolState false.
        /// </summary>
        private void PropertyChangedEventPop(string propertyTitle, int numInt, double numDouble, bool boolState)
        {
            if (!(SettingsChanged == null))
                SettingsChanged(this, new ChangeSettingsEventArgs(propertyTitle, numInt, numDouble, boolState));
        }

        /// <summary>
        /// Inside this class the bare name EventHandler resolves to this nested delegate, not to
        /// System.EventHandler.
        /// </summary>
        public delegate void EventHandler(object sender, ChangeSettingsEventArgs e);

        private void vfoSearchAlbl_Click(object sender, EventArgs e)
        {
        }
    }
}
