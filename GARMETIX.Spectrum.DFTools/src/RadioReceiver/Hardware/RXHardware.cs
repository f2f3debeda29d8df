/*
 * Defines a receiver hardware type on top of HardwareCore: the events it raises, the enums for
 * bandwidth, demodulation, hardware model and operating mode, and its tuning and state properties.
 * All tuning properties and Connect/Close are virtual, so a derived type can replace them. Format
 * supplies a table schema and a column list for storing readings.
 */
using System;
using System.Collections.Generic;

using GARMETIX.Spectrum.DFTools.RadioReceiver.Classes;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware
{
    public class RXHardware : HardwareCore
    {
        #region Events
        /// <summary>
        /// Raised only through ForceThrowError; with no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        public virtual event ErrorHandler ErrorOccured;
        public delegate void ErrorHandler(object sender, FaultEventArgs e);

        public virtual event EventHandler RxDataReady;
        /// <summary>
        /// This nested delegate hides System.EventHandler inside the class, so RxDataReady handlers
        /// receive RXData rather than EventArgs.
        /// </summary>
        public delegate void EventHandler(object sender, RXData e);
        #endregion

        #region Enums
        /// <summary>
        /// kHz3 through hz500 take 0 to 5, and Fixed and Error are pinned to 10 and 11;
        /// Browsable(false) hides those members from property grids.
        /// </summary>
        public enum BandwidthType
        {
            kHz3,
            kHz15,
            kHz30,
            kHz110,
            kHz220,
            [System.ComponentModel.Browsable(false)]
            hz500,
            [System.ComponentModel.Browsable(false)]
            Fixed = 10,
            [System.ComponentModel.Browsable(false)]
            Error = 11,
        }

        public enum DemodModeType
        {
            FM,
            AM,
            LSB,
            USB,
            CW,
            [System.ComponentModel.Browsable(false)]
            Error = 5,
        }

        public enum HardwareType
        {
            None,
            AOR2300,
            AOR8200,
            AOR5xxx,
            AOR5001D,

            [System.ComponentModel.Browsable(false)]
            Error = 5,
        }

        public enum ReceiverModes
        {
            Monitor,
            Search,
            Scan,
            [System.ComponentModel.Browsable(false)]
            Error = 3,
        }
        #endregion

        #region Contructor / Deconstructor
        public RXHardware()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each paired line adds to both strings, keeping the CREATE TABLE columns and the value
        /// list in the same order, e.g. "RX (DateAdded, Frequency, DemodulationMode,
        /// SquelchSetting, SignalMeter, Bandwidth)".
        /// </summary>
        public override HardwareTemplate Format
        {
            get
            {
                string columnString = "CREATE TABLE IF NOT EXISTS RX (";
                string valueString = "RX (";
                columnString += "DateAdded datetime, "; valueString += "DateAdded, ";
                columnString += "Frequency float, "; valueString += "Frequency, ";
                columnString += "DemodulationMode varchar(5), "; valueString += "DemodulationMode, ";
                columnString += "SquelchSetting int, "; valueString += "SquelchSetting, ";
                columnString += "SignalMeter int, "; valueString += "SignalMeter, ";

                // The last column has no trailing comma, so the closing parenthesis follows
                // directly.
                columnString += "Bandwidth varchar(7)"; valueString += "Bandwidth";
                columnString += ")"; valueString += ")";

                return new HardwareTemplate(columnString, valueString);
            }
        }

        public bool Connected { get; internal set; }

        internal virtual string Address { get; set; }

        /// <summary>
        /// Get-only with no initializer, so it is null unless a derived type overrides it.
        /// </summary>
        internal virtual Dictionary<string, List<BandwidthType>> PermittedIFBandwidths { get; }
        internal virtual BandwidthType Bandwidth { get; set; }
        internal virtual DemodModeType DemodMode { get; set; }
        internal virtual double Frequency { get; set; }
        internal virtual int Volume { get; set; }

        internal virtual double[] FrequencyRange { get; set; }

        internal virtual int MemoryBank { get; set; }

        internal virtual string PresetFrequencies { get; set; }

        internal virtual ReceiverModes ReceiverMode { get; set; }

        internal virtual int RFSquelchSetting { get; set; }

        internal virtual bool RunContinuousState { get; set; }
        internal virtual bool SearchingState { get; set; }

        internal virtual double VFOFrequencyA { get; set; }
        internal virtual double VFOFrequencyB { get; set; }
        internal virtual double VFOFrequencyStepSize { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// An event can be invoked only inside its declaring class, so this method lets other code
        /// raise ErrorOccured.
        /// </summary>
        public void ForceThrowError(FaultEventArgs fe)
        {
            ErrorOccured?.Invoke(this, fe);
        }

        internal virtual void Close()
        {
        }

        /// <summary>
        /// Returns true without any I/O and leaves Connected unchanged.
        /// </summary>
        internal virtual bool Connect()
        {
            return true;
        }
        #endregion
    }
}
