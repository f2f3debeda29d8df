using System;

namespace GARMETIX.Spectrum.DFTools.GPS
{
    /// <summary>
    /// The one place every position source reports to (GPS receivers, DF units with a GPS, playback),
    /// and where the map, the compass and the recorder hear of each new point.
    /// </summary>
    public static class GPSInterface
    {
        /// <summary>
        /// Speed in mph above which the vehicle counts as moving; below it a GPS course is not
        /// trusted as a heading (the GPS view keeps its sensor heading under 7 mph as well).
        /// </summary>
        public const int SPEED_THRESHOLD = 7;

        public static GPSHardware GenericHardware = new GPSHardware();
        public static PRYHardware GenericGyro = new PRYHardware();

        public delegate void EventHandler(object sender, GPSData e);
        public delegate void PRYEventHandler(object sender, PRYData e);

        public static event EventHandler GPSPointAdded;
        public static event PRYEventHandler PRYPointAdded;

        /// <summary>
        /// Set for a station that does not move; bearings are then not gathered as if driving.
        /// </summary>
        public static bool FixedSite { get; set; }

        /// <summary>
        /// Whether the last point reported a speed above SPEED_THRESHOLD.
        /// </summary>
        public static bool IsMoving { get; private set; }

        public static void NewGPSPoint(double lat, double lon, double alt)
        {
            NewGPSPoint(lat, lon, alt, 0);
        }

        /// <summary>
        /// For a stationary source that knows its heading (a DF unit's compass); the speed is 0.
        /// </summary>
        public static void NewGPSPoint(double lat, double lon, double alt, double heading)
        {
            NewGPSPoint(lat, lon, alt, heading, 0);
        }

        public static void NewGPSPoint(double lat, double lon, double alt, double heading, double speed)
        {
            AddPoint(new GPSData(lat, lon, alt, heading, speed));
        }

        /// <summary>
        /// A point fused from GPS and heading sensors, stamped with its fix time.
        /// </summary>
        public static void NewFusePoint(double lat, double lon, double alt, double heading, double speed, DateTime fixTime)
        {
            AddPoint(new GPSData(lat, lon, alt, heading, speed) { AddedTime = fixTime });
        }

        public static void NewPRYPoint(double pitch, double roll, double heading, double correction, double declination, char mode, DateTimeOffset fixTime)
        {
            PRYPointAdded?.Invoke(null, new PRYData(pitch, roll, heading, correction, declination, mode, fixTime));
        }

        private static void AddPoint(GPSData data)
        {
            IsMoving = data.Speed > SPEED_THRESHOLD;
            GPSPointAdded?.Invoke(null, data);
        }
    }
}
