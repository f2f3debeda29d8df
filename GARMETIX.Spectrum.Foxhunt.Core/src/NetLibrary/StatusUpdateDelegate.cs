/*
 * Declares a handler receiving only StatusUpdateEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
	public delegate void StatusUpdateEventHandler(StatusUpdateEventArgs e);
}
