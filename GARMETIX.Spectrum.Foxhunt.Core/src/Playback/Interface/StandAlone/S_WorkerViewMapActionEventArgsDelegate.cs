/*
 * Declares a parameterless callback type; handlers receive neither a sender nor event data.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
	public delegate void ProcessingMapActionEventHandler();
}
