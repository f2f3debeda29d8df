namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using SpectrumAnalyzer.Classes;
    using static Utilities.Conversions;

    /// <summary>
    /// Defines the <see cref="SAHardware" />
    /// </summary>
    public class SAHardware : HardwareCore
    {
        /// <summary>
        /// Defines the <see cref="AlertHandler"/>
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="string"/></param>
        public delegate void AlertHandler(object sender, string e);

        /// <summary>
        /// Defines the <see cref="DataFormatType"/>
        /// </summary>
        public enum DataFormatType
        {
            /// <summary>
            /// Defines the Ascii
            /// </summary>
            Ascii,

            /// <summary>
            /// Defines the Binary
            /// </summary>
            Binary,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="DetectionModeType"/>
        /// </summary>
        public enum DetectionModeType
        {
            /// <summary>
            /// Defines the Average
            /// </summary>
            Average,

            /// <summary>
            /// Defines the NegativePeak
            /// </summary>
            NegativePeak,

            /// <summary>
            /// Defines the PositivePeak
            /// </summary>
            PositivePeak,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }
        /// <summary>
        /// Defines the <see cref="ErrorHandler"/>
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="ErrorEventArgs"/></param>
        public delegate void ErrorHandler(object sender, ErrorEventArgs e);

        /// <summary>
        /// Defines the <see cref="EventHandler"/>
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="SAData"/></param>
        public delegate void EventHandler(object sender, SAData e);

        /// <summary>
        /// Defines the <see cref="GPSModeType"/>
        /// </summary>
        public enum GPSModeType
        {
            /// <summary>
            /// Defines the None
            /// </summary>
            None,

            /// <summary>
            /// Defines the External
            /// </summary>
            External,

            /// <summary>
            /// Defines the Internal
            /// </summary>
            Internal,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="GPSStatusType"/>
        /// </summary>
        public enum GPSStatusType
        {
            /// <summary>
            /// Defines the Disabled
            /// </summary>
            Disabled,

            /// <summary>
            /// Defines the Good
            /// </summary>
            Good,

            /// <summary>
            /// Defines the Fair
            /// </summary>
            Fair,

            /// <summary>
            /// Defines the Bad
            /// </summary>
            Bad,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="LoggingResultType"/>
        /// </summary>
        public enum LoggingResultType
        {
            /// <summary>
            /// Defines the None
            /// </summary>
            None,

            /// <summary>
            /// Defines the File
            /// </summary>
            File,

            /// <summary>
            /// Defines the UDP
            /// </summary>
            UDP,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="MeasViewType"/>
        /// </summary>
        public enum MeasViewType
        {
            /// <summary>
            /// Defines the Spectrum
            /// </summary>
            Spectrum,

            /// <summary>
            /// Defines the DPSA
            /// </summary>
            DPSA,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="OnOffToggleType"/>
        /// </summary>
        public enum OnOffToggleType
        {
            /// <summary>
            /// Defines the Off
            /// </summary>
            Off,

            /// <summary>
            /// Defines the On
            /// </summary>
            On
        }

        /// <summary>
        /// Defines the <see cref="PowerUnitType"/>
        /// </summary>
        public enum PowerUnitType
        {
            /// <summary>
            /// Defines the dBm
            /// </summary>
            dBm,

            /// <summary>
            /// Defines the dBuV
            /// </summary>
            dBuV,

            /// <summary>
            /// Defines the dBmV
            /// </summary>
            dBmV,

            /// <summary>
            /// Defines the dBV
            /// </summary>
            dBV,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="SpectrumAnalyzerHardwareType"/>
        /// </summary>
        public enum SpectrumAnalyzerHardwareType
        {
            /// <summary>
            /// Defines the None
            /// </summary>
            None,

            /// <summary>
            /// Defines the Tektronix_RFHawk
            /// </summary>
            Tektronix_RFHawk,

            /// <summary>
            /// Defines the Anritsu_S332D
            /// </summary>
            Anritsu_S332D,

            /// <summary>
            /// Defines the Anritsu_MS2034B
            /// </summary>
            Anritsu_MS2034B,

            /// <summary>
            /// Defines the RandS_FSH3
            /// </summary>
            RandS_FSH3,

            /// <summary>
            /// Defines the Agilent_ESA
            /// </summary>
            Agilent_ESA,

            /// <summary>
            /// Defines the DRS_RedRockSA
            /// </summary>
            DRS_RedRockSA,

            /// <summary>
            /// Defines the Mk4GARMETIX
            /// </summary>
            Mk4GARMETIX,

            /// <summary>
            /// Defines the SignalHound_SA44B
            /// </summary>
            SignalHound_SA44B,

            /// <summary>
            /// Defines the SignalHound_BB60
            /// </summary>
            SignalHound_BB60,

            /// <summary>
            /// Defines the RSA306
            /// </summary>
            RSA306,

            /// <summary>
            /// Defines the RSA507
            /// </summary>
            RSA507,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the <see cref="TraceType"/>
        /// </summary>
        public enum TraceType
        {
            /// <summary>
            /// Defines the Normal
            /// </summary>
            Normal,

            /// <summary>
            /// Defines the Average
            /// </summary>
            Average,

            /// <summary>
            /// Defines the MinHold
            /// </summary>
            MinHold,

            /// <summary>
            /// Defines the MaxHold
            /// </summary>
            MaxHold,

            /// <summary>
            /// Defines the Off
            /// </summary>
            Off,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error,

            /// <summary>
            /// No trace mode; the RT app's settings store it as Off
            /// </summary>
            [Browsable(false)]
            idle
        }

        /// <summary>
        /// Defines the <see cref="TriggerEventType"/>
        /// </summary>
        public enum TriggerEventType
        {
            /// <summary>
            /// Defines the Input
            /// </summary>
            Input,

            /// <summary>
            /// Defines the Internal
            /// </summary>
            Internal,

            /// <summary>
            /// Defines the External
            /// </summary>
            External,

            /// <summary>
            /// Defines the Error
            /// </summary>
            [Browsable(false)]
            Error
        }

        /// <summary>
        /// Defines the ErrorOccured
        /// </summary>
        public virtual event ErrorHandler ErrorOccured;

        /// <summary>
        /// Defines the TraceReady
        /// </summary>
        public virtual event EventHandler TraceReady;

        /// <summary>
        /// Defines the AlertReady
        /// </summary>
        public virtual event AlertHandler AlertReady;

        /// <summary>
        /// Gets or sets the DataFormat
        /// </summary>
        internal virtual DataFormatType DataFormat { get; set; }

        /// <summary>
        /// Gets or sets the LoggingDataFormat
        /// </summary>
        internal virtual DataFormatType LoggingDataFormat { get; set; }

        /// <summary>
        /// Gets the Format
        /// </summary>
        public override HardwareTemplate Format
        {
            // Builds the SA table layout as two strings: a CREATE TABLE statement and a matching
            // table-plus-column list for inserts. Each step appends the same column to both
            // strings, so the table's column order always equals the insert list's order. Add or
            // remove columns in pairs to keep them aligned.
            get
            {
                // The insert string holds only the table name and its column list, with no VALUES
                // part. Whoever uses the HardwareTemplate must supply values in this same column
                // order.
                var sSQLCreate = "CREATE TABLE IF NOT EXISTS SA (";
                var sSQLInsert = "SA (";

                sSQLCreate = sSQLCreate + "DateAdded datetime, ";
                sSQLInsert = sSQLInsert + "DateAdded, ";

                sSQLCreate = sSQLCreate + "CenterFreq float, ";
                sSQLInsert = sSQLInsert + "CenterFreq, ";

                sSQLCreate = sSQLCreate + "RBW float, ";
                sSQLInsert = sSQLInsert + "RBW, ";

                sSQLCreate = sSQLCreate + "RefLevel int, ";
                sSQLInsert = sSQLInsert + "RefLevel, ";

                // Four characters is enough for the PowerUnitType names. dBm and dBV are three
                // characters, and dBuV and dBmV are four.
                sSQLCreate = sSQLCreate + "Units varchar(4), ";
                sSQLInsert = sSQLInsert + "Units, ";

                sSQLCreate = sSQLCreate + "NumberRecords int, ";
                sSQLInsert = sSQLInsert + "NumberRecords, ";

                sSQLCreate = sSQLCreate + "Span float, ";
                sSQLInsert = sSQLInsert + "Span, ";

                sSQLCreate = sSQLCreate + "Attenuation int, ";
                sSQLInsert = sSQLInsert + "Attenuation, ";

                sSQLCreate = sSQLCreate + "PreAmp varchar(5), ";
                sSQLInsert = sSQLInsert + "PreAmp, ";

                sSQLCreate = sSQLCreate + "DetectionMode varchar(7), ";
                sSQLInsert = sSQLInsert + "DetectionMode, ";

                sSQLCreate = sSQLCreate + "TraceNumber int, ";
                sSQLInsert = sSQLInsert + "TraceNumber, ";

                // Seven characters fits the longest TraceType names: MinHold, MaxHold and Average.
                // This pair has no space after the comma, which SQL ignores.
                sSQLCreate = sSQLCreate + "TraceType varchar(7),";
                sSQLInsert = sSQLInsert + "TraceType,";

                // Trace is the last column, so neither string adds a comma here, and the closing
                // parenthesis follows directly. A column added after it would need a comma on this
                // line.
                sSQLCreate = sSQLCreate + "Trace varchar";
                sSQLInsert = sSQLInsert + "Trace";

                sSQLCreate = sSQLCreate + ")";
                sSQLInsert = sSQLInsert + ")";

                // The insert side comes out as SA (DateAdded, CenterFreq, RBW, RefLevel, Units,
                // NumberRecords, Span, Attenuation, PreAmp, DetectionMode, TraceNumber,
                // TraceType,Trace). A new template is built every time Format is read.
                return new HardwareTemplate(sSQLCreate, sSQLInsert);
            }
        }

        /// <summary>
        /// Gets or sets the HardwareLimits
        /// </summary>
        internal virtual SAHardwareLimits HardwareLimits { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Connected
        /// </summary>
        public bool Connected { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether ReportGPS
        /// </summary>
        public bool ReportGPS { get; set; }
        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        internal virtual string Address { get; set; }

        /// <summary>
        /// Gets or sets the StartFrequency
        /// </summary>
        internal virtual double StartFrequency { get; set; }

        /// <summary>
        /// Gets or sets the StopFrequency
        /// </summary>
        internal virtual double StopFrequency { get; set; }

        /// <summary>
        /// Gets or sets the CenterFrequency
        /// </summary>
        internal virtual double CenterFrequency { get; set; }

        /// <summary>
        /// Gets or sets the SpanFrequency
        /// </summary>
        internal virtual double SpanFrequency { get; set; }

        /// <summary>
        /// Gets or sets the RBW
        /// </summary>
        internal virtual double RBW { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AutoRBWState
        /// </summary>
        internal virtual bool AutoRBWState { get; set; }

        /// <summary>
        /// Gets or sets the AutoRBWRatio
        /// </summary>
        internal virtual int AutoRBWRatio { get; set; }

        /// <summary>
        /// Gets or sets the ReferenceLevel
        /// </summary>
        internal virtual int ReferenceLevel { get; set; }

        /// <summary>
        /// Gets or sets the VerticalPosition
        /// </summary>
        internal virtual int VerticalPosition { get; set; }

        /// <summary>
        /// Gets or sets the VerticalScale
        /// </summary>
        internal virtual int VerticalScale { get; set; }

        /// <summary>
        /// Gets or sets the Attenuation
        /// </summary>
        internal virtual int Attenuation { get; set; }

        /// <summary>
        /// Gets or sets the PowerUnits
        /// </summary>
        internal virtual PowerUnitType PowerUnits { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether PreAmpState
        /// </summary>
        internal virtual bool PreAmpState { get; set; }

        /// <summary>
        /// Gets or sets the GPSMode
        /// </summary>
        internal virtual GPSModeType GPSMode { get; set; }

        /// <summary>
        /// Gets or sets the Trace1Type
        /// </summary>
        internal virtual TraceType Trace1Type { get; set; }

        /// <summary>
        /// Gets or sets the Trace2Type
        /// </summary>
        internal virtual TraceType Trace2Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Trace2On
        /// </summary>
        internal virtual bool Trace2On { get; set; }

        /// <summary>
        /// Gets or sets the TraceAveragingCount
        /// </summary>
        internal virtual int TraceAveragingCount { get; set; }

        /// <summary>
        /// Gets or sets the DetectionMode
        /// </summary>
        internal virtual DetectionModeType DetectionMode { get; set; }

        /// <summary>
        /// Gets or sets the TriggerEvent
        /// </summary>
        internal virtual TriggerEventType TriggerEvent { get; set; }

        /// <summary>
        /// Gets or sets the LoggingResults
        /// </summary>
        internal virtual LoggingResultType LoggingResults { get; set; }

        /// <summary>
        /// Gets or sets the LoggingResultsAddress
        /// </summary>
        internal virtual string LoggingResultsAddress { get; set; }

        /// <summary>
        /// Gets or sets the LoggingResultsPort
        /// </summary>
        internal virtual int LoggingResultsPort { get; set; }

        /// <summary>
        /// Gets or sets the MeasView
        /// </summary>
        internal virtual MeasViewType MeasView { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RunContinuousState
        /// </summary>
        internal virtual bool RunContinuousState { get; set; }
        /// <summary>
        /// The Connect
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        internal virtual bool Connect()
        {
            // The base reports success without touching any hardware and leaves Connected
            // unchanged. Device classes override this to open their instrument.
            return true;
        }

        /// <summary>
        /// The Close
        /// </summary>
        internal virtual void Close()
        {

        }

        /// <summary>
        /// The GetGPSPosition
        /// </summary>
        internal virtual void GetGPSPosition()
        {

        }

        /// <summary>
        /// The GetGPSStatus
        /// </summary>
        /// <returns>The <see cref="GPSStatusType"/></returns>
        internal virtual GPSStatusType GetGPSStatus()
        {
            // Hardware without GPS support can keep this default and report Disabled without
            // overriding it.
            return GPSStatusType.Disabled;
        }

        /// <summary>
        /// The DoTrace
        /// </summary>
        internal virtual void DoTrace()
        {
        }

        /// <summary>
        /// The DoAutoLevel
        /// </summary>
        internal virtual void DoAutoLevel()
        {

        }

        /// <summary>
        /// The DoTraceResetHolds
        /// </summary>
        internal virtual void DoTraceResetHolds()
        {
        }

        /// <summary>
        /// Gets the ValidAttenuationSettings
        /// </summary>
        internal virtual List<ValueLabelPair> ValidAttenuationSettings { get; }

        /// <summary>
        /// The TestEvents
        /// </summary>
        private void TestEvents()
        {
            // Raises each of the three events once with fixed sample payloads: a critical
            // connection error, an empty SAData and a text alert.
            ErrorOccured(this, new ErrorEventArgs(ErrorLevel.critical, ErrorType.connection, "Test"));
            TraceReady(this, new SAData());
            AlertReady(this, "Test Alert");
        }

        /// <summary>
        /// The ConvertToScaleUnits
        /// </summary>
        /// <param name="unit">The unit<see cref="PowerUnitType"/></param>
        /// <param name="level">The level<see cref="int"/></param>
        /// <returns>The <see cref="Int32"/></returns>
        internal int ConvertToScaleUnits(PowerUnitType unit, int level)
        {
            // Converts a level given in dBm into the chosen unit. The cast truncates toward zero,
            // so a converted -46.8 becomes -46 and 12.9 becomes 12.
            return (int)ConvertPower.FromdBmTo(ConvertToNewUnitType(unit), level);
        }

        /// <summary>
        /// The ConvertToScaleUnits
        /// </summary>
        /// <param name="unit">The unit<see cref="PowerUnitType"/></param>
        /// <param name="powerArrayIn">The powerArrayIn<see cref="double[]"/></param>
        /// <returns>The <see cref="double[]"/></returns>
        internal double[] ConvertToScaleUnits(PowerUnitType unit, double[] powerArrayIn)
        {
            // Array form of the conversion from dBm. The values stay doubles, so no rounding
            // happens here.
            return ConvertPower.FromdBmArrayTo(ConvertToNewUnitType(unit), powerArrayIn);
        }

        /// <summary>
        /// The ConvertFromScaleUnits
        /// </summary>
        /// <param name="unit">The unit<see cref="PowerUnitType"/></param>
        /// <param name="level">The level<see cref="int"/></param>
        /// <returns>The <see cref="Int32"/></returns>
        internal int ConvertFromScaleUnits(PowerUnitType unit, int level)
        {
            // Works in the reverse direction: the level is in the chosen unit and the result is in
            // dBm. The cast again truncates toward zero.
            return (int)ConvertPower.ToDecibelMeters(ConvertToNewUnitType(unit), level);
        }

        /// <summary>
        /// The ValidateLimits
        /// </summary>
        /// <param name="value">The value<see cref="Double"/></param>
        /// <param name="bounds">The bounds<see cref="SAHardwareLimits.MinMaxPair"/></param>
        internal void ValidateLimits(ref double value, SAHardwareLimits.MinMaxPair bounds)
        {
            // Clamps value into [Min, Max] in place. With Min 0 and Max 30, 45 becomes 30, -5
            // becomes 0 and 12.5 stays as it is. Min is checked first, so if Min exceeds Max, any
            // value below Min ends at Min. NaN fails both comparisons and passes through
            // unchanged.
            double newValue = value;

            if (newValue < bounds.Min)
            {
                newValue = bounds.Min;
            }
            else if (newValue > bounds.Max)
            {
                newValue = bounds.Max;
            }

            value = newValue;
        }

        /// <summary>
        /// The ValidateLimits
        /// </summary>
        /// <param name="value">The value<see cref="int"/></param>
        /// <param name="bounds">The bounds<see cref="SAHardwareLimits.MinMaxPair"/></param>
        internal void ValidateLimits(ref int value, SAHardwareLimits.MinMaxPair bounds)
        {
            // Integer form of the clamp. The bounds are doubles, so a value inside them is
            // untouched and only a clamped result goes through Convert.ToInt32.
            int newValue = value;

            if (newValue < bounds.Min)
            {
                // Convert.ToInt32 rounds to the nearest integer, and halves go to the even
                // neighbour: a Min of 2.5 gives 2 and 3.5 gives 4. A bound outside the int range
                // throws OverflowException.
                newValue = Convert.ToInt32(bounds.Min);
            }
            else if (newValue > bounds.Max)
            {
                newValue = Convert.ToInt32(bounds.Max);
            }

            value = newValue;
        }

        /// <summary>
        /// The RoundDown
        /// </summary>
        /// <param name="toRound">The toRound<see cref="int"/></param>
        /// <returns>The <see cref="int"/></returns>
        public int RoundDown(int toRound)
        {
            // The C# remainder keeps the sign of the dividend. Positive values drop to a multiple
            // of ten and negative ones move toward zero: 47 gives 40, -47 gives -40, and 40 stays
            // 40.
            return toRound - (toRound % 10);
        }

        /// <summary>
        /// The ConvertToNewUnitType
        /// </summary>
        /// <param name="unit">The unit<see cref="PowerUnitType"/></param>
        /// <returns>The <see cref="PowerUnits"/></returns>
        internal PowerUnits ConvertToNewUnitType(PowerUnitType unit)
        {
            // Maps the local PowerUnitType onto the conversion library's PowerUnits. Error, or any
            // value not listed below, keeps the dBm default. The checks are separate ifs, but each
            // tests a different value, so at most one of them assigns.
            PowerUnits newUnit = Utilities.Conversions.PowerUnits.dBm;
            if (unit == PowerUnitType.dBm) newUnit = Utilities.Conversions.PowerUnits.dBm;
            if (unit == PowerUnitType.dBuV) newUnit = Utilities.Conversions.PowerUnits.dBuV;
            if (unit == PowerUnitType.dBmV) newUnit = Utilities.Conversions.PowerUnits.dBmV;
            if (unit == PowerUnitType.dBV) newUnit = Utilities.Conversions.PowerUnits.dBV;

            return newUnit;
        }
    }
}
