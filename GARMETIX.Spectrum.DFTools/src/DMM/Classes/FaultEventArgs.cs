/*
 * Event data pairing a FaultConditions value with a message, raised as Minor when reading initial
 * DMM settings fails.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.DMM.Classes
{
	public class FaultEventArgs : EventArgs
	{
		public FaultConditions fault;
		public string message;

		public FaultEventArgs(FaultConditions fault, string message)
		{
			this.fault = fault;
			this.message = message;
		}
	}
}
