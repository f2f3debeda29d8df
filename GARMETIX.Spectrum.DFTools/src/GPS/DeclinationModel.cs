using System;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.DeclinationToolbox
{
    /// <summary>
    /// Magnetic declination from the World Magnetic Model (coefficients in Resources/WMM.COF, one
    /// "n m g h g-dot h-dot" line per term after the epoch line), at sea level and today's date.
    /// East is positive, so a true bearing is the magnetic bearing plus the declination.
    /// </summary>
    public class DeclinationModel
    {
        private const double ReferenceRadius = 6371.2;              // km
        private const double EquatorialRadius = 6378.137;           // WGS84, km
        private const double Flattening = 1 / 298.257223563;

        private readonly int maxDegree;
        private readonly double epoch;
        private readonly double[,] g, h, gDot, hDot;

        public DeclinationModel()
        {
            string[] lines = Properties.Resources.WMM.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            epoch = double.Parse(lines[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
            maxDegree = 12;
            g = new double[maxDegree + 1, maxDegree + 1];
            h = new double[maxDegree + 1, maxDegree + 1];
            gDot = new double[maxDegree + 1, maxDegree + 1];
            hDot = new double[maxDegree + 1, maxDegree + 1];

            for (int i = 1; i < lines.Length; i++)
            {
                string[] t = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int n = int.Parse(t[0]), m = int.Parse(t[1]);
                g[n, m] = double.Parse(t[2], CultureInfo.InvariantCulture);
                h[n, m] = double.Parse(t[3], CultureInfo.InvariantCulture);
                gDot[n, m] = double.Parse(t[4], CultureInfo.InvariantCulture);
                hDot[n, m] = double.Parse(t[5], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Declination in degrees at a geodetic position, for today.
        /// </summary>
        public double Declination(double latitude, double longitude)
        {
            DateTime now = DateTime.UtcNow;
            double year = now.Year + (now.DayOfYear - 1) / (DateTime.IsLeapYear(now.Year) ? 366.0 : 365.0);
            return Declination(latitude, longitude, 0, year);
        }

        /// <summary>
        /// Declination in degrees at a geodetic position, height in km above the ellipsoid and a
        /// decimal year such as 2026.5.
        /// </summary>
        public double Declination(double latitude, double longitude, double heightKm, double decimalYear)
        {
            double lat = latitude * Math.PI / 180, lon = longitude * Math.PI / 180;

            // Geodetic to geocentric spherical coordinates.
            double e2 = Flattening * (2 - Flattening);
            double rc = EquatorialRadius / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
            double p = (rc + heightKm) * Math.Cos(lat);
            double z = (rc * (1 - e2) + heightKm) * Math.Sin(lat);
            double r = Math.Sqrt(p * p + z * z);
            double latC = Math.Asin(z / r);

            // Schmidt semi-normalised Legendre functions of the colatitude and their derivatives.
            double cosT = Math.Sin(latC), sinT = Math.Cos(latC);
            var P = new double[maxDegree + 1, maxDegree + 1];
            var dP = new double[maxDegree + 1, maxDegree + 1];
            P[0, 0] = 1;
            for (int n = 1; n <= maxDegree; n++)
            {
                for (int m = 0; m <= n; m++)
                {
                    if (n == m)
                    {
                        double k = n == 1 ? 1 : Math.Sqrt((2.0 * n - 1) / (2.0 * n));
                        P[n, n] = k * sinT * P[n - 1, n - 1];
                        dP[n, n] = k * (cosT * P[n - 1, n - 1] + sinT * dP[n - 1, n - 1]);
                    }
                    else
                    {
                        double a = (2.0 * n - 1) / Math.Sqrt((n + m) * (n - m));
                        double b = n - 2 >= m ? Math.Sqrt((n - 1.0 + m) * (n - 1.0 - m) / ((n + m) * (n - m))) : 0;
                        double p2 = n - 2 >= m ? P[n - 2, m] : 0, dp2 = n - 2 >= m ? dP[n - 2, m] : 0;
                        P[n, m] = a * cosT * P[n - 1, m] - b * p2;
                        dP[n, m] = a * (cosT * dP[n - 1, m] - sinT * P[n - 1, m]) - b * dp2;
                    }
                }
            }

            // North, east and down components in the spherical frame.
            double dt = decimalYear - epoch, north = 0, east = 0, down = 0;
            for (int n = 1; n <= maxDegree; n++)
            {
                double ratio = Math.Pow(ReferenceRadius / r, n + 2);
                for (int m = 0; m <= n; m++)
                {
                    double gnm = g[n, m] + dt * gDot[n, m], hnm = h[n, m] + dt * hDot[n, m];
                    double cosM = Math.Cos(m * lon), sinM = Math.Sin(m * lon);
                    north += ratio * (gnm * cosM + hnm * sinM) * dP[n, m];
                    east += ratio * m * (gnm * sinM - hnm * cosM) * P[n, m] / sinT;
                    down -= ratio * (n + 1) * (gnm * cosM + hnm * sinM) * P[n, m];
                }
            }

            // Rotate north into the geodetic frame; east needs no change.
            double psi = latC - lat;
            double x = north * Math.Cos(psi) - down * Math.Sin(psi);
            return Math.Atan2(east, x) * 180 / Math.PI;
        }
    }
}
