/*
 * Declares a handler signature taking a sender and FtpClientProgressEventArgs for progress
 * notifications.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
	public delegate void FtpClientProgressEventHandler(object sender, FtpClientProgressEventArgs e);
}
