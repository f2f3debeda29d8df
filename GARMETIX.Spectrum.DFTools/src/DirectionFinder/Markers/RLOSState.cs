using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using Map = GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.Map;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// Radio line of sight of a site: the area within the radio horizon of an antenna Height feet
    /// high, drawn as a translucent circle on the map's rlos overlay while Enabled.
    /// </summary>
    public class RLOSState
    {
        public RLOSState(bool enabled, int height)
        {
            Enabled = enabled;
            Height = height;
        }

        public bool Enabled { get; set; }
        /// <summary>Antenna height in feet.</summary>
        public int Height { get; private set; }
        public GMapCircleMarker Marker { get; private set; }

        /// <summary>
        /// Radio horizon in km for an antenna h feet high over a 4/3-radius earth:
        /// 4.12·√(h in metres), e.g. 100 ft gives 22.7 km.
        /// </summary>
        public static double HorizonKm(int heightFeet)
        {
            return 4.12 * Math.Sqrt(Math.Max(0, heightFeet) * 0.3048);
        }

        public void SetupMarker(PointLatLng p, Map map, GMapOverlay overlay)
        {
            Marker = new GMapCircleMarker(p, map, HorizonKm(Height), Color.FromArgb(50, Color.Red)) { ShouldBePlotted = Enabled };
            overlay.Markers.Add(Marker);
        }

        public void UpdateRLOS(int height)
        {
            Height = height;
            if (Marker != null)
                Marker.RadiusInKM = HorizonKm(height);
        }
    }
}
