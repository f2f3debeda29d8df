// Stand-in for SecureBlackbox (SBSimpleFTPS): the FTP client members Foxhunt.Core's FtpClient calls,
// handing the work on to FluentFTP.
using System;
using System.Collections;
using System.IO;
using System.Text;
using FluentFTP;
using SBSSLCommon;
using SBTypes;
using SBUtils;

namespace SBSimpleFTPS
{
    public delegate void TSBFTPSTextDataEvent(object Sender, byte[] TextLine);

    public class TElFTPFileInfo
    {
        public string Name;
        public long Size;
    }

    public class TElSimpleFTPSClient
    {
        private FtpClient client;

        public string Address;
        public int Port;
        public string Username;
        public string Password;
        /// <summary>
        /// Versions, AuthCmd and SSLMode are stored but never read here: encryption comes from
        /// UseSSL alone. In SecureBlackbox they choose the TLS versions, the AUTH command and the
        /// TLS mode.
        /// </summary>
        public int Versions;
        public bool UseSSL;
        public bool EncryptDataChannel;
        public int AuthCmd;
        public bool PassiveMode;
        public TSBSSLMode SSLMode;
        public bool UseSIZECmd;

        /// <summary>Each reply line of the server on the control connection, e.g. "230 Login successful."</summary>
        public event TSBFTPSTextDataEvent OnControlReceive;
        public event TSBProgressEvent OnProgress;

        public bool Active
        {
            get { return client != null && client.IsConnected; }
        }

        /// <summary>
        /// Makes the client from the settings; FluentFTP connects and logs in as one step, which
        /// Login takes.
        /// </summary>
        public void Open()
        {
            client = new FtpClient(Address, Username, Password, Port);
            client.Config.DataConnectionType = PassiveMode ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.AutoActive;
            client.Config.EncryptionMode = UseSSL ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None;
            client.Config.DataConnectionEncryption = UseSSL && EncryptDataChannel;
            client.LegacyLogger = (level, line) =>
            {
                if (line.StartsWith("Response: ") && OnControlReceive != null)
                    OnControlReceive(this, Encoding.ASCII.GetBytes(line.Substring(10)));
            };
        }

        public void Login()
        {
            client.Connect();
        }

        public void Close(bool Silent)
        {
            FtpClient c = client;
            client = null;
            if (c != null)
                c.Dispose();
        }

        public void GetFileList(string Path, ArrayList List)
        {
            foreach (FtpListItem item in client.GetListing(Path))
                List.Add(new TElFTPFileInfo { Name = item.Name, Size = item.Size });
        }

        public void DownloadFile(string SourceFile, string DestFile, TSBFileTransferMode Mode)
        {
            DownloadFile(SourceFile, DestFile, Mode, 0);
        }

        public void DownloadFile(string SourceFile, string DestFile, TSBFileTransferMode Mode, long RestartAt)
        {
            long total = UseSIZECmd ? client.GetFileSize(SourceFile) : -1;
            using (FileStream local = new FileStream(DestFile, Mode == TSBFileTransferMode.ftmOverwrite ? FileMode.Create : FileMode.OpenOrCreate))
            {
                local.Seek(0, SeekOrigin.End);
                client.DownloadStream(local, SourceFile, RestartAt, p =>
                {
                    bool cancel = false;
                    if (OnProgress != null)
                        OnProgress(this, total, p.TransferredBytes, ref cancel);
                    if (cancel)
                        throw new OperationCanceledException("Transfer cancelled");
                });
                local.SetLength(local.Position);
            }
        }
    }
}
