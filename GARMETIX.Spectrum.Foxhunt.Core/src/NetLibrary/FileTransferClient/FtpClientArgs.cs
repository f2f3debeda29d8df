/*
 * Event delegates and argument types for FTP client reporting: a server file list, transfer
 * progress and status text. Each argument type carries the client's ID, so one listener attached
 * to several clients can tell them apart. FtpClient raises the file-list and status events from
 * its own methods.
 */
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using System;
using System.Collections.Generic;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
    public delegate void FtpClientFileListEventHandler(object sender, FtpClientFileListEventArgs args);
    /// <summary>
    /// Unlike the other two argument types, this one does not derive from EventArgs, and its
    /// BasePath can be reassigned by listeners.
    /// </summary>
    public class FtpClientFileListEventArgs
    {
        #region PROPERTIES 
        public string                BasePath           { get; set; }
        public List<FtpFile>         Files              { get; private set; }
        public int                   ID                 { get; private set; }
        #endregion 

        public FtpClientFileListEventArgs(int id, string basePath, List<FtpFile> files)
        {
            ID = id;
            BasePath = basePath;
            Files = files;
        }
    }

    public delegate void FtpClientProgressEventHandler(object sender, FtpClientProgressEventArgs args);

    /// <summary>
    /// MB values are computed with the 1048576-byte divisor used by FtpClient.
    /// </summary>
    public class FtpClientProgressEventArgs : EventArgs
    {
        #region PROPERTIES 
        public double                CurrentFileMB      { get; private set; }
        public double                CurrentFileNumber  { get; private set; }
        public double                CurrentMB          { get; private set; }
        public int                   ID                 { get; private set; }
        public double                NumberOfFiles      { get; private set; }
        public double                TotalFileMB        { get; private set; }
        public double                TotalMB            { get; private set; }
        public double                TransferRate       { get; private set; }
        #endregion 

        /// <summary>
        /// File number and count arrive as ints but are stored as doubles.
        /// </summary>
        public FtpClientProgressEventArgs(int id, int currentFileNumber, int numberOfFiles, double currentFileMB, double totalFileMB, double currentMB, double totalMB, double transferRate)
        {
            ID = id;
            CurrentFileNumber = currentFileNumber;
            NumberOfFiles = numberOfFiles;
            CurrentFileMB = currentFileMB;
            TotalFileMB = totalFileMB;
            CurrentMB = currentMB;
            TotalMB = totalMB;
            TransferRate = transferRate;
        }
    }

    public delegate void FtpClientStatusEventHandler(object sender, FtpClientStatusEventArgs args);
    /// <summary>
    /// Status holds either a short word chosen by FtpClient or a raw server reply line.
    /// </summary>
    public class FtpClientStatusEventArgs : EventArgs
    {
        #region PROPERTIES 
        public int                   ID                 { get; private set; }
        public string                Status             { get; private set; }
        #endregion 

        public FtpClientStatusEventArgs(int id, string status)
        {
            ID = id;
            Status = status;
        }
    }
}
