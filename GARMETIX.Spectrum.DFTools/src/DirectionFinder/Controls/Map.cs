using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    /// <summary>
    /// The map view of DirectionFinderMap (MainMap) and the host of its markers.
    /// </summary>
    public class Map : GMapControl
    {
    }
}
