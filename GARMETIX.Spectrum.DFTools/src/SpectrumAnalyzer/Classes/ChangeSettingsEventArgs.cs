using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{

    #region Public ChangeSettingsEventArgs Class

    /// <summary>
    /// Event arguments for changing settings
    /// </summary>
    public class ChangeSettingsEventArgs
    {
        #region Public Properties

        /// <summary>
        /// bool type
        /// </summary>
        public Boolean BoolState { get; set; }
        /// <summary>
        /// Info string
        /// </summary>
        public String Message { get; set; }
        /// <summary>
        /// Double type
        /// </summary>
        public Double NumDouble { get; set; }
        /// <summary>
        /// Integer type
        /// </summary>
        public Int32 NumInt { get; set; }
        /// <summary>
        /// String value
        /// </summary>
        public String ValString { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="Message">string</param>
        public ChangeSettingsEventArgs(String Message)
        {
            // Only Message is set. NumInt, NumDouble, BoolState and ValString keep their defaults
            // of 0, 0.0, false and null.
            this.Message = Message;
        }
        /// <summary>
        /// Constructor with integer setting
        /// </summary>
        /// <param name="Message">string</param>
        /// <param name="NumInt">integer</param>
        public ChangeSettingsEventArgs(String Message, Int32 NumInt)
        {
            // Attenuation, reference level, vertical position, auto RBW ratio and averaging count
            // are read from NumInt.
            this.Message = Message;
            this.NumInt = NumInt;
        }
        /// <summary>
        /// Constructor with double setting
        /// </summary>
        /// <param name="Message">string</param>
        /// <param name="NumDouble">double</param>
        public ChangeSettingsEventArgs(String Message, Double NumDouble)
        {
            // Spans, center frequency and RBW are read from NumDouble. Pass a double, because an
            // int argument binds to the Int32 overload and leaves NumDouble at 0.
            this.Message = Message;
            this.NumDouble = NumDouble;
        }
        /// <summary>
        /// Constructor with bool setting
        /// </summary>
        /// <param name="Message">string</param>
        /// <param name="BoolState">bool</param>
        public ChangeSettingsEventArgs(String Message, Boolean BoolState)
        {
            // The handler copies BoolState to the instrument as is, so the message name alone does
            // not decide on or off.
            this.Message = Message;
            this.BoolState = BoolState;
        }
        /// <summary>
        /// Constructor with string setting
        /// </summary>
        /// <param name="Message">string</param>
        /// <param name="ValString">string</param>
        public ChangeSettingsEventArgs(String Message, String ValString)
        {
            this.Message = Message;
            this.ValString = ValString;
        }
        /// <summary>
        /// Constructor with multiple settings
        /// </summary>
        /// <param name="Message">string</param>
        /// <param name="NumInt">integer</param>
        /// <param name="NumDouble">double</param>
        /// <param name="BoolState">bool</param>
        public ChangeSettingsEventArgs(String Message, Int32 NumInt, Double NumDouble, Boolean BoolState)
        {
            // All three value fields are filled, and which one is read depends on Message alone.
            this.Message = Message;
            this.NumInt = NumInt;
            this.NumDouble = NumDouble;
            this.BoolState = BoolState;
        }

        #endregion
    }

    #endregion
}
