/*
 * Declares a handler receiving only AudioControllerEventArgs, with no sender argument passed.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio
{
	public delegate void AudioControllerEventHandler(AudioControllerEventArgs e);
}
