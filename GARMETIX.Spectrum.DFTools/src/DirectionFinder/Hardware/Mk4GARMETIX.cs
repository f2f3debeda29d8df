/*
 * Adapts the Mk4Controller to the DFHardware interface: settings are forwarded to the controller,
 * and the latest DFData pushed in through DataReceived is kept. Connect hands this object to the
 * controller. DataReceived and ConnectionStatus are the public entry points for data and link
 * state. A Windows Forms timer re-raises DFReady with the stored data on each tick while
 * connected, at an interval set from the integration time.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX;
using static GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    public class Mk4GARMETIX : DFHardware
    {
        private DFData data;
        public override event EventHandler DFReady;
        private Timer UpdateTimer = new Timer();
        public Mk4GARMETIX()
        {
            UpdateTimer.Tick += UpdateTimer_Tick;
        }

        internal override double Frequency
        {
            get => Mk4Controller.Frequency;
            set => Mk4Controller.DF_CenterChanged(value);
        }

        internal override double Bandwidth
        {
            // Reports 0 until the first DataReceived call.
            get => data == null ? 0 : data.Bandwidth;
        }



        internal override IntegrationTimeType IntegrationTime
        {
            get => Mk4Controller.IntegrationTime;
            set
            {
                Mk4Controller.DF_IntegrationTimeChanged(value);
                // The enum's numeric value becomes the timer interval in milliseconds, so the
                // DFReady rate follows the integration time.
                UpdateTimer.Interval = (int)value;
            }
        }


        internal override ReceiverModeType ReceiverMode
        {
            // Before any data arrives AM is reported; afterwards the stored mode string must match
            // a ReceiverModeType name or Enum.Parse throws.
            get => data == null ? ReceiverModeType.AM : (ReceiverModeType)Enum.Parse(typeof(ReceiverModeType), data.ReceiverMode);
            set => Mk4Controller.DF_ModeChanged(value);
        }

        internal override AntennaOrientationType AntennaOrientation
        {
            get
            {
                return base.AntennaOrientation;
            }
            set
            {
                Mk4Controller.DF_OrientationChanged(value);
                // Kept in the base so the getter returns the last value set here.
                base.AntennaOrientation = value;
            }

        }

        internal override bool Connect()
        {
            Connected = Mk4Controller.Connect(Address, this);
            // Set after connecting so the controller and the timer interval both start at MS200.
            IntegrationTime = IntegrationTimeType.MS200;
            UpdateTimer.Enabled = true;
            return Connected;

        }

        public void ConnectionStatus(bool connected)
        {
            Connected = connected;
            // Lets the controller stop or restart the periodic DFReady events when the link state
            // changes.
            UpdateTimer.Enabled = Connected;

        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // The same stored data is raised on every tick, whether or not new data arrived since
            // the last tick.
            if(data != null && Connected)
                DFReady?.Invoke(this, data);
        }

        internal override void Close()
        {
            UpdateTimer.Enabled = false;
            Mk4Controller.Close();
            Connected = false;
        }


        public void DataReceived(DFData dataIn)
        {
            data = dataIn;
        }

    }
}
