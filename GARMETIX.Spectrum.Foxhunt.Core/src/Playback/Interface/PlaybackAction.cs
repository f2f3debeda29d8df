/*
 * Lists seven playback commands, from skipping to start through toggling skip stops.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface
{
	public enum PlaybackAction
	{
		SkipToStart, Pause, Play, FastForward, SkipToEnd, SkipStopsOn, SkipStopsOff
	}
}
