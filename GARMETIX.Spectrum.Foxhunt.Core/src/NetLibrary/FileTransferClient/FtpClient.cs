/*
 * Downloads matching files from one FTP server on a BackgroundWorker, resuming partial local
 * copies and exposing progress figures for display. Begin stores the destination and name filters
 * and starts the worker. Worker_DoWork connects, lists the server directory, keeps names that
 * contain any prototype, and downloads each file to BasePath + FilenamePrefix + name. The
 * library's OnProgress callback feeds byte counters and the speed averager, and OnControlReceive
 * turns server replies into StatusChanged events. Cancel and Close set flags that are checked
 * during and after each download. RunWorkerCompleted reports the final status and raises
 * DownloadCompleted.
 */
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using SBSimpleFTPS;
using SBSSLCommon;
using SBTypes;
using SBUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
    public class FtpClient
    {
        #region MEMBERS 

        // Constants
        private readonly double              MB_CONVERT         = 1048576D;

        // Variables
        public readonly int                  ID;
        public string                        BasePath;
        public string                        FilenamePrefix;
        public List<string>                  Prototypes;

        /// <summary>
        /// Set false by the first Begin and never set back to true here, so only that call starts
        /// the worker; later calls just overwrite the three public fields.
        /// </summary>
        private bool                         Available          = true;
        /// <summary>
        /// Written by the caller's thread and read by the worker and the OnProgress callback.
        /// CancelRequest ends in a "Paused" status and CloseRequest in "Cancelled".
        /// </summary>
        private bool                         CancelRequest      = false;
        private bool                         CloseRequest       = false;
        /// <summary>
        /// currentBytes counts files already finished or skipped. currentFileBytes is the library's
        /// progress on the running transfer. resumeFileBytes is the local length found before
        /// resuming. totalBytes is the summed size of the selected files, and totalFileBytes is the
        /// size of the current file.
        /// </summary>
        private long                         currentBytes       = 0;
        private long                         currentFileBytes   = 0;
        private int                          currentFileNumber  = 0;
        private FileStream                   DataStream         = null;
        private int                          numberOfFiles      = 0;
        private long                         resumeFileBytes    = 0;
        private SBSimpleFTPS.TElSimpleFTPSClient Client            = new SBSimpleFTPS.TElSimpleFTPSClient();
        private BackgroundWorker             Worker             = new BackgroundWorker();
        private long                         totalBytes         = 0;
        private long                         totalFileBytes     = 0;
        private double                       transferRate       = 0;
        private FtpTransferSpeed             FtpSpeed           = new FtpTransferSpeed();

        #endregion 

        #region INTERFACE 

        public event EventHandler       DownloadCompleted;
        public event FtpClientFileListEventHandler    FileListUpdated;
        public event FtpClientStatusEventHandler    StatusChanged;

        /// <summary>
        /// Adds the bytes already on disk before the resume to the transferred count, so a resumed
        /// file's figure starts from its local length.
        /// </summary>
        public double                   CurrentFileMB      { get { return ((currentFileBytes + resumeFileBytes) / MB_CONVERT); } }
        public string                   CurrentFileMBString { get { return string.Format("{0} MB", CurrentFileMB.ToString("0.00")); } }
        /// <summary>
        /// Example: 3 MB of a 12 MB file gives 25. The result is clamped to 0–100, and a zero-size
        /// file reports 0 instead of dividing by zero.
        /// </summary>
        public int                      CurrentFileProgress
        {
            get
            {
                if (TotalFileMB == 0.0D)
                    return 0;

                int progress = (int)((CurrentFileMB * 100) / TotalFileMB);

                if (progress < 0)
                    progress = 0;
                else if (progress > 100)
                    progress = 100;

                return progress;
            }
        }
        public string                   CurrentFileString { get { return string.Format("{0} of {1}", currentFileNumber, numberOfFiles); } }
        /// <summary>
        /// Run-wide counterpart of CurrentFileMB, adding finished files' bytes to the current
        /// file's figure.
        /// </summary>
        public double                   CurrentMB          { get { return ((currentFileBytes + resumeFileBytes + currentBytes) / MB_CONVERT); } }
        public string                   CurrentMBString    { get { return string.Format("{0} MB", CurrentMB.ToString("0.00")); } }

        public int                      CurrentProgress
        {
            get
            {
                if (TotalMB == 0.0D)
                    return 0;

                int progress = (int)((CurrentMB * 100) / TotalMB);

                if (progress < 0)
                    progress = 0;
                else if (progress > 100)
                    progress = 100;

                return progress;
            }
        }

        public double                   TotalFileMB        { get { return (totalFileBytes / MB_CONVERT); } }
        public string                   TotalFileMBString  { get { return string.Format("{0} MB", TotalFileMB.ToString("0.00")); } }
        public double                   TotalMB            { get { return (totalBytes / MB_CONVERT); } }
        public string                   TotalMBString      { get { return string.Format("{0} MB", TotalMB.ToString("0.00")); } }

        /// <summary>
        /// FtpSpeed reports KB/s, and the value is also kept in transferRate. Rates up to 1024 KB/s
        /// print in KB/s and faster ones in MB/s: 2048 gives "2.00 MB/s".
        /// </summary>
        public string                   TransferRate
        {
            get
            {
                transferRate = FtpSpeed.TransferSpeed;

                if (transferRate <= 1024)
                    return string.Format("{0} KB/s", transferRate.ToString("0.00"));
                else
                    return string.Format("{0} MB/s", (transferRate / 1024).ToString("0.00"));
            }
        }
        #endregion 

        #region CONSTRUCTORS 

        /// <summary>
        /// WorkerReportsProgress must be true, or the worker's ReportProgress call throws
        /// InvalidOperationException. Client is recreated here, replacing the instance from the
        /// field initializer, before its events and connection settings are attached.
        /// </summary>
        public FtpClient(int id, string address, int port)
        {
            ID = id;

            Worker.WorkerReportsProgress = true;
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            Client = new TElSimpleFTPSClient();
            
            SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");
            Client.OnControlReceive += new TSBFTPSTextDataEvent(Client_OnControlReceive);
            Client.OnProgress += new TSBProgressEvent(Client_OnProgress);
            Client.Address = address;
            Client.Port = port;
            Client.Username = "FoxhuntRTUser";
            Client.Password = "YOUR_FTP_PASSWORD";
            Client.Versions = 2;
            Client.UseSSL = false;
            Client.EncryptDataChannel = true;
            Client.AuthCmd = 0;
            Client.PassiveMode = true;
            Client.SSLMode = TSBSSLMode.smImplicit;
            Client.UseSIZECmd = false;
            
        }
        #endregion 

        /// <summary>
        /// Fields are assigned even when the worker is not started.
        /// </summary>
        public void Begin(string basePath, string filenamePrefix, List<string> prototypes)
        {
            BasePath = basePath;
            FilenamePrefix = filenamePrefix;
            Prototypes = prototypes;

            if (Available)
            {
                Available = false;
                Worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Closing the connection as well as setting the flag interrupts a DownloadFile call in
        /// progress. Exceptions are ignored because the connection may already be closing.
        /// </summary>
        public void Cancel()
        {
            CancelRequest = true;

            try
            {
                if (Client != null && Client.Active == true)
                    Client.Close(true);
            }
            catch { }
        }

        /// <summary>
        /// Same as Cancel but sets CloseRequest, which changes the final status to "Cancelled".
        /// </summary>
        public void Close()
        {
            CloseRequest = true;

            try
            {
                if (Client != null && Client.Active == true)
                    Client.Close(true);
            }
            catch { }
        }

        /// <summary>
        /// Each control-channel reply line arrives as bytes, is decoded as ASCII and handed to
        /// ParseMessage.
        /// </summary>
        private void Client_OnControlReceive(object Sender, byte[] TextLine)
        {
            
            ASCIIEncoding ascii = new ASCIIEncoding();
            ParseMessage(ascii.GetString(TextLine));
        }

        /// <summary>
        /// Setting the ref Cancel argument asks the library to abort the current transfer once
        /// Cancel() has been called.
        /// </summary>
        private void Client_OnProgress(object Sender, long Total, long Current, ref bool Cancel)
        {
            currentFileBytes = Current;

            FtpSpeed.UpdateByteTotal(currentFileBytes);

            if (CancelRequest == true)
                Cancel = true;
        }

        private void CloseClient()
        {
            try
            {
                if (Client != null && Client.Active == true) Client.Close(true);
            }
            catch { }
        }

        /// <summary>
        /// Also resets the speed averager, so TransferRate falls to 0 after a run ends.
        /// </summary>
        private void CompleteDisconnect()
        {
            if (DataStream != null)
            {
                DataStream.Close();
                DataStream = null;
            }

            FtpSpeed.Reset();

            Disconnect();
        }

        /// <summary>
        /// Returns false when the client is already active, so a run started on an open connection
        /// ends as "Could Not Connect". Open must succeed before Login is sent.
        /// </summary>
        private bool Connect()
        {
            if (Client.Active == true) return false;
            try
            {
                OnStatusChange("Connecting");
                Client.Open();
                OnStatusChange("Logging In");
                Client.Login();

                return true;
            }
            catch (Exception ex)
            {
                OnStatusChange("Could Not Connect: " + ex.Message); return false;
            }
        }

        /// <summary>
        /// Does nothing when the client is not active, so it is harmless after Cancel or Close have
        /// already closed it.
        /// </summary>
        private void Disconnect()
        {
            if (Client.Active == false) return;
            try
            {
                OnStatusChange("Disconnecting");
                Client.Close(true);

                OnStatusChange("Disconnected");
            }
            catch (Exception ex) { OnStatusChange("Could Not Disconnect: " + ex.Message); }
        }

        private void OnDownloadCompleted()
        {
            if (DownloadCompleted != null)
                DownloadCompleted(this, new EventArgs());
        }

        /// <summary>
        /// The event carries the client's ID and its BasePath field along with the file list.
        /// </summary>
        private void OnFileListUpdated(string path, List<FtpFile> files)
        {
            if (FileListUpdated != null)
                FileListUpdated(this, new FtpClientFileListEventArgs(ID, BasePath, files));
        }

        private void OnStatusChange(string status)
        {
            if (StatusChanged != null)
                StatusChanged(this, new FtpClientStatusEventArgs(ID, status));
        }

        /// <summary>
        /// The first three characters are the server reply code. Known codes map to short status
        /// words, any other line is passed through verbatim, and lines shorter than three
        /// characters are ignored.
        /// </summary>
        private void ParseMessage(string message)
        {
            if (message.Length < 3) return;
            switch (message.Substring(0, 3))
            {
                case "125":
                case "150":
                    OnStatusChange("Downloading"); break;
                case "200":
                case "211":
                case "213":
                    OnStatusChange("OK"); break;
                case "220":
                    OnStatusChange("Connected"); break;
                case "226":
                    OnStatusChange("File Received"); break;
                case "230":
                    OnStatusChange("Logged In"); break;
                case "331":
                    OnStatusChange("Logging In"); break;
                case "350":
                    OnStatusChange("Resuming"); break;
                case "550":
                    OnStatusChange("File Not Found"); break;
                default:
                    OnStatusChange(message); break;
            }
        }

        /// <summary>
        /// Rejects empty names, ".", ".." and names holding characters invalid in a file name, such
        /// as path separators. This keeps each downloaded name a single file name when it is joined
        /// to BasePath.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
                return false;

            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Clears only per-file counters. currentBytes and totalBytes span the whole run and are
        /// left alone.
        /// </summary>
        private void ResetFileTrackers()
        {
            if (DataStream != null)
            {
                DataStream.Close();
                DataStream = null;
            }

            currentFileBytes = resumeFileBytes = totalFileBytes = 0;
            transferRate = 0;
            FtpSpeed.Reset();
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;

                if (Connect() == true)
                {
                    // Get server file list
                    ArrayList serverFilelist = new ArrayList();
                    // The listing is fetched once per run, so files added on the server during the
                    // download are not picked up.
                    Client.GetFileList(string.Empty, serverFilelist);
                    ArrayList fileList = new ArrayList();
                    List<FtpFile> sendList = new List<FtpFile>();
                    foreach(TElFTPFileInfo fileinfo in serverFilelist)
                    {
                        // A name is selected if it contains any prototype as a substring. The
                        // break counts it once even when several match: "Run1_DF_SA.db" with
                        // prototypes "DF" and "SA" is added once.
                        foreach (string prototype in Prototypes)
                        {
                            if (IsPlainFileName(fileinfo.Name) && fileinfo.Name.Contains(prototype) == true)
                            {
                                // Get total
                                fileList.Add(fileinfo);
                                totalBytes += fileinfo.Size;
                                break;
                            }
                        }
                        // Every listed entry goes into the event list, whether or not it matched a
                        // prototype.
                        FtpFile sendFile = new FtpFile { Name = fileinfo.Name, Size = fileinfo.Size };
                        sendList.Add(sendFile);
                    }

                    if (sendList.Count > 0)
                    {
                        OnFileListUpdated(BasePath, sendList);
                    }

                    numberOfFiles = fileList.Count;

                    if (numberOfFiles == 0)
                    {
                        CompleteDisconnect(); e.Cancel = false; e.Result = "No Files Found"; return;
                    }

                    // Download new files
                    foreach (TElFTPFileInfo file in fileList)
                    {
                        // Incremented before the download, so CurrentFileString reads "1 of 3"
                        // while the first file transfers.
                        currentFileNumber++;
                        ResetFileTrackers();

                        // Plain concatenation, so BasePath must end with a separator: "C:\data\" +
                        // "site1_" + "a.db" gives "C:\data\site1_a.db".
                        string filepath = string.Format("{0}{1}{2}", BasePath, FilenamePrefix, file.Name);
                        totalFileBytes = file.Size;
                        bool error = false;

                        try
                        {
                            if (File.Exists(filepath) == true)
                            {
                                // A local file already as long as the server's copy counts as done
                                // and is skipped. Otherwise the download appends from the local
                                // length.
                                resumeFileBytes = new FileInfo(filepath).Length;
                                if (resumeFileBytes == totalFileBytes) { currentBytes += totalFileBytes; continue; }
                                Client.DownloadFile(file.Name, filepath, TSBFileTransferMode.ftmAppendToEnd, resumeFileBytes);
                            }
                            else
                            {
                                Client.DownloadFile(file.Name, filepath, TSBFileTransferMode.ftmOverwrite);
                            }
                        }
                        catch { error = true; }

                        // Any download exception or stop flag ends the run with Cancel set. The
                        // empty Result keeps RunWorkerCompleted from posting a status for it.
                        if (error == true || CancelRequest == true || CloseRequest == true)
                        {
                            CompleteDisconnect(); e.Cancel = true; e.Result = ""; return;
                        }

                        // Raises ProgressChanged, which posts "File Ready" once for each file
                        // downloaded.
                        if (worker != null)
                            worker.ReportProgress(0);

                        currentBytes += totalFileBytes;
                    }

                    resumeFileBytes = currentFileBytes = totalFileBytes = 0;
                    currentFileNumber = numberOfFiles = 0;

                    CompleteDisconnect(); e.Cancel = false; e.Result = "Complete"; return;
                }
                else
                {
                    CompleteDisconnect(); e.Cancel = false; e.Result = "Could Not Connect"; return;
                }
            }
            catch
            {
                // Reached if anything outside the per-file try throws. It reports "Unknown Error"
                // without calling CompleteDisconnect.
                e.Cancel = false; e.Result = "Unknown Error"; return;
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnStatusChange("File Ready");
        }

        /// <summary>
        /// A cancelled run posts "Paused" or "Cancelled" according to the flag that is set. A
        /// download error with neither flag posts nothing. DownloadCompleted is raised in every
        /// case.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (CancelRequest == true)
                    OnStatusChange("Paused");
                else if (CloseRequest == true)
                    OnStatusChange("Cancelled");
            }
            else if (e.Result != null)
            {
                string message = (string)e.Result;
                if (message != "")
                    OnStatusChange((string)e.Result);
            }

            OnDownloadCompleted();
        }
    }
}
