using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Classes
{
    /// <summary>
    /// Links one RXHardware to its receiver panels. A setting asked for on a panel goes to the
    /// hardware, and the value the hardware then reports is pushed back to every panel, as are its
    /// readings.
    /// </summary>
    public class RXInterface
    {
        #region Hardware Connection Related Details
        public RXHardware HardwareHandle = new RXHardware();
        internal RXHardware Hardware { get { return HardwareHandle; } set { HardwareHandle = value; } }
        #endregion

        private List<CommReceiverControl> controls = new List<CommReceiverControl>();

        #region UI Force Feed
        /// <summary>
        /// Shows a reading whether or not hardware is connected (remote nodes and playback).
        /// Panels without a window handle yet are skipped.
        /// </summary>
        public void ForceFeedData(RXData data)
        {
            foreach (CommReceiverControl c in controls)
            {
                if (c.IsHandleCreated)
                {
                    c.Invoke(new MethodInvoker(() => ShowData(c, data)));
                }
            }
        }

        public void SetHardwareType(RXHardware.HardwareType ht)
        {
            foreach (CommReceiverControl c in controls)
            {
                c.InternalHardware = ht;
            }
        }
        #endregion

        #region RX Interface Controls
        internal void AddControl(CommReceiverControl c)
        {
            c.SettingsChanged -= new CommReceiverControl.EventHandler(UpdateHardware);
            c.SettingsChanged += new CommReceiverControl.EventHandler(UpdateHardware);
            controls.Add(c);
        }

        /// <summary>
        /// Opens the receiver on the given port, reads its settings into the panels and starts
        /// polling. Any exception is reported only as a false return.
        /// </summary>
        internal bool Connect(string name)
        {
            try
            {
                HardwareHandle.Address = name;
                if (HardwareHandle.Connect())
                {
                    GetAllHardwareSettings();
                    HardwareHandle.RunContinuousState = true;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reading from the polling thread; dropped once the hardware is no longer connected.
        /// </summary>
        internal void UpdateRxInfo(object sender, RXData data)
        {
            try
            {
                foreach (CommReceiverControl c in controls)
                {
                    if (c.IsHandleCreated)
                    {
                        c.Invoke(new MethodInvoker(() =>
                        {
                            if (HardwareHandle.Connected)
                            {
                                ShowData(c, data);
                            }
                        }));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mode and bandwidth arrive as their enum names; text that names neither leaves the panel
        /// as it was. They are set even when unchanged, so the dial also replaces its designer text.
        /// </summary>
        private void ShowData(CommReceiverControl c, RXData data)
        {
            c.InternalFrequency = data.Frequency;
            if (Enum.TryParse(data.DemodMode, out RXHardware.DemodModeType mode))
            {
                c.InternalDemodMode = mode;
            }
            if (Enum.TryParse(data.Bandwidth, out RXHardware.BandwidthType bandwidth))
            {
                c.InternalBandwidth = bandwidth;
            }
            c.InternalRFSquelchSetting = data.RFSquelchSetting;
            c.SignalMeter = data.SignalMeter;
            c.RFSquelchBreak = data.RFSquelchBreak;
            c.ReceivedRXData = data;
        }

        /// <summary>
        /// Runs on the panel's thread, as Connect does. Error readings are replaced by AM and
        /// 15 kHz, which are written back to the hardware.
        /// </summary>
        private void GetAllHardwareSettings()
        {
            double frequency = HardwareHandle.Frequency;
            RXHardware.DemodModeType demodMode = HardwareHandle.DemodMode;
            if (demodMode == RXHardware.DemodModeType.Error)
            {
                HardwareHandle.DemodMode = demodMode = RXHardware.DemodModeType.AM;
            }
            RXHardware.BandwidthType bandwidth = HardwareHandle.Bandwidth;
            if (bandwidth == RXHardware.BandwidthType.Error)
            {
                HardwareHandle.Bandwidth = bandwidth = RXHardware.BandwidthType.kHz15;
            }
            int squelch = HardwareHandle.RFSquelchSetting;
            int volume = HardwareHandle.Volume;

            foreach (CommReceiverControl c in controls)
            {
                c.InternalFrequency = frequency;
                c.InternalDemodMode = demodMode;
                c.InternalBandwidth = bandwidth;
                c.InternalRFSquelchSetting = squelch;
                c.InternalVolume = volume;
            }
        }

        /// <summary>
        /// Dispatches on the page titles the panel raises. Each value is written to the hardware
        /// and read back, so the panels show what the receiver took. The squelch step never gets
        /// here: the panel keeps it.
        /// </summary>
        private void UpdateHardware(object sender, ChangeSettingsEventArgs e)
        {
            switch (e.Message)
            {
                case "Frequency":
                    HardwareHandle.Frequency = e.NumDouble;
                    double frequency = HardwareHandle.Frequency;
                    ShowSetting(c => c.InternalFrequency = frequency);
                    break;
                case "Volume":
                    HardwareHandle.Volume = e.NumInt;
                    int volume = HardwareHandle.Volume;
                    ShowSetting(c => c.InternalVolume = volume);
                    break;
                case "SquelchSet":
                    HardwareHandle.RFSquelchSetting = e.NumInt;
                    int squelch = HardwareHandle.RFSquelchSetting;
                    ShowSetting(c => c.InternalRFSquelchSetting = squelch);
                    break;
                case "FM":
                case "AM":
                case "LSB":
                case "USB":
                case "CW":
                    HardwareHandle.DemodMode = (RXHardware.DemodModeType)Enum.Parse(typeof(RXHardware.DemodModeType), e.Message);
                    RXHardware.DemodModeType mode = HardwareHandle.DemodMode;
                    ShowSetting(c => c.InternalDemodMode = mode);
                    break;
                case "BW3":
                case "BW15":
                case "BW30":
                case "BW110":
                case "BW220":
                case "BW0005":
                case "Fixed":
                    HardwareHandle.Bandwidth = BandwidthFromTitle(e.Message);
                    RXHardware.BandwidthType bandwidth = HardwareHandle.Bandwidth;
                    ShowSetting(c => c.InternalBandwidth = bandwidth);
                    break;
                case "StartFreq":
                    HardwareHandle.VFOFrequencyA = e.NumDouble;
                    break;
                case "StopFreq":
                    HardwareHandle.VFOFrequencyB = e.NumDouble;
                    break;
                case "FreqStep":
                    HardwareHandle.VFOFrequencyStepSize = e.NumDouble;
                    break;
            }
        }

        private static RXHardware.BandwidthType BandwidthFromTitle(string title)
        {
            switch (title)
            {
                case "BW3": return RXHardware.BandwidthType.kHz3;
                case "BW30": return RXHardware.BandwidthType.kHz30;
                case "BW110": return RXHardware.BandwidthType.kHz110;
                case "BW220": return RXHardware.BandwidthType.kHz220;
                case "BW0005": return RXHardware.BandwidthType.hz500;
                case "Fixed": return RXHardware.BandwidthType.Fixed;
                default: return RXHardware.BandwidthType.kHz15;
            }
        }

        private void ShowSetting(Action<CommReceiverControl> show)
        {
            foreach (CommReceiverControl c in controls)
            {
                if (c.IsHandleCreated)
                {
                    c.Invoke(new MethodInvoker(() => show(c)));
                }
            }
        }
        #endregion
    }
}
