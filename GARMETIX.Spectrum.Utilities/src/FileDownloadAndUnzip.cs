using Ionic.Zip;
using System;
using System.IO;
using System.Net;
using System.Linq;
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
        /// Shared by all calls and read only when a download completes, so downloads must not
        /// overlap.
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

            // Kept for the completion handler, which runs after this method has returned.
            LocalFilePath = localFilePath;

            WebClient webClient = new WebClient();
            NetworkUtilities.SetSecurityProtocol();
            webClient.DownloadDataCompleted += FileReader_DownloadDataCompleted;
            webClient.DownloadProgressChanged += FileReader_DownloadProgressChanged;
            // Returns at once. The temp path travels as UserState, and WasUpdated is set only when
            // the handler runs.
            webClient.DownloadDataAsync(new Uri(remoteFilePath), GARMETIXFileHelpers.GetUniqueTempFilePath());
        }

        private static void FileReader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            WebClient webClient = sender as WebClient;
            string tempFile     = e.UserState as string;

            // Reading e.Result throws if the download failed or was cancelled. That exception is
            // not caught below, but the finally block still runs.
            try
            {
                // Get result
                byte[] data = e.Result;

                // Store file to temp location
                File.WriteAllBytes((string) e.UserState, data);

                using (ZipFile zip = ZipFile.Read(tempFile))
                {
                    zip.ToList().ForEach(entry =>
                    {
                        // Ensure that they are only files (not directories)
                        if (!entry.IsDirectory)
                        {
                            // Folder parts are dropped, so every file lands directly in
                            // LocalFilePath and files with the same name overwrite each other.
                            var fileName = Path.GetFileName(entry.FileName);
                            entry.FileName = fileName;
                            entry.Extract(LocalFilePath, ExtractExistingFileAction.OverwriteSilently);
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
            finally
            {
                // delete no matter what
                if (File.Exists((string) e.UserState))
                {
                    // Removes the temp archive whether extraction succeeded or threw.
                    File.Delete((string) e.UserState);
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
