/*
 * Declares a handler receiving only PlaybackViewEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface
{
	public delegate void PlaybackViewEventHandler(PlaybackViewEventArgs e);
}
