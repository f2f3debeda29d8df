/*
 * Groups map providers, a lat/lng area, zoom levels and a tile delay value.
 */
using GMap.NET;
using GMap.NET.MapProviders;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    class WorkerArgs
    {
        public GMapProvider[] Providers;
        public int TileSleeper;
        public RectLatLng Area;
        public int[] Zooms;
    }
}
