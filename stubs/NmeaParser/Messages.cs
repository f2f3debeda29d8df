// Stand-in for NmeaParser (not served here): the GGA, RMC and GSV sentences.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NmeaParser.Messages
{
    /// <summary>Global positioning system fix data.</summary>
    [NmeaMessageType("--GGA")]
    public class Gga : NmeaMessage
    {
        public enum FixQuality
        {
            Invalid = 0,
            GpsFix = 1,
            DgpsFix = 2,
            Pps = 3,
            Rtk = 4,
            FloatRtk = 5,
            Estimated = 6,
            ManualInput = 7,
            Simulation = 8,
        }

        public Gga(string type, string[] message) : base(type, message)
        {
            if (message.Length < 11)
                throw new ArgumentException("Invalid GGA", "message");
            FixTime = ParseTime(message[0]);
            Latitude = ParseLatLon(message[1], message[2]);
            Longitude = ParseLatLon(message[3], message[4]);
            int quality;
            int.TryParse(message[5], NumberStyles.Integer, CultureInfo.InvariantCulture, out quality);
            Quality = (FixQuality)quality;
            // Field 6, the number of satellites in use, is skipped, so this stub has no
            // NumberOfSatellites, which the library's Gga exposes.
            Hdop = ParseDouble(message[7]);
            Altitude = ParseDouble(message[8]);
            AltitudeUnits = message[9];
            GeoidalSeparation = ParseDouble(message[10]);
            GeoidalSeparationUnits = message.Length > 11 ? message[11] : string.Empty;
        }

        /// <summary>UTC time of day of the fix.</summary>
        public TimeSpan FixTime { get; }
        public double Latitude { get; }
        public double Longitude { get; }
        public FixQuality Quality { get; }
        public double Hdop { get; }
        /// <summary>Above mean sea level.</summary>
        public double Altitude { get; }
        public string AltitudeUnits { get; }
        /// <summary>Height of the geoid above the WGS84 ellipsoid.</summary>
        public double GeoidalSeparation { get; }
        public string GeoidalSeparationUnits { get; }
    }

    /// <summary>Recommended minimum specific GNSS data.</summary>
    [NmeaMessageType("--RMC")]
    public class Rmc : NmeaMessage
    {
        public Rmc(string type, string[] message) : base(type, message)
        {
            if (message.Length < 9)
                throw new ArgumentException("Invalid RMC", "message");
            DateTime date;
            if (DateTime.TryParseExact(message[8], "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
                FixTime = new DateTimeOffset(date.Date + ParseTime(message[0]), TimeSpan.Zero);
            Active = message[1] == "A";
            Latitude = ParseLatLon(message[2], message[3]);
            Longitude = ParseLatLon(message[4], message[5]);
            Speed = ParseDouble(message[6]);
            Course = ParseDouble(message[7]);
            MagneticVariation = message.Length > 10 ? ParseDouble(message[9]) * (message[10] == "W" ? -1 : 1) : double.NaN;
        }

        /// <summary>UTC date and time of the fix.</summary>
        public DateTimeOffset FixTime { get; }
        public bool Active { get; }
        public double Latitude { get; }
        public double Longitude { get; }
        /// <summary>Speed over ground in knots.</summary>
        public double Speed { get; }
        /// <summary>Course over ground in degrees true.</summary>
        public double Course { get; }
        public double MagneticVariation { get; }
    }

    /// <summary>Satellites in view; one sentence carries up to four of them.</summary>
    [NmeaMessageType("--GSV")]
    public class Gsv : NmeaMessage
    {
        public Gsv(string type, string[] message) : base(type, message)
        {
            var svs = new List<SatelliteVehicle>();
            // The loop starts at field 3, so the first three fields (message count, message number
            // and satellites in view) are never read, and this stub has none of the library's
            // TotalMessages, MessageNumber or SVsInView.
            for (int i = 3; i < message.Length; i += 4)
            {
                if (message[i].Length > 0)
                    svs.Add(new SatelliteVehicle(type.Substring(0, 2), message, i));
            }
            SVs = svs;
        }

        public IReadOnlyList<SatelliteVehicle> SVs { get; }
    }

    public class SatelliteVehicle
    {
        private readonly string talker;

        internal SatelliteVehicle(string talker, string[] message, int index)
        {
            this.talker = talker;
            Id = int.Parse(message[index], CultureInfo.InvariantCulture);
            Elevation = ParsePart(message, index + 1);
            Azimuth = ParsePart(message, index + 2);
            SignalToNoiseRatio = (int)ParsePart(message, index + 3);
        }

        private static double ParsePart(string[] message, int i)
        {
            double value;
            return i < message.Length && double.TryParse(message[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : -1;
        }

        /// <summary>Satellite PRN number.</summary>
        public int Id { get; }
        /// <summary>Degrees above the horizon.</summary>
        public double Elevation { get; }
        /// <summary>Degrees from true north.</summary>
        public double Azimuth { get; }
        /// <summary>dB-Hz, -1 when the satellite is not tracked.</summary>
        public int SignalToNoiseRatio { get; }

        public override string ToString()
        {
            return talker + " " + Id;
        }
    }
}
