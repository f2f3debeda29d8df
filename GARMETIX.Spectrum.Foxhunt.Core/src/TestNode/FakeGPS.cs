/*
 * Holds a fixed simulated position and heading and hands them out as GPSData. Altitude and Speed
 * stay zero unless they are set, and each call returns a new snapshot of the current field values.
 */
using GARMETIX.Spectrum.DFTools.GPS;

namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode
{
    public class FakeGPS
    {

        public double Altitude;
        public double Heading;
        public double Latitude;
        public double Longitude;
        public double Speed;

        public FakeGPS(double lat, double lng, double heading)
        {
            this.Latitude = lat;
            this.Longitude = lng;
            this.Heading = heading;
        }

        public GPSData GetDataObject()
        {
            return new GPSData(this.Latitude, this.Longitude, this.Altitude, this.Heading, this.Speed);
        }
    }
}
