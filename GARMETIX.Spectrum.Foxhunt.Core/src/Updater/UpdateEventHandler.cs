/*
 * Declares a handler receiving only UpdateEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
	public delegate void UpdateEventHandler(UpdateEventArgs e);
}
