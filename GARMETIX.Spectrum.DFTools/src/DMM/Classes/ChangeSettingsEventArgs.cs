/*
 * Packages a settings change as a text Message plus an optional int, double or bool, and
 * DMMInterface.UpdateHardware acts only on the Messages "Lock" and "Unlock".
 */
namespace GARMETIX.Spectrum.DFTools.DMM.Classes
{
	public class ChangeSettingsEventArgs
	{
		/// <summary>
		/// Values a constructor does not take keep their defaults of 0, 0.0 or false.
		/// </summary>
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
		public ChangeSettingsEventArgs(string Message, bool BoolState)
		{
			this.Message = Message;
			this.BoolState = BoolState;
		}
		public ChangeSettingsEventArgs(string Message, int NumInt, double NumDouble, bool BoolState)
		{
			this.Message = Message;
			this.NumInt = NumInt;
			this.NumDouble = NumDouble;
			this.BoolState = BoolState;
		}
		public bool BoolState { get; set; }
		public string Message { get; set; }
		public double NumDouble { get; set; }
		public int NumInt { get; set; }

	}
}
