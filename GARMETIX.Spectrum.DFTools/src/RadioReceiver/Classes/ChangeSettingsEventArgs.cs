
/*
 * Carries a settings-change message with an optional int, double or bool value. Each constructor
 * sets Message and only the values it takes, so any other value stays at its default of 0, 0.0 or
 * false.
 */
namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Classes
{
    public class ChangeSettingsEventArgs
    {
        public ChangeSettingsEventArgs(string Message)
        {
            this.Message = Message;
        }
        public ChangeSettingsEventArgs(string Message,int NumInt)
        {
            this.Message = Message;
            this.NumInt = NumInt;
        }
        public ChangeSettingsEventArgs(string Message,double NumDouble)
        {
            this.Message = Message;
            this.NumDouble = NumDouble;
        }
        public ChangeSettingsEventArgs(string Message, bool BoolState)
        {
            this.Message = Message;
            this.BoolState = BoolState;
        }
        /// <summary>
        /// Sets all three values at once, for a change that carries more than one of them.
        /// </summary>
        public ChangeSettingsEventArgs(string Message, int NumInt,double NumDouble,bool BoolState)
        {
            this.Message = Message;
            this.NumInt = NumInt;
            this.NumDouble = NumDouble;
            this.BoolState = BoolState;
        }
        /// <summary>
        /// The setters are public, so a receiver can overwrite any value after construction.
        /// </summary>
        public bool BoolState { get; set; }
        public string Message { get; set; }
        public double NumDouble { get; set; }
        public int NumInt { get; set; }
    }
}
