/*
 * Declares a handler receiving only M_PlaybackControllerReloadEventArgs, with no sender argument.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
	public delegate void M_PlaybackControllerReloadEventHandler(M_PlaybackControllerReloadEventArgs e);
}
