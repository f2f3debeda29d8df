// Stand-in for NmeaParser (not served here): keeps the latest position of a device from its
// GGA and RMC sentences and raises LocationChanged on each valid fix.
using System;
using NmeaParser.Messages;

namespace NmeaParser.Gnss
{
    public class GnssMonitor
    {
        private readonly object sync = new object();

        public GnssMonitor(NmeaDevice device)
        {
            device.MessageReceived += OnMessageReceived;
        }

        public bool IsFixValid { get; private set; }
        public double Latitude { get; private set; } = double.NaN;
        public double Longitude { get; private set; } = double.NaN;
        /// <summary>Above mean sea level, metres.</summary>
        public double Altitude { get; private set; } = double.NaN;
        /// <summary>Geoid above the WGS84 ellipsoid, metres.</summary>
        public double GeoidHeight { get; private set; } = double.NaN;
        /// <summary>Knots.</summary>
        public double Speed { get; private set; } = double.NaN;
        /// <summary>Degrees true.</summary>
        public double Course { get; private set; } = double.NaN;
        /// <summary>UTC time of day of the last fix.</summary>
        public TimeSpan? FixTime { get; private set; }
        /// <summary>
        /// Only the last valid-or-not RMC sentence is kept whole; NmeaParser's monitor also keeps
        /// the latest GGA, GSA and other sentences it reads.
        /// </summary>
        public Rmc Rmc { get; private set; }

        public event EventHandler LocationChanged;

        private void OnMessageReceived(object sender, NmeaMessageReceivedEventArgs e)
        {
            bool changed = false;
            lock (sync)
            {
                if (e.Message is Gga gga)
                {
                    IsFixValid = gga.Quality != Gga.FixQuality.Invalid;
                    if (IsFixValid)
                    {
                        Latitude = gga.Latitude;
                        Longitude = gga.Longitude;
                        Altitude = gga.Altitude;
                        GeoidHeight = gga.GeoidalSeparation;
                        FixTime = gga.FixTime;
                        changed = true;
                    }
                }
                else if (e.Message is Rmc rmc)
                {
                    Rmc = rmc;
                    IsFixValid = rmc.Active;
                    if (IsFixValid)
                    {
                        Latitude = rmc.Latitude;
                        Longitude = rmc.Longitude;
                        Speed = rmc.Speed;
                        Course = rmc.Course;
                        FixTime = rmc.FixTime.TimeOfDay;
                        changed = true;
                    }
                }
            }
            if (changed)
                LocationChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
