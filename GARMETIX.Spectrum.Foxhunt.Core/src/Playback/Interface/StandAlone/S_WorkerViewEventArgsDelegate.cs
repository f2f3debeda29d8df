/*
 * Declares ProcessingDFBearingEventHandler, whose handlers receive only S_WorkerViewEventArgs, no
 * sender.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
	public delegate void ProcessingDFBearingEventHandler(S_WorkerViewEventArgs e);
}
