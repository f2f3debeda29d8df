/*
 * Declares a handler signature taking a sender and FtpClientStatusEventArgs for status
 * notifications.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
	public delegate void FtpClientStatusEventHandler(object sender, FtpClientStatusEventArgs e);
}
