using System.Windows.Forms;
using GARMETIX.Spectrum.GeoLocationLib;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Controls
{
    /// <summary>
    /// Shows a search centre in decimal degrees; the map sets it as it moves.
    /// </summary>
    public class GeoLocationLabel : Label
    {
        private GeoLocationType coordinates = new GeoLocationType(0, 0);

        public GeoLocationType Coordinates
        {
            get { return coordinates; }
            set
            {
                coordinates = value;
                Text = string.Format("Centre {0:0.00000}, {1:0.00000}", value.Latitude, value.Longitude);
            }
        }
    }
}
