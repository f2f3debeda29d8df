/*
 * Event payloads for the direction-finder classes. ChangeSettingsEventArgs carries a setting name
 * in Message plus an int, a double or an enum name. Each constructor fills only its own fields and
 * leaves the rest at 0, 0.0 or null, so the receiver must pick the field that matches the message.
 * FaultEventArgs pairs a FaultConditions value with a text.
 */
using System;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    /// <summary>
    /// Does not derive from EventArgs. DFInterface reads NumInt for squelch, gain, VATN and RX ATT,
    /// NumDouble for frequency and bandwidth, and EnumString for receiver mode, integration time
    /// and antenna orientation.
    /// </summary>
    public class ChangeSettingsEventArgs
    {
        public ChangeSettingsEventArgs(string Message)
        {
            this.Message = Message;
        }
        public ChangeSettingsEventArgs(string Message, int NumInt)
        {
            this.Message = Message;
            this.NumInt = NumInt;
        }

        public ChangeSettingsEventArgs(string Message, double NumDouble)
        {
            this.Message = Message;
            this.NumDouble = NumDouble;
        }

        public ChangeSettingsEventArgs(string Message, string EnumString)
        {
            this.Message = Message;
            this.EnumString = EnumString;
        }
        public ChangeSettingsEventArgs(string Message, int NumInt, double NumDouble, string EnumString)
        {
            this.Message = Message;
            this.NumInt = NumInt;
            this.NumDouble = NumDouble;
            this.EnumString = EnumString;
        }


        public string Message { get; set; }
        public int NumInt { get; set; }
        public double NumDouble { get; set; }
        public string EnumString { get; set; }
    }
    public class FaultEventArgs : EventArgs
    {
        /// <summary>
        /// Public fields, set once by the constructor.
        /// </summary>
        public FaultConditions fault;
        public string message;

        public FaultEventArgs(FaultConditions fault, string message)
        {
            this.fault = fault;
            this.message = message;
        }
    }
}
