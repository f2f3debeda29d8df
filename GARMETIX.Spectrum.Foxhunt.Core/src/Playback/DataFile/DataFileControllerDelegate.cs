/*
 * Declares DataFileControllerEventHander, whose handlers receive only DataFileControllerEventArgs,
 * no sender.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
	public delegate void DataFileControllerEventHander(DataFileControllerEventArgs e);
}
