/*
 * Base type for meter devices: it declares the channel, mode and hardware-type enums, the error
 * and data events, and virtual connection and state members whose defaults do nothing or return
 * true. Format and HDDesc build CREATE TABLE statements with matching column lists, one for
 * readings from the enabled channels and one for each channel's display configuration from
 * ChannelStd. ChannelStd is the configuration loaded by CStdFromFile when one is set, otherwise a
 * fresh default set, so the descriptor table follows whichever is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using log4net;

namespace GARMETIX.Spectrum.DFTools.DMM.Hardware
{
    //DMM Device base class derived from HardwareCore
    public class DMMHardware : HardwareCore
    {
        /// <summary>
        /// None comes first, so it is the channel of a default DMMDataValue; Browsable(false) hides
        /// None and Error from property grids.
        /// </summary>
        public enum DMMChannels
        {
            [Browsable(false)]
            None,
            Absolute,
            R1,
            R2,
            Relative,
            Math,
            [Browsable(false)]
            Error
        }
        public enum DMMModes
        {
            DMM,
            Oscope,
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Null until CStdFromFile runs; while it is null, ChannelStd falls back to the defaults.
        /// </summary>
        public Dictionary<DMMChannels, DMMChanConfig> FileChannelStd;

        #region Constructors...
        public DMMHardware()
        {
        }
        #endregion

        #region Events...
        public delegate void ErrorHandler(object sender, FaultEventArgs e);
        public virtual event ErrorHandler ErrorOccured;

        /// <summary>
        /// This delegate is named EventHandler, so inside this class that name means it rather than
        /// System.EventHandler; subscribers receive the DMMData itself as the argument.
        /// </summary>
        public delegate void EventHandler(object sender, DMMData e);
        public virtual event EventHandler DataReady;
        #endregion

        #region Types...
        public enum HardwareType
        {
            None,
            Fluke19xx,
            [Browsable(false)]
            Error
        }
        #endregion

        #region Helper Methods...

        public override HardwareTemplate Format
        {
            get
            {
                #region Create Format (SQL)...
                string SQL = "CREATE TABLE IF NOT EXISTS DMM (";
                SQL += "DateAdded datetime, ";
                string ParamList = "DMM (";
                ParamList += "DateAdded, ";

                // A connected device gets three columns per enabled channel, matching the triplets
                // DMMData reads after DateAdded and Channels. For enabled channels R1 and Math the
                // columns are DateAdded, Channels, R1, R1_value, R1_desc, Math, Math_value,
                // Math_desc. EnabledChannels must be set by then, since the base property starts
                // as null.
                if (Connected)
                {
                    SQL += "Channels int";
                    ParamList += "Channels";

                    foreach (DMMChannels entry in EnabledChannels)
                    {
                        SQL += ", ";
                        ParamList += ", ";

                        SQL += entry.ToString() + " string, ";
                        SQL += entry.ToString() + "_value double, ";
                        SQL += entry.ToString() + "_desc string";

                        ParamList += entry.ToString() + ", ";
                        ParamList += entry.ToString() + "_value, ";
                        ParamList += entry.ToString() + "_desc";
                    }
                }
                else
                {
                    // Without a connection the table gets a single VoltageMeter channel, with the
                    // columns a one-channel DMMData writes.
                    SQL += "Channels int, VoltageMeter string, VoltageMeter_value double, VoltageMeter_desc string";
                    ParamList += "Channels, VoltageMeter, VoltageMeter_value, VoltageMeter_desc";
                }
                SQL += ")";

                ParamList += ")";
                #endregion
                return new HardwareTemplate(SQL, ParamList);
            }
        }

        public override HardwareDescriptor HDDesc
        {
            get
            {
                #region Create Format (SQL)...
                string SQL = "CREATE TABLE IF NOT EXISTS DMMHardware (";
                SQL += "DateAdded datetime";
                string ParamList = "DMMHardware (";
                ParamList += "DateAdded";

                // Six columns per channel, in the order CStdFromFile reads six entries: a column
                // named after the channel, then five for the DMMChanConfig fields in their
                // ToString order. With the seven default channels that is 43 columns including
                // DateAdded.
                foreach (DMMChannels entry in ChannelStd.Keys)
                {
                    SQL += ", ";
                    ParamList += ", ";

                    SQL += entry.ToString() + " string, ";
                    SQL += entry.ToString() + "_LnColor string, ";
                    SQL += entry.ToString() + "_LnStyle string, ";
                    SQL += entry.ToString() + "_Name string, ";
                    SQL += entry.ToString() + "_Value string, ";
                    SQL += entry.ToString() + "_Source string";

                    ParamList += entry.ToString() + ", ";
                    ParamList += entry.ToString() + "_LnColor, ";
                    ParamList += entry.ToString() + "_LnStyle, ";
                    ParamList += entry.ToString() + "_Name,";
                    ParamList += entry.ToString() + "_Value, ";
                    ParamList += entry.ToString() + "_Source";

                }
                SQL += ")";

                ParamList += ")";
                #endregion
                return new HardwareDescriptor(SQL, ParamList);
            }
        }

        /// <summary>
        /// Returns null for a channel missing from the active configuration, which can happen only
        /// with a file-loaded set, since the defaults cover every channel.
        /// </summary>
        public string DMMChannelNames(DMMChannels channel)
        {
            if (ChannelStd.ContainsKey(channel)) { return ChannelStd[channel].ChannelName; }
            return null;
        }

        //Get File Series Standards
        public virtual Dictionary<DMMChannels, DMMChanConfig> ChannelStd
        {
            get { return FileChannelStd ?? (ChannelStdDefault); }
        }

        /// <summary>
        /// Builds a new dictionary on every access, so changes made to a returned default set are
        /// not kept.
        /// </summary>
        internal static Dictionary<DMMChannels, DMMChanConfig> ChannelStdDefault
        {
            get
            {
                return new Dictionary<DMMChannels, DMMChanConfig>
                {
                    {DMMChannels.None, new DMMChanConfig("None")},
                    {DMMChannels.Absolute, new DMMChanConfig("Absolute")},
                    {DMMChannels.R1, new DMMChanConfig("Reading 1")},
                    {DMMChannels.R2, new DMMChanConfig("Reading 2")},
                    {DMMChannels.Relative, new DMMChanConfig("Relative")},
                    {DMMChannels.Math, new DMMChanConfig("Math")},
                    {DMMChannels.Error, new DMMChanConfig("ERROR", Color.Red)}
                };
            }
        }

        public void CStdFromFile(string[] rawData)
        {
            Dictionary<DMMChannels, DMMChanConfig> CS_File = new Dictionary<DMMChannels, DMMChanConfig>();
            // rawData is read in groups of six: a channel name parsed case-sensitively, then the
            // five quoted fields DMMChanConfig.ToString writes. A length that is not a multiple of
            // six throws IndexOutOfRangeException, an unknown name throws from Enum.Parse, and a
            // repeated channel throws from Dictionary.Add.
            for (int i = 0; i < rawData.Length; i += 6)
            {
                DMMChannels Ch = (DMMChannels)Enum.Parse(typeof(DMMChannels), rawData[i]);
                string[] Props = { rawData[i + 1], rawData[i + 2], rawData[i + 3], rawData[i + 4], rawData[i + 5] };
                CS_File.Add(Ch, new DMMChanConfig(Props));
            }
            // Assigned only after every group parses, so a failure leaves the previous
            // configuration in place.
            FileChannelStd = CS_File;
        }

        internal virtual List<DMMChannels> AvailableChannels { get; }

        internal virtual bool UpdateAvailableChannels()
        {
            return true;
        }

        internal virtual List<DMMChannels> EnabledChannels { get; set; }

        #endregion

        #region Properties...
        /// <summary>
        /// Only code in this assembly can set it; Format switches its table layout on it.
        /// </summary>
        public bool Connected { get; internal set; }
        internal virtual string Address { get; set; }

        internal virtual DMMModes DMMMode { get; set; }

        internal virtual bool RunContinuousState { get; set; }

        internal virtual bool SearchingState { get; set; }

        internal virtual bool LockState { get; set; }
        #endregion

        #region Methods...

        /// <summary>
        /// Utility Method to call the DMM's error event from outside scope
        /// </summary>
        /// <param name="fe">FaultEventArgs object with parameters and indirect the message</param>
        public void ForceThrowError(FaultEventArgs fe)
        {
            // The null-conditional call means nothing happens when no handler is subscribed.
            ErrorOccured?.Invoke(this, fe);
        }

        internal virtual void Close()
        {
        }

        /// <summary>
        /// The base version reports success without touching any device, as UpdateAvailableChannels
        /// does.
        /// </summary>
        internal virtual bool Connect()
        {
            return true;
        }

        private void TestEvents()
        {
            FaultEventArgs fe = new FaultEventArgs(FaultConditions.Critical, "Test");
            ErrorOccured(this, fe);
            DataReady(this, null);
        }

        #endregion
    }
}
