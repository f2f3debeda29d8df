/*
 * Carries one check's settings from CheckForNewVersion to its completion handler as the download's
 * user state. For the node changelog, only FilePath is set.
 */
using System;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    public class UpdateDownloaderState
    {
        public UpdateDownloaderState()
        {
        }

        public bool AutoInstallFutureUpdates;
        public string ChangelogPath;
        public Version CurrentVersion;
        public string FilePath;
        public bool ReportUpToDate;
        public SpectrumApplication Application;
    }
}
