/*
 * Declares a handler receiving only DataFileFilterEngineDefaultEventArgs, with no sender argument.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter
{
	public delegate void DataFileFilterEngineDefaultEventHandler(DataFileFilterEngineDefaultEventArgs e);
}
