using System;

namespace GARMETIX.Spectrum.Foxhunt.Core
{
    /// <summary>
    /// <para>Save Duration Calculator - estimates how many days of recording fit in a given storage size</para>
    /// <para>Gives min and max - but there's other variables that the calc doesn't account for like duty cycle/occupancy/station etc</para>
    /// </summary>
    public class SaveDurationCalculator
    {
        // Ranges - rough terms only
        private static readonly double MaxGBDay = 1.875;
        /// <summary>
        /// Dividing by the higher daily rate gives the shorter duration, so results are returned as
        /// (fewest days, most days).
        /// </summary>
        private static readonly double MinGBDay = 1.000;

        /// <summary>
        /// Gets back # days for remaining storage - a min and max computation
        /// </summary>
        /// <param name="bytes">bytes</param>
        /// <returns></returns>
        public static Tuple<double, double> GetAvailableDays(long bytes)
        {

            double rGb = 1.0 * bytes / DiskTools.cGB;

            // For example, 3.75 GB gives (3.75 / 1.875, 3.75 / 1) = (2.0, 3.75).
            return Tuple.Create(rGb / MaxGBDay, rGb / MinGBDay);
        }


        /// <summary>
        /// Gets back # days for remaining storage - a min and max computation
        /// </summary>
        /// <param name="gb">gigabytes</param>
        /// <returns></returns>
        public static Tuple<double, double> GetAvailableDays(double gb)
        {
            double rGb = gb;

            return Tuple.Create(rGb / MaxGBDay, rGb / MinGBDay);
        }


        /// <summary>
        /// Prints time between 2 time values
        /// </summary>
        /// <param name="days1">value 1 - low</param>
        /// <param name="days2">value 2 - high</param>
        /// <returns></returns>
        public static string PrintTime(double days1, double days2)
        {
            // Each bound is shown in days when it is at least one day, otherwise in hours.
            // Negative values print as 0 Hours. For example, (0.5, 1.5) prints "12.0 Hours to 1.5
            // Days".
            double hours1 = days1 * 24;
            double hours2 = days2 * 24;

            if (days1 >= 1)
            {
                if (days2 >= 1)
                    return string.Format("{0:0.0} Days to {1:0.0} Days", days1, days2);
                if (hours2 >= 0)
                    return string.Format("{0:0.0} Days to {1:0.0} Hours", days1, hours2);
                return string.Format("{0:0.0} Days to 0 Hours", days1);

            }
            if (days1 >= 0)
            {
                if (days2 >= 1)
                    return string.Format("{0:0.0} Hours to {1:0.0} Days", hours1, days2);
                if (hours2 >= 0)
                    return string.Format("{0:0.0} Hours to {1:0.0} Hours", hours1, hours2);
                return string.Format("{0:0.0} Hours to 0 Hours", hours1);

            }
            if (days2 >= 1)
                return string.Format("0 Hours to {0:0.0} Days", days2);
            if (hours2 >= 0)
                return string.Format("0 Hours to {0:0.0} Hours", hours2);
            return string.Format("0 Hours to 0 Hours");
        }
    }
}
