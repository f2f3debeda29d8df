/*
 * Distinguishes the two application variants the updater handles: Foxhunt and FoxhuntRT.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
	public enum SpectrumApplication
	{
		Foxhunt, FoxhuntRT
	}
}
