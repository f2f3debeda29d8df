/*
 * Declares a handler signature taking a sender and FtpClientFileListEventArgs for file-list
 * notifications.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
	public delegate void FtpClientFileListEventHandler(object sender, FtpClientFileListEventArgs e);
}
