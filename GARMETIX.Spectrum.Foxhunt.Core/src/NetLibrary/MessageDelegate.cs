/*
 * Declares a handler receiving only ByteMessageEventArgs; subscribers get no sender reference.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
	public delegate void MessageEventHandler(ByteMessageEventArgs e);
}
