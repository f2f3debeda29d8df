using System;

// CALVEFENDataConnection imports these two namespaces; nothing in them is used yet.
namespace GARMETIX.Spectrum.GeoLocation { }
namespace GARMETIX.Spectrum.GeoLocation.DataFormat { }

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// A point on a sphere, held in radians, with the spherical maths the query engine uses:
    /// bounding box, great-circle distance and initial bearing. Declared here rather than in
    /// GeoLocationLib, because the namespace GARMETIX.Spectrum.GeoLocation would hide a type of
    /// that name imported with a using directive.
    /// </summary>
    public class GeoLocation
    {
        private static readonly double MIN_LAT = -Math.PI / 2;
        private static readonly double MAX_LAT = Math.PI / 2;
        private static readonly double MIN_LON = -Math.PI;
        private static readonly double MAX_LON = Math.PI;

        private double radLat;
        private double radLon;
        /// <summary>
        /// Angular radius of the last bounding box worked out from this point.
        /// </summary>
        private double radDistance;

        private GeoLocation(double radLat, double radLon)
        {
            this.radLat = radLat;
            this.radLon = radLon;
        }

        public static GeoLocation fromDegrees(double latitude, double longitude)
        {
            return new GeoLocation(latitude * Math.PI / 180, longitude * Math.PI / 180);
        }

        public double getLatitudeInDegrees() { return radLat * 180 / Math.PI; }

        public double getLongitudeInDegrees() { return radLon * 180 / Math.PI; }

        public double getDistanceInRadians() { return radDistance; }

        /// <summary>
        /// Great-circle distance to another point, in the unit of radius.
        /// </summary>
        public double distanceTo(GeoLocation location, double radius)
        {
            double c = Math.Sin(radLat) * Math.Sin(location.radLat) +
                       Math.Cos(radLat) * Math.Cos(location.radLat) * Math.Cos(radLon - location.radLon);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, c))) * radius;
        }

        /// <summary>
        /// Initial bearing to another point, in degrees clockwise from north (0 to 360).
        /// </summary>
        public double bearingTo(GeoLocation location)
        {
            double dLon = location.radLon - radLon;
            double y = Math.Sin(dLon) * Math.Cos(location.radLat);
            double x = Math.Cos(radLat) * Math.Sin(location.radLat) -
                       Math.Sin(radLat) * Math.Cos(location.radLat) * Math.Cos(dLon);
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
        }

        /// <summary>
        /// Corners of the lat/lon box holding every point within distance of this one:
        /// [0] the south-west (minimum) corner, [1] the north-east (maximum) corner. Near a pole
        /// the box takes in all longitudes; across the 180th meridian [0] lies east of [1].
        /// </summary>
        public GeoLocation[] boundingCoordinates(double distance, double radius)
        {
            radDistance = distance / radius;
            double minLat = radLat - radDistance;
            double maxLat = radLat + radDistance;
            double minLon, maxLon;
            if (minLat > MIN_LAT && maxLat < MAX_LAT)
            {
                double deltaLon = Math.Asin(Math.Sin(radDistance) / Math.Cos(radLat));
                minLon = radLon - deltaLon;
                if (minLon < MIN_LON) minLon += 2 * Math.PI;
                maxLon = radLon + deltaLon;
                if (maxLon > MAX_LON) maxLon -= 2 * Math.PI;
            }
            else
            {
                minLat = Math.Max(minLat, MIN_LAT);
                maxLat = Math.Min(maxLat, MAX_LAT);
                minLon = MIN_LON;
                maxLon = MAX_LON;
            }
            return new GeoLocation[] { new GeoLocation(minLat, minLon), new GeoLocation(maxLat, maxLon) };
        }
    }
}
