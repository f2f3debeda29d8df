/*
 * Declares a handler receiving only PlaybackEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface
{
	public delegate void PlaybackEventHandler(PlaybackEventArgs e);
}
