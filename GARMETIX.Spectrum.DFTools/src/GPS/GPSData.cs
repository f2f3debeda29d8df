using ProtoBuf;
using System;
using System.Data;

namespace GARMETIX.Spectrum.DFTools.GPS
{
    /// <summary>
    /// One position fix. Altitude is in feet, Heading in degrees from north and Speed in mph. The
    /// ProtoMember numbers are the tags sent between node and program.
    /// </summary>
    [ProtoContract]
    public class GPSData
    {
        /// <summary>
        /// Not a protobuf member; only the DataRow constructor sets it.
        /// </summary>
        public int Index;

        [ProtoMember(1)]
        public DateTime AddedTime;
        [ProtoMember(2)]
        public double Latitude;
        [ProtoMember(3)]
        public double Longitude;
        [ProtoMember(4)]
        public double Altitude;
        [ProtoMember(5)]
        public double Heading;
        [ProtoMember(6)]
        public double Speed;

        public GPSData()
        {
            AddedTime = DateTime.Now;
        }

        public GPSData(DataRow row, int index)
        {
            PopulateFromDataRow(row);
            Index = index;
        }

        public GPSData(double lat, double lon, double alt) : this()
        {
            Latitude = lat;
            Longitude = lon;
            Altitude = alt;
        }

        public GPSData(double lat, double lon, double alt, double hdg, double spd) : this(lat, lon, alt)
        {
            Heading = hdg;
            Speed = spd;
        }

        /// <summary>
        /// Builds an insert value list in the same order as the columns in GPSHardware.Format.
        /// </summary>
        public override string ToString()
        {
            return "'" + AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                Altitude.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + ", " + Heading.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + ", " + Speed.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void PopulateFromDataRow(DataRow row)
        {
            AddedTime = (DateTime)row["DateAdded"];
            Latitude = (double)row["Latitude"];
            Longitude = (double)row["Longitude"];
            Altitude = (double)row["Altitude"];
            Heading = (double)row["Heading"];
            Speed = (double)row["Speed"];
        }
    }

    public class GPSHardware : HardwareCore
    {
        public override HardwareTemplate Format
        {
            get
            {
                // Column order here and in GPSData.ToString must stay the same.
                string creationString = "CREATE TABLE IF NOT EXISTS GPS (";
                string insertionString = "GPS (";
                creationString += "DateAdded datetime, "; insertionString += "DateAdded, ";
                creationString += "Latitude float, "; insertionString += "Latitude, ";
                creationString += "Longitude float, "; insertionString += "Longitude, ";
                creationString += "Altitude float, "; insertionString += "Altitude, ";
                creationString += "Heading float, "; insertionString += "Heading, ";
                creationString += "Speed float"; insertionString += "Speed";
                creationString += ")"; insertionString += ")";
                return new HardwareTemplate(creationString, insertionString);
            }
        }
    }
}
