using System;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Net;
using GARMETIX.Spectrum.GeoLocationLib;
using GARMETIX.Spectrum.Utilities;
using Ionic.Zip;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Manages all the CALVEFEN files through HTTP and the ZIP library
    /// </summary>
    public static class CALVEFENFileManager
    {
        /// <summary>
        /// status is a 0–100 percentage only when isPercentage is true. Non-progress messages pass
        /// 0.
        /// </summary>
        public class StatusUpdateEventArgs : EventArgs
        {
            public int status;
            public string statusText;
            public bool isPercentage;
            public StatusUpdateEventArgs(int status, string statusText, bool isPercentage)
            {
                this.status = status;
                this.statusText = statusText;
                this.isPercentage = isPercentage;
            }
        }
        public class ErrorEventArgs : EventArgs
        {
            public CALVEFENErrorMessage Error;
            public string ErrorMessage;

            public ErrorEventArgs(CALVEFENErrorMessage Error, string ErrorMessage)
            {
                this.Error = Error;
                this.ErrorMessage = ErrorMessage;
            }
        }

        public class DataDownloadEventArgs : EventArgs
        {
            public string Message;
            public CALVEFENErrorMessage DataDownloadError;

            public DataDownloadEventArgs(string Message, CALVEFENErrorMessage DataDownloadError)
            {
                this.Message = Message;
                this.DataDownloadError = DataDownloadError;
            }
        }

        public enum CALVEFENErrorMessage
        {
            HttpError = 0,
            ZipError = 1,
            CALVEFENInfomationError = 2,
            GeneralError = 3,
            None = 4,
        }
        public delegate void StatusUpdateEventHandler(object sender, StatusUpdateEventArgs e);
        public delegate void DataDownloadEventHandler(object sender, DataDownloadEventArgs e);
        public delegate void ErrorHandler(object sender, EventArgs e);
        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers never throws
        /// a null reference.
        /// </summary>
        public static event StatusUpdateEventHandler StatusEvent = delegate { };
        public static event DataDownloadEventHandler DownloadCompleteEvent = delegate { };
        public static event ErrorHandler ErrorOccured = delegate { };
        public static bool wasUpdated { get; private set; }

        /// <summary>
        /// The folder URL (ending in /) that holds the zip; App.config key CALVEFENDataUrl
        /// overrides it, e.g. to point a run at a local HTTP server.
        /// </summary>
        private static string remoteFileLocation = ConfigurationManager.AppSettings["CALVEFENDataUrl"] ?? @"https://downloads.example/sites/files/about/office_org/headquarters_offices/ato/";

        private static string zipFileName = @"AAM.zip";
        private static string localExampleFilename = @"GMFAll.dat";
        /// <summary>
        /// The path ends with a separator, so file names are appended directly.
        /// </summary>
        private static string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + @"GARMETIX" + Path.DirectorySeparatorChar + @"CALVEFEN Data" + Path.DirectorySeparatorChar;
        public static string ErrorString = string.Empty;
        /// <summary>
        /// Initializes the zip file downloader
        /// </summary>
        public static void Init()
        {
            wasUpdated = false;
            ErrorString = string.Empty;
        }
        /// <summary>
        /// Returns whether or not the local client has an HTTP connection to the remote server
        /// </summary>
        public static bool isInternetAvailable
        {
            // Returns true as soon as the response stream opens, and the stream is disposed at
            // once. Only WebException means false; any other exception reaches the caller.
            // App.config key CALVEFENInternetCheckUrl overrides the address probed.
            get
            {
                try
                {
                    using (WebClient client = new WebClient())
                    using (client.OpenRead(ConfigurationManager.AppSettings["CALVEFENInternetCheckUrl"] ?? "http://clients3.google.com/generate_204"))
                        return true;
                }
                catch (WebException)
                {
                    return false;
                }
            }
        }

        public static bool isMediaAvailable
        {
            get
            {
                bool isFlagged = true;
                if (!File.Exists(path + Path.DirectorySeparatorChar + localExampleFilename))
                {
                    isFlagged = false;
                }
                return isFlagged;
            }
        }

        public static bool isMediaCurrent
        {
            // Adding the offset to a null DateTime? yields null, so the null check still detects a
            // missing local zip. The call throws CustomException when the remote date cannot be
            // read, rather than returning false.
            get
            {
                //get the local file creation date (with a 7 hour offset)
                DateTime? localDate = FileDateChecker.GetLocalFileCreationDate(path + zipFileName) + TimeSpan.FromHours(7);
                //if there isn't a local file, then return false
                if (localDate == null)
                    return false;
                //get the remote file creation date
                DateTime? remoteDate = FileDateChecker.GetRemoteFileCreationDate(remoteFileLocation + zipFileName);
                //if there isn't a remote file, then throw a custom exception
                if (remoteDate == null)
                    throw new CustomException("AAM Data File Not Found or Inaccessible");
                //if the remote date is greater than the local date, then the local file is outdated
                if (remoteDate > localDate)
                    return false;
                //if we haven't returned false, return true
                return true;
            }
        }

        /// <summary>
        /// Downloads all the .dat files from the remote server to the local appdata directory
        /// </summary>
        public static void DownloadFiles()
        {
            // Returns before the archive arrives. The result is reported later through
            // DownloadCompleteEvent.
            string remoteFile = remoteFileLocation + zipFileName;
            //If the file didn't exist on the server, throw an exception
            if (!GARMETIXFileHelpers.UrlExists(remoteFile))
                throw new CustomException("Remote File Does Not Exist on the Server at location " + remoteFile);
            //If the directory doesn't exist, create it
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            StatusEvent(null, new StatusUpdateEventArgs(0, "Downloading CALVEFEN Archive ...", false));
            //Create a web client and fetch the info; it is disposed when the download completes
            WebClient wc = new WebClient();
            NetworkUtilities.SetSecurityProtocol();
            // The local zip path travels as UserState, and the completion callback writes and
            // reads the archive at that path.
            string userToken = path + zipFileName;
            wc.DownloadDataCompleted += new DownloadDataCompletedEventHandler(FileReader_DownloadDataCompleted);
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(FileReader_DownloadProgressChanged);
            // Handlers are attached before the async call so that no progress or completion
            // callback is missed.
            wc.DownloadDataAsync(new Uri(remoteFileLocation + zipFileName), userToken);
        }

        /// <summary>
        /// Callback indicating the download has completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void FileReader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            WebClient senderClient = sender as WebClient;
            CALVEFENErrorMessage errorType = CALVEFENErrorMessage.None;
            string returnErrorMessage = string.Empty;
            try
            {
                // The whole archive is held in memory, then written to disk before it is unzipped.
                byte[] data = e.Result;
                System.IO.File.WriteAllBytes((string)e.UserState, data);
                string file_path = (string)e.UserState;
                //Files are stored as a zip archive, so we need to read them in using the zip library
                using (ZipFile zip = ZipFile.Read(file_path))
                {
                    zip.ToList().ForEach(entry =>
                    {
                        if (!entry.IsDirectory)
                        {
                            string fn = Path.GetFileName(entry.FileName);
                            StatusEvent(null, new StatusUpdateEventArgs(0, "Extracting " + fn, false));
                            // Renaming strips the folder from the entry, so every file lands
                            // directly in the data folder. Entries with the same name in different
                            // folders overwrite each other, and the last one extracted wins.
                            entry.FileName = fn;
                            entry.Extract(path, ExtractExistingFileAction.OverwriteSilently);
                        }
                    });
                }
                // Set only after every entry has been extracted.
                wasUpdated = true;
            } catch (System.Reflection.TargetInvocationException httpErr)
            {
                wasUpdated = false;
                //If the transfer failed, then set the error to an HTTP error
                returnErrorMessage = httpErr.Message;
                errorType = CALVEFENErrorMessage.HttpError;
            } catch (ZipException zerr)
            {
                wasUpdated = false;
                //If the zip reader failed, then set the error to a zip error
                returnErrorMessage = zerr.Message;
                errorType = CALVEFENErrorMessage.ZipError;
            }
            finally
            {
                // This status is raised whether or not extraction succeeded. Check
                // DownloadCompleteEvent for the outcome.
                StatusEvent(null, new StatusUpdateEventArgs(0, "CALVEFEN Data Extracted", false));
            }
            //Remove the event handlers so we don't get double calling (in case somehow the event is torn down and recreated)
            senderClient.DownloadProgressChanged -= FileReader_DownloadProgressChanged;
            senderClient.DownloadDataCompleted -= FileReader_DownloadDataCompleted;
            // The client is disposed only after both handlers are detached.
            senderClient.Dispose();
            // On success the message is empty and the error is None.
            DownloadCompleteEvent(null, new DataDownloadEventArgs(returnErrorMessage, errorType));
        }

        /// <summary>
        /// Callback indicating whether the download has progressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void FileReader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            int percentage = e.ProgressPercentage;
            StatusEvent(null, new StatusUpdateEventArgs(percentage, "Downloading " + percentage.ToString() + "%", true));
        }
    }
}
