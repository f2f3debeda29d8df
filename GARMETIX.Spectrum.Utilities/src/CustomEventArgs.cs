/*
 * Nests four EventArgs subclasses inside an otherwise empty class, so handlers refer to them as
 * CustomEventArgs.Name. Each one only carries public fields that its constructor copies in
 * unchanged, with no checks on null or empty values.
 */
using System;

namespace GARMETIX.Spectrum.Utilities
{
    public class CustomEventArgs
    {

        public class CalculationCompleteEventArgs : EventArgs
        {
            public double calculatedValue;
            public string message;

            /// <summary>
            /// The message comes before the value here, the reverse of the field order above, so
            /// callers must pass the arguments in this order.
            /// </summary>
            public CalculationCompleteEventArgs(string Messsage, double CalculatedValue)
            {
                calculatedValue = CalculatedValue;
                message = Messsage;
            }
        }

        public class StatusUpdateEventArgs : EventArgs
        {
            public double calculatedValue;
            public string message;

            public StatusUpdateEventArgs(string Messsage, double CalculatedValue)
            {
                calculatedValue = CalculatedValue;
                message = Messsage;
            }
        }

        public class TrackableEventArgs : EventArgs
        {
            public TrackableEvent TrackableEvent;
            public string FeatureName;
            public double Value;
            public string Message;

            public TrackableEventArgs(TrackableEvent te, string featureName, double value, string message)
            {
                this.TrackableEvent = te;
                this.FeatureName = featureName;
                this.Value = value;
                this.Message = message;
            }
        }

        public class ToolChangeRequestEventArgs : EventArgs
        {
            public string ToolName;
            /// <summary>
            /// Stores the caller's array itself rather than a copy, so later changes to that array
            /// show through to handlers.
            /// </summary>
            public object[] Parameters;
            public ToolChangeRequestEventArgs(string toolname, object[] parameters)
            {
                ToolName = toolname;
                Parameters = parameters;
            }
        }
    }
}
