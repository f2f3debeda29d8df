/*
 * Declares a handler receiving only DataFileEngineEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
	public delegate void DataFileEngineEventHandler(DataFileEngineEventArgs e);
}
