/*
 * Declares a handler receiving only FilterEngineEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter
{
	public delegate void DataFileFilterEngineEventHandler(FilterEngineEventArgs e);
}
