/*
 * Pairs a zoom level with a text description, both set by the constructor and changeable
 * afterwards.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    public class ZoomTileCounter
    {
        public ZoomTileCounter(int z, string d)
        {
            this.Description = d;
            this.Zoom = z;
        }

        public string Description { get; set; }

        public int Zoom { get; set; }
    }
}
