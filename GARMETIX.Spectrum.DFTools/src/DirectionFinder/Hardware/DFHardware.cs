using System;
using System.Xml.Serialization;
using System.ComponentModel;

using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.DeclinationToolbox;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    /// <summary>
    /// Base class for all DFHardware types.
    /// </summary>
    public class DFHardware : HardwareCore
    {
        /// <summary>
        /// Used by CubicDRS to add declination to the GPS points reported by the CDF9200s.
        /// </summary>
        internal DeclinationModel DeclinationModel =
            new DeclinationModel();

        public DFHardware()
        {
        }

        /// <summary>
        /// Anntenna Orientation Type enumeration.
        /// </summary>
        public enum AntennaOrientationType
        {
            Normal = 0,
            Inverted = 1,
            [Browsable(false)]
            Error = 2
        }

        /// <summary>
        /// Error Event Handler.
        /// </summary>
        /// <param name="e">FaultEventArgs</param>
        public delegate void ErrorHandler(object sender, FaultEventArgs e);

        /// <summary>
        /// DF Data Update Event Handler.
        /// </summary>
        /// <param name="e">DFData</param>
        public delegate void EventHandler(object sender, DFData e);

        /// <summary>
        /// GPS Mode Type enumeration
        /// </summary>
        public enum GPSModeType
        {
            None = 0,
            Internal = 1,
            [Browsable(false)]
            Error = 2
        };

        /// <summary>
        /// Hardware Type Enumeration
        /// </summary>
        public enum HardwareType
        {
            /// <summary>
            /// CubicDRS accepts only CDF9200s, Cubic4400 and Cubic4006.
            /// </summary>
            None = 0,
            CDF9200 = 1,
            CDF9200s = 2,
            Cubic4400 = 3,
            Cubic4006 = 4, 
            Mk4GARMETIX = 5, 
            RedRock = 6, 
            RDFDF1000 = 7, 
            RDFDF1000IR = 8,
            [Browsable(false)]
            Error = 9
        };

        /// <summary>
        /// Integration Time Enumeration
        /// </summary>
        public enum IntegrationTimeType
        {
            /// <summary>
            /// CubicDRS casts milliseconds straight to this enum, so the MS values must stay equal
            /// to their milliseconds. Slow is 0, so an unset field of this type reads as Slow.
            /// </summary>
            MS200 = 200,
            MS400 = 400,
            MS600 = 600,
            MS800 = 800,
            MS1000 = 1000,
            [Browsable(false)]
            Error = 1001,
            [Browsable(false)]
            Slow = 0,
            [Browsable(false)]
            Medium = 1,
            [Browsable(false)]
            Fast = 2
        }

        /// <summary>
        /// Receiver Mode Type Enumeration
        /// </summary>
        public enum ReceiverModeType
        {
            /// <summary>
            /// CubicDRS indexes its mode-letter string by these numbers and parses
            /// DFData.ReceiverMode strings by these names. Neither the numbers nor the names can
            /// change without updating both.
            /// </summary>
            AM = 0,
            CW = 1,
            FMW = 2, //Wide
            FMN = 3, //Narrow
            [Browsable(false)]
            Error = 4
        };

        /// <summary>
        /// DF Data Handler which returns DFData on every event.
        /// </summary>
        public virtual event EventHandler DFReady;

        /// <summary>
        /// Event to signal an error has occurred.
        /// </summary>
        public virtual event ErrorHandler ErrorOccured;

        #region Constructors & Properties

        /// <summary>
        /// Builds the DF table statement and its column list. The column order must match
        /// DFData.ToString, and the names must match what PopulateFromDataRow reads. Widths fit the
        /// longest values written: "FMN" is 3 characters, "MS1000" is 6 and "Inverted" is 8.
        /// </summary>
        public override HardwareTemplate Format
        {
            get 
            {
                //create sql here
                string sql = "CREATE TABLE IF NOT EXISTS " +
                    "DF (";
                string row = "DF (";

                sql += "DateAdded datetime, ";
                row += "DateAdded, ";

                sql += "CenterFreq float, ";
                row += "CenterFreq, ";

                sql += "ReceiverMode varchar(3), ";
                row += "ReceiverMode, ";

                sql += "SignalSquelch int, ";
                row += "SignalSquelch, ";

                sql += "IntegrationTime varchar(7), ";
                row += "IntegrationTime, ";

                sql += "AntennaOrientation varchar(8), ";
                row += "AntennaOrientation, ";

                sql += "RelativeBearing float, ";
                row += "RelativeBearing, ";

                sql += "Quality int, ";
                row += "Quality, ";

                sql += "SignalLevel int";
                row += "SignalLevel";

                sql += ")";
                row += ")";

                //return sql string then row string
                return new HardwareTemplate(sql, row);
            }
        }

        /// <summary>
        /// True if connection to the DF instrument has been established.
        /// </summary>
        public bool Connected { get; internal set; }

        /// <summary>
        /// True if the DF should be treated as the audio source
        /// </summary>
        public bool IsAudioSource { get; set; }

        /// <summary>
        /// True if this DFHardware driver should be used as the canonical GPS reporter.
        /// </summary>
        public bool ReportGPS { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The base reports failure; only drivers that override this can attach a receiver.
        /// </summary>
        internal virtual bool ReceiverConnect(RXHardware.HardwareType Driver, string Address)
        {
            return false;
        }

        #endregion

        #region Internal Methods

        internal virtual string Address { get; set; }
        internal virtual AntennaOrientationType AntennaOrientation { get; set; }
        internal virtual double Bandwidth { get; set; }
        internal virtual double Frequency { get; set; }
        internal virtual IntegrationTimeType IntegrationTime { get; set; }
        internal virtual int QualitySquelch { get; set;  }
        internal virtual ReceiverModeType ReceiverMode { get; set; }
        internal virtual int SignalSquelch { get; set; }

        // Diagnostic Fields
        internal virtual int GainValue { get; set; }
        internal virtual int VATNValue { get; set; }
        
        internal virtual bool RxAttenuation { get; set;  }

        internal virtual string DebugStats1 { get; set; }
        internal virtual string DebugStats2 { get; set; }

        internal virtual void Close()
        {
        }

        /// <summary>
        /// Returns true without opening anything, and leaves Connected unchanged.
        /// </summary>
        internal virtual bool Connect()
        {
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>        
        /// Tests the event handlers.
        /// </summary>
        private void TestEvents()
        {
            ErrorOccured(this, new FaultEventArgs(FaultConditions.Critical, "Test"));
            DFReady(this, new DFData());
        }

        #endregion
    }
}
