/*
 * Checks for a newer program version by downloading a changelog in the background, showing the new
 * entries and reporting the outcome through events. CheckForNewVersion packs the caller's settings
 * into an UpdateDownloaderState and starts the download. CheckForNewCompleted gets that state
 * back, unpacks a zip when needed, finds the newest version line and raises UpdateAvailable. When
 * an archive also holds the node program's changelog, GetLatestCompleted is called directly on it
 * and raises LatestVersionAvailable. Any exception in either handler turns into a CouldNotConnect
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using GARMETIX.Spectrum.UI;
using Ionic.Zip;

namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    public class UpdateChecker
    {
        private string SubTitle = "";

        public UpdateChecker(string subTitle)
        {
            this.SubTitle = subTitle;
        }

        /// <summary>
        /// ReportUpToDate chooses the Notify forms of the up-to-date and no-connection results.
        /// AutoInstallFutureUpdates is passed through to the event raised when a newer version is
        /// found.
        /// </summary>
        public void CheckForNewVersion(SpectrumApplication application, Version curVersion, string changelogPath, bool ReportUpToDate, bool AutoInstallFutureUpdates)
        {

            string fileExt = Path.GetExtension(changelogPath);
            // The temp file keeps the changelog's extension because the completion handler chooses
            // zip handling by the extension of FilePath.
            UpdateDownloaderState state = new UpdateDownloaderState
            {
                CurrentVersion = curVersion,
                ChangelogPath = changelogPath,
                FilePath = PathCreator.GetTempFileName(fileExt),
                ReportUpToDate = ReportUpToDate,
                AutoInstallFutureUpdates = AutoInstallFutureUpdates,
                Application = application
            };

            var wc = new WebClient();

			// Sets the process-wide protocol list before the download starts, so the HTTPS request
			// can negotiate TLS 1.0, 1.1 or 1.2.
			System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			
			wc.DownloadFileCompleted += CheckForNewCompleted;
            // The state goes in as the user token and comes back as UserState in
            // CheckForNewCompleted. This method returns before the download finishes.
            wc.DownloadFileAsync(new Uri(state.ChangelogPath), state.FilePath, state);
        }

		/// <summary>
		/// Accepts only a line made of "v" followed by text that Version.TryParse accepts, so
		/// "v1.4" gives 1.4. Any other line, including a bare "v", gives null.
		/// </summary>
		private Version LookForVersion(string line)
		{
            if (line.StartsWith("v") && Version.TryParse(line.Substring(1, line.Length - 1), out Version versionInChangelog))
            {
                return versionInChangelog;
            }
            return null;
		}

        private void CheckForNewCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                UpdateDownloaderState state = e.UserState as UpdateDownloaderState;

                if ((e.Error == null) && (state != null) && (File.Exists(state.FilePath))) // Completed without errors
                {
                    List<string> newVersionText = new List<string>();

                    //Decompress Zip
                    if (Path.GetExtension(state.FilePath) == ".zip")
                    {
                        string changelogName;
                        // The Foxhunt application reads FoxhuntChangelog from the archive, and any
                        // other application reads FoxhuntRTChangelog. For Foxhunt the two names
                        // are the same, so the branch that reports the node's latest version is
                        // reached only for other applications.
                        if (state.Application == SpectrumApplication.Foxhunt)
                        {
                            changelogName = UpdateLocations.FoxhuntChangelog;
                        }
                        else
                        {
                            changelogName = UpdateLocations.FoxhuntRTChangelog;
                        }
                        string decompressPath = Path.GetDirectoryName(state.FilePath);
                        using (ZipFile zip = ZipFile.Read(state.FilePath))
                        {
                            zip.ToList().ForEach(entry =>
                            {
                                if (!entry.IsDirectory)
                                {
                                    string fileName = decompressPath + Path.DirectorySeparatorChar + entry.FileName;
                                    if (entry.FileName == changelogName)
                                    {
                                        entry.Extract(decompressPath, ExtractExistingFileAction.OverwriteSilently);
                                        newVersionText = File.ReadAllLines(fileName).ToList();
                                        File.Delete(fileName);
                                    }
                                    else if (entry.FileName == UpdateLocations.FoxhuntChangelog)
                                    {
                                        // The node program's change log comes in the same archive and gives its latest version.
                                        entry.Extract(decompressPath, ExtractExistingFileAction.OverwriteSilently);
                                        // Runs synchronously inside the loop, with a state that
                                        // holds only the extracted path. That handler reads the
                                        // file, deletes it and raises LatestVersionAvailable.
                                        GetLatestCompleted(this, new AsyncCompletedEventArgs(null, false, new UpdateDownloaderState { FilePath = fileName }));
                                    }
                                }
                            });
                        }
                        File.Delete(state.FilePath);
                    }
                    else
                    {
                        newVersionText = File.ReadAllLines(state.FilePath).ToList();
                        File.Delete(state.FilePath);
                    }

                    // Check for the version
                    Version versionInChangelog = LookForVersion(newVersionText[0]);
                    // The first line is either a version line or a download file name. An empty
                    // changelog makes the index read above throw, which ends as CouldNotConnect.
                    if (versionInChangelog == null)
                    {
                        // A leading line that is not a version is taken as the installer's file
                        // name. It is stored in a static field for a later download and removed,
                        // so the next line is parsed as the version.
                        UpdateLocations.TeamsUpdateDownloadPath = UpdateLocations.BuildExeFilePath(newVersionText[0]);
                        newVersionText.RemoveAt(0);                     // Remove the file name link
                        versionInChangelog = LookForVersion(newVersionText[0]);
                    }

					// If there is a newerversion, then process
					if (state.CurrentVersion < versionInChangelog)
                    {
                        // Walks from the top and stops at the first version that is not newer than
                        // the current one. With current 1.2 and sections v1.4, v1.3 and v1.2, the
                        // 1.4 and 1.3 sections are kept.
                        string newVersionLog = "";
                        foreach (string line in newVersionText)
                        {
                            // The top version's own heading, written as major.minor, is added
                            // without the blank line that goes before later sections.
                            if (line == ("v" + versionInChangelog.ToString(2)))
							{
                                newVersionLog += line + "\r\n";
							}
							else
							{
                                Version looksLikeAVersion = LookForVersion(line);
                                if (looksLikeAVersion != null)
								{
									if (looksLikeAVersion <= state.CurrentVersion)
									{
                                        break;
									}
									else
									{
                                        newVersionLog += "\r\n" + line + "\r\n";
                                    }
								}
								else
								{
									if (line.StartsWith("released") == false)
									{
                                       newVersionLog += "	";    // Indent the line if its not a date
                                    }
                                    newVersionLog += line + "\r\n";
                                }
                            }
                        }

                       // Ask if they want to update
                        UpdateAvailableVPN newVersionAvailableDialog = new UpdateAvailableVPN(this.SubTitle) { ChangLog = newVersionLog };
                        // Blocks until the user closes the dialog, whose UpdateStatus then becomes
                        // the result passed on.
                        newVersionAvailableDialog.ShowDialog();

                        if (UpdateAvailable != null)
                        {
                            // Index 0 now holds the version line, so Version carries that line's
                            // text including its leading "v".
                            UpdateAvailable(new UpdateEventArgs(newVersionAvailableDialog.UpdateStatus, newVersionText[0], state.AutoInstallFutureUpdates));
                        }
                    }
                    else if (state.ReportUpToDate && UpdateAvailable != null)	// If the caller wants to know
                    {
                        UpdateAvailable(new UpdateEventArgs(UpdateStatusType.UpToDateNotify));
                    }
                    else if (UpdateAvailable != null)                           // If the caller doesnt need to know (the application is still running, we just tell the caller)
                    {
                        UpdateAvailable(new UpdateEventArgs(UpdateStatusType.UpToDate));
                    }
                }
                else if (state != null && state.ReportUpToDate && UpdateAvailable != null)	// If the caller wants to know
                {
                    UpdateAvailable(new UpdateEventArgs(UpdateStatusType.CouldNotConnectNotify));
                }
                else if (UpdateAvailable != null)                           // If the caller doesnt need to know (the application is still running, we just tell the caller)
                {
                    UpdateAvailable(new UpdateEventArgs(UpdateStatusType.CouldNotConnect));
                }
            }
            catch
            {
                if (UpdateAvailable != null)
                {
                    UpdateAvailable(new UpdateEventArgs(UpdateStatusType.CouldNotConnect));
                }
            }
        }

        /// <summary>
        /// Reads a downloaded or extracted changelog, deletes it and raises LatestVersionAvailable
        /// with the first line that parses as a version, written without the "v". If no line
        /// parses, First throws and the catch reports CouldNotConnect.
        /// </summary>
        private void GetLatestCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                UpdateDownloaderState state = e.UserState as UpdateDownloaderState;

                if ((e.Error == null) && (state != null) && (File.Exists(state.FilePath))) // Completed without errors
                {
                    string[] newVersionText = File.ReadAllLines(state.FilePath);

                    File.Delete(state.FilePath);

                    if (LatestVersionAvailable != null)
                    {
                        LatestVersionAvailable(new UpdateEventArgs(UpdateStatusType.Completed, newVersionText.Select(LookForVersion).First(v => v != null).ToString()));
                    }
                }
                else if (LatestVersionAvailable != null)
                {
                    LatestVersionAvailable(new UpdateEventArgs(UpdateStatusType.CouldNotConnect));
                }
            }
            catch
            {
                if (LatestVersionAvailable != null)
                {
                    LatestVersionAvailable(new UpdateEventArgs(UpdateStatusType.CouldNotConnect));
                }
            }
        }
        public event UpdateEventHandler LatestVersionAvailable;
        public event UpdateEventHandler UpdateAvailable;

        [Flags]
        private enum MySecurityProtocolType
        {
            Ssl3 = 48,
			Tls = 192,
			Tls11 = 768,
			Tls12 = 3072
		}
	}
}
