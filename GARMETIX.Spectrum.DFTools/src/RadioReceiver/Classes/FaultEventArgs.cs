/*
 * Derives from EventArgs and pairs a fault condition with its message text, both held in public
 * fields.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Classes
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
