using Ionic.Zip;
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Reflection;
using System.Diagnostics.Eventing.Reader;

namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// Provides the ability to download files and unzip them if needed
    /// </summary>
    public static class FileDownloadAndUnzip
    {
        // Backing Variables
        public static bool WasUpdated = false;
        /// <summary>
        /// The folder of the latest call; each download carries its own folder to its completion.
        /// </summary>
        private static string LocalFilePath = String.Empty;

        /// <summary>
        /// Gets the contents of a remote file or remote zip file and places it into the local file path provided
        /// </summary>
        /// <param name="remoteFilePath"></param>
        /// <param name="localFilePath"></param>
        public static void DownloadFiles(string remoteFilePath, string localFilePath)
        {
            // Throws before any folder is created or any download starts.
            if (!GARMETIXFileHelpers.UrlExists(remoteFilePath))
            {
                throw new CustomException("Remote File Does Not Exist on the Server at location " + remoteFilePath);
            }

            // make sure the folders exist for this first...
            if (!Directory.Exists(localFilePath))
            {
                Directory.CreateDirectory(localFilePath);
            }

            LocalFilePath = localFilePath;
            WasUpdated = false;

            WebClient webClient = new WebClient();
            NetworkUtilities.SetSecurityProtocol();
            webClient.DownloadDataCompleted += FileReader_DownloadDataCompleted;
            webClient.DownloadProgressChanged += FileReader_DownloadProgressChanged;
            // Returns at once. The temp path and the folder travel as UserState, and WasUpdated is
            // set only when the handler runs.
            webClient.DownloadDataAsync(new Uri(remoteFilePath), new[] { GARMETIXFileHelpers.GetUniqueTempFilePath(), localFilePath });
        }

        private static void FileReader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            WebClient webClient = sender as WebClient;
            string tempFile     = ((string[])e.UserState)[0];
            string localFilePath = ((string[])e.UserState)[1];

            // Reading e.Result throws if the download failed or was cancelled; that leaves
            // WasUpdated false.
            try
            {
                // Get result
                byte[] data = e.Result;

                // Store file to temp location
                File.WriteAllBytes(tempFile, data);

                using (ZipFile zip = ZipFile.Read(tempFile))
                {
                    zip.ToList().ForEach(entry =>
                    {
                        // Ensure that they are only files (not directories)
                        if (!entry.IsDirectory)
                        {
                            // Folder parts are dropped, so every file lands directly in
                            // localFilePath and files with the same name overwrite each other.
                            var fileName = Path.GetFileName(entry.FileName);
                            entry.FileName = fileName;
                            entry.Extract(localFilePath, ExtractExistingFileAction.OverwriteSilently);
                        }
                    });
                }

                // Mark us as complete
                WasUpdated = true;
            }
            catch (HttpListenerException)
            {
                WasUpdated = false;
            }
            catch (ZipException)
            {
                WasUpdated = false;
            }
            catch (TargetInvocationException)
            {
                WasUpdated = false;
            }
            finally
            {
                // delete no matter what
                if (File.Exists(tempFile))
                {
                    // Removes the temp archive whether extraction succeeded or threw.
                    File.Delete(tempFile);
                }
            }

            // remove the event handler
            webClient.DownloadProgressChanged -= FileReader_DownloadProgressChanged;
            // Handlers are detached so the disposed WebClient keeps no references to this class.
            webClient.DownloadDataCompleted -= FileReader_DownloadDataCompleted;
            webClient.Dispose();
        }

        private static void FileReader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Int32 progress = e.ProgressPercentage;
        }
    }
}
