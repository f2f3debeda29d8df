/*
 * Enumerates six data kinds that playback distinguishes: SA, DF, GPS, DF_GPS, RX, DMM.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback
{
	public enum DataType
	{
		SA, DF, GPS, DF_GPS, RX, DMM
	}
}
