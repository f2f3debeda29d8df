/*
 * Declares TimingEventHandler, a sender-and-args handler whose event data is TimingEventArgs.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
	public delegate void TimingEventHandler(object sender, TimingEventArgs e);
}
