/*
 * Declares a handler receiving only WhiteListEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
	public delegate void WhiteListEventHandler(WhiteListEventArgs e);
}
