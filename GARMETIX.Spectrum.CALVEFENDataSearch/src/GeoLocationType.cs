namespace GARMETIX.Spectrum.GeoLocationLib
{
    /// <summary>
    /// A point in decimal degrees; latitude north positive, longitude east positive.
    /// </summary>
    public class GeoLocationType
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public GeoLocationType(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
