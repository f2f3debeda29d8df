/*
 * Carries the result and version details raised by UpdateChecker's events. Version stays "0.0"
 * when only a result is given, and AutoInstallFutureUpdates stays false unless the three-argument
 * constructor sets it.
 */
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    public class UpdateEventArgs : EventArgs
    {
        public bool AutoInstallFutureUpdates;
        public UpdateStatusType Result;
        public string Version = "0.0";

        public UpdateEventArgs(UpdateStatusType result)
        {
            Result = result;
        }

        public UpdateEventArgs(UpdateStatusType result, string version)
        {
            Result = result;
            Version = version;
        }

        public UpdateEventArgs(UpdateStatusType result, string version, bool autoInstallFutureUpdates)
        {
            Result = result;
            Version = version;
            AutoInstallFutureUpdates = autoInstallFutureUpdates;
        }
    }
}
