/*
 * Lists three signal-level display choices for markers: None, Bar and Circle.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    public enum SignalLevelType
    {
        None,
        Bar,
        Circle,
    }
}
