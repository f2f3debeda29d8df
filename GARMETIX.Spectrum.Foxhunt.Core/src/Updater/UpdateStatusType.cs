/*
 * Enumerates nine update outcomes: download choices, up-to-date, connection failures and
 * completion.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
	public enum UpdateStatusType
	{
		Download, VPNDownload, RemindMeLater, DoNotDownload, UpToDate, UpToDateNotify, CouldNotConnectNotify, CouldNotConnect, Completed
	}
}
